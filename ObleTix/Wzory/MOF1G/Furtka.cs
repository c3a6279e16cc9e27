/*
 * Builds the drawing of a single-leaf gate from XML parameters: a 40 mm square frame, an upper
 * module in a fixed 510 mm band, a lower module, two hinges, a lock with its striker and optional
 * anchors, pull handle, hinge cover and mailbox. The constructor must run in order: decode the
 * parameters, derive the sizes and X offset in LiczParametry, then size the lower module, which
 * reads DRamyDol, So and xRamy set just before. GetElementKonstrukcji later reuses the stored
 * ModulDolny and ilPret and adds every part to one ElementKonstrukcji, or only a placeholder
 * drawing when validation fails.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Modulowe;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Rama;
using System;
using System.Windows;

namespace ObleTix.Wzory.MOF1G
{
    class Furtka : MOF1GMain
    {
        ElementKonstrukcji elemFurtka;
        /// <summary>
        /// Pull-handle length class, chosen from the height H in LiczParametry.
        /// </summary>
        RodzajAntaba antaba;
        /// <summary>
        /// Distance of each hinge from the top and from the bottom edge of the gate.
        /// </summary>
        private int odsuniecieZawias;
        /// <summary>
        /// Lower module built while sizing the bottom rail; the same instance is later added to the
        /// drawing.
        /// </summary>
        private Modul_G ModulDolny;
        /// <summary>
        /// X of the frame's outer left edge, i.e. PktWstaw.X shifted past the hinge or lock gap on
        /// the left.
        /// </summary>
        private double xRamy;

        /// <summary>
        /// Order matters: PoliczProfileWypelnienia uses DRamyDol, So and xRamy, which only
        /// LiczParametry sets.
        /// </summary>
        public Furtka(Object xml)
        {
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczProfileWypelnienia();
        }

        /// <summary>
        /// Sets the fixed offsets and frame width, then derives the inner width So, the lock height
        /// Hk, the handle size and the frame X from L, H, the mounting type and the opening
        /// direction.
        /// </summary>
        private void LiczParametry()
        {
            odsunYDol = 5;
            odsunYGora = 5;
            szerProfilWyp = 60;
            rozstaw = 40;
            WyznaczRodzajZawiasowFurtkaWzoryPoziome();

            DRamy = 40;
            DRamyDol = DRamy;
            DZawias = GetPrzestrzenNaZawias();
            DZamek = GetPrzestrzenNaZderzakFurtka();
            // Inner width between the side profiles, e.g. with L = 1000 and hinge and lock gaps of
            // 20 each, So = 1000 - (20 + 20 + 80) = 880.
            So = L - (DZamek + DZawias + 2 * DRamy);

            // Channel strips take 20 more from the width, matching the 20 mm channels drawn on
            // both sides.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                So -= 20;

            odsuniecieZawias = 185;

            // Hk is the lock height measured up from the bottom edge; for H = 1100 the first
            // branch gives 940 - 110 = 830, from H = 1690 upward it is 1110.
            if (H <= 1210)
                Hk = 940 - (1210 - H);
            else if (H > 1210 && H < 1690)
                Hk = 1020;
            else
                Hk = 1110;

            // Up to 1210 gives a600, up to 1330 a680, and any greater height a800.
            if (H <= 1210)
                antaba = RodzajAntaba.a600;
            else if (H <= 1330)
                antaba = RodzajAntaba.a680;
            else if (H > 1300)
                antaba = RodzajAntaba.a800;

            // For directions other than the four below, the frame starts at the insertion point.
            xRamy = PktWstaw.X;

            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                // Hinges on the left: the hinge gap comes before the frame.
                xRamy = PktWstaw.X + DZawias;
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                // Lock on the left: the lock gap, plus the 20 mm channel when used, comes before
                // the frame.
                xRamy = PktWstaw.X + DZamek;
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                    xRamy += 20;
            }
        }

        /// <summary>
        /// Tries bottom rail heights of 40, 60 and 80 and keeps the first for which the lower
        /// module fits at least one horizontal profile; if none fits, ilPret stays 0, DRamyDol
        /// keeps its value and validation later rejects the gate.
        /// </summary>
        private void PoliczProfileWypelnienia()
        {
            for (double k = DRamyDol; k <= 80; k += 20)
            {
                // Height left below the middle rail, e.g. H = 1500 and k = 40 gives 1500 - 5 - 40
                // - 510 - 40 - 5 - 40 = 860.
                double wysokoscModul = H - odsunYGora - DRamy - 510 - DRamy - odsunYDol - k;
                // The point lies on the upper edge of the bottom rail; Y grows downward, since the
                // side profiles end at PktWstaw.Y + H.
                ModulDolny = new Modul_G(new Point(xRamy + DRamy, PktWstaw.Y + H - odsunYDol - k), So, wysokoscModul, TypElementu.Furtka, KolorCeownikow, KolorWyrobu, false, 0, 0);
                ilPret = ModulDolny.PoliczIloscProfiliPoziomych();
                if (ilPret != 0)
                {
                    DRamyDol = (int)k;
                    break;
                }
            }
        }

        /// <summary>
        /// Assembles the gate drawing from values fixed in the constructor; validation comes first
        /// so an invalid gate gets only a placeholder drawing.
        /// </summary>
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemFurtka = new ElementKonstrukcji();

            // Stored before validation so the profile count is recorded even for a rejected gate.
            DodajWartoscDoSlownikaZmienneElementy(elemFurtka, ZmienneElementy.IlePretow, ilPret);

            if (!SprawdzPoprawnosc(ref elemFurtka))
            {
                elemFurtka.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemFurtka;
            }

            #region ProfilLewy
            ProfilRamy profilLewy = new ProfilLewy
            {
                XWstaw = xRamy,
                DlugoscProfil = H,
                SzerokoscProfil = DRamy,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y + H,
                PrzekrojProfil = "40x40x2.0"
            };
            elemFurtka.AddToList(profilLewy);
            #endregion

            #region ZakonczenieKsztaltownika
            // End caps sit centred over each side profile at the top edge.
            Konstrukcje.Pozostale.ZakonczenieKsztaltownikowNOFPoziome zakonczenieKsztaltownika1 = new Konstrukcje.Pozostale.ZakonczenieKsztaltownikowNOFPoziome
            {
                pktWstawienia = new Point(xRamy + DRamy / 2, PktWstaw.Y),
                CzyPrzeslo = false
            };
            elemFurtka.AddToList(zakonczenieKsztaltownika1);
            #endregion

            #region ProfilPrawy
            ProfilRamy profilPrawy = new ProfilPrawy
            {
                XWstaw = xRamy + DRamy + So,
                DlugoscProfil = H,
                SzerokoscProfil = DRamy,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y + H,
                PrzekrojProfil = "40x40x2.0"
            };
            elemFurtka.AddToList(profilPrawy);
            #endregion

            #region ZakonczenieKsztaltownika
            Konstrukcje.Pozostale.ZakonczenieKsztaltownikowNOFPoziome zakonczenieKsztaltownika2 = new Konstrukcje.Pozostale.ZakonczenieKsztaltownikowNOFPoziome
            {
                pktWstawienia = new Point(xRamy + DRamy + So + DRamy / 2, PktWstaw.Y),
                CzyPrzeslo = false
            };
            elemFurtka.AddToList(zakonczenieKsztaltownika2);
            #endregion

            #region ProfilGorny
            // The top rail's lower edge lies DRamy below the 5 mm top offset.
            ProfilRamy profilGorny = new ProfilGorny
            {
                XWstaw = xRamy + DRamy,
                DlugoscProfil = So,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy,
            };
            elemFurtka.AddToList(profilGorny);
            #endregion

            #region ProfilDolny
            // Its height is DRamyDol as chosen in PoliczProfileWypelnienia, which may exceed the
            // 40 of the other rails.
            ProfilRamy profilDolny = new ProfilDolny
            {
                XWstaw = xRamy + DRamy,
                DlugoscProfil = So,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamyDol,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol
            };
            elemFurtka.AddToList(profilDolny);
            #endregion

            #region Modul1
            elemFurtka.AddToList(RysujModul_1(new Point(xRamy + DRamy, PktWstaw.Y + odlegloscPoYDoWstawieniaModulu), So, TypElementu.Furtka));
            #endregion

            #region ProfilPoziomy lewy
            // Middle rail whose lower edge is 510 below the top rail plus its own width, leaving
            // the 510 band for the upper module.
            ProfilRamy profilPoziomyLewy = new ProfilRamyPoziomy
            {
                XWstaw = xRamy + DRamy,
                DlugoscProfil = So,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy + 510 + DRamy,
            };
            elemFurtka.AddToList(profilPoziomyLewy);
            #endregion

            #region ModulDolny
            // Reuses the module from PoliczProfileWypelnienia so its profile count matches ilPret.
            elemFurtka.AddToList(ModulDolny);
            #endregion

            #region Zawiasy
            // Mounting channels 20 wide flank the whole width L on both outer edges.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                Konstrukcje.PozostaleKonstrukcja.CeownikMontazowyZawias montLewy = new Konstrukcje.PozostaleKonstrukcja.CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemFurtka.AddToList(montLewy);

                Konstrukcje.PozostaleKonstrukcja.CeownikMontazowyZawias montPrawy = new Konstrukcje.PozostaleKonstrukcja.CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X + L - 20,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemFurtka.AddToList(montPrawy);
            }

            Point zaw1 = new Point();
            Point zaw2 = new Point();
            bool zawiasyPrawe = false;
            // Hinge X starts at the outer left edge and moves inward past the channel or, for 180
            // degree hinges, past the hinge gap.
            double xZaw = PktWstaw.X;

            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                    xZaw += 20;
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                    xZaw += DZawias;

                zaw1 = new Point(xZaw, PktWstaw.Y + odsuniecieZawias);
                zaw2 = new Point(xZaw, PktWstaw.Y + H - odsuniecieZawias);
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                // Right-side hinges mirror the same offsets from the outer right edge PktWstaw.X +
                // L.
                xZaw = PktWstaw.X + L;
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                    xZaw -= 20;
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                    xZaw -= DZawias;

                zawiasyPrawe = true;
                zaw1 = new Point(xZaw, PktWstaw.Y + odsuniecieZawias);
                zaw2 = new Point(xZaw, PktWstaw.Y + H - odsuniecieZawias);
            }

            #region Zawias1
            Zawias zawias1 = new Zawias
            {
                pktWstawienia = zaw1,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = zawiasyPrawe,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias
            };
            elemFurtka.AddToList(zawias1);
            #endregion

            #region Zawias2
            Zawias zawias2 = new Zawias
            {
                pktWstawienia = zaw2,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = zawiasyPrawe,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias
            };
            elemFurtka.AddToList(zawias2);
            #endregion
            #endregion

            #region Kotwy

            // Glued-in hinges get an anchor at each hinge point.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Konstrukcje.PozostaleKonstrukcja.Kotwa kotwa1 = new Konstrukcje.PozostaleKonstrukcja.Kotwa
                {
                    PktWstawienia = zaw1,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = zawiasyPrawe
                };
                elemFurtka.AddToList(kotwa1);

                Konstrukcje.PozostaleKonstrukcja.Kotwa kotwa2 = new Konstrukcje.PozostaleKonstrukcja.Kotwa
                {
                    PktWstawienia = zaw2,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = zawiasyPrawe
                };
                elemFurtka.AddToList(kotwa2);
            }
            #endregion

            #region Zamek
            Point pktWstawieniaZamek = new Point();
            Point pktWstawieniaZderzak = new Point();
            bool zamekPopPrawej = false;
            double DZamekTmp;
            // Same value as DZamek, fetched again for the striker offset.
            DZamekTmp = GetPrzestrzenNaZderzakFurtka();

            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                zamekPopPrawej = true;
                // The lock sits on the side opposite the hinges, 23 inside the outer frame edge,
                // at height Hk above the bottom; the striker lies past the frame by the lock gap.
                pktWstawieniaZamek = new Point(xRamy + 2 * DRamy + So - 23, PktWstaw.Y + H - Hk);
                pktWstawieniaZderzak = new Point(xRamy + 2 * DRamy + So + DZamekTmp, pktWstawieniaZamek.Y);
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                pktWstawieniaZamek = new Point(xRamy + 23, PktWstaw.Y + H - Hk);
                // Mirrored: lock 23 inside the left frame edge, striker DZamekTmp to the left of
                // the frame.
                pktWstawieniaZderzak = new Point(xRamy - DZamekTmp, pktWstawieniaZamek.Y);
            }

            Zamek zamek = new Zamek
            {
                czyElektrozaczep = CzyElektrozaczep,
                rodzajKlamki = klamka,
                rodzajZamka = this.zamek,
                zamekPoPrawej = zamekPopPrawej,
                pktWstawienia = pktWstawieniaZamek
            };
            elemFurtka.AddToList(zamek);

            // The pull handle uses the lock height but 20 instead of 23 from the frame edge.
            if (klamka == RodzajKlamki.Antaba)
            {
                if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
                    pktWstawieniaZamek = new Point(xRamy + 2 * DRamy + So - 20, PktWstaw.Y + H - Hk);
                else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
                    pktWstawieniaZamek = new Point(xRamy + 20, PktWstaw.Y + H - Hk);

                Antaba antaba1 = new Antaba
                {
                    pktWstawienia = pktWstawieniaZamek,
                    antabaPoPrawej = zamekPopPrawej,
                    antaba = antaba
                };
                elemFurtka.AddToList(antaba1);
            }

            ChwytakFurtki zelazoZamka = new ChwytakFurtki
            {
                czyElektrozaczep = CzyElektrozaczep,
                rodzajZamka = this.zamek,
                zamekPoPrawej = zamekPopPrawej,
                pktWstawienia = pktWstawieniaZderzak
            };
            elemFurtka.AddToList(zelazoZamka);
            #endregion

            #region KatownikMaskujacy80
            // The 70 wide cover lies in the hinge gap left of the frame for P_PO and otherwise
            // ends DZawias past the right frame edge.
            if (CzyRysowacKatownikMaskujacyFurtka())
            {
                Konstrukcje.PozostaleKonstrukcja.MaskownicaZawiasow maskownicaZawias = new Konstrukcje.PozostaleKonstrukcja.MaskownicaZawiasow
                {
                    XWstaw = kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO ? xRamy - DZawias : xRamy + 2 * DRamy + So + DZawias - 70,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H,
                    PrzekrojCeownik = "70x30x2.0",
                    SzerokoscCeownik = 70,
                    RysowacWypelnienie = true
                };
                elemFurtka.AddToList(maskownicaZawias);
            }
            #endregion

            #region SkrzynkaPocztowa
            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                Konstrukcje.Pozostale.SkrzynkaNaListy skrzynka = new Konstrukcje.Pozostale.SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);

                // By default the mailbox sits just under the top rail; for 1500 < H <= 1700 it is
                // raised to end on the middle rail's top edge, for H > 1700 it hangs below the
                // middle rail, and Math.Max never lets it go above the top rail.
                double ySkrzynki = PktWstaw.Y + odsunYGora + DRamy;
                if (H > 1500 && H <= 1700)
                    ySkrzynki = Math.Max(ySkrzynki, profilPoziomyLewy.YDolnejKrawedzi - skrzynka.GetWysokoscSkrzynki - profilPoziomyLewy.SzerokoscProfil);
                else if (H > 1700)
                    ySkrzynki = Math.Max(ySkrzynki, profilPoziomyLewy.YDolnejKrawedzi);

                // X is centred or placed within the inner width So, starting at the inner left
                // frame edge.
                double xSkrzynki = WyznaczXPolozeniaSkrzynka(xRamy + DRamy, skrzynka.GetSzerokoscSkrzynki, So, RodzajWzoru.poziomy);

                skrzynka.pktWstawienia = new Point(xSkrzynki, ySkrzynki);

                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemFurtka.AddToList(skrzynka);
            }
            #endregion

            return elemFurtka;
        }



    }
}
