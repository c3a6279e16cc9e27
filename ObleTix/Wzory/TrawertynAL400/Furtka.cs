/*
 * Turns the decoded parameters into one ElementKonstrukcji. The result is a frame of two upright
 * profiles and a bottom rail, two inner 40-wide uprights and a stack of horizontal 200-high slats.
 * It also holds two Zawias, a Zamek, and optional Antaba, channel, cover, mailbox and post pieces.
 * LiczParametry fixes the widths, the mounting type, the side spaces DZawias and DZamek, the clear
 * width So and the height Hk. GetElementKonstrukcji then derives every X from PktWstaw.X plus
 * those widths, with the left/right order flipped by kierunekOtwierania. Y grows downward, so
 * every bottom edge is PktWstaw.Y + H.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using System.Windows;
using PozostaleKonstrukcja = ObleTix.Konstrukcje.PozostaleKonstrukcja;

namespace ObleTix.Wzory.TrawertynAL400
{
    /// <summary>
    /// Keeps geometry computed once in the constructor; GetElementKonstrukcji rereads it and also
    /// rewrites elemFurtka and both cap heights on each call.
    /// </summary>
    public class Furtka : TrawertynAL400Main
    {
        /// <summary>
        /// Replaced with a new element on every GetElementKonstrukcji call and passed by ref to
        /// SprawdzPoprawnosc before pieces are added.
        /// </summary>
        private ElementKonstrukcji elemFurtka;
        /// <summary>
        /// Set only when the mounting came in as slupekMurkowy. LiczParametry then overwrites the
        /// mounting type, so this flag alone drives the extra 40 on both sides and the two 60x40
        /// end channels.
        /// </summary>
        private bool slupekMurkowy;
        /// <summary>
        /// Distance of the bottom Zawias above the bottom edge and of the top Zawias below the top
        /// edge, 185 and 180.
        /// </summary>
        private int odsuniecieZawiasDolny, odsuniecieZawiasGorny;
        /// <summary>
        /// Upright profile widths on the Zawias side (180) and the Zamek side (80); both enter So,
        /// while GetElementKonstrukcji uses DRamy, also 180, for the Zawias-side profile.
        /// </summary>
        private int DRamyProfiPrzyKlamce, DRamyProfiPrzyZawiasie;
        /// <summary>
        /// Added to both DZawias and DZamek and used as the width of both end channels when
        /// slupekMurkowy is set.
        /// </summary>
        private readonly int slupekMurkowySzer = 40;
        /// <summary>
        /// Width of the MaskownicaZawiasow piece; it also pushes the left-side Zamek and Antaba
        /// inward by this amount.
        /// </summary>
        private int szerokoscMaskownicyZderzaka = 60;
        /// <summary>
        /// Moves the cover piece 2 toward the outer edge and the left-side Zamek and Antaba 2 back
        /// toward it.
        /// </summary>
        private double przesuniecieMaskownicyX = 2f;
        private System.Windows.Media.Brush kolorAntaby = System.Windows.Media.Brushes.Gray;
        /// <summary>
        /// The two cap heights receive the Zawias-side or Zamek-side base value depending on which
        /// side the Zawias are on, set in GetElementKonstrukcji.
        /// </summary>
        private double wysokoscZaslepkiProfilLewy;
        private double wysokoscZaslepkiProfilPrawy;
        /// <summary>
        /// Inset of the Zamek from the frame edge: subtracted when it is on the right, added when
        /// it is on the left.
        /// </summary>
        private readonly int przesuniecieZamkaX = 20;

        public Furtka(object xml)
        {
            DekodujParametryXML (xml);
            // LiczParametry must run before the slat count because it sets rozstaw, which
            // PoliczProfileWypelnienia passes on.
            LiczParametry();
            // The counter is evaluated once per tuple item; ilPret is the regular slat count and
            // ilPretNiestandardowych the extra count used when the regular one is zero.
            ilPret = PoliczProfileWypelnienia().ilePretow;
            ilPretNiestandardowych = PoliczProfileWypelnienia().ileDodatkowych;
        }

        /// <summary>
        /// Sets all size constants, rewrites the mounting type in stages and derives DZawias,
        /// DZamek, So and Hk; the order of the three mounting ifs decides the final type.
        /// </summary>
        private void LiczParametry()
        {
            // szerokoscProfilu is the inner upright width, szerProfilWyp the slat height and
            // rozstaw the gap between slat pairs, as GetElementKonstrukcji uses them.
            szerokoscProfilu = 40; odsunYDol = 5; odsunYGora = 5; odstepMiedzyProfilemPierwszymDrugim = 20; szerProfilWyp = 200; rozstaw = 20;
            WyznaczRodzajZawiasowFurtkaWzoryPoziome();
            DRamy = 180; DRamyProfiPrzyZawiasie= 180; DRamyProfiPrzyKlamce=80;
            // The bottom rail gets the same 180 as the Zawias-side profile.
            DRamyDol = DRamy;
            // The chain slupekMurkowy → zawiasy180 → zawiasyTrzpieniowe leaves neither of the
            // first two types in place; the next check may then replace whatever remains with
            // zawiasyTrzpienioweWklejane.
            if (typMontazuFurtkaBrama== TypMontazuFurtkaBrama.slupekMurkowy)
            {
                slupekMurkowy = true;
                typMontazuFurtkaBrama = TypMontazuFurtkaBrama.zawiasy180;
            }
            if (typMontazuFurtkaBrama==TypMontazuFurtkaBrama.zawiasy180)  {
                typMontazuFurtkaBrama = TypMontazuFurtkaBrama.zawiasyTrzpieniowe;
            }
            if (GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180()==PozostaleKonstrukcja.Zawias.KierunkiOtwierania.NaUlice)
                typMontazuFurtkaBrama = TypMontazuFurtkaBrama.zawiasyTrzpienioweWklejane;
            // DZawias keeps the GetPrzestrzenNaZawias value only for L_UL and P_UL; every other
            // direction gets a fixed 30.
            DZawias = GetPrzestrzenNaZawias(); if (kierunekOtwierania != KierunekOtwieraniaFurtka.L_UL && kierunekOtwierania != KierunekOtwieraniaFurtka.P_UL) DZawias = 30;
            DZamek = GetPrzestrzenNaZderzakFurtka();
            // The post width goes on both sides, so with slupekMurkowy So shrinks by 80.
            if (slupekMurkowy) { DZawias += slupekMurkowySzer; DZamek += slupekMurkowySzer; }
            // So is the clear width between the two upright profiles. Example: L = 1000, DZawias =
            // 30 and DZamek = 50 give So = 1000 − (50 + 30 + 180 + 80) = 660.
            So = L - (DZamek + DZawias + DRamyProfiPrzyZawiasie + DRamyProfiPrzyKlamce);
            wsuniecieProfliWyp = 30;
            odsuniecieZawiasDolny = 185; odsuniecieZawiasGorny = 180;
            // Hk is the Zamek height above the bottom edge. It falls 1:1 with H up to 1210 (H =
            // 1010 gives 940 − 200 = 740), is 1020 strictly between 1210 and 1690, and 1110 from
            // 1690 up.
            if (H <= 1210)
                Hk = 940 - (1210 - H);
            else if (H > 1210 && H < 1690)
                Hk = 1020;
            else Hk = 1110;
        }
        
        /// <summary>
        /// Delegates to the base counter with the current rozstaw and TypElementu.Furtka; the first
        /// item is the regular count, the second the extra one.
        /// </summary>
        private (int ilePretow, int ileDodatkowych) PoliczProfileWypelnienia()
        {
            return PoliczTrawertyn400ALU(rozstaw, TypElementu.Furtka);
        }
        
        /// <summary>
        /// Builds a new element each call: validation, frame, fill, Zawias, Zamek and optional
        /// pieces, in that order. Along X the frame reads as side space (DZawias or DZamek), left
        /// profile, So, right profile.
        /// </summary>
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            // Stay 0 unless kierunekOtwierania is one of the four handled values, which give one
            // side DRamy and the other DRamyProfiPrzyKlamce.
            int d_ramy_lewy = 0;
            int d_ramy_prawy = 0;

            int slp_szer = 0;
            if (slupekMurkowy) slp_szer = slupekMurkowySzer;

            double sb_wstaw_x = PktWstaw.X;


            elemFurtka = new ElementKonstrukcji();
            // When the regular count is zero but an extra count exists, the extra count is
            // recorded as IlePretow; otherwise ilPret is recorded, even when it is zero.
            if (ilPret == 0 && ilPretNiestandardowych != 0)
                DodajWartoscDoSlownikaZmienneElementy(elemFurtka, ZmienneElementy.IlePretow, ilPretNiestandardowych);
            else DodajWartoscDoSlownikaZmienneElementy(elemFurtka, ZmienneElementy.IlePretow, ilPret);

            // On failed checks only the placeholder drawing is added and the element is returned
            // without frame or fill.
            if (!SprawdzPoprawnosc(ref elemFurtka))
            {
                elemFurtka.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemFurtka;
            }


            // P_PO and L_UL put the Zawias on the left, so the frame starts after DZawias with the
            // 180 profile left and the 80 profile right. L_PO and P_UL mirror this and start after
            // DZamek.
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                sb_wstaw_x = PktWstaw.X + DZawias;
                d_ramy_lewy = DRamy;
                d_ramy_prawy = DRamyProfiPrzyKlamce;
                wysokoscZaslepkiProfilLewy = wysZaslepProfilOdZawias;
                wysokoscZaslepkiProfilPrawy = wysZaslepProfilOdKlam;

            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                sb_wstaw_x = PktWstaw.X + DZamek;
                // With channel mounting the frame moves a further 20, the width of the left
                // channel added below.
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe) sb_wstaw_x += 20;
                d_ramy_lewy = DRamyProfiPrzyKlamce;
                d_ramy_prawy = DRamy;
                wysokoscZaslepkiProfilLewy = wysZaslepProfilOdKlam;
                wysokoscZaslepkiProfilPrawy = wysZaslepProfilOdZawias;
            }



            // Channel mounting adds a 20-wide, full-height channel at each outer edge of the width
            // L.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                CeownikMontazowyZawias ceownikLewy = new CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemFurtka.AddToList(ceownikLewy);
                
                CeownikMontazowyZawias ceownikPrawy = new CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X + L - 20,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemFurtka.AddToList(ceownikPrawy);
            }



            Point pktZawGorny = new Point(0, 0);
            Point pktZawDolny = new Point(0, 0);
            bool czyZawiasyPrawe = false;
            double x_loc_zaw = PktWstaw.X;
            // Both Zawias share one X at the outer edge on the Zawias side, moved 40 inward when
            // slupekMurkowy is set.
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                if (slupekMurkowy) x_loc_zaw += 40;
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180) x_loc_zaw += DZawias;
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                // Only the mirrored directions flag the Zawias as right-hand.
                x_loc_zaw = PktWstaw.X + L; czyZawiasyPrawe = true;
                if (slupekMurkowy) x_loc_zaw -= 40;
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180) x_loc_zaw -= DZawias;
            }
            // With H = 1200 the top Zawias lands at Y + 180 and the bottom one at Y + 1015.
            pktZawGorny = new Point(x_loc_zaw, PktWstaw.Y + odsuniecieZawiasGorny);
            pktZawDolny = new Point(x_loc_zaw, PktWstaw.Y + H - odsuniecieZawiasDolny);
            Zawias zawGory = new Zawias { pktWstawienia = pktZawGorny, typMontazu = typMontazuFurtkaBrama, rodzajZawiasu = rodzajZawiasow, ZawiasyPrawe = czyZawiasyPrawe, PrzestrzenNaZawias = DZawias, KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180() };
            elemFurtka.AddToList(zawGory);
            Zawias zawDol = new Zawias
            { pktWstawienia = pktZawDolny, typMontazu = typMontazuFurtkaBrama, rodzajZawiasu = rodzajZawiasow, ZawiasyPrawe = czyZawiasyPrawe, PrzestrzenNaZawias = DZawias, KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180() };
            elemFurtka.AddToList(zawDol);

            // Glued mounting adds a Kotwa at each Zawias point, with the same side flag.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kotwaGorna = new Kotwa
                { PktWstawienia = pktZawGorny, RodzajZawiasu = rodzajZawiasow, ZawiasyPrawe = czyZawiasyPrawe };
                elemFurtka.AddToList(kotwaGorna);
                Kotwa kotwaDolna = new Kotwa
                { PktWstawienia = pktZawDolny, RodzajZawiasu = rodzajZawiasow, ZawiasyPrawe = czyZawiasyPrawe };
                elemFurtka.AddToList(kotwaDolna);
            }

                         // The section string follows the width: 180 gives 180x40x2.5, any other
                         // width 80x40x2.0.
                         ProfilRamy profil_lewy = new ProfilLewy()
            {
                XWstaw = sb_wstaw_x,
                DlugoscProfil = H,
                SzerokoscProfil = d_ramy_lewy,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y + H,
                PrzekrojProfil = d_ramy_lewy == DRamy ? "180x40x2.5" : "80x40x2.0"
            };

            // The cap is centred on the profile top and is as wide as the profile.
            // WybierzZakonczeniePreta may return another object, so its result replaces the
            // variable before it is added.
            ZakonczeniePreta zak_plewy = new ZakonczeniePreta(new Point(sb_wstaw_x + d_ramy_lewy / 2, PktWstaw.Y))
            {
                grot = Grot.ALParametryczne,
                szerokoscZaslepki = d_ramy_lewy,
                wysokoscParametryczna = wysokoscZaslepkiProfilLewy
            };
            zak_plewy = zak_plewy.WybierzZakonczeniePreta();
            elemFurtka.AddToList(profil_lewy);
            elemFurtka.AddToList(zak_plewy);

                      // Placed So past the inner edge of the left profile, so the opening between
                      // them is exactly So.
                      ProfilRamy profil_prawy = new ProfilPrawy()
            {
                XWstaw = sb_wstaw_x + d_ramy_lewy + So,
                DlugoscProfil = H,
                SzerokoscProfil = d_ramy_prawy,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y + H,
                PrzekrojProfil = d_ramy_prawy == DRamy ? "180x40x2.5" : "80x40x2.0"
            };

            ZakonczeniePreta zak_pprawy = new ZakonczeniePreta(new Point(sb_wstaw_x + d_ramy_lewy + So + d_ramy_prawy / 2, PktWstaw.Y))
            {
                grot = Grot.ALParametryczne,
                szerokoscZaslepki = d_ramy_prawy,
                wysokoscParametryczna = wysokoscZaslepkiProfilPrawy
            };
            zak_pprawy = zak_pprawy.WybierzZakonczeniePreta();
            elemFurtka.AddToList(profil_prawy);
            elemFurtka.AddToList(zak_pprawy);

                      // The bottom rail spans only So, between the uprights, and takes DRamyDol as
                      // its SzerokoscProfil.
                      ProfilRamy profil_poziom = new ProfilDolny()
            {
                XWstaw = sb_wstaw_x + d_ramy_lewy,
                DlugoscProfil = So,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamyDol,
                YDolnejKrawedzi = PktWstaw.Y + H
            };
            elemFurtka.AddToList(profil_poziom);

                       // Both inner uprights stand on the bottom rail, with their bottom at Y + H
                       // − DRamyDol. Each sits flush against a frame profile, the second at start
                       // + So − 40.
                       CeownikWypelnieniaPionowy pionowy_1 = new CeownikWypelnieniaPionowy
            {
                XWstaw = sb_wstaw_x + d_ramy_lewy,
                YDolnejKrawedzi = PktWstaw.Y + H - DRamyDol,
                Przekroj = "Profil 40x40",
                SzerokoscRys = szerokoscProfilu,
                DlugoscRys = Hprofile,
                DlugoscRzeczywista = Hprofile,
                RysowacWypelnienie = true
            };
            ZakonczeniePreta zak_pion_1 = new ZakonczeniePreta(new Point(sb_wstaw_x + d_ramy_lewy + szerokoscProfilu / 2, PktWstaw.Y))
            {
                grot = Grot.ALParametryczne,
                szerokoscZaslepki = szerokoscProfilu,
                wysokoscParametryczna = wysZaslepProfilWypel
            };

            zak_pion_1 = zak_pion_1.WybierzZakonczeniePreta();
            elemFurtka.AddToList(pionowy_1);
            elemFurtka.AddToList(zak_pion_1);

            CeownikWypelnieniaPionowy pionowy_2 = new CeownikWypelnieniaPionowy
            {
                XWstaw = sb_wstaw_x + d_ramy_lewy + So - szerokoscProfilu,
                YDolnejKrawedzi = PktWstaw.Y + H - DRamyDol,
                Przekroj = "Profil 40x40",
                SzerokoscRys = szerokoscProfilu,
                DlugoscRys = Hprofile,
                DlugoscRzeczywista = Hprofile,
                RysowacWypelnienie = true
            };
            ZakonczeniePreta zak_pion_2 = new ZakonczeniePreta(new Point(sb_wstaw_x + d_ramy_lewy + So - szerokoscProfilu / 2, PktWstaw.Y))
            {
                grot = Grot.ALParametryczne,
                szerokoscZaslepki = szerokoscProfilu,
                wysokoscParametryczna = wysZaslepProfilWypel
            };
            zak_pion_2 = zak_pion_2.WybierzZakonczeniePreta();
            elemFurtka.AddToList(pionowy_2);
            elemFurtka.AddToList(zak_pion_2);


            // dzielnik makes the last slat (i = ilPret − 1) always get multiplier 0. The top two
            // slats therefore always touch, and rozstaw gaps fall between pairs counted from the
            // top.
            int dzielnik = 0;
            if (ilPret % 2 == 0) dzielnik = 1;
            else dzielnik = 0;


            double yDol = szerProfilWyp;
            double szerCeownika = szerProfilWyp;

            // Each slat's bottom edge sits 200 above the previous one, plus 20 when the multiplier
            // is 1. For ilPret = 4, slat 0 sits 20 above the rail, then 200, 220 and 200 higher,
            // giving pairs (0,1) and (2,3). With an odd count slat 0 sits directly on the rail.
            for (int i = 0; i < ilPret; i++)
            {
                int mnoznikOdstepu = 0;
                if (i % 2 == dzielnik) mnoznikOdstepu = 0;
                else mnoznikOdstepu = 1;

                if (i == 0)
                {
                    yDol = PktWstaw.Y + H - DRamyDol - rozstaw * mnoznikOdstepu;
                }
                else
                {
                    yDol = yDol - rozstaw * mnoznikOdstepu - szerProfilWyp;
                }

                var profil = new ObleTix.Konstrukcje.Wypelnienie.KsztaltownikPoziomy();
                // Grey slats need KolorCeownikow other than Brak and different from KolorWyrobu.
                // Then all slats are grey when IloscCeownikow equals ilPret; with one fewer, slat
                // ilPret − 2 plus the range below. Otherwise the grey slats are those in the open
                // range (ilPret − 3 − IloscCeownikow, ilPret − 2). Example: ilPret = 6 and
                // IloscCeownikow = 2 make slats 2 and 3 grey.
                if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && ilPret == IloscCeownikow)
                {
  
                    // DlugoscKszt is the gap between the inner uprights, So − 80;
                    // DlugoscRzeczywista adds 30 per end for the inserted part, so So = 660 gives
                    // 580 and 640.
                    profil = new ObleTix.Konstrukcje.Wypelnienie.KsztaltownikPoziomy
                    {
                        XWstaw = sb_wstaw_x + d_ramy_lewy + szerokoscProfilu,
                        YDolnejKrawedzi = yDol,
                        DlugoscKszt = So - (2 * szerokoscProfilu),
                        DlugoscRzeczywista = (So - (2 * szerokoscProfilu)) + 2 * wsuniecieProfliWyp,
                        Przekroj = "200x20x1.9",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerCeownika,
                        Kolor = System.Windows.Media.Brushes.DarkGray
                    };
                }  
                else if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && (ilPret-1) == IloscCeownikow && i == (ilPret-2))
                { 
                    profil = new ObleTix.Konstrukcje.Wypelnienie.KsztaltownikPoziomy
                    {
                        XWstaw = sb_wstaw_x + d_ramy_lewy + szerokoscProfilu,
                        YDolnejKrawedzi = yDol,
                        DlugoscKszt = So - (2 * szerokoscProfilu),
                        DlugoscRzeczywista = (So - (2 * szerokoscProfilu)) + 2 * wsuniecieProfliWyp,
                        Przekroj = "200x20x1.9",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerCeownika,
                        Kolor = System.Windows.Media.Brushes.DarkGray
                    };
                }
                else if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && i > (ilPret-3-IloscCeownikow) && i < (ilPret - 2))
                { 
                    profil = new ObleTix.Konstrukcje.Wypelnienie.KsztaltownikPoziomy
                    {
                        XWstaw = sb_wstaw_x + d_ramy_lewy + szerokoscProfilu,
                        YDolnejKrawedzi = yDol,
                        DlugoscKszt = So - (2 * szerokoscProfilu),
                        DlugoscRzeczywista = (So - (2 * szerokoscProfilu)) + 2 * wsuniecieProfliWyp,
                        Przekroj = "200x20x1.9",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerCeownika,
                        Kolor = System.Windows.Media.Brushes.DarkGray
                    };
                }

                else
                {
                    // Slats outside the grey rules get no Kolor and the 200x20x1.92 section
                    // string.
                    profil = new ObleTix.Konstrukcje.Wypelnienie.KsztaltownikPoziomy
                    {
                        XWstaw = sb_wstaw_x + d_ramy_lewy + szerokoscProfilu,
                        YDolnejKrawedzi = yDol,
                        DlugoscKszt = So - (2 * szerokoscProfilu),
                        DlugoscRzeczywista = (So - (2 * szerokoscProfilu)) + 2 * wsuniecieProfliWyp,
                        Przekroj = "200x20x1.92",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerCeownika
                    };
                }

                elemFurtka.AddToList(profil);
            }

            Point pktZamGorny = new Point(0, 0);
            Point pktZamDolny = new Point(0, 0);
            bool czyZamekPrawe = false;

            double przes_zd = GetPrzestrzenNaZderzakFurtka();
            // Either way the Zamek Y is Hk above the bottom edge.
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                czyZamekPrawe = true;
                // X is the right outer edge of the frame, DZawias plus both profile widths plus So
                // past PktWstaw.X, less the 20 inset.
                pktZamGorny = new Point(PktWstaw.X + DZawias + d_ramy_lewy + d_ramy_prawy + So - przesuniecieZamkaX, PktWstaw.Y + H - Hk);
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                // On the left the Zamek sits past the post and cover widths, 20 further in and 2
                // back: PktWstaw.X + slp_szer + 78.
                pktZamGorny = new Point((PktWstaw.X + slp_szer + szerokoscMaskownicyZderzaka + przesuniecieZamkaX - przesuniecieMaskownicyX), PktWstaw.Y + H - Hk);
            }
            Zamek zamek_tmp = new Zamek
            {
                czyElektrozaczep = CzyElektrozaczep,
                rodzajKlamki = klamka,
                rodzajZamka = zamek,
                zamekPoPrawej = czyZamekPrawe,
                pktWstawienia = pktZamGorny, aluminium = true
            };
            elemFurtka.AddToList(zamek_tmp);

            // pktZamGorny is reused here; Point is a struct, so the Zamek already added keeps its
            // own copy.
            if (klamka == RodzajKlamki.Antaba || klamka == RodzajKlamki.Antaba800 || klamka == RodzajKlamki.Antaba1400)
            {
                double y_antaba = PktWstaw.Y;
                // The Antaba starts at the top edge unless H exceeds 1600; then it starts 1600
                // above the bottom, so H = 2000 gives Y + 400.
                if (H > 1600)
                    y_antaba = PktWstaw.Y + H - 1600;
                if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
                {
                    // Unlike the Zamek, the right-hand Antaba sits on the frame's right outer edge
                    // without the 20 inset.
                    pktZamGorny = new Point(PktWstaw.X + DZawias + d_ramy_lewy + d_ramy_prawy + So, y_antaba);
                }
                else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
                {

                    pktZamGorny = new Point((PktWstaw.X + slp_szer + szerokoscMaskownicyZderzaka - przesuniecieMaskownicyX + przesuniecieZamkaX), y_antaba);
                }
                Antaba antaba_tmp = new Antaba
                {
                    pktWstawienia = pktZamGorny,
                    antabaPoPrawej = czyZamekPrawe,
                    antaba = ZwrocRodzajAntabyAL(klamka),
                    kolorAntaby = kolorAntaby,
                    rysuOdZeraPoY = true
                };
                elemFurtka.AddToList(antaba_tmp);
            }

            ChwytakFurtki chwytak_tmp = new ChwytakFurtki();
            chwytak_tmp.czyElektrozaczep = CzyElektrozaczep;
            chwytak_tmp.rodzajZamka = zamek;
            chwytak_tmp.zamekPoPrawej = czyZamekPrawe;
            chwytak_tmp.pktWstawienia = pktZamDolny;
            
            
            if (CzyRysowacKatownikMaskujacyZderzakFurtka())
            {
                // Only L_PO places the cover at the left outer edge past the post, less 2. Every
                // other direction, P_UL included, puts it at the frame's right outer edge minus 60
                // plus 2. Its section string is built from the width, giving 60x30x2.0.
                MaskownicaZawiasow kat_zam_tmp = new MaskownicaZawiasow
                {
                    XWstaw = kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO ? PktWstaw.X + slp_szer - przesuniecieMaskownicyX : d_ramy_lewy + d_ramy_prawy + So + sb_wstaw_x - szerokoscMaskownicyZderzaka + przesuniecieMaskownicyX,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H,
                    PrzekrojCeownik = szerokoscMaskownicyZderzaka.ToString() + "x30x2.0",
                    SzerokoscCeownik = szerokoscMaskownicyZderzaka,
                    RysowacWypelnienie = true
                };

                elemFurtka.AddToList(kat_zam_tmp);
            }

            

            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                double rysuj_y_start;
                double rysuj_x_start;

                // Up to H = 1600 the box goes 5 + DRamy below the top edge. Above that its top is
                // measured up from the bottom by 5, DRamy, o1, nine slats with eight gaps (8·20 +
                // 9·200 = 1960) and the box height.
                if (H <= 1600)
                {
                    rysuj_y_start = PktWstaw.Y + odsunYGora + DRamy;
                    rysuj_x_start = rysuj_y_start;
                }
                else
                {
                    rysuj_y_start = PktWstaw.Y + H - odsunYDol - DRamy - o1 - (8 * rozstaw + 9 * szerProfilWyp) - skrzynka.GetWysokoscSkrzynki;
                    rysuj_x_start = rysuj_y_start;
                }
                // The Y value travels in rysuj_x_start, which becomes the Y of pktWstawienia.
                rysuj_x_start = rysuj_y_start;

                // The horizontal position is worked out inside the clear width So, starting after
                // the left frame profile.
                double skrzWstaw_x = WyznaczXPolozeniaSkrzynka(sb_wstaw_x + d_ramy_lewy, skrzynka.GetSzerokoscSkrzynki, So, RodzajWzoru.poziomy, 0);


                skrzynka.pktWstawienia = new Point(skrzWstaw_x, rysuj_x_start);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemFurtka.AddToList(skrzynka);
            }

            // Post mounting adds 40-wide 60x40 channels at both outer edges, matching the 40
            // already added to DZawias and DZamek.
            if (slupekMurkowy)
            {

                        CeownikMontazowyZawias ceownikLewy = new CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = slupekMurkowySzer,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x40",
                    RysowacWypelnienie = true
                };
                elemFurtka.AddToList(ceownikLewy);

                        CeownikMontazowyZawias ceownikPrawy = new CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X + L - slupekMurkowySzer,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = slupekMurkowySzer,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x40",
                    RysowacWypelnienie = true
                };
                elemFurtka.AddToList(ceownikPrawy);

            }

            return elemFurtka;
        }
    }
}
