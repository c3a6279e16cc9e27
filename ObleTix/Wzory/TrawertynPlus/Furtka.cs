/*
 * Builds the drawing of one gate leaf for this pattern from parameters decoded from XML. The
 * constructor fixes the section sizes, the clear width So, the lock height Hk and the pull-handle
 * size, and counts the horizontal strips. GetElementKonstrukcji then turns those values into a
 * list of parts. Y grows downward, so PktWstaw.Y is the top and PktWstaw.Y + H is the bottom. The
 * leaf frame sits between the hinge space DZawias and the strike space DZamek. Hinges, lock,
 * strike, cover angle and mailbox are placed on the sides chosen by kierunekOtwierania.
 */
using netDxf;
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using System;
using System.Windows;

namespace ObleTix.Wzory.TrawertynPlus
{
    class Furtka : TrawertynPlusMain
    {
        /// <summary>
        /// Created anew on each GetElementKonstrukcji call and handed back to the caller.
        /// </summary>
        private ElementKonstrukcji elemFurtka;

        /// <summary>
        /// Pull-handle size chosen from H in LiczParametry; it is read only when the handle type is
        /// Antaba.
        /// </summary>
        private RodzajAntaba antaba;

        /// <summary>
        /// Distance in mm of each hinge from the top edge and from the bottom edge.
        /// </summary>
        private int odsuniecieZawias;

        /// <summary>
        /// The three calls must stay in this order: the XML values (L, H, mounting type, direction)
        /// feed LiczParametry, and PoliczTasmyWypelnienia then reads DRamy and the vertical offsets
        /// set there.
        /// </summary>
        public Furtka(object xml)
        {
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczTasmyWypelnienia();
        }

        private void LiczParametry()
        {
            szerCeownik = 35;
            odsunYDol = 5;  // od dolnej krawedzi dolnej poprzeczki, lustra trawertynu
            odsunYGora = 5; // od gornej  krawedzi gornej poprzeczki, lustra trawertynu
            szerProfilWyp = 30d; //szerPofiluWypelnienia
            rozstaw = 1.0d;
            szerTasmy = 200d; // szerokosc tasmy wypelnienia
            szerTasmyRys = 190d; // szerokosc tasmy wypelnienia rysowana
            rozstawMiedzyTasmami200 = 22d; //rozstaw pomiedzy tasmami wlasciwymi

            WyznaczRodzajZawiasowFurtkaWzoryPoziome();
            DRamy = 40;
            DZawias = GetPrzestrzenNaZawias();
            DZamek = GetPrzestrzenNaZderzakFurtka();

            // So is the clear width between the two vertical frame profiles; for example L = 1000
            // with DZawias = 30 and DZamek = 30 gives 1000 - (30 + 30 + 80) = 860 mm.
            So = L - (DZamek + DZawias + 2 * DRamy);
            // Channel-strip mounting takes a further 20 mm off the clear width.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                So -= 20;
            }
            wsuniecieProfliWyp = 30;
            odsuniecieZawias = 185;

            // Hk is the lock height above the bottom edge. Up to H = 1210 it follows H, so H =
            // 1000 gives 940 - 210 = 730. Above 1210 and below 1630 it is fixed at 1020, and from
            // 1630 up it is 1110.
            if (H <= 1210)
            {
                Hk = 940 - (1210 - H);
            }
            else if (H > 1210 && H < 1630)
            {
                Hk = 1020d;
            }
            else
            {
                Hk = 1110d;
            }

            // Pull-handle length grows with H: a600 up to 1210, a680 up to 1330 and a800 above
            // that.
            if (H <= 1210)
            {
                antaba = RodzajAntaba.a600;
            }
            else if (H <= 1330)
            {
                antaba = RodzajAntaba.a680;
            }
            else if (H > 1300)
            {
                antaba = RodzajAntaba.a800;
            }
        }

        /// <summary>
        /// Sets the height of the vertical channels, the offset o1 of the lowest strip and the
        /// strip count ilPret, and also returns the count.
        /// </summary>
        private int PoliczTasmyWypelnienia()
        {
            // Clear height between the top and bottom profiles: H minus the two 5 mm offsets and
            // the two 40 mm profiles, so H = 1500 gives 1410.
            Hprofile = H - odsunYGora - odsunYDol - 2 * DRamy;

            // o1 drops by 1 mm for every 220 mm band of H, from 10 at H up to 310 down to 3 above
            // 1630.
            if (H <= 310)
            {
                o1 = 10;
            }
            else if (H <= 530)
            {
                o1 = 9;
            }
            else if (H <= 750)
            {
                o1 = 8;
            }
            else if (H <= 970)
            {
                o1 = 7;
            }
            else if (H <= 1190)
            {
                o1 = 6;
            }
            else if (H <= 1410)
            {
                o1 = 5;
            }
            else if (H <= 1630)
            {
                o1 = 4;
            }
            else if (H <= 1850)
            {
                o1 = 3;
            }
            else
            {
                o1 = 3;
            }

            // One strip per 220 mm after an 80 mm allowance; H = 1500 gives 1420 / 220 = 6.45, so
            // 6 strips. Math.Round sends exact halves to the even integer.
            ilPret = (int)Math.Round((H - 80) / 220d);
            return ilPret;
        }

        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemFurtka = new ElementKonstrukcji();
            // On rejected parameters the element holds only the individual-design drawing.
            if (!SprawdzPoprawnosc(ref elemFurtka))
            {
                elemFurtka.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemFurtka;
            }

            // posWzgledemZawiasow is the left outer edge of the leaf frame. The leaf is pushed
            // right by the hinge space when the hinges are on the left (P_PO, L_UL), or by the
            // strike space when the lock is on the left (L_PO, P_UL). Any other direction leaves
            // it at PktWstaw.X.
            double posWzgledemZawiasow = PktWstaw.X;
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                posWzgledemZawiasow = PktWstaw.X + DZawias;
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                posWzgledemZawiasow = PktWstaw.X + DZamek;
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                {
                    // Also skips the 20 mm mounting channel drawn at PktWstaw.X.
                    posWzgledemZawiasow += 20;
                }

            }
            // Side profiles run the full height H, with the lower edge at PktWstaw.Y + H. Each
            // gets an end cap centred on its top.
            var pr_lewy = new ProfilLewy { XWstaw = posWzgledemZawiasow, DlugoscProfil = H, SzerokoscProfil = DRamy, RysowacWypelnienie = true, YDolnejKrawedzi = PktWstaw.Y + H, PrzekrojProfil = "40x40x2.0" };
            elemFurtka.AddToList(pr_lewy);
            var zak_NOF_lewy = new ZakonczenieKsztaltownikowNOFPoziome { pktWstawienia = new Point(posWzgledemZawiasow + DRamy / 2, PktWstaw.Y), CzyPrzeslo = false };
            elemFurtka.AddToList(zak_NOF_lewy);

            var pr_prawy = new ProfilPrawy { XWstaw = posWzgledemZawiasow + DRamy + So, DlugoscProfil = H, SzerokoscProfil = DRamy, RysowacWypelnienie = true, YDolnejKrawedzi = PktWstaw.Y + H, PrzekrojProfil = "40x40x2.0" };
            elemFurtka.AddToList(pr_prawy);
            var zak_NOF_prawy = new ZakonczenieKsztaltownikowNOFPoziome { pktWstawienia = new Point(posWzgledemZawiasow + DRamy + So + DRamy / 2, PktWstaw.Y), CzyPrzeslo = false };
            elemFurtka.AddToList(zak_NOF_prawy);

            // Top and bottom profiles fill So between the side profiles. The lower edge of the top
            // one is 45 mm below the top, and the bottom one ends 5 mm above the bottom edge.
            var pr_gorny = new ProfilGorny { XWstaw = posWzgledemZawiasow + DRamy, DlugoscProfil = So, PrzekrojProfil = "40x40x2.0", RysowacWypelnienie = true, SzerokoscProfil = DRamy, YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy };
            elemFurtka.AddToList(pr_gorny);
            var pr_dolny = new ProfilDolny { XWstaw = posWzgledemZawiasow + DRamy, DlugoscProfil = So, PrzekrojProfil = "40x40x2.0", RysowacWypelnienie = true, SzerokoscProfil = DRamy, YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol };
            elemFurtka.AddToList(pr_dolny);

            // Vertical channels line the inner faces of the side profiles, standing on the bottom
            // profile and Hprofile tall. The strips and channels below fit between them, which is
            // why their lengths are So - 2 * szerCeownik.
            var slup_lewy = new CeownikWypelnieniaPionowy { XWstaw = posWzgledemZawiasow + DRamy, YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol - DRamy, Przekroj = "Ceownik 35x35 + Ceownik 25x20", SzerokoscRys = szerCeownik, DlugoscRys = Hprofile, DlugoscRzeczywista = Hprofile, RysowacWypelnienie = true };
            elemFurtka.AddToList(slup_lewy);
            var slup_prawy = new CeownikWypelnieniaPionowy { XWstaw = posWzgledemZawiasow + DRamy + So - szerCeownik, YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol - DRamy, Przekroj = "Ceownik 35x35 + Ceownik 25x20", SzerokoscRys = szerCeownik, DlugoscRys = Hprofile, DlugoscRzeczywista = Hprofile, RysowacWypelnienie = true };
            elemFurtka.AddToList(slup_prawy);

            // poziomWyp carries the lower edge of the previous element between iterations; both
            // loops share it and odl.
            double poziomWyp = 0d;
            double odl = 0d;
            double dodHeight = 0d;
            for (int i = 0; i < ilPret; i++)
            {
                // The lowest strip's lower edge is o1 above the bottom profile; each further strip
                // is 222 mm (200 mm strip plus 22 mm gap) higher.
                poziomWyp = (i == 0) ? PktWstaw.Y + H - odsunYDol - DRamy - o1 : poziomWyp - rozstawMiedzyTasmami200 - szerTasmy;
                dodHeight = 0;
                // odl is the height left over after ilPret strips: H - 90 - 220 * ilPret, so H =
                // 1500 with 6 strips leaves 90 mm.
                odl = H - (90 + 220 * ilPret);
                if (odl > 100)
                {
                    odl = -(90 + 220 * ilPret - H);
                }
                // The first strip takes that remainder as extra height and is not moved; in the
                // example it becomes 290 mm, or less than 200 if the remainder is negative. Every
                // later strip moves up by the remainder, which keeps a 22 mm gap above the first
                // strip.
                if (i == 0)
                {
                    dodHeight = odl;
                    odl = 0;
                }
                // The drawn length stops at the channels, while the real length adds 30 mm of
                // insertion at each end. Strips above the first get a dashed lower line and 10 mm
                // of covered height.
                var tasma = new Tasma { XWstaw = (posWzgledemZawiasow + DRamy) + szerCeownik, YDolnejKrawedzi = poziomWyp - odl, DlugoscKszt = So - 2 * szerCeownik, DlugoscRzeczywista = So - 2 * szerCeownik + 2 * wsuniecieProfliWyp, Przekroj = "Taśma h=200", RysowacWypelnienie = true, SzerokoscKszt = szerTasmy + dodHeight, DolnaLiniaPrzerywana = i != 0, PrzeslonietaNaWysokosc = i == 0 ? 0 : (int)(szerTasmy - szerTasmyRys) };
                elemFurtka.AddToList(tasma);
            }

            // Connecting channels go between neighbouring strips, so only ilPret - 1 are drawn.
            // The first sits 1 mm above the nominal top of the lowest strip and each next one is
            // 222 mm higher. All are moved up by the remainder that odl holds after the strip
            // loop.
            for (int i = 0; i < ilPret; i++)
            {
                poziomWyp = (i == 0) ? PktWstaw.Y + H - odsunYDol - DRamy - o1 - szerTasmy - rozstaw : poziomWyp - szerProfilWyp - szerTasmyRys - 2 * rozstaw;
                if (i < ilPret - 1)
                {
                    // Only the exact string RAL9006POLYSK draws these channels dark grey; any
                    // other value keeps the default fill.
                    if (KolorCeownikow == "RAL9006POLYSK")
                    {
                        var slup2 = new KsztaltownikPoziomy { XWstaw = (posWzgledemZawiasow + DRamy) + szerCeownik, YDolnejKrawedzi = poziomWyp - odl, DlugoscKszt = So - 2 * szerCeownik, DlugoscRzeczywista = So - 2 * szerCeownik + 2 * wsuniecieProfliWyp, Przekroj = "Ceownik 30x18", RysowacWypelnienie = true, SzerokoscKszt = szerProfilWyp, Kolor = System.Windows.Media.Brushes.DarkGray };
                        elemFurtka.AddToList(slup2);
                    }
                    else
                    {
                        var slup2 = new KsztaltownikPoziomy { XWstaw = (posWzgledemZawiasow + DRamy) + szerCeownik, YDolnejKrawedzi = poziomWyp - odl, DlugoscKszt = So - 2 * szerCeownik, DlugoscRzeczywista = So - 2 * szerCeownik + 2 * wsuniecieProfliWyp, Przekroj = "Ceownik 30x18", RysowacWypelnienie = true, SzerokoscKszt = szerProfilWyp };
                        elemFurtka.AddToList(slup2);
                    }

                }
            }

            // Channel-strip mounting adds 20 mm wide mounting channels at both outer ends of L.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                var ceownikMontazowy = new CeownikMontazowyZawias { XWstaw = PktWstaw.X, DlugoscCeownik = H, SzerokoscCeownik = 20, YDolnejKrawedzi = PktWstaw.Y + H, PrzekrojCeownik = "60x20", RysowacWypelnienie = true };
                elemFurtka.AddToList(ceownikMontazowy);
                var slupZawias = new CeownikMontazowyZawias { XWstaw = PktWstaw.X + L - 20, DlugoscCeownik = H, SzerokoscCeownik = 20, YDolnejKrawedzi = PktWstaw.Y + H, PrzekrojCeownik = "60x20", RysowacWypelnienie = true};
                elemFurtka.AddToList(slupZawias);
            }

            // Hinges go on the side opposite the lock, 185 mm from the top and bottom edges. They
            // are inset by the 20 mm mounting channel or, for 180-degree hinges, by the whole
            // hinge space. If the direction matches neither branch, both points stay at (0, 0).
            Point zawiasy = new Point(0, 0);
            Point zawiasy2 = new Point(0, 0);
            bool czyTypPrawy = false;
            double xPosOdLewej = PktWstaw.X;


            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                {
                    xPosOdLewej += 20;
                }
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                {
                    xPosOdLewej += DZawias;
                }
                zawiasy = new Point(xPosOdLewej, PktWstaw.Y + odsuniecieZawias);
                zawiasy2 = new Point(xPosOdLewej, PktWstaw.Y + H - odsuniecieZawias);
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                // For right-hand hinges the inset is measured back from the right end L.
                xPosOdLewej = PktWstaw.X + L;
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                {
                    xPosOdLewej -= 20;
                }
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                {
                    xPosOdLewej -= DZawias;
                }
                czyTypPrawy = true;
                zawiasy = new Point(xPosOdLewej, PktWstaw.Y + odsuniecieZawias);
                zawiasy2 = new Point(xPosOdLewej, PktWstaw.Y + H - odsuniecieZawias);
            }

            var zawias1 = new Zawias { pktWstawienia = zawiasy, typMontazu = typMontazuFurtkaBrama, rodzajZawiasu = rodzajZawiasow, ZawiasyPrawe = czyTypPrawy, KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(), PrzestrzenNaZawias = DZawias };
            elemFurtka.AddToList(zawias1);
            var zawias2 = new Zawias { pktWstawienia = zawiasy2, typMontazu = typMontazuFurtkaBrama, rodzajZawiasu = rodzajZawiasow, ZawiasyPrawe = czyTypPrawy, KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(), PrzestrzenNaZawias = DZawias };
            elemFurtka.AddToList(zawias2);

            // Glued hinges also get an anchor at each hinge point.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                var zawiasyWklejane1 = new Kotwa { PktWstawienia = zawiasy, RodzajZawiasu = rodzajZawiasow, ZawiasyPrawe = czyTypPrawy };
                elemFurtka.AddToList(zawiasyWklejane1);
                var zawiasyWklejane2 = new Kotwa { PktWstawienia = zawiasy2, RodzajZawiasu = rodzajZawiasow, ZawiasyPrawe = czyTypPrawy };
                elemFurtka.AddToList(zawiasyWklejane2);
            }


            // The lock sits 23 mm in from the outer edge of the leaf frame, at height Hk above the
            // bottom. The strike is placed outside the frame, at the distance given by
            // GetPrzestrzenNaZderzakFurtka, which is the same call that set DZamek.
            Point pktZamka = new Point(0, 0);
            Point pktZaczepu = new Point(0, 0);
            bool zamekPoPrawej = false;

            double xPosOdPrawej = GetPrzestrzenNaZderzakFurtka();
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                zamekPoPrawej = true;
                pktZamka = new Point(posWzgledemZawiasow + 2 * DRamy + So - 23, PktWstaw.Y + H - Hk); //prawa strona
                pktZaczepu = new Point(posWzgledemZawiasow + 2 * DRamy + So + xPosOdPrawej, pktZamka.Y);
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                pktZamka = new Point(posWzgledemZawiasow + 23, PktWstaw.Y + H - Hk); //lewa strona
                pktZaczepu = new Point(posWzgledemZawiasow - xPosOdPrawej, pktZamka.Y);
            }
            var zamekFurtka = new Zamek { czyElektrozaczep = CzyElektrozaczep, rodzajKlamki = klamka, rodzajZamka = zamek, zamekPoPrawej = zamekPoPrawej, pktWstawienia = pktZamka };
            elemFurtka.AddToList(zamekFurtka);

            // The pull handle reuses the lock height but sits 20 mm from the frame edge, on the
            // lock's side.
            if (klamka == RodzajKlamki.Antaba)
            {
                if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
                {
                    pktZamka = new Point(posWzgledemZawiasow + 2 * DRamy + So - 20, PktWstaw.Y + H - Hk); //prawa strona
                }
                else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
                {
                    pktZamka = new Point(posWzgledemZawiasow + 20, PktWstaw.Y + H - Hk); //lewa strona
                }
                var klamkaFurtka = new Antaba { pktWstawienia = pktZamka, antabaPoPrawej = zamekPoPrawej, antaba = this.antaba};
                elemFurtka.AddToList(klamkaFurtka);
            }

            var zaczep = new ChwytakFurtki { czyElektrozaczep = CzyElektrozaczep, rodzajZamka = zamek, zamekPoPrawej = zamekPoPrawej, pktWstawienia = pktZaczepu };
            elemFurtka.AddToList(zaczep);

            // The cover angle is 70 mm wide. For P_PO it starts at the outer edge of the hinge
            // space left of the leaf; for every other direction it ends at the outer edge of the
            // space right of the leaf.
            if (CzyRysowacKatownikMaskujacyFurtka())
            {
                var pktMaskownicy = new MaskownicaZawiasow { XWstaw = kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO ? posWzgledemZawiasow - DZawias : posWzgledemZawiasow + 2 * DRamy + So + DZawias - 70, YDolnejKrawedzi = PktWstaw.Y + H, DlugoscCeownik = H, PrzekrojCeownik = "70x30x2.0", SzerokoscCeownik = 70, RysowacWypelnienie = true };
                elemFurtka.AddToList(pktMaskownicy);
            }

            // Up to H = 1600 the mailbox top meets the top profile's lower edge. Above that, its
            // lower edge is held 1135 mm above the bottom edge, so the box height is subtracted. X
            // comes from WyznaczXPolozeniaSkrzynka, given the inner left edge and So.
            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                var skrzynkaNaListy = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                double pktW_Y = 0d;
                if (H <= 1600)
                {
                    pktW_Y = PktWstaw.Y + odsunYGora + DRamy;
                }
                else
                {
                    pktW_Y = PktWstaw.Y + H - 1135d - skrzynkaNaListy.GetWysokoscSkrzynki;
                }
                double pktW_X = WyznaczXPolozeniaSkrzynka(posWzgledemZawiasow + DRamy, skrzynkaNaListy.GetSzerokoscSkrzynki, So, RodzajWzoru.poziomy, 0);
                skrzynkaNaListy.pktWstawienia = new System.Windows.Point(pktW_X, pktW_Y);

                skrzynkaNaListy.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemFurtka.AddToList(skrzynkaNaListy);
            }
            return elemFurtka;
        }

    }
}
