/*
 * Builds the construction model of a symmetric two-wing gate filled with horizontal profiles. The
 * constructor has the base class decode the XML parameters. LiczParametry then normalises the
 * mounting type and writes wing, field, handle-height and closing-angle sizes into shared base
 * fields, and the fill profile counts come from the base counter. GetElementKonstrukcji reads that
 * prepared state to place the left wing's hinges, frame, fill channels and horizontals, mirrors
 * them from the right end for the second wing, and then adds the closing angle, lock, hinge masks
 * and mailbox. It relies on the constructor having run first.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using static ObleTix.Konstrukcje.PozostaleKonstrukcja.Zawias;
using static ObleTix.Konstrukcje.Rama.ProfilRamy;
using static ObleTix.Konstrukcje.Wypelnienie.KsztaltownikPoziomy;
using static ObleTix.Konstrukcje.Pozostale.ZakonczeniePreta;
using static ObleTix.Konstrukcje.PozostaleKonstrukcja.Antaba;
using static ObleTix.Konstrukcje.PozostaleKonstrukcja.Zamek;
using static ObleTix.Konstrukcje.PozostaleKonstrukcja.Kotwa;
namespace ObleTix.Wzory.BerylAL
{
    /// <summary>
    /// Keeps both wings equal: SsP and SoP are copied from SsL and SoL, and every right-wing
    /// position is measured back from the right end of the gate, so the space left between the
    /// wings' inner profiles comes out as SMiedzySkrzydl.
    /// </summary>
    public class BramaDwuskrzydlowa : BerylALMain
    {
        /// <summary>
        /// Element assembled by GetElementKonstrukcji; a new instance replaces it on every call,
        /// and it is passed by ref to the validity check.
        /// </summary>
        ObleTix.Konstrukcje.ElementKonstrukcji elemBD;
        /// <summary>
        /// Vertical distance of the top hinge from the top edge and of the bottom hinge from the
        /// bottom edge; LiczParametry sets it to 185.
        /// </summary>
        private int odsuniecieZawias;
        /// <summary>
        /// Width of the vertical profile on each wing's side facing the other wing; set to 80
        /// against the 180 of the outer profile, and subtracted along with DRamy when the field
        /// width SoL is derived.
        /// </summary>
        private int DRamyProfilSrodkowy;
        /// <summary>
        /// Remembers a requested wall-post mounting, because LiczParametry overwrites
        /// typMontazuFurtkaBrama; the flag later adds 40 to the hinge space and moves both hinge
        /// columns 40 inward.
        /// </summary>
        private bool slupekMurkowy;
        /// <summary>
        /// Passed as czyRomb to every horizontal fill profile on both wings.
        /// </summary>
        private readonly bool profilPoziomyWypelnieniaRomb = true;
        private readonly System.Windows.Media.Brush kolorAntaby = System.Windows.Media.Brushes.Gray;
        /// <summary>
        /// Order matters: parameters must be decoded before LiczParametry derives the sizes, and
        /// the profile counts are taken afterwards because they use rozstaw and
        /// wysokoscScietejCzesciProfila set there; the counter is called once for each tuple item.
        /// </summary>
        public BramaDwuskrzydlowa(object xml) : base()
        {
            base.DekodujParametryXML(xml);
            this.LiczParametry();
            this.ilPret = PoliczProfileWypelnienia().Item1;
            this.ilPretNiestandardowych = PoliczProfileWypelnienia().Item2;

        }

        private void LiczParametry()
        {
            // A wall post is recorded in the flag and turned into the 180 hinge type; the next
            // test then turns 180 into pin hinges, so a wall post also ends up as pin hinges.
            if (this.typMontazuFurtkaBrama == TypMontazuFurtkaBrama.slupekMurkowy)
            {
                this.slupekMurkowy = true;
                this.typMontazuFurtkaBrama = TypMontazuFurtkaBrama.zawiasy180;
            }
            if (this.typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
            {
                this.typMontazuFurtkaBrama = TypMontazuFurtkaBrama.zawiasyTrzpieniowe;
            }
            // Opening towards the street overrides the result of both tests above with glued pin
            // hinges.
            if(this.GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180()==ObleTix.Konstrukcje.PozostaleKonstrukcja.Zawias.KierunkiOtwierania.NaUlice)
            {
                this.typMontazuFurtkaBrama = TypMontazuFurtkaBrama.zawiasyTrzpienioweWklejane;
            }

            // Fixed pattern geometry: 100-wide fill profiles with a 46 cut part and zero spacing,
            // so consecutive horizontals sit exactly 100 apart.
            szerokoscProfilu = 40;
            odsunYDol = 5;
            odsunYGora = 5;
            odstepMiedzyProfilemPierwszymDrugim = 12;
            wysokoscScietejCzesciProfila = 46;
            szerProfilWyp = 100;
            this.rozstaw = 0;
            WyznaczRodzajZawiasowBDWzoryPoziome();
            // Outer frame profile is 180 wide, and the bottom profile uses the same width.
            DRamy = 180;
            DRamyProfilSrodkowy = 80;
            DRamyDol = DRamy;
            wsuniecieProfliWyp = 45;
            odsuniecieZawias = 185;
            // The gap between the wings and the hinge space both come from the base class; a wall
            // post widens the hinge space by 40.
            SMiedzySkrzydl = ZwrocWielkoscOdstepuMiedzySkrzydlamiBramy();
            DZawias = GetPrzestrzenNaZawias();
            if (this.slupekMurkowy)
            {
                DZawias += 40;
            }
            // Each wing takes half the width minus half the gap and its hinge space. Example:
            // L=4000, gap 20, hinge space 60 give SsL = 2000 - 10 - 60 = 1930, and the field width
            // SoL = 1930 - 180 - 80 = 1670.
            SsL = (double)(L / 2) - SMiedzySkrzydl / 2 - (double)DZawias;
            SsP = SsL; //Bo skrzydła są symetryczne
            SoL = SsL - (double)DRamy - DRamyProfilSrodkowy;
            SoP = SoL;
            // Handle height depends on gate height: up to 1210 it is 940 lowered by the shortfall
            // (H=1000 gives 940 - 210 = 730); above 1210 and below 1690 it is 1020; from 1690
            // upwards it is 1110.
            if (H <= 1210)
            {
                Hk = (double)940 - (1210 - H);
            }
            else if ((H > 1210) && (H < 1690))
            {
                Hk = 1020;
            }
            else
            {
                Hk = 1110;
            }

            // A drive, or preparation for a drive without a lock, gets the narrow 30 closing
            // angle; every other case gets the 50 angle, with the section chosen by frame width.
            if (this.NapedBramy == RodzajNapeduBramy.Naped || (this.NapedBramy == RodzajNapeduBramy.PodNaped && this.zamek == RodzajZamka.brak))
            {
                this.LKatownikDomyk = 30;
                this.ProfilKatownikDomyk = "30x30x3.0";
            }
            else
            {
                this.LKatownikDomyk = 50;
                if (this.DRamy == 40)
                {
                    this.ProfilKatownikDomyk = "50x43x3.0";
                }
                else
                {
                    this.ProfilKatownikDomyk = "50x53x3.0";
                }
            }
            // The closing angle runs the full gate height.
            this.HkatownikDomyk = H;

            // Wings wider than 5000 are split into two fields by a reinforcing post of width
            // DRamy. Example: SoL=2600 gives szerPola = 1300 - 90 = 1210, and 2 * 1210 + 180
            // restores 2600.
            ilePol = 1;
            szerPola = SoL;
            if(L > 5000)
            {
                ilePol = 2;
                szerPola = SoL / 2 - DRamy / 2;
            }
        }

        /// <summary>
        /// Delegates to the base counter with the fixed spacing and cut height. Item1 is used as
        /// the standard horizontal count and Item2 as the non-standard count.
        /// </summary>
        private (int, int) PoliczProfileWypelnienia()
        {
            return base.PoliczMalachit_100AL(o1, rozstaw, wysokoscScietejCzesciProfila, TypElementu.BramaDwuskrzydlowa);
        }

        /// <summary>
        /// Uses the sizes and counts prepared in the constructor. Left-wing parts are placed from
        /// the left end and right-wing parts mirrored from the right end, then the shared hardware
        /// is added.
        /// </summary>
        public override ObleTix.Konstrukcje.ElementKonstrukcji GetElementKonstrukcji()
        {
            this.elemBD = new ObleTix.Konstrukcje.ElementKonstrukcji();

            // The non-standard count stands in only when no standard profiles were counted; the
            // chosen value is recorded on the element and drives the horizontal loops.
            var ile = ilPret;
            if(ilPret == 0 && ilPretNiestandardowych != 0)
            {
                ile = ilPretNiestandardowych;
            }

            DodajWartoscDoSlownikaZmienneElementy(this.elemBD, ZmienneElementy.IlePretow, ile);
            // When the check fails, the element gets only the individual-elaboration drawing and
            // is returned without any geometry.
            if (!this.SprawdzPoprawnosc(ref this.elemBD))
            {
                this.elemBD.AddToListaPrymitywow(this.RysujDoIndywidualnegoOpracowania());
                return this.elemBD;
            }
            // y is the top edge and Y grows downward: profiles end at y + H, their lower edge, and
            // the end caps are placed at y.
            double y = this.PktWstaw.Y;
            double h = H;
            double yDol = 0;
            // Left edge of the left outer profile, just past the hinge space.
            double xZawias = PktWstaw.X + DZawias;
            ObleTix.Konstrukcje.PozostaleKonstrukcja.Zawias g;
            System.Windows.Point pktWstawZawias = new System.Windows.Point(0, 0);
            System.Windows.Point pktWstawZawias2 = new System.Windows.Point(0, 0);
            System.Windows.Point pktWstawZawias3 = new System.Windows.Point(0, 0);
            var xgorZaw = PktWstaw.X;

            // Hinge column starts at the left end and moves inward by 40 for a wall post and by
            // the hinge space for the 180 type.
            if (this.slupekMurkowy == true)
            {
                xgorZaw += 40;
            }
            if (this.typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
            {
                xgorZaw += DZawias;
            }
            // Top and bottom hinges sit 185 from each edge, and the optional third one 360 below
            // the top hinge; with y=0 and H=2000 they land at 185, 1815 and 545.
            pktWstawZawias = new System.Windows.Point(xgorZaw, y + this.odsuniecieZawias);
            pktWstawZawias2 = new System.Windows.Point(xgorZaw, (y + h) - this.odsuniecieZawias);
            pktWstawZawias3 = new System.Windows.Point(xgorZaw, y + this.odsuniecieZawias + 360);

            g = new ObleTix.Konstrukcje.PozostaleKonstrukcja.Zawias() { pktWstawienia = pktWstawZawias, typMontazu = this.typMontazuFurtkaBrama, rodzajZawiasu = this.rodzajZawiasow, ZawiasyPrawe = false, PrzestrzenNaZawias = DZawias, KierunekOtwierania = this.GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(), ZawiasWspawany = this.CzyZawiasWspawany };

            elemBD.AddToList(g);
            // Glued hinges also get an anchor at the same point as each hinge.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                ObleTix.Konstrukcje.PozostaleKonstrukcja.Kotwa kot = new ObleTix.Konstrukcje.PozostaleKonstrukcja.Kotwa() { PktWstawienia = pktWstawZawias, RodzajZawiasu = rodzajZawiasow, ZawiasyPrawe = false };
                elemBD.AddToList(kot);
            }

            g = new ObleTix.Konstrukcje.PozostaleKonstrukcja.Zawias() { pktWstawienia = pktWstawZawias2, typMontazu = this.typMontazuFurtkaBrama, rodzajZawiasu = this.rodzajZawiasow, ZawiasyPrawe = false, PrzestrzenNaZawias = DZawias, KierunekOtwierania = this.GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(), ZawiasWspawany = this.CzyZawiasWspawany };

            elemBD.AddToList(g);
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                ObleTix.Konstrukcje.PozostaleKonstrukcja.Kotwa kot = new ObleTix.Konstrukcje.PozostaleKonstrukcja.Kotwa() { PktWstawienia = pktWstawZawias2, RodzajZawiasu = rodzajZawiasow, ZawiasyPrawe = false };
                elemBD.AddToList(kot);
            }

            // A third hinge is added only when H is above 1690 and L above 5500; a gate exactly
            // 1690 high or 5500 wide keeps two.
            if (H > 1690 && L > 5500)
            {
                g = new ObleTix.Konstrukcje.PozostaleKonstrukcja.Zawias() { pktWstawienia = pktWstawZawias3, typMontazu = this.typMontazuFurtkaBrama, rodzajZawiasu = this.rodzajZawiasow, ZawiasyPrawe = false, PrzestrzenNaZawias = DZawias, KierunekOtwierania = this.GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(), ZawiasWspawany = this.CzyZawiasWspawany };
                elemBD.AddToList(g);
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
                {
                    ObleTix.Konstrukcje.PozostaleKonstrukcja.Kotwa kot = new ObleTix.Konstrukcje.PozostaleKonstrukcja.Kotwa() { PktWstawienia = pktWstawZawias3, RodzajZawiasu = rodzajZawiasow, ZawiasyPrawe = false };
                    elemBD.AddToList(kot);
                }
            }

            // Outer profile at full height, with its end cap centred on its width at the top.
            var pro1 = new ObleTix.Konstrukcje.Rama.ProfilZewSL() { XWstaw = xZawias, DlugoscProfil = H, PrzekrojProfil = this.PrzekrojKonstrukcji, RysowacWypelnienie = true, SzerokoscProfil = DRamy, YDolnejKrawedzi = y + H };
            var zakompro1 = new ObleTix.Konstrukcje.Pozostale.ZakonczeniePreta(new System.Windows.Point(xZawias + DRamy / 2, y)) { grot = Grot.ALParametryczne, szerokoscZaslepki = DRamy, wysokoscParametryczna = wysZaslepProfilOdZawias };
            zakompro1 = zakompro1.WybierzZakonczeniePreta();
            elemBD.AddToList(pro1);
            elemBD.AddToList(zakompro1);
            // Placing the inner profile at xZawias + DRamy + SoL puts it right after the field, so
            // its right edge lands at xZawias + SsL, where the left wing ends.
            var pro2 = new ObleTix.Konstrukcje.Rama.ProfilWewSL() { XWstaw = xZawias + DRamy + SoL, DlugoscProfil = H, PrzekrojProfil = this.PrzekrojKonstrukcji, RysowacWypelnienie = true, SzerokoscProfil = DRamyProfilSrodkowy, YDolnejKrawedzi = y + H };
            var zakompro2 = new ObleTix.Konstrukcje.Pozostale.ZakonczeniePreta(new System.Windows.Point(xZawias + DRamy + SoL + DRamyProfilSrodkowy / 2, y)) { grot = Grot.ALParametryczne, szerokoscZaslepki = DRamyProfilSrodkowy, wysokoscParametryczna = wysZaslepProfilOdKlam };
            zakompro2 = zakompro2.WybierzZakonczeniePreta();
            elemBD.AddToList(pro2);
            elemBD.AddToList(zakompro2);

            // The bottom profile spans only the field between the two vertical profiles and sits 5
            // above the lower edge with a fixed 40x40x2.0 section.
            var pro3 = new ObleTix.Konstrukcje.Rama.ProfilDolnySL() { XWstaw = xZawias + DRamy, DlugoscProfil = SoL, PrzekrojProfil = "40x40x2.0", RysowacWypelnienie = true, SzerokoscProfil = DRamyDol, YDolnejKrawedzi = y + H - this.odsunYDol };
            elemBD.AddToList(pro3);
            // The reinforcing post starts right after the first field and stands on the bottom
            // profile, since its lower edge is raised by odsunYDol + DRamyDol.
            if (ilePol > 1)
            {
                var pro5 = new ObleTix.Konstrukcje.Rama.ProfilRamyPionowyWzmacniajacySL() { XWstaw = xZawias + DRamy + szerPola, DlugoscProfil = Hprofile, PrzekrojProfil = this.PrzekrojKonstrukcji, RysowacWypelnienie = true, SzerokoscProfil = DRamy, YDolnejKrawedzi = y + H - odsunYDol - DRamyDol };
                elemBD.AddToList(pro5);
            }
            // Inner edge of the left outer profile; each field iteration starts here.
            double xWPol = PktWstaw.X + DZawias + DRamy;
            ObleTix.Konstrukcje.Wypelnienie.CeownikWypelnieniaPionowy pol5;
            ObleTix.Konstrukcje.Pozostale.ZakonczeniePreta zakompol5;

            for (int i = 0; i < ilePol; i++)
            {
                // Each field is bounded by two 40-wide vertical channels standing on the bottom
                // profile, each with its own end cap.
                pol5 = RysujCeownikWypelnienia(xWPol, y + h - DRamyDol, Hprofile, szerokoscProfilu, "Profil 40x40");
                zakompol5 = new ObleTix.Konstrukcje.Pozostale.ZakonczeniePreta(new System.Windows.Point(xWPol + szerokoscProfilu / 2, y)) { grot = Grot.ALParametryczne, szerokoscZaslepki = szerokoscProfilu, wysokoscParametryczna = wysZaslepProfilWypel };
                zakompol5 = zakompol5.WybierzZakonczeniePreta();
                elemBD.AddToList(pol5);
                elemBD.AddToList(zakompol5);

                // The right channel sits flush with the field's right edge, 40 in from xWPol +
                // szerPola.
                pol5 = RysujCeownikWypelnienia(xWPol + szerPola - szerokoscProfilu, y + h - DRamyDol, Hprofile, szerokoscProfilu, "Ceownik 35x35 + Ceownik 25x20");
                zakompol5 = new ObleTix.Konstrukcje.Pozostale.ZakonczeniePreta(new System.Windows.Point(xWPol + szerPola - szerokoscProfilu / 2, y)) { grot = Grot.ALParametryczne, szerokoscZaslepki = szerokoscProfilu, wysokoscParametryczna = wysZaslepProfilWypel };
                zakompol5 = zakompol5.WybierzZakonczeniePreta();
                elemBD.AddToList(pol5);
                elemBD.AddToList(zakompol5);

                yDol = 0.0;
                // Visible width of each horizontal: 100 - 46 = 54.
                double SzerokoscPozioma14 = szerProfilWyp - this.wysokoscScietejCzesciProfila;
                // Horizontals are drawn only for standard counts; with a non-standard count the
                // fields keep only their channels.
                if (ilPretNiestandardowych == 0)
                {
                    for (int j = 0; j < ile; j++)
                    {
                        // The first horizontal rests 46 above the bottom profile and each next one
                        // is 100 higher. With y=0, H=1500 and DRamyDol=180 the lower edges run
                        // 1274, 1174, 1074 and upwards.
                        if (j == 0)
                        {
                            yDol = (y + h) - DRamyDol - wysokoscScietejCzesciProfila;
                        }
                        else
                        {                            
                            yDol -= (this.rozstaw + szerProfilWyp);
                        }
                        ObleTix.Konstrukcje.Wypelnienie.KsztaltownikPoziomy pol14 = new ObleTix.Konstrukcje.Wypelnienie.KsztaltownikPoziomy();
                        // When the channel colour is set and differs from the product colour, all
                        // horizontals turn dark grey if their count equals IloscCeownikow;
                        // otherwise only the window in the next branch does.
                        if (this.KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && ile == this.IloscCeownikow)
                        {
                            // Drawn length fits between the channels, while the real length adds
                            // 45 of insertion at each end. Example: szerPola=1670 gives 1590 drawn
                            // and 1680 real.
                            pol14 = new ObleTix.Konstrukcje.Wypelnienie.KsztaltownikPoziomy
                            {
                                XWstaw = xWPol + szerokoscProfilu,
                                YDolnejKrawedzi = yDol,
                                DlugoscKszt = szerPola - 2 * szerokoscProfilu, 
                                DlugoscRzeczywista = szerPola - 2 * szerokoscProfilu + 2 * wsuniecieProfliWyp,
                                Przekroj = "104x20x1.5",
                                RysowacWypelnienie = true,
                                SzerokoscKszt = SzerokoscPozioma14,
                                Kolor = System.Windows.Media.Brushes.DarkGray,
                                czyRomb = profilPoziomyWypelnieniaRomb,
                                dlugoscScieciaDol = wysokoscScietejCzesciProfila,
                                KolorSciecia = this.cieniowanieProfilaPoziomego
                            }; //Te proliw poziome nagłowicowe
                        }
                        else if (this.KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && j > ile - 2 - this.IloscCeownikow && j < ile - 1)
                        {
                            // Reached for j strictly between ile - 2 - IloscCeownikow and ile - 1;
                            // ile=10 and IloscCeownikow=3 give j=6, 7 and 8, the three just below
                            // the topmost horizontal, which keeps the default colour.
                            pol14 = new ObleTix.Konstrukcje.Wypelnienie.KsztaltownikPoziomy
                            {
                                XWstaw = xWPol + szerokoscProfilu,
                                YDolnejKrawedzi = yDol,
                                DlugoscKszt = szerPola - 2 * szerokoscProfilu, 
                                DlugoscRzeczywista = szerPola - 2 * szerokoscProfilu + 2 * wsuniecieProfliWyp,
                                Przekroj = "104x20x1.5",
                                RysowacWypelnienie = true,
                                SzerokoscKszt = SzerokoscPozioma14,
                                Kolor = System.Windows.Media.Brushes.DarkGray,
                                czyRomb = profilPoziomyWypelnieniaRomb,
                                dlugoscScieciaDol = wysokoscScietejCzesciProfila,
                                KolorSciecia = this.cieniowanieProfilaPoziomego
                            }; //Te profile poziome na dolne wypełnienie - wyróżnionymi proflami
                        }
                        else
                        {
                            // No Kolor is set here, so the profile keeps its type's own colour;
                            // this is the only difference from the two branches above.
                            pol14 = new ObleTix.Konstrukcje.Wypelnienie.KsztaltownikPoziomy
                            {
                                XWstaw = xWPol + szerokoscProfilu,
                                YDolnejKrawedzi = yDol,
                                DlugoscKszt = szerPola - 2 * szerokoscProfilu,
                                DlugoscRzeczywista = szerPola - 2 * szerokoscProfilu + 2 * wsuniecieProfliWyp,
                                Przekroj = "104x20x1.5",
                                RysowacWypelnienie = true,
                                SzerokoscKszt = SzerokoscPozioma14,
                                czyRomb = profilPoziomyWypelnieniaRomb,
                                dlugoscScieciaDol = wysokoscScietejCzesciProfila,
                                KolorSciecia = this.cieniowanieProfilaPoziomego
                            };
                        }
                        elemBD.AddToList(pol14);
                    }
                }
                // Skips the field and the reinforcing post to the start of the next field.
                xWPol += szerPola + DRamy;
            }
            // druga polowa
            double xWPrawy = PktWstaw.X + L - DZawias - DRamy;
            System.Windows.Point pktWstawZawiasP = new System.Windows.Point(0, 0);
            System.Windows.Point pktWstawZawiasP2 = new System.Windows.Point(0, 0);
            System.Windows.Point pktWstawZawiasP3 = new System.Windows.Point(0, 0);
            // Right hinges mirror the left ones: the column starts at the right end and moves
            // inward by 40 for a wall post and by the hinge space for the 180 type.
            var xgorZawP = PktWstaw.X + L;
            if (this.slupekMurkowy == true)
            {
                xgorZawP -= 40;
            }
            if (this.typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
            {
                xgorZawP -= DZawias;
            }

            pktWstawZawiasP = new System.Windows.Point(xgorZawP, y + this.odsuniecieZawias);
            pktWstawZawiasP2 = new System.Windows.Point(xgorZawP, (y + h) - this.odsuniecieZawias);
            pktWstawZawiasP3 = new System.Windows.Point(xgorZawP, y + this.odsuniecieZawias + 360);

            // ZawiasyPrawe marks these hinges and anchors as the right-hand set.
            ObleTix.Konstrukcje.PozostaleKonstrukcja.Zawias pktPrzypX2 = new ObleTix.Konstrukcje.PozostaleKonstrukcja.Zawias() { pktWstawienia = pktWstawZawiasP, typMontazu = this.typMontazuFurtkaBrama, rodzajZawiasu = this.rodzajZawiasow, ZawiasyPrawe = true, KierunekOtwierania = this.GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(), PrzestrzenNaZawias = DZawias, ZawiasWspawany = this.CzyZawiasWspawany };
            elemBD.AddToList(pktPrzypX2);
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                ObleTix.Konstrukcje.PozostaleKonstrukcja.Kotwa kot = new ObleTix.Konstrukcje.PozostaleKonstrukcja.Kotwa() { PktWstawienia = pktWstawZawiasP, RodzajZawiasu = rodzajZawiasow, ZawiasyPrawe = true };
                elemBD.AddToList(kot);
            }
            ObleTix.Konstrukcje.PozostaleKonstrukcja.Zawias pktPrzypX2P2 = new ObleTix.Konstrukcje.PozostaleKonstrukcja.Zawias() { pktWstawienia = pktWstawZawiasP2, typMontazu = this.typMontazuFurtkaBrama, rodzajZawiasu = this.rodzajZawiasow, ZawiasyPrawe = true, KierunekOtwierania = this.GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(), PrzestrzenNaZawias = DZawias, ZawiasWspawany = this.CzyZawiasWspawany };
            elemBD.AddToList(pktPrzypX2P2);
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                ObleTix.Konstrukcje.PozostaleKonstrukcja.Kotwa kot = new ObleTix.Konstrukcje.PozostaleKonstrukcja.Kotwa() { PktWstawienia = pktWstawZawiasP2, RodzajZawiasu = rodzajZawiasow, ZawiasyPrawe = true };
                elemBD.AddToList(kot);
            }

            // Same two-hinge or three-hinge rule as on the left wing.
            if(H > 1690 && L > 5500)
            {
                ObleTix.Konstrukcje.PozostaleKonstrukcja.Zawias pktPrzypX2P3 = new ObleTix.Konstrukcje.PozostaleKonstrukcja.Zawias() { pktWstawienia = pktWstawZawiasP3, typMontazu = this.typMontazuFurtkaBrama, rodzajZawiasu = this.rodzajZawiasow, ZawiasyPrawe = true, KierunekOtwierania = this.GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(), PrzestrzenNaZawias = DZawias, ZawiasWspawany = this.CzyZawiasWspawany };
                elemBD.AddToList(pktPrzypX2P3);
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
                {
                    ObleTix.Konstrukcje.PozostaleKonstrukcja.Kotwa kot = new ObleTix.Konstrukcje.PozostaleKonstrukcja.Kotwa() { PktWstawienia = pktWstawZawiasP3, RodzajZawiasu = rodzajZawiasow, ZawiasyPrawe = true };
                    elemBD.AddToList(kot);
                }
            }
            // xWPrawy = X + L - DZawias - DRamy, the left edge of the right outer profile, whose
            // right edge therefore stops at the hinge space.
            var pro5P = new ObleTix.Konstrukcje.Rama.ProfilZewSP() { XWstaw = xWPrawy, DlugoscProfil = H, PrzekrojProfil = this.PrzekrojKonstrukcji, RysowacWypelnienie = true, SzerokoscProfil = DRamy, YDolnejKrawedzi = y + h };
            var zakompro1P = new ObleTix.Konstrukcje.Pozostale.ZakonczeniePreta(new System.Windows.Point(xWPrawy + DRamy / 2, y)) { grot = Grot.ALParametryczne, szerokoscZaslepki = DRamy, wysokoscParametryczna = wysZaslepProfilOdZawias };
            zakompro1P = zakompro1P.WybierzZakonczeniePreta();
            elemBD.AddToList(pro5P);
            elemBD.AddToList(zakompro1P);
            // The inner profile starts SsP before the outer profile's right edge. With X=0,
            // L=4000, hinge space 60 and SsP=1930 the right wing spans 2010 to 3940, leaving a 20
            // gap after the left wing's 1990.
            var pro4 = new ObleTix.Konstrukcje.Rama.ProfilWewSP() { XWstaw = xWPrawy + DRamy - SsP, DlugoscProfil = H, PrzekrojProfil = this.PrzekrojKonstrukcji, RysowacWypelnienie = true, SzerokoscProfil = DRamyProfilSrodkowy, YDolnejKrawedzi = y + H };
            var zakomppro4 = new ObleTix.Konstrukcje.Pozostale.ZakonczeniePreta(new System.Windows.Point(xWPrawy + DRamy - SsP + DRamyProfilSrodkowy / 2, y)) { grot = Grot.ALParametryczne, szerokoscZaslepki = DRamyProfilSrodkowy, wysokoscParametryczna = wysZaslepProfilOdKlam };
            zakomppro4 = zakomppro4.WybierzZakonczeniePreta();
            elemBD.AddToList(pro4);
            elemBD.AddToList(zakomppro4);
            // The negative drawn length mirrors the left bottom profile from the right-hand start
            // point, and the field width SoP equals SoL.
            var pro6 = new ObleTix.Konstrukcje.Rama.ProfilDolnySP() { XWstaw = xWPrawy, DlugoscProfil = -SoP, PrzekrojProfil = "40x40x2.0", RysowacWypelnienie = true, SzerokoscProfil = DRamyDol, YDolnejKrawedzi = y + H - this.odsunYDol };
            elemBD.AddToList(pro6);
            if (ilePol > 1)
            {
                // The post sits one field plus its own width left of xWPrawy, the mirror of the
                // left post.
                var pro9 = new ObleTix.Konstrukcje.Rama.ProfilRamyPionowyWzmacniajacySP() { XWstaw = xWPrawy - szerPola - DRamy, DlugoscProfil = Hprofile, PrzekrojProfil = this.PrzekrojKonstrukcji, RysowacWypelnienie = true, SzerokoscProfil = DRamy, YDolnejKrawedzi = y + H - this.odsunYDol - DRamyDol };
                elemBD.AddToList(pro9);
            } 
            // The right wing's fields are laid out leftwards, starting at the outer profile.
            double xWPol1 = xWPrawy;
            ObleTix.Konstrukcje.Wypelnienie.CeownikWypelnieniaPionowy pol10;
            ObleTix.Konstrukcje.Pozostale.ZakonczeniePreta zakompol10;
            for (int i = 0; i < ilePol; i++)
            {
                // Channels mirror the left wing: one ends at xWPol1 and one starts szerPola to its
                // left.
                pol10 = RysujCeownikWypelnienia(xWPol1 - szerokoscProfilu, y + h - DRamyDol, Hprofile, szerokoscProfilu, "Profil 40x40");
                zakompol10 = new ObleTix.Konstrukcje.Pozostale.ZakonczeniePreta(new System.Windows.Point(xWPol1 - szerokoscProfilu / 2, y)) { grot = Grot.ALParametryczne, szerokoscZaslepki = szerokoscProfilu, wysokoscParametryczna = wysZaslepProfilWypel };
                zakompol10 = zakompol10.WybierzZakonczeniePreta();
                elemBD.AddToList(pol10);
                elemBD.AddToList(zakompol10);

                pol10 = RysujCeownikWypelnienia(xWPol1 - szerPola, y + h - DRamyDol, Hprofile, szerokoscProfilu, "Profil 40x40");
                zakompol10 = new ObleTix.Konstrukcje.Pozostale.ZakonczeniePreta(new System.Windows.Point(xWPol1 - szerPola + szerokoscProfilu / 2, y)) { grot = Grot.ALParametryczne, szerokoscZaslepki = szerokoscProfilu, wysokoscParametryczna = wysZaslepProfilWypel };
                zakompol10 = zakompol10.WybierzZakonczeniePreta();
                elemBD.AddToList(pol10);
                elemBD.AddToList(zakompol10);

                yDol = 0.0;
                double SzerokoscPozioma24 = szerProfilWyp - this.wysokoscScietejCzesciProfila;
                if (ilPretNiestandardowych == 0)
                {
                    for (int j = 0; j < ile; j++)
                    {
                        if (j == 0)
                        {
                            yDol = y + h - DRamyDol - wysokoscScietejCzesciProfila;
                        }
                        else
                        {
                            yDol -= (rozstaw + szerProfilWyp);
                        }
                        ObleTix.Konstrukcje.Wypelnienie.KsztaltownikPoziomy pol24 = new ObleTix.Konstrukcje.Wypelnienie.KsztaltownikPoziomy();
                        // Same colouring rules as the left wing; the drawn length is negative to
                        // run leftwards, while the real length stays positive.
                        if (this.KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && ile == this.IloscCeownikow)
                        {
                            pol24 = new ObleTix.Konstrukcje.Wypelnienie.KsztaltownikPoziomy
                            {
                                XWstaw = xWPol1 - szerokoscProfilu,
                                YDolnejKrawedzi = yDol,
                                DlugoscKszt = -szerPola + 2 * szerokoscProfilu,
                                DlugoscRzeczywista = szerPola - 2 * szerokoscProfilu + 2 * wsuniecieProfliWyp,
                                Przekroj = "104x20x1.5",
                                RysowacWypelnienie = true,
                                SzerokoscKszt = SzerokoscPozioma24,
                                Kolor = System.Windows.Media.Brushes.DarkGray,
                                czyRomb = profilPoziomyWypelnieniaRomb,
                                dlugoscScieciaDol = wysokoscScietejCzesciProfila,
                                KolorSciecia = this.cieniowanieProfilaPoziomego
                            }; //Te proliw poziome nagłowicowe
                        }
                        else if (this.KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && j > ile - 2 - this.IloscCeownikow && j < ile - 1)
                        {
                            pol24 = new ObleTix.Konstrukcje.Wypelnienie.KsztaltownikPoziomy
                            {
                                XWstaw = xWPol1 - szerokoscProfilu,
                                YDolnejKrawedzi = yDol,
                                DlugoscKszt = -szerPola + 2 * szerokoscProfilu,
                                DlugoscRzeczywista = szerPola - 2 * szerokoscProfilu + 2 * wsuniecieProfliWyp,
                                Przekroj = "104x20x1.5",
                                RysowacWypelnienie = true,
                                SzerokoscKszt = SzerokoscPozioma24,
                                Kolor = System.Windows.Media.Brushes.DarkGray,
                                czyRomb = profilPoziomyWypelnieniaRomb,
                                dlugoscScieciaDol = wysokoscScietejCzesciProfila,
                                KolorSciecia = this.cieniowanieProfilaPoziomego
                            }; //Te profile poziome na dolne wypełnienie - wyróżnionymi proflami
                        }
                        else
                        {
                            // Default-colour horizontal, the same as the two branches above apart
                            // from Kolor.
                            pol24 = new ObleTix.Konstrukcje.Wypelnienie.KsztaltownikPoziomy { XWstaw = xWPol1 - szerokoscProfilu, YDolnejKrawedzi = yDol, DlugoscKszt = -szerPola + 2 * szerokoscProfilu, DlugoscRzeczywista = szerPola - 2 * szerokoscProfilu + 2 * wsuniecieProfliWyp, Przekroj = "104x20x1.5", RysowacWypelnienie = true, SzerokoscKszt = SzerokoscPozioma24, czyRomb = profilPoziomyWypelnieniaRomb, dlugoscScieciaDol = wysokoscScietejCzesciProfila, KolorSciecia = this.cieniowanieProfilaPoziomego };
                        }
                        elemBD.AddToList(pol24);
                    }
                }
                // Steps left past the field and the reinforcing post to the next field.
                xWPol1 -= (szerPola + DRamy);
            }
            // Channel-strip mounting adds a 20-wide mounting channel flush with each outer end of
            // the gate.
            if (this.typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                var ceow1 = new ObleTix.Konstrukcje.PozostaleKonstrukcja.CeownikMontazowyZawias() { XWstaw = this.PktWstaw.X, DlugoscCeownik = H, SzerokoscCeownik = 20, YDolnejKrawedzi = y + H, PrzekrojCeownik = "60x20", RysowacWypelnienie = true };
                elemBD.AddToList(ceow1);

                var ceow2 = new ObleTix.Konstrukcje.PozostaleKonstrukcja.CeownikMontazowyZawias() { XWstaw = L + this.PktWstaw.X - 20, DlugoscCeownik = H, SzerokoscCeownik = 20, YDolnejKrawedzi = y + H, PrzekrojCeownik = "60x20", RysowacWypelnienie = true };
                elemBD.AddToList(ceow2);
            }

            // Manual gates, and drive-ready gates with a lock, get the cut closing angle at the
            // inner edge of the wing opposite the active one. An active left wing puts it at the
            // right wing's inner profile and marks the handle on the left wing.
            if (this.NapedBramy == RodzajNapeduBramy.Reczna || (this.NapedBramy == RodzajNapeduBramy.PodNaped && this.zamek != RodzajZamka.brak))
            {
                ObleTix.Konstrukcje.Rama.KatownikDomykajacyWyciety domykacz = new ObleTix.Konstrukcje.Rama.KatownikDomykajacyWyciety() { XWstaw = this.AktywneSkrzydloBD == SkrzydloAktywne.L ? xWPrawy + DRamy - SsP : xZawias + SsL, YDolnejKrawedzi = PktWstaw.Y + H, HKlamki = Hk, DlugoscProfil = H, RysowacWypelnienie = true, SzerokoscProfil = this.LKatownikDomyk, klamkaNaSkrzydleLewym = this.AktywneSkrzydloBD == SkrzydloAktywne.L, PrzekrojProfil = this.ProfilKatownikDomyk };
                elemBD.AddToList(domykacz);
            }
            else
            {
                // Otherwise a plain closing angle is placed at the gap: with an active left wing
                // it ends at the right wing's inner edge, and otherwise it starts at the left
                // wing's inner edge.
                System.Windows.Point pktWstawKatownikDomyk = new System.Windows.Point(0, 0);
                if(this.AktywneSkrzydloBD == SkrzydloAktywne.L)
                {
                    pktWstawKatownikDomyk = new System.Windows.Point(PktWstaw.X + L / 2 + SMiedzySkrzydl / 2 - LKatownikDomyk, PktWstaw.Y + H);
                }
                else
                {
                    pktWstawKatownikDomyk = new System.Windows.Point(PktWstaw.X + L / 2 - SMiedzySkrzydl / 2, PktWstaw.Y + H);
                }
                ObleTix.Konstrukcje.Rama.ProfilRamy domykacz = new ObleTix.Konstrukcje.Rama.KatownikDomykajacy() { XWstaw =pktWstawKatownikDomyk.X, DlugoscProfil = H, PrzekrojProfil = this.ProfilKatownikDomyk, RysowacWypelnienie = true, SzerokoscProfil = LKatownikDomyk, YDolnejKrawedzi = pktWstawKatownikDomyk.Y };
                elemBD.AddToList(domykacz);
            }
            // Same condition as the cut closing angle: only these cases get a lock and handle.
            if (this.NapedBramy == RodzajNapeduBramy.Reczna || (this.NapedBramy == RodzajNapeduBramy.PodNaped && this.zamek != RodzajZamka.brak))
            {
                System.Windows.Point punktWstawieniaKlamkiAntaby = new System.Windows.Point(0, 0);
                bool zamekPrawym = false;
                if(this.AktywneSkrzydloBD == SkrzydloAktywne.L)
                {
                    // The lock point is 24.54 inside the active wing from its edge at the gap, at
                    // Hk above the lower edge; for the left wing the lock is flagged as on the
                    // right.
                    punktWstawieniaKlamkiAntaby = new System.Windows.Point(PktWstaw.X + L / 2 - SMiedzySkrzydl / 2 - 24.540 , PktWstaw.Y + H - Hk);
                    zamekPrawym = true;
                }
                else
                {
                    punktWstawieniaKlamkiAntaby = new System.Windows.Point(PktWstaw.X + L / 2 + SMiedzySkrzydl / 2+ 24.540, PktWstaw.Y + H - Hk);
                    zamekPrawym = false;
                }
                ObleTix.Konstrukcje.PozostaleKonstrukcja.Zamek Zamk= new ObleTix.Konstrukcje.PozostaleKonstrukcja.Zamek() { czyElektrozaczep = false, rodzajKlamki = this.klamka, rodzajZamka = this.zamek, zamekPoPrawej = zamekPrawym, pktWstawienia = punktWstawieniaKlamkiAntaby };
                elemBD.AddToList(Zamk);
                // A pull handle is added as a separate part at the same point as the lock, on the
                // same side.
                if(this.klamka == RodzajKlamki.Antaba)
                {
                    ObleTix.Konstrukcje.PozostaleKonstrukcja.Antaba anta = new ObleTix.Konstrukcje.PozostaleKonstrukcja.Antaba() { pktWstawienia = punktWstawieniaKlamkiAntaby, antabaPoPrawej = this.AktywneSkrzydloBD == SkrzydloAktywne.L };
                    elemBD.AddToList(anta);
                }
            }
           
            // Hinge masks are 80 wide and flush with both gate ends: xZawias - DZawias equals
            // PktWstaw.X, and the right one starts at PktWstaw.X + L - 80.
            if (this.CzyRysowacKatownikMaskujacyBramaDwuskrzydlowa())
            {
                var ceow3 = new ObleTix.Konstrukcje.PozostaleKonstrukcja.MaskownicaZawiasow() { XWstaw = xZawias-DZawias, YDolnejKrawedzi = y + H, DlugoscCeownik = H, PrzekrojCeownik = "80x30x2.0", SzerokoscCeownik = 80, RysowacWypelnienie = true };
                elemBD.AddToList(ceow3);
                var ceow4 = new ObleTix.Konstrukcje.PozostaleKonstrukcja.MaskownicaZawiasow() { XWstaw = xWPrawy + DRamy + DZawias - 80, YDolnejKrawedzi = y + H, DlugoscCeownik = H, PrzekrojCeownik = "80x30x2.0", SzerokoscCeownik = 80, RysowacWypelnienie = true };
                elemBD.AddToList(ceow4);
            }
            // The mailbox is added only when one was chosen; its size comes from the chosen type
            // and the custom dimensions.
            if (this.SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                ObleTix.Konstrukcje.Pozostale.SkrzynkaNaListy skrzynka = new ObleTix.Konstrukcje.Pozostale.SkrzynkaNaListy(this.SkrzynkaPocztowa, this.SkrzynkaPocztowaInnaWymiary);
                double ySkrzynki;
                // Gates up to 1600 high hang the box just below the top, 185 down. Taller ones
                // raise it above the bottom profile, o1 and nine 100-wide profiles with eight zero
                // spacings, minus the box height.
                if (H <= 1600)
                {
                    ySkrzynki = y + odsunYGora + DRamy;
                }
                else
                {
                     //ostatnia sekcja wypelnienia
                    ySkrzynki = y + h - this.odsunYDol - this.DRamy - this.o1 - 8 * this.rozstaw - 9 * szerProfilWyp - skrzynka.GetWysokoscSkrzynki;
                }
                var xSkrzynki = 0.0;
                var xPola = 0.0;
                var szerokoscPola = 0.0;
                // A position name containing "SL" puts the box in the left field; any other puts
                // it in the right field, passed as xWPrawy and SoP.
                if (this.PolozenieSkrzynki.ToString().Contains("SL"))
                {
                    xPola = xZawias + DRamy;
                    szerokoscPola = SoL;
                }
                else
                {
                    xPola = xWPrawy;
                    szerokoscPola = SoP;
                }
                // The base class centres or aligns the box within the chosen field for a
                // horizontal pattern, using the box width.
                xSkrzynki = this.WyznaczXPolozeniaSkrzynka(xPola, skrzynka.GetSzerokoscSkrzynki, szerokoscPola, RodzajWzoru.poziomy);

                skrzynka.pktWstawienia = new System.Windows.Point(xSkrzynki, ySkrzynki);
                skrzynka.TekstWarstwaJezykowa = this.StringSkrzynkaPocztowa;
                elemBD.AddToList(skrzynka);
            }

            return elemBD;
        }

        /// <summary>
        /// Builds one vertical fill channel whose drawn and real lengths are both the given length,
        /// with its lower edge at YWstaw.
        /// </summary>
        private ObleTix.Konstrukcje.Wypelnienie.CeownikWypelnieniaPionowy RysujCeownikWypelnienia(double XWstaw, double YWstaw, double Dlugosc, double szerokosc, string przekroj)
        {
            return new ObleTix.Konstrukcje.Wypelnienie.CeownikWypelnieniaPionowy()
            {
                XWstaw = XWstaw,
                YDolnejKrawedzi = YWstaw,
                DlugoscRys = Dlugosc,
                DlugoscRzeczywista = Dlugosc,
                RysowacWypelnienie = true,
                Przekroj = przekroj,
                SzerokoscRys = szerokosc
            }; //Obiekt profila wypelnieniowego

        }
    }

}
