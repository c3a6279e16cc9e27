/*
 * Builds the drawing of a single aluminium wicket gate as an ElementKonstrukcji from XML
 * parameters. The constructor decodes the XML. LiczParametry then derives frame, hinge and lock
 * spacing, the clear width So and the lock height Hk. Only after that does
 * PoliczProfileWypelnienia count the fill bars, because it reads values LiczParametry sets.
 * GetElementKonstrukcji validates first, then adds mounting channels, hinges, side, bottom and
 * inner vertical profiles with caps, horizontal fill bars from the bottom up, lock, pull handle,
 * cover, letterbox and wall posts. The sides that carry hinges and lock follow kierunekOtwierania:
 * P_PO and L_UL put the hinges on the left, and L_PO and P_UL put them on the right.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using System.Windows;
using System.Windows.Media;

namespace ObleTix.Wzory.MalachitAL140
{
    public class Furtka : MalachitAL140Main
    {
        /// <summary>
        /// Created anew on each GetElementKonstrukcji call and passed by ref to validation; it
        /// collects every part that is drawn.
        /// </summary>
        private ElementKonstrukcji elemFurtka;

        /// <summary>
        /// Set in LiczParametry when the XML asks for wall-post mounting. The mounting type is
        /// rewritten straight after, so only this flag remembers the 40-wide posts on both sides.
        /// </summary>
        private bool slupekMurkowy;
        private readonly int slupekMurkowySzer = 40;

        private readonly bool profilPoziomyWypelnieniaRomb = true;
        private readonly double profilRombDlugoscSciecia = 20;
        /// <summary>
        /// Cut-off height of each fill bar, set to 20 in LiczParametry. It is subtracted from the
        /// 140 bar width, so each bar is drawn 120 high.
        /// </summary>
        private int wysokosScietejCzesciProfila;
        /// <summary>
        /// Hinge offsets from the bottom and top edges of the gate, set in LiczParametry to 185 and
        /// 180.
        /// </summary>
        private int odsuniecieZawiasDolny;
        private int odsuniecieZawiasGorny;

        /// <summary>
        /// Width of the stop cover angle. It also places the lock and pull handle when the lock is
        /// on the left.
        /// </summary>
        private readonly int szerokoscMaskownicyZderzaka = 60;
        private readonly double przesuniecieMaskownicyX = 2;

        /// <summary>
        /// Frame profile widths: 80 on the lock side and 180 on the hinge side. Which one is drawn
        /// on the left depends on the opening direction.
        /// </summary>
        private int DRamyProfiPrzyKlamce;
        private int DRamyProfiPrzyZawiasie;
        private readonly Brush kolorAntaby = Brushes.Gray;

        /// <summary>
        /// Cap heights chosen per side in GetElementKonstrukcji from the base class hinge-side and
        /// lock-side values.
        /// </summary>
        private double wysokoscZaslepkiProfilLewy;
        private double wysokoscZaslepkiProfilPrawy;

        private readonly int przesuniecieZamkaX = 20;

        public Furtka(object xml)
        {
            // Order matters. LiczParametry reads the decoded dimensions and mounting, and
            // PoliczProfileWypelnienia reads rozstaw and the cut height that LiczParametry sets.
            DekodujParametryXML(xml);
            LiczParametry();
            // Item1 is the standard bar count and Item2 the non-standard one. The call also sets
            // o1 to 30, which the letterbox position uses later.
            this.ilPret = PoliczProfileWypelnienia().Item1;
            this.ilPretNiestandardowych = PoliczProfileWypelnienia().Item2;

        }
        private void LiczParametry()
        {

            szerokoscProfilu = 40;
            odsunYDol = 5;
            odsunYGora = 5;
            wysokosScietejCzesciProfila = 20;
            odstepMiedzyProfilemPierwszymDrugim = 20;

            szerProfilWyp = 140;

            rozstaw = 20;

            WyznaczRodzajZawiasowFurtkaWzoryPoziome();

            // Wall-post mounting is recorded in the flag and then treated as 180-degree hinges,
            // which the next step turns into pin hinges.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.slupekMurkowy)
            {
                slupekMurkowy = true;
                typMontazuFurtkaBrama = TypMontazuFurtkaBrama.zawiasy180;
            }


            // After this step no 180-degree mounting remains. When the hinge opening direction is
            // NaUlice, the type becomes the glued pin variant whatever it was before.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                typMontazuFurtkaBrama = TypMontazuFurtkaBrama.zawiasyTrzpieniowe;
            if (GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180() == Zawias.KierunkiOtwierania.NaUlice)
                typMontazuFurtkaBrama = TypMontazuFurtkaBrama.zawiasyTrzpienioweWklejane;

            // DRamy, the hinge-side width, is also used as the bottom rail height DRamyDol.
            DRamy = 180;
            DRamyProfiPrzyZawiasie = 180;
            DRamyProfiPrzyKlamce = 80;

            DRamyDol = DRamy;
            DZawias = GetPrzestrzenNaZawias();

            // Only the two UL directions keep the space returned by GetPrzestrzenNaZawias; every
            // other direction gets 30.
            if (kierunekOtwierania != KierunekOtwieraniaFurtka.L_UL && kierunekOtwierania != KierunekOtwieraniaFurtka.P_UL)
            {
                DZawias = 30;
            }

            DZamek = GetPrzestrzenNaZderzakFurtka();

            // The 40-wide wall posts sit at both ends, so both side spaces grow by 40.
            if (slupekMurkowy)
            {
                DZawias += slupekMurkowySzer;
                DZamek += slupekMurkowySzer;
            }

            // So is the clear width between the two side frame profiles. For example, L 1200 with
            // DZawias 30 and DZamek 60 gives 1200 - (60 + 30 + 180 + 80) = 850.
            So = L - (DZamek + DZawias + DRamyProfiPrzyZawiasie + DRamyProfiPrzyKlamce);

            // Each fill bar reaches 30 into each inner vertical profile; this changes only its
            // real cut length.
            wsuniecieProfliWyp = 30;

            odsuniecieZawiasDolny = 185;
            odsuniecieZawiasGorny = 180;

            // Hk is the lock height above the bottom edge. Up to 1210 it follows H, so H 1000
            // gives 940 - 210 = 730. Between 1210 and 1690 it is 1020, and from 1690 up it is
            // 1110.
            if (H <= 1210)
                Hk = 940 - (1210 - H);
            else if (H > 1210 && H < 1690)
                Hk = 1020;
            else
                Hk = 1110;

        }


        /// <summary>
        /// Returns the standard and non-standard fill bar counts for a wicket from the bottom
        /// offset o1, the spacing and the cut height.
        /// </summary>
        private (int, int) PoliczProfileWypelnienia()
        {
            o1 = 30;
            return PoliczMalachit_100AL(o1, rozstaw, wysokosScietejCzesciProfila, TypElementu.Furtka);
        }

        /// <summary>
        /// Builds a new element on every call. If validation fails, it returns the element carrying
        /// the error and a placeholder drawing instead of the gate.
        /// </summary>
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            int DRamyFurtki = 0;
            int DRamyZamka = 0;
            int slupek = 0;

            elemFurtka = new ElementKonstrukcji();

            // The non-standard count is recorded only when no standard bars fit. The drawing loop
            // below always uses ilPret, so with zero standard bars no fill bars are drawn.
            if (ilPret == 0 && this.ilPretNiestandardowych != 0)
                DodajWartoscDoSlownikaZmienneElementy(elemFurtka, ZmienneElementy.IlePretow, this.ilPretNiestandardowych);
            else
                DodajWartoscDoSlownikaZmienneElementy(elemFurtka, ZmienneElementy.IlePretow, this.ilPret);




            // Validation runs after the bar count is stored, so the count is also present on the
            // placeholder element.
            if (!SprawdzPoprawnosc(ref elemFurtka))
            {
                elemFurtka.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemFurtka;
            }

            if (slupekMurkowy)
                slupek = slupekMurkowySzer;

            // Xpw is the left outer edge of the gate frame. It lies past the hinge space when the
            // hinges are on the left, and past the stop space when they are on the right.
            double Xpw = PktWstaw.X;

            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                Xpw = PktWstaw.X + DZawias;
                // With hinges on the left, the 180 profile is on the left and the 80 lock-side
                // profile on the right; the caps follow the same sides.
                DRamyFurtki = DRamy;
                DRamyZamka = DRamyProfiPrzyKlamce;

                wysokoscZaslepkiProfilLewy = wysZaslepProfilOdZawias;
                wysokoscZaslepkiProfilPrawy = wysZaslepProfilOdKlam;
            }

            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                Xpw = PktWstaw.X + DZamek;

                // With channel mounting, the left frame moves 20 further right, which is the width
                // of the channel drawn at the left edge.
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                    Xpw = Xpw + 20;

                DRamyFurtki = DRamyProfiPrzyKlamce;
                DRamyZamka = DRamy;
                wysokoscZaslepkiProfilLewy = wysZaslepProfilOdKlam;
                wysokoscZaslepkiProfilPrawy = wysZaslepProfilOdZawias;
            }

            // Two 60x20 channels, each 20 wide and the full gate height, at the outer left and
            // right edges.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                CeownikMontazowyZawias ceownik = new CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };

                elemFurtka.AddToList(ceownik);

                CeownikMontazowyZawias ceownik2 = new CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X + L - 20,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };

                elemFurtka.AddToList(ceownik2);
            }

            // Hinge X starts from the hinge-side outer edge. It moves inward by the wall post
            // width and, for 180-degree mounting, also by the hinge space.
            Point Pz = new Point(0, 0);
            Point PzDol = new Point(0, 0);
            bool czyZawiasyPrawe = false;
            double X = PktWstaw.X;

            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                X = PktWstaw.X;

                if (slupekMurkowy)
                    X = X + slupekMurkowySzer;

                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                    X = X + DZawias;

            }

            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                X = PktWstaw.X + L;

                if (slupekMurkowy)
                    X = X - slupekMurkowySzer;

                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                    X = X - DZawias;

                czyZawiasyPrawe = true;

            }

            // The top hinge sits 180 below the top and the bottom hinge 185 above the bottom edge;
            // both share the same X and side.
            Pz = new Point(X, PktWstaw.Y + odsuniecieZawiasGorny);
            PzDol = new Point(X, PktWstaw.Y + H - odsuniecieZawiasDolny);

            Zawias pzGora = new Zawias
            {
                pktWstawienia = Pz,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = czyZawiasyPrawe,
                PrzestrzenNaZawias = DZawias,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
            };
            elemFurtka.AddToList(pzGora);

            Zawias pzDol = new Zawias
            {
                pktWstawienia = PzDol,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = czyZawiasyPrawe,
                PrzestrzenNaZawias = DZawias,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
            };
            elemFurtka.AddToList(pzDol);

            // Anchors are drawn at the same two hinge points, and only for glued hinges.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa pzGoraZawias = new Kotwa
                {
                    PktWstawienia = Pz,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = czyZawiasyPrawe
                };

                elemFurtka.AddToList(pzGoraZawias);

                Kotwa pzDolZawias = new Kotwa
                {
                    PktWstawienia = PzDol,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = czyZawiasyPrawe
                };

                elemFurtka.AddToList(pzDolZawias);
            }

            // The section string follows the width DRamyFurtki: 80 gives 80x40x2.0 and 180 gives
            // 180x40x2.5.
            ProfilRamy profilRamyLewy =
            new ProfilLewy
            {
                XWstaw = Xpw,
                DlugoscProfil = H,
                SzerokoscProfil = DRamyFurtki,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y + H,
                PrzekrojProfil = DRamyFurtki == DRamyProfiPrzyKlamce ? "80x40x2.0" : "180x40x2.5"

            };

            elemFurtka.AddToList(profilRamyLewy);

            // The cap is centred on the top of the profile. WybierzZakonczeniePreta returns the
            // cap object to draw, so its result replaces the original.
            ZakonczeniePreta zaslepkaLewa = new ZakonczeniePreta
                (new Point(Xpw + DRamyFurtki / 2, PktWstaw.Y))
            {
                grot = Grot.ALParametryczne, szerokoscZaslepki = DRamyFurtki, wysokoscParametryczna = wysokoscZaslepkiProfilLewy
            };

            zaslepkaLewa = zaslepkaLewa.WybierzZakonczeniePreta();

            elemFurtka.AddToList(zaslepkaLewa);

            // The right profile starts after the left profile and the clear width So, so its outer
            // edge is Xpw + DRamyFurtki + So + DRamyZamka.
            ProfilRamy profilRamyPrawy =
            new ProfilPrawy
            {
                XWstaw = Xpw + DRamyFurtki + So,
                DlugoscProfil = H,
                SzerokoscProfil = DRamyZamka,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y + H,
                PrzekrojProfil = DRamyZamka == DRamy ? "180x40x2.5" : "80x40x2.0"

            };
            elemFurtka.AddToList(profilRamyPrawy);

            ZakonczeniePreta zaslepkaPrawa = new ZakonczeniePreta
                (new Point(Xpw + DRamyFurtki + So + DRamyZamka / 2, PktWstaw.Y))
            {
                grot = Grot.ALParametryczne,
                szerokoscZaslepki = DRamyZamka,
                wysokoscParametryczna = wysokoscZaslepkiProfilPrawy
            };

            zaslepkaPrawa = zaslepkaPrawa.WybierzZakonczeniePreta();

            elemFurtka.AddToList(zaslepkaPrawa);

            // The bottom rail spans only the clear width between the side profiles; its height is
            // DRamyDol, which is 180.
            ProfilRamy profilRamyDolny =
            new ProfilDolny
            {
                XWstaw = Xpw + DRamyFurtki,
                DlugoscProfil = So,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamyDol,
                YDolnejKrawedzi = PktWstaw.Y + H

            };

            elemFurtka.AddToList(profilRamyDolny);

            // Inner vertical 40x40 profiles of height Hprofile stand on the bottom rail at both
            // ends of So; the fill bars run between them.
            CeownikWypelnieniaPionowy ceownikWypelnienia =
            new CeownikWypelnieniaPionowy
            {
                XWstaw = Xpw + DRamyFurtki,
                YDolnejKrawedzi = PktWstaw.Y + H - DRamyDol,
                Przekroj = "Profil 40x40",
                SzerokoscRys = szerokoscProfilu,
                DlugoscRys = Hprofile,
                DlugoscRzeczywista = Hprofile,
                RysowacWypelnienie = true
            };

            ZakonczeniePreta zaslepkaWypelnieniaL =
                new ZakonczeniePreta
                (new Point(Xpw + DRamyFurtki + szerokoscProfilu / 2, PktWstaw.Y))
                {
                    grot = Grot.ALParametryczne,
                    szerokoscZaslepki = szerokoscProfilu,
                    wysokoscParametryczna = wysZaslepProfilWypel
                };

            zaslepkaWypelnieniaL = zaslepkaWypelnieniaL.WybierzZakonczeniePreta();

            elemFurtka.AddToList(ceownikWypelnienia);
            elemFurtka.AddToList(zaslepkaWypelnieniaL);

            CeownikWypelnieniaPionowy ceownikWypelnienia1 =
            new CeownikWypelnieniaPionowy
            {
                XWstaw = Xpw + DRamyFurtki + So - szerokoscProfilu,
                YDolnejKrawedzi = PktWstaw.Y + H - DRamyDol,
                Przekroj = "Profil 40x40",
                SzerokoscRys = szerokoscProfilu,
                DlugoscRys = Hprofile,
                DlugoscRzeczywista = Hprofile,
                RysowacWypelnienie = true
            };

            elemFurtka.AddToList(ceownikWypelnienia1);

            ZakonczeniePreta zaslepkaWypelnieniaP =
                new ZakonczeniePreta
                (new Point(Xpw + DRamyFurtki + So - szerokoscProfilu / 2, PktWstaw.Y))
                {
                    grot = Grot.ALParametryczne,
                    szerokoscZaslepki = szerokoscProfilu,
                    wysokoscParametryczna = wysZaslepProfilWypel
                };

            zaslepkaWypelnieniaP = zaslepkaWypelnieniaP.WybierzZakonczeniePreta();

            elemFurtka.AddToList(zaslepkaWypelnieniaP);


            // Each bar is drawn at its width minus the cut part: 140 - 20 = 120.
            double hN = szerProfilWyp - wysokosScietejCzesciProfila;
            double hNRys = 0;
            // Bars stack upward from the bottom rail with Y decreasing. The first sits 20 above
            // the rail, and each next bar moves up by the gap plus 120. For example, H 1500 with
            // the top at 0 gives 1300, 1160, 1020.
            for (int i = 0; i < ilPret; i++)
            {
                if (i == 0)
                    hNRys = PktWstaw.Y + H - DRamyDol - wysokosScietejCzesciProfila;
                else if (i == 1)
                    hNRys -= odstepMiedzyProfilemPierwszymDrugim + hN;
                else
                    hNRys -= rozstaw + hN;

                // Every branch below replaces this instance. The drawn length is So - 80 between
                // the inner profiles, and the real length adds 30 at each end, so So 850 gives 770
                // drawn and 830 real.
                KsztaltownikPoziomy profilWypel = new KsztaltownikPoziomy();


                // This applies when the channel colour is set and differs from the product colour.
                // If every bar is a channel, all bars are dark grey with the 104x20 section.
                // Otherwise only indices strictly between ilPret - 2 - IloscCeownikow and ilPret -
                // 1 are dark grey, so 8 bars with 2 channels colour bars 5 and 6.
                if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow &&
                    ilPret == IloscCeownikow)
                    profilWypel = new KsztaltownikPoziomy
                    {
                        XWstaw = Xpw + DRamyFurtki + szerokoscProfilu,
                        YDolnejKrawedzi = hNRys,
                        DlugoscKszt = So - 2 * szerokoscProfilu,
                        DlugoscRzeczywista = So - 2 * szerokoscProfilu + 2 * wsuniecieProfliWyp,
                        Przekroj = "104x20x1.2",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = hN,
                        Kolor = Brushes.DarkGray,
                        czyRomb = profilPoziomyWypelnieniaRomb,
                        dlugoscScieciaDol = profilRombDlugoscSciecia,
                        KolorSciecia = cieniowanieProfilaPoziomego
                    };

                else if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow &&
                    i > ilPret - 2 - IloscCeownikow && i < ilPret - 1)
                    profilWypel = new KsztaltownikPoziomy
                    {
                        XWstaw = Xpw + DRamyFurtki + szerokoscProfilu,
                        YDolnejKrawedzi = hNRys,
                        DlugoscKszt = So - 2 * szerokoscProfilu,
                        DlugoscRzeczywista = So - 2 * szerokoscProfilu + 2 * wsuniecieProfliWyp,
                        Przekroj = "100x20x1.2",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = hN,
                        Kolor = Brushes.DarkGray,
                        czyRomb = profilPoziomyWypelnieniaRomb,
                        dlugoscScieciaDol = profilRombDlugoscSciecia,
                        KolorSciecia = cieniowanieProfilaPoziomego
                    };
                else
                    profilWypel = new KsztaltownikPoziomy
                    {
                        XWstaw = Xpw + DRamyFurtki + szerokoscProfilu,
                        YDolnejKrawedzi = hNRys,
                        DlugoscKszt = So - 2 * szerokoscProfilu,
                        DlugoscRzeczywista = So - 2 * szerokoscProfilu + 2 * wsuniecieProfliWyp,
                        Przekroj = "100x20x1.2",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = hN,
                        czyRomb = profilPoziomyWypelnieniaRomb,
                        dlugoscScieciaDol = profilRombDlugoscSciecia,
                        KolorSciecia = cieniowanieProfilaPoziomego
                    };
                elemFurtka.AddToList(profilWypel);

            }

            Point pzN = new Point(0, 0);
            Point slupekZM = new Point(0, 0);
            bool czyZamekPoPrawej = false;

            GetPrzestrzenNaZderzakFurtka();

            // A right-side lock sits 20 in from the frame's outer right edge, at Hk above the
            // bottom edge.
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                czyZamekPoPrawej = true;

                // This X is measured from the insert point, like the left-lock branch.
                pzN = new Point(PktWstaw.X + DZawias + DRamyZamka + DRamyFurtki + So - przesuniecieZamkaX, PktWstaw.Y + H - Hk);
            }

            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                // A left-side lock sits past any wall post and the 60 stop cover, shifted 20 right
                // and 2 left, which gives PktWstaw.X + slupek + 78.
                pzN = new Point(PktWstaw.X + slupek
                    + szerokoscMaskownicyZderzaka + przesuniecieZamkaX - przesuniecieMaskownicyX, PktWstaw.Y + H - Hk);
            }

            Zamek zamekFurtki = new Zamek
            {
                czyElektrozaczep = CzyElektrozaczep,
                rodzajKlamki = klamka,
                rodzajZamka = zamek,
                zamekPoPrawej = czyZamekPoPrawej,
                pktWstawienia = pzN,
                aluminium = true
            };

            elemFurtka.AddToList(zamekFurtki);

            // Only the three pull-handle kinds get an Antaba part, placed on the lock side.
            if (klamka == RodzajKlamki.Antaba || klamka == RodzajKlamki.Antaba800 || klamka == RodzajKlamki.Antaba1400)
            {
                // The pull handle starts at the insert Y on gates up to 1600 high, and 1600 below
                // the top above that.
                double Y = PktWstaw.Y;
                if (H > 1600)
                    Y = PktWstaw.Y + H - 1600;


                // On the right the handle is flush with the outer edge of the right frame profile;
                // on the left it takes the same X as the lock.
                if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
                {
                    pzN = new Point(PktWstaw.X + DZawias + DRamyZamka + DRamyFurtki + So, Y);
                }

                else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
                {
                    pzN = new Point(PktWstaw.X + slupek + szerokoscMaskownicyZderzaka - przesuniecieMaskownicyX + przesuniecieZamkaX, Y);
                }

                Antaba antaba = new Antaba()
                {
                    pktWstawienia = pzN,
                    antabaPoPrawej = czyZamekPoPrawej,
                    antaba = ZwrocRodzajAntabyAL(klamka),
                    kolorAntaby = kolorAntaby,
                    rysuOdZeraPoY = true
                };

                elemFurtka.AddToList(antaba);

            }

            ChwytakFurtki chwytak = new ChwytakFurtki();
            chwytak.czyElektrozaczep = CzyElektrozaczep;
            chwytak.rodzajZamka = zamek;
            chwytak.zamekPoPrawej = czyZamekPoPrawej;
            chwytak.pktWstawienia = slupekZM;

            // The cover lies on the lock side. On the left it starts 2 left of the post edge. On
            // the right it ends 2 past the frame's outer right edge, so a width of 60 starts 58
            // inside that edge.
            if (CzyRysowacKatownikMaskujacyZderzakFurtka())
            {
                MaskownicaZawiasow maskownica = new MaskownicaZawiasow
                {
                    XWstaw = (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL) ? PktWstaw.X + slupek - przesuniecieMaskownicyX
                    : DRamyFurtki + DRamyZamka + So + Xpw - szerokoscMaskownicyZderzaka + przesuniecieMaskownicyX,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H,
                    PrzekrojCeownik = szerokoscMaskownicyZderzaka.ToString() + "x30x2.0",
                    SzerokoscCeownik = szerokoscMaskownicyZderzaka,
                    RysowacWypelnienie = true
                };

                elemFurtka.AddToList(maskownica);
            }

            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                ObleTix.Konstrukcje.Pozostale.SkrzynkaNaListy skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);

                double polozenieSkrzynkiY;

                // Over 1600 high, the box top sits above nine fill bars, eight gaps, o1, the
                // bottom rail and the 5 offset, which is 1635 plus the box height above the
                // bottom. H 1800 therefore puts it at top + 165 - box height. Otherwise it hangs
                // 185 below the top, past the top offset and frame width.
                if (H > 1600)
                {
                    double pkYSkrzynkiH = PktWstaw.Y + H - odsunYDol - DRamy - o1 - 8 * rozstaw - 9 * szerProfilWyp - skrzynka.GetWysokoscSkrzynki;
                    polozenieSkrzynkiY = pkYSkrzynkiH;
                }
                else
                {
                    double pkYSkrzynki = PktWstaw.Y + odsunYGora + DRamy;
                    polozenieSkrzynkiY = pkYSkrzynki;
                }

                // X comes from the shared helper, given where the clear width starts, the box
                // width and So.
                double polozenieSkrzynkiX = WyznaczXPolozeniaSkrzynka(Xpw + DRamyFurtki, skrzynka.GetSzerokoscSkrzynki, So, RodzajWzoru.poziomy);

                skrzynka.pktWstawienia = new Point(polozenieSkrzynkiX, polozenieSkrzynkiY);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;


                elemFurtka.AddToList(skrzynka);
            }

            // Wall posts are 40-wide 60x40 channels at both outer edges, each the full gate
            // height.
            if (slupekMurkowy)
            {
                CeownikMontazowyZawias lewySlupek = new CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = slupekMurkowySzer,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x40",
                    RysowacWypelnienie = true
                };

                elemFurtka.AddToList(lewySlupek);

                CeownikMontazowyZawias lewySlupek1 = new CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X + L - 40,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = slupekMurkowySzer,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x40",
                    RysowacWypelnienie = true
                };

                elemFurtka.AddToList(lewySlupek1);

            }

            return elemFurtka;

        }

    }
}
