/*
 * Builds the drawing of a two-wing gate with horizontal slats from parameters that
 * DekodujParametryXML reads out of the XML object. The constructor fixes the hinge mounting type,
 * frame sizes, wing widths, handle height and field split in LiczParametry, then counts the slats;
 * GetElementKonstrukcji reads those shared inherited fields to fill one ElementKonstrukcji. It
 * draws the left wing from its hinge side to the right with positive lengths, and the right wing
 * from its hinge side to the left, with negative drawn lengths. It then adds the closing angle,
 * lock, masking channels and mailbox. LiczParametry must run before the slat count and before
 * drawing, because both read the widths it sets.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using static ObleTix.Konstrukcje.PozostaleKonstrukcja.Zawias;

namespace ObleTix.Wzory.TrawertynAL400
{
    public class BramaDwuskrzydlowa : TrawertynAL400Main
    {
        /// <summary>
        /// Element being assembled by GetElementKonstrukcji; each call replaces it with a new
        /// instance, so earlier results are not reused.
        /// </summary>
        private ElementKonstrukcji elemBD;

        /// <summary>
        /// Distance of the bottom hinge above the bottom edge (185). It also places the middle
        /// hinge, which sits 185 + 360 = 545 below the top edge.
        /// </summary>
        private int odsuniecieZawiasDolny;

        /// <summary>
        /// Distance of the top hinge below the top edge (180).
        /// </summary>
        private int odsuniecieZawiasGorny;

        private int DPoprzeczkiPodNaped;

        /// <summary>
        /// Width of the middle (meeting) profile of each wing (80). The horizontal layout subtracts
        /// it together with DRamy from the wing width.
        /// </summary>
        private int DRamyProfilSrodkowy;

        /// <summary>
        /// Set only when the mounting type arrives as slupekMurkowy. LiczParametry then replaces
        /// that type, so this flag alone keeps the extra 40 added to the hinge space and the hinge
        /// position.
        /// </summary>
        private bool slupekMurkowy;
        private readonly System.Windows.Media.Brush kolorAntaby = System.Windows.Media.Brushes.Gray;

        /// <summary>
        /// The order matters. The XML must be decoded before LiczParametry uses its values, and the
        /// slat count runs last because it uses rozstaw and the widths computed there.
        /// </summary>
        public BramaDwuskrzydlowa(object xml)
        {
            DekodujParametryXML(xml);
            LiczParametry();
            // PoliczProfileWypelnienia is evaluated twice, once for each tuple item. Item1 is the
            // slat count used as n when drawing, and Item2 decides whether the right wing gets
            // slats.
            this.ilPret = this.PoliczProfileWypelnienia().Item1;
            this.ilPretNiestandardowych = this.PoliczProfileWypelnienia().Item2;
        }

        /// <summary>
        /// Turns the decoded parameters into the fixed profile sizes and derived dimensions that
        /// both the slat count and GetElementKonstrukcji read.
        /// </summary>
        private void LiczParametry()
        {
            // The mounting type is rewritten in a chain, so the order of these checks counts.
            // slupekMurkowy first becomes zawiasy180, which the next check turns into
            // zawiasyTrzpieniowe. Whatever the type is by then, an opening direction of NaUlice
            // turns it into zawiasyTrzpienioweWklejane, even listwyCeownikowe.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.slupekMurkowy)
            {
                slupekMurkowy = true;
                typMontazuFurtkaBrama = TypMontazuFurtkaBrama.zawiasy180;
            }
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
            {
                typMontazuFurtkaBrama = TypMontazuFurtkaBrama.zawiasyTrzpieniowe;
            }
            if (GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180() == Zawias.KierunkiOtwierania.NaUlice)
            {
                typMontazuFurtkaBrama = TypMontazuFurtkaBrama.zawiasyTrzpienioweWklejane;
            }
            // Fixed sizes for this pattern. Fill channels are 40 wide, slats 200 high with a 20
            // gap, and the bottom profile sits 5 above the bottom edge.
            szerokoscProfilu = 40;
            odsunYDol = 5;
            odsunYGora = 5;
            szerProfilWyp = 200;
            rozstaw = 20;

            WyznaczRodzajZawiasowBDWzoryPoziome();
            // The outer frame profile is 180 wide, and the bottom profile uses the same 180 as its
            // depth. Slats and channels stand on PktWstaw.Y + H - DRamyDol.
            DRamy = 180;
            DRamyProfilSrodkowy = 80;
            DRamyDol = DRamy;
            wsuniecieProfliWyp = 30;
            // Each slat end goes 30 into the vertical channel. This is why a slat's real length is
            // 60 longer than its drawn length.
            odsuniecieZawiasDolny = 185;
            odsuniecieZawiasGorny = 180;
            // The gap between the wings must be known before SsL, because the two wings and the
            // gap share the width L.
            SMiedzySkrzydl = ZwrocWielkoscOdstepuMiedzySkrzydlamiBramy();
            this.DZawias = GetPrzestrzenNaZawias();
            // A masonry post needs 40 more room on each side than the hinge space returned for the
            // current type.
            if (slupekMurkowy)
                DZawias += 40;
            // Wing width is half the gate minus half the gap and the hinge space. For example, L =
            // 4000, a gap of 20 and DZawias of 50 give SsL = 2000 - 10 - 50 = 1940. The right wing
            // mirrors the left.
            SsL = L / 2 - SMiedzySkrzydl / 2.0 - DZawias;
            SsP = SsL;
            // Open (fill) width inside a wing, between the 180 outer profile and the 80 middle
            // profile. With SsL = 1940 this is 1940 - 180 - 80 = 1680.
            SoL = SsL - DRamy - DRamyProfilSrodkowy;
            SoP = SoL;
            // Handle height depends on gate height H. Up to 1210 it drops mm for mm from 940, so H
            // = 1000 gives 940 - 210 = 730. Between 1210 and 1690 it is 1020, and from 1690 upward
            // it is 1110. The lock is later drawn Hk above the bottom edge.
            if (H <= 1210)
            {
                Hk = 940 - (1210 - H);
            }
            else if (H > 1210 && H < 1690)
            {
                Hk = 1020;
            }
            else
            {
                Hk = 1110;
            }
            // A gate with a drive, or prepared for one with no lock, gets a 30 wide closing angle.
            // A manual gate, or one prepared for a drive with a lock, gets a 50 wide one.
            if (NapedBramy == RodzajNapeduBramy.Naped ||
                (NapedBramy == RodzajNapeduBramy.PodNaped && zamek == RodzajZamka.brak))
            {
                LKatownikDomyk = 30;
                ProfilKatownikDomyk = "30x30x3.0";
            }
            else
            {
                LKatownikDomyk = 50;
                if (DRamy == 40)
                {
                    ProfilKatownikDomyk = "50x43x3.0";
                }
                else
                {
                    ProfilKatownikDomyk = "50x53x3.0";
                }
            }
            HkatownikDomyk = H;

            DPoprzeczkiPodNaped = 100;
            // Gates wider than 5000 split each wing's fill into two fields with a 180 reinforcing
            // post between them. For L = 6000, gap 20 and DZawias 50: SoL = 2680, so szerPola =
            // 1340 - 90 = 1250, and 1250 + 180 + 1250 = 2680.
            ilePol = 1;
            szerPola = SoL;
            if (L > 5000)
            {
                ilePol = 2;
                szerPola = SoL / 2.0 - DRamy / 2;
            }

        }

        /// <summary>
        /// Sets o1 to 30 and returns the tuple from PoliczTrawertyn400ALU for this gate type with
        /// the 20 slat gap. o1 is also read later in the mailbox height formula.
        /// </summary>
        private (int, int) PoliczProfileWypelnienia()
        {
            o1 = 30;

            return this.PoliczTrawertyn400ALU(rozstaw, TypElementu.BramaDwuskrzydlowa);
        }

        /// <summary>
        /// Builds the whole drawing. Hinges, frame, fields and slats go in first for the left wing
        /// and then for the right, followed by the closing angle, lock, masking channels and
        /// mailbox. The order of AddToList calls is the order of the element's list.
        /// </summary>
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            this.elemBD = new ElementKonstrukcji();
            int n = this.ilPret;
            this.DodajWartoscDoSlownikaZmienneElementy(this.elemBD, ZmienneElementy.IlePretow, n);
            // When the parameters fail validation, the element gets only the marker for individual
            // elaboration and is returned without any of the geometry below.
            if (!this.SprawdzPoprawnosc(ref this.elemBD))
            {
                this.elemBD.AddToListaPrymitywow(this.RysujDoIndywidualnegoOpracowania());
                return this.elemBD;
            }
            // The left wing's outer profile starts right after the hinge space, which covers the
            // extra 40 for a masonry post. Every other left-wing x is measured from here.
            double XWstawRamyL = this.PktWstaw.X + this.DZawias;
            Point pktWstawieniaZawiasLGora = new Point(0, 0);
            Point pktWstawieniaZawiasLDol = new Point(0, 0);
            Point pktWstawieniaZawiasLSrodek = new Point(0, 0);
            // The left hinge x starts at the gate's outer edge. It moves in 40 for a masonry post
            // and by the full hinge space only when the type is zawiasy180 at this point.
            double x = this.PktWstaw.X;
            if (slupekMurkowy)
            {
                x += 40;
            }
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
            {
                x += DZawias;
            }

            // y grows downward: the top edge is PktWstaw.Y and the bottom edge is PktWstaw.Y + H.
            // The top hinge is therefore 180 below the top, and the bottom hinge 185 above the
            // bottom.
            pktWstawieniaZawiasLGora = new Point(x, PktWstaw.Y + odsuniecieZawiasGorny);  //odsuniecieZawiasGorny
            pktWstawieniaZawiasLDol = new Point(x, PktWstaw.Y + H - odsuniecieZawiasDolny); //odsuniecieZawiasDolny
            // The middle hinge is placed 545 below the top edge whatever H is. It is added only
            // for tall, wide gates.
            pktWstawieniaZawiasLSrodek = new Point(x, PktWstaw.Y + odsuniecieZawiasDolny + 360);
            Zawias zawiasLGora = new Zawias
            {
                pktWstawienia = pktWstawieniaZawiasLGora,
                typMontazu = this.typMontazuFurtkaBrama,
                rodzajZawiasu = this.rodzajZawiasow,
                ZawiasyPrawe = false,
                PrzestrzenNaZawias = DZawias,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                ZawiasWspawany = CzyZawiasWspawany,
            };
            this.elemBD.AddToList(zawiasLGora);
            // Cement anchors accompany a hinge only for the zawiasyWklejane type.
            // zawiasyTrzpienioweWklejane, set by LiczParametry for NaUlice, gets none.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa cementowyLGora = new Kotwa
                {
                    PktWstawienia = pktWstawieniaZawiasLGora,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false
                };
                elemBD.AddToList(cementowyLGora);
            }
            Zawias zawiasLDol = new Zawias
            {
                pktWstawienia = pktWstawieniaZawiasLDol,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = false,
                PrzestrzenNaZawias = DZawias,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                ZawiasWspawany = CzyZawiasWspawany,
            };
            this.elemBD.AddToList(zawiasLDol);
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa cementowyLDol = new Kotwa
                {
                    PktWstawienia = pktWstawieniaZawiasLDol,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false
                };
                elemBD.AddToList(cementowyLDol);
            }
            // A third hinge per wing is added only when H exceeds 1690 and L exceeds 5500. Both
            // limits are strict.
            if (H > 1690 && L > 5500)
            {
                Zawias zawiasLSrodek = new Zawias
                {
                    pktWstawienia = pktWstawieniaZawiasLSrodek,
                    typMontazu = typMontazuFurtkaBrama,
                    rodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false,
                    PrzestrzenNaZawias = DZawias,
                    KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                    ZawiasWspawany = CzyZawiasWspawany,
                };
                this.elemBD.AddToList(zawiasLSrodek);
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
                {
                    Kotwa cementowyLSrodek = new Kotwa
                    {
                        PktWstawienia = pktWstawieniaZawiasLSrodek,
                        RodzajZawiasu = rodzajZawiasow,
                        ZawiasyPrawe = false
                    };
                    elemBD.AddToList(cementowyLSrodek);
                }
            }
            // The outer hinge-side profile runs the full height H, is DRamy wide, and has its
            // bottom edge on the gate's bottom edge.
            ProfilZewSL profilZewLewa = new ProfilZewSL
            {
                XWstaw = XWstawRamyL,
                DlugoscProfil = H,
                PrzekrojProfil = this.PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y+H
            };
            ZakonczeniePreta zakonczenieRamyLewej = new ZakonczeniePreta(new Point(XWstawRamyL + DRamy / 2, PktWstaw.Y))
            {
                grot = Grot.ALParametryczne,
                szerokoscZaslepki = DRamy,
                wysokoscParametryczna = wysZaslepProfilOdZawias
            };
            // WybierzZakonczeniePreta returns the cap that is actually added; its result replaces
            // the object built above. The same pattern repeats for every cap below.
            zakonczenieRamyLewej = zakonczenieRamyLewej.WybierzZakonczeniePreta();
            elemBD.AddToList(profilZewLewa);
            elemBD.AddToList(zakonczenieRamyLewej);
            // The middle profile starts after the outer profile and the open width. The left wing
            // therefore spans XWstawRamyL to XWstawRamyL + 180 + SoL + 80, which equals SsL.
            ProfilWewSL profilLewySrod = new ProfilWewSL
            {
                XWstaw = XWstawRamyL + DRamy + SoL,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamyProfilSrodkowy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };
            ZakonczeniePreta zakonczenieProfilSrod = new ZakonczeniePreta(new Point(XWstawRamyL + DRamy + SoL + DRamyProfilSrodkowy / 2, PktWstaw.Y))
            {
                grot = Grot.ALParametryczne,
                szerokoscZaslepki = DRamyProfilSrodkowy,
                wysokoscParametryczna = wysZaslepProfilOdKlam,
            };
            zakonczenieProfilSrod = zakonczenieProfilSrod.WybierzZakonczeniePreta();
            elemBD.AddToList(profilLewySrod);
            elemBD.AddToList(zakonczenieProfilSrod);
            // The bottom profile fills only the open width SoL between the outer and middle
            // profiles. Its bottom edge is raised 5 above the gate's bottom edge.
            ProfilDolnySL profilLewyDol = new ProfilDolnySL
            {
                XWstaw = XWstawRamyL + DRamy,
                DlugoscProfil = SoL,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamyDol,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol
            };
            elemBD.AddToList(profilLewyDol);
            // With two fields, the reinforcing post stands right after the first field. It sits on
            // the bottom profile and has the fill height Hprofile.
            if (ilePol > 1)
            {
                ProfilRamyPionowy prosty = new ProfilRamyPionowyWzmacniajacySL
                {
                    XWstaw = XWstawRamyL + DRamy + szerPola,
                    DlugoscProfil = Hprofile,
                    PrzekrojProfil = this.PrzekrojKonstrukcji,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy,
                    YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol - DRamyDol
                };
                elemBD.AddToList(prosty);
            }
            // x1 walks the left edge of each field, starting at the inner face of the outer
            // profile.
            double x1 = XWstawRamyL + DRamy;
            for (int i = 0; i < ilePol; i++)
            {
                // Each field is bounded by two 40 wide vertical channels, one at its left edge and
                // one 40 short of its right edge. The slats are drawn between them.
                CeownikWypelnieniaPionowy profilWypLJed = RysujCeownikWypelnienia(x1, PktWstaw.Y + H - DRamyDol, Hprofile, this.szerokoscProfilu, "Profil 40x40");
                ZakonczeniePreta zakonczenieWypLJed = new ZakonczeniePreta(new Point(x1 + this.szerokoscProfilu / 2, PktWstaw.Y))
                {
                    grot = Grot.ALParametryczne,
                    szerokoscZaslepki = szerokoscProfilu,
                    wysokoscParametryczna = wysZaslepProfilWypel,
                };
                zakonczenieWypLJed = zakonczenieWypLJed.WybierzZakonczeniePreta();
                elemBD.AddToList(profilWypLJed);
                elemBD.AddToList(zakonczenieWypLJed);
                CeownikWypelnieniaPionowy profilWypLDwa = RysujCeownikWypelnienia(x1 + szerPola - this.szerokoscProfilu, PktWstaw.Y + H - DRamyDol, Hprofile, szerokoscProfilu, "Ceownik 35x35 + Ceownik 25x20");
                ZakonczeniePreta zakonczenieWypLDwa = new ZakonczeniePreta(new Point(x1 + szerPola - this.szerokoscProfilu / 2, PktWstaw.Y))
                {
                    grot = Grot.ALParametryczne,
                    szerokoscZaslepki = szerokoscProfilu,
                    wysokoscParametryczna = wysZaslepProfilWypel,
                };
                zakonczenieWypLDwa = zakonczenieWypLDwa.WybierzZakonczeniePreta();
                elemBD.AddToList(profilWypLDwa);
                elemBD.AddToList(zakonczenieWypLDwa);
                double yPret = 0.0;
                // Slats pair up. mnoznikOdstepu is 1 on every other slat, and only those slats add
                // a rozstaw gap of 20. With an odd count, j = 0 sits on the bottom frame and later slats
                // step up by 220, then 200, then 220, and so on. With an even count, the gap falls
                // on the even slats instead, so the first slat is lifted 20.
                int parzystoscStartowa = ilPret % 2 == 0 ? 1 : 0;
                for (int j = 0; j < n; ++j)
                {
                    int mnoznikOdstepu = j % 2 != parzystoscStartowa ? 1 : 0;
                    if (j == 0)
                    {
                        yPret = this.PktWstaw.Y + this.H - this.DRamyDol - this.rozstaw * mnoznikOdstepu;
                    }
                    else
                    {
                        yPret -= this.rozstaw * mnoznikOdstepu + this.szerProfilWyp;
                    }

                    KsztaltownikPoziomy profilPoziom = new KsztaltownikPoziomy();
                    // Colored slats are used only when a channel color is chosen ("Brak" means
                    // none) and it differs from the product color. If every slat is to be colored
                    // (n == IloscCeownikow), all get DarkGray.
                    if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && n == IloscCeownikow)
                    {
                        profilPoziom = new KsztaltownikPoziomy
                        {
                            XWstaw = x1 + this.szerokoscProfilu,
                            YDolnejKrawedzi = yPret,
                            DlugoscKszt = this.szerPola - 2.0 * this.szerokoscProfilu,
                            DlugoscRzeczywista = this.szerPola - 2.0 * this.szerokoscProfilu + 2.0 * this.wsuniecieProfliWyp,
                            Przekroj = "200x20x1.9",
                            RysowacWypelnienie = true,
                            SzerokoscKszt = this.szerProfilWyp,
                            Kolor = Brushes.DarkGray,
                        };
                    }
                    else if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && n - 1 == IloscCeownikow && j == n - 2)
                    {
                        // When all but one slat is to be colored, slat n - 2 is colored here and
                        // the following branch colors slats 0 to n - 3. The top slat stays plain.
                        // For n = 8 and 7 colored slats, j = 6 is colored here and j = 0..5 below.
                        profilPoziom = new KsztaltownikPoziomy
                        {
                            XWstaw = x1 + this.szerokoscProfilu,
                            YDolnejKrawedzi = yPret,
                            DlugoscKszt = this.szerPola - 2.0 * this.szerokoscProfilu,
                            DlugoscRzeczywista = this.szerPola - 2.0 * this.szerokoscProfilu + 2.0 * this.wsuniecieProfliWyp,
                            Przekroj = "200x20x1.9",
                            RysowacWypelnienie = true,
                            SzerokoscKszt = this.szerProfilWyp,
                            Kolor = Brushes.DarkGray,
                        };
                    }
                    else if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && j > n - 3 - IloscCeownikow && j < n - 2)
                    {
                        // Otherwise exactly IloscCeownikow slats are colored, ending just under
                        // the top two. For n = 8 and IloscCeownikow = 3, j must be greater than 2
                        // and less than 6, so slats 3, 4 and 5 are colored.
                        profilPoziom = new KsztaltownikPoziomy
                        {
                            XWstaw = x1 + this.szerokoscProfilu,
                            YDolnejKrawedzi = yPret,
                            DlugoscKszt = this.szerPola - 2.0 * this.szerokoscProfilu,
                            DlugoscRzeczywista = this.szerPola - 2.0 * this.szerokoscProfilu + 2.0 * this.wsuniecieProfliWyp,
                            Przekroj = "200x20x1.9",
                            RysowacWypelnienie = true,
                            SzerokoscKszt = this.szerProfilWyp,
                            Kolor = Brushes.DarkGray
                        };
                    }
                    else
                    {
                        // The drawn length spans between the two channels, and the real length
                        // adds the 30 that goes into each. With szerPola = 1680 the drawn length
                        // is 1600 and the real length is 1660.
                        profilPoziom = new KsztaltownikPoziomy
                        {
                            XWstaw = x1 + szerokoscProfilu,
                            YDolnejKrawedzi = yPret,
                            DlugoscKszt = this.szerPola - 2.0 * this.szerokoscProfilu,
                            DlugoscRzeczywista = this.szerPola - 2.0 * this.szerokoscProfilu + 2.0 * this.wsuniecieProfliWyp,
                            Przekroj = "200x20x1.9",
                            RysowacWypelnienie = true,
                            SzerokoscKszt = this.szerProfilWyp,
                        };
                    }
                    elemBD.AddToList(profilPoziom);
                }
                // The step skips the field and the 180 reinforcing post, so with two fields the
                // second field starts right after the post.
                x1 += szerPola + DRamy;
            }
            // x2 is the left edge of the right outer profile, mirroring XWstawRamyL from the
            // gate's right end: L - DZawias - DRamy from the left edge.
            double x2 = PktWstaw.X + L - DZawias - DRamy;
            Point pktWstawieniaZawiasPGora = new Point(0, 0);
            Point pktWstawieniaZawiasPDol = new Point(0, 0);
            Point pktWstawieniaZawiasPSrodek = new Point(0, 0);
            // The right hinge x mirrors the left one, measured inward from the gate's right end.
            x = PktWstaw.X + L;
            if (slupekMurkowy)
            {
                x -= 40;
            }
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
            {
                x -= DZawias;
            }
            pktWstawieniaZawiasPGora = new Point(x, PktWstaw.Y + odsuniecieZawiasGorny);
            pktWstawieniaZawiasPDol = new Point(x, PktWstaw.Y + H - odsuniecieZawiasDolny);
            pktWstawieniaZawiasPSrodek = new Point(x, PktWstaw.Y + odsuniecieZawiasDolny + 360); 
            // ZawiasyPrawe is true for every right-wing hinge and anchor, and false for every
            // left-wing one.
            Zawias zawiasPGora = new Zawias
            {
                pktWstawienia = pktWstawieniaZawiasPGora,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = true,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = CzyZawiasWspawany,
            };
            this.elemBD.AddToList(zawiasPGora);
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa cementowyPGora = new Kotwa
                {
                    PktWstawienia = pktWstawieniaZawiasPGora,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true
                };
                elemBD.AddToList(cementowyPGora);
            }
            Zawias zawiasPDol = new Zawias
            {
                pktWstawienia = pktWstawieniaZawiasPDol,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = true,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = CzyZawiasWspawany,
            };
            this.elemBD.AddToList(zawiasPDol);
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa cementowyPDol = new Kotwa
                {
                    PktWstawienia = pktWstawieniaZawiasPDol,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true
                };
                elemBD.AddToList(cementowyPDol);
            }
            if (H > 1690 && L > 5500)
            {
                Zawias zawiasPSrodek = new Zawias
                {
                    pktWstawienia = pktWstawieniaZawiasPSrodek,
                    typMontazu = typMontazuFurtkaBrama,
                    rodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true,
                    KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                    PrzestrzenNaZawias = DZawias,
                    ZawiasWspawany = CzyZawiasWspawany,
                };
                this.elemBD.AddToList(zawiasPSrodek);
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
                {
                    Kotwa cementowyPSrodek = new Kotwa
                    {
                        PktWstawienia = pktWstawieniaZawiasPSrodek,
                        RodzajZawiasu = rodzajZawiasow,
                        ZawiasyPrawe = true
                    };
                    elemBD.AddToList(cementowyPSrodek);
                }
            }
            ProfilZewSP profilZewPrawa = new ProfilZewSP
            {
                XWstaw = x2,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };
            elemBD.AddToList(profilZewPrawa);
            ZakonczeniePreta zakonczenieProfilPrawa = new ZakonczeniePreta(new Point(x2 + DRamy / 2, PktWstaw.Y))
            {
                grot = Grot.ALParametryczne,
                szerokoscZaslepki = DRamy,
                wysokoscParametryczna = wysZaslepProfilOdZawias,
            };
            zakonczenieProfilPrawa = zakonczenieProfilPrawa.WybierzZakonczeniePreta();
            elemBD.AddToList(zakonczenieProfilPrawa);
            // The right middle profile starts SsP to the left of the outer profile's right face.
            // Because SsP = SoP + 180 + 80, its right face lands at x2 - SoP, leaving the open
            // width between it and x2.
            ProfilWewSP profilPrawySrod = new ProfilWewSP
            {
                XWstaw = x2 + DRamy - SsP,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamyProfilSrodkowy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };
            ZakonczeniePreta zakonczenieProfilSrodek = new ZakonczeniePreta(new Point(x2 + DRamy - SsP + DRamyProfilSrodkowy / 2, PktWstaw.Y))
            {
                grot = Grot.ALParametryczne,
                szerokoscZaslepki = DRamyProfilSrodkowy,
                wysokoscParametryczna = wysZaslepProfilOdKlam,
            };
            zakonczenieProfilSrodek = zakonczenieProfilSrodek.WybierzZakonczeniePreta();
            elemBD.AddToList(profilPrawySrod);
            elemBD.AddToList(zakonczenieProfilSrodek);
            // The right bottom profile is anchored at x2 with a negative length, so it runs SoP
            // leftward over the open width.
            ProfilDolnySP profilPrawyDol = new ProfilDolnySP
            {
                XWstaw = x2,
                DlugoscProfil = -SoP,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamyDol,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol,
            };
            elemBD.AddToList(profilPrawyDol);
            if (ilePol > 1)
            {
                // The right reinforcing post mirrors the left one. Its left edge is one field plus
                // its own 180 width to the left of x2.
                ProfilRamyPionowy profilPrawyWzmocniony = new ProfilRamyPionowyWzmacniajacySP
                {
                    XWstaw = x2 - szerPola - DRamy,
                    DlugoscProfil = Hprofile,
                    PrzekrojProfil = PrzekrojKonstrukcji,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy,
                    YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol - DRamyDol,
                };
                elemBD.AddToList(profilPrawyWzmocniony);
            }
            // x3 walks the right edge of each right-wing field, moving leftward from the outer
            // profile.
            double x3 = x2;
            for (int i = 0; i < ilePol; i++)
            {
                // The channels mirror the left wing: one ends at x3 and one starts at x3 -
                // szerPola. Both label strings here are "Profil 40x40".
                CeownikWypelnieniaPionowy profilPraweJedyn = RysujCeownikWypelnienia(x3 - szerokoscProfilu, PktWstaw.Y + H - DRamyDol, Hprofile, this.szerokoscProfilu, "Profil 40x40");
                ZakonczeniePreta zakonczenieProfilPraweJedyn = new ZakonczeniePreta(new Point(x3 - szerokoscProfilu / 2, PktWstaw.Y))
                {
                    grot = Grot.ALParametryczne,
                    szerokoscZaslepki = szerokoscProfilu,
                    wysokoscParametryczna = wysZaslepProfilWypel,
                };
                zakonczenieProfilPraweJedyn = zakonczenieProfilPraweJedyn.WybierzZakonczeniePreta();
                elemBD.AddToList(profilPraweJedyn);
                elemBD.AddToList(zakonczenieProfilPraweJedyn);
                CeownikWypelnieniaPionowy profilPraweDwa = RysujCeownikWypelnienia(x3 - szerPola, PktWstaw.Y + H - DRamyDol, Hprofile, szerokoscProfilu, "Profil 40x40");
                ZakonczeniePreta zakonczenieProfilPraweDwa = new ZakonczeniePreta(new Point(x3 - szerPola + szerokoscProfilu / 2, PktWstaw.Y))
                {
                    grot = Grot.ALParametryczne,
                    szerokoscZaslepki = szerokoscProfilu,
                    wysokoscParametryczna = wysZaslepProfilWypel,
                };
                zakonczenieProfilPraweDwa = zakonczenieProfilPraweDwa.WybierzZakonczeniePreta();
                elemBD.AddToList(profilPraweDwa);
                elemBD.AddToList(zakonczenieProfilPraweDwa);
                double yPret = 0.0;
                int parzystoscStartowa = ilPret % 2 == 0 ? 1 : 0;
                // Right-wing slats are drawn only when the count of non-standard slats is zero.
                // The left-wing loop has no such condition.
                if (ilPretNiestandardowych == 0)
                {
                    for (int j = 0; j < n; ++j)
                    {
                        int mnoznikOdstepu = j % 2 != parzystoscStartowa ? 1 : 0;
                        if (j == 0)
                        {
                            yPret = this.PktWstaw.Y + this.H - this.DRamyDol - this.rozstaw * mnoznikOdstepu;
                        }
                        else
                        {
                            yPret -= this.rozstaw * mnoznikOdstepu + this.szerProfilWyp;
                        }

                        KsztaltownikPoziomy profilPrawyPoziom = new KsztaltownikPoziomy();
                        if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && n == IloscCeownikow)
                        {
                            // The drawn length is negative, so the slat extends leftward from 40
                            // inside x3. The real length stays positive and equals the left
                            // wing's.
                            profilPrawyPoziom = new KsztaltownikPoziomy
                            {
                                XWstaw = x3 - this.szerokoscProfilu,
                                YDolnejKrawedzi = yPret,
                                DlugoscKszt = -szerPola + 2.0 * szerokoscProfilu,
                                DlugoscRzeczywista = this.szerPola - 2.0 * this.szerokoscProfilu + 2.0 * this.wsuniecieProfliWyp,
                                Przekroj = "200x20x1.9",
                                RysowacWypelnienie = true,
                                SzerokoscKszt = this.szerProfilWyp,
                                Kolor = Brushes.DarkGray,
                            };
                        }
                        else if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && n - 1 == IloscCeownikow && j == n - 2)
                        {
                            profilPrawyPoziom = new KsztaltownikPoziomy
                            {
                                XWstaw = x3 - this.szerokoscProfilu,
                                YDolnejKrawedzi = yPret,
                                DlugoscKszt = -szerPola + 2.0 * szerokoscProfilu,
                                DlugoscRzeczywista = this.szerPola - 2.0 * this.szerokoscProfilu + 2.0 * this.wsuniecieProfliWyp,
                                Przekroj = "200x20x1.9",
                                RysowacWypelnienie = true,
                                SzerokoscKszt = this.szerProfilWyp,
                                Kolor = Brushes.DarkGray,
                            };
                        }
                        else if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && j > n - 3 - IloscCeownikow && j < n - 2)
                        {
                            profilPrawyPoziom = new KsztaltownikPoziomy
                            {
                                XWstaw = x3 - this.szerokoscProfilu,
                                YDolnejKrawedzi = yPret,
                                DlugoscKszt = -szerPola + 2.0 * szerokoscProfilu,
                                DlugoscRzeczywista = this.szerPola - 2.0 * this.szerokoscProfilu + 2.0 * this.wsuniecieProfliWyp,
                                Przekroj = "200x20x1.9",
                                RysowacWypelnienie = true,
                                SzerokoscKszt = this.szerProfilWyp,
                                Kolor = Brushes.DarkGray,
                            };
                        }
                        else
                        {
                            profilPrawyPoziom = new KsztaltownikPoziomy
                            {
                                XWstaw = x3 - this.szerokoscProfilu,
                                YDolnejKrawedzi = yPret,
                                DlugoscKszt = -szerPola + 2.0 * szerokoscProfilu,
                                DlugoscRzeczywista = this.szerPola - 2.0 * this.szerokoscProfilu + 2.0 * this.wsuniecieProfliWyp,
                                Przekroj = "200x20x1.9",
                                RysowacWypelnienie = true,
                                SzerokoscKszt = this.szerProfilWyp,
                            };
                        }
                        this.elemBD.AddToList(profilPrawyPoziom);
                    }
                }
                // The step moves left past the field and the reinforcing post, just as x1 moves
                // right on the left wing.
                x3 -= szerPola + DRamy;
            }
            // Mounting channels 20 wide run the full height at both outer edges of the gate. They
            // are drawn only if the type is still listwyCeownikowe after LiczParametry, because
            // NaUlice replaces it.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                CeownikMontazowyZawias ceownikPrzyZawiasie1 = new CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true,
                };
                elemBD.AddToList(ceownikPrzyZawiasie1);
                CeownikMontazowyZawias ceownikPrzyZawiasie2 = new CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X + L - 20,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true,
                };
                elemBD.AddToList(ceownikPrzyZawiasie2);
            }
            if (this.NapedBramy == RodzajNapeduBramy.Reczna
                || (this.NapedBramy == RodzajNapeduBramy.PodNaped && this.zamek != RodzajZamka.brak))
            {
                // A manual gate, or one prepared for a drive with a lock, gets the cut angle that
                // carries the handle at height Hk. Its x is the inner edge of the wing opposite
                // the active one. It uses the 50 width chosen in LiczParametry.
                KatownikDomykajacyWyciety katowniKDomykajacy = new KatownikDomykajacyWyciety
                {
                    XWstaw = this.AktywneSkrzydloBD == SkrzydloAktywne.L ? x2 + DRamy - SsP : XWstawRamyL + SsL,
                    YDolnejKrawedzi = this.PktWstaw.Y + this.H,
                    HKlamki = this.Hk,
                    DlugoscProfil = this.H,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = this.LKatownikDomyk,
                    klamkaNaSkrzydleLewym = this.AktywneSkrzydloBD == SkrzydloAktywne.L,
                    PrzekrojProfil = this.ProfilKatownikDomyk,
                };
                elemBD.AddToList(katowniKDomykajacy);
            }
            else
            {
                // Otherwise a plain closing angle sits in the gap between the wings. Its x makes
                // it end at the right wing's inner edge when the left wing is active, or start at
                // the left wing's inner edge otherwise.
                Point katownikDomykajacyPktWst = new Point(0, 0);
                if (AktywneSkrzydloBD == SkrzydloAktywne.L)
                {
                    // The point is half the gap right of the centre, minus the angle width. For L
                    // = 4000, a gap of 20 and a 30 angle: 2000 + 10 - 30 = 1980 from the left
                    // edge.
                    katownikDomykajacyPktWst = new Point(PktWstaw.X + L / 2 + SMiedzySkrzydl / 2.0 - LKatownikDomyk,
                        PktWstaw.Y + H);
                }
                else
                {
                    katownikDomykajacyPktWst = new Point(PktWstaw.X + L / 2 - SMiedzySkrzydl / 2.0, PktWstaw.Y + H);
                }

                ProfilRamy katownikDomykajacy = new KatownikDomykajacy
                {
                    XWstaw = katownikDomykajacyPktWst.X,
                    DlugoscProfil = H,
                    PrzekrojProfil = ProfilKatownikDomyk,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = LKatownikDomyk,
                    YDolnejKrawedzi = katownikDomykajacyPktWst.Y
                };
                elemBD.AddToList(katownikDomykajacy);
            }
            if (NapedBramy == RodzajNapeduBramy.Reczna
                || (NapedBramy == RodzajNapeduBramy.PodNaped && zamek != RodzajZamka.brak))
            {
                // The lock is placed 24.54 beyond the inner edge of the active wing, toward its
                // middle, and Hk above the bottom edge. The same condition as the cut angle
                // applies, so drive gates without a lock get neither.
                Point katownikDomykajacyPktWst2;
                if (AktywneSkrzydloBD == SkrzydloAktywne.L)
                {
                    katownikDomykajacyPktWst2 = new Point(PktWstaw.X + L / 2 - SMiedzySkrzydl / 2.0 - 24.54, PktWstaw.Y + H - Hk);
                }
                else
                {
                    katownikDomykajacyPktWst2 = new Point(PktWstaw.X + L / 2 + SMiedzySkrzydl / 2.0 + 24.54, PktWstaw.Y + H - Hk);
                }

                // The local named zamek hides the field, so the initializer reads the lock type
                // through this.zamek.
                Zamek zamek = new Zamek
                {
                    czyElektrozaczep = false,
                    rodzajKlamki = this.klamka,
                    rodzajZamka = this.zamek,
                    zamekPoPrawej = AktywneSkrzydloBD == SkrzydloAktywne.L,
                    pktWstawienia = katownikDomykajacyPktWst2,
                };

                this.elemBD.AddToList(zamek);
                // A pull handle of the Antaba kind is added at the same point as the lock, on the
                // same side.
                if (this.klamka == RodzajKlamki.Antaba)
                {
                    Antaba antaba = new Antaba()
                    {
                        pktWstawienia = katownikDomykajacyPktWst2,
                        antabaPoPrawej = AktywneSkrzydloBD == SkrzydloAktywne.L
                    };
                    this.elemBD.AddToList(antaba);
                }
            }

            // When masking is wanted, two 80 wide channels cover the outermost 80 at each side
            // over the full height. XWstawRamyL - DZawias is the left edge, and x2 + DRamy +
            // DZawias - 80 is 80 in from the right edge.
            if (this.CzyRysowacKatownikMaskujacyBramaDwuskrzydlowa())
            {
                MaskownicaZawiasow katownikMaskujacyLewy = new MaskownicaZawiasow
                {
                    XWstaw = XWstawRamyL - DZawias,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H,
                    PrzekrojCeownik = "80x30x2.0",
                    SzerokoscCeownik = 80,
                    RysowacWypelnienie = true,
                };
                elemBD.AddToList(katownikMaskujacyLewy);
                MaskownicaZawiasow katownikMaskujacyPrawy = new MaskownicaZawiasow
                {
                    XWstaw = x2 + DRamy + DZawias - 80,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H,
                    PrzekrojCeownik = "80x30x2.0",
                    SzerokoscCeownik = 80,
                    RysowacWypelnienie = true,
                };
                elemBD.AddToList(katownikMaskujacyPrawy);
            }
            // A mailbox is added only when one is selected. Its size comes from the chosen kind
            // and any custom dimensions.
            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                double ySkrzynki = 0.0;
                double xStartSkrzydla = 0.0;
                double szerokoscSkrzydla = 0.0;
                // On gates up to 1600 high the mailbox sits just below the top offset and the 180
                // frame depth.
                if (H <= 1600)
                {
                    ySkrzynki = PktWstaw.Y + odsunYGora + DRamy;
                }
                else
                {
                    // On taller gates the point is measured up from the bottom edge: the 5 offset,
                    // the 180 frame, o1, eight 20 gaps, nine 200 slats, then the box's own height.
                    // With o1 = 30 the fixed part is 2175.
                    ySkrzynki = PktWstaw.Y + H - odsunYDol - DRamy - o1 - 8 * rozstaw - 9 * szerProfilWyp -
                              skrzynka.GetWysokoscSkrzynki;
                }

                double xSkrzynki = 0.0;
                // The wing is chosen by whether the position's enum name contains "SL". Every
                // other value puts the box on the right wing.
                if (PolozenieSkrzynki.ToString().Contains("SL"))
                {
                    xStartSkrzydla = XWstawRamyL + DRamy;
                    szerokoscSkrzydla = SoL;
                }
                else
                {
                    xStartSkrzydla = x2;
                    szerokoscSkrzydla = SoP;
                }
                // For the right wing the start passed is x2, where its open area meets the outer
                // profile, together with the open width SoP.
                xSkrzynki = this.WyznaczXPolozeniaSkrzynka(xStartSkrzydla, skrzynka.GetSzerokoscSkrzynki, szerokoscSkrzydla,
                    RodzajWzoru.poziomy, 0.0);
                skrzynka.pktWstawienia = new Point(xSkrzynki, ySkrzynki);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemBD.AddToList(skrzynka);
            }

            return this.elemBD;
        }

        /// <summary>
        /// Builds one vertical fill channel. The drawn and real lengths are the same, and YWstaw
        /// becomes its bottom edge.
        /// </summary>
        private CeownikWypelnieniaPionowy RysujCeownikWypelnienia(double XWstaw, double YWstaw, double Dlugosc, double szerokosc, string przekroj)
        {
            return new CeownikWypelnieniaPionowy
            {
                XWstaw = XWstaw,
                YDolnejKrawedzi = YWstaw,
                DlugoscRys = Dlugosc,
                DlugoscRzeczywista = Dlugosc,
                RysowacWypelnienie = true,
                Przekroj = przekroj,
                SzerokoscRys = szerokosc,
            };
        }
    }
}
