/*
 * Builds the drawing of a single hinged leaf with two hinges, a lock and a catch. The constructor
 * decodes the XML parameters, derives the frame sizes, lock height, antaba size and frame X
 * position, and then sizes the lower filling module. GetElementKonstrukcji then assembles posts,
 * rails, both modules, hinges, lock, catch and the optional channels, hinge cover and letterbox
 * into one ElementKonstrukcji. All of these steps share the fields set during construction (So,
 * xRamy, DRamyDol, Hk, ModulDolny, ilPret), so the calculations must finish before drawing. Y
 * grows downward from PktWstaw, so the leaf's bottom edge is PktWstaw.Y + H.
 */
using System;
using System.Windows;

using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.Modulowe;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;


namespace ObleTix.Wzory.MOF2G
{
    class Furtka : MOF2GMain
    {
        /// <summary>
        /// Recreated on every GetElementKonstrukcji call, so repeated calls do not accumulate
        /// primitives.
        /// </summary>
        private ElementKonstrukcji elemFurtka;
        /// <summary>
        /// Antaba size chosen from H in LiczParametry and used only when the handle type is Antaba.
        /// </summary>
        private RodzajAntaba antaba;
        /// <summary>
        /// Distance of the upper hinge below the top edge, and of the lower hinge above the bottom
        /// edge.
        /// </summary>
        private int odsuniecieZawias;

        /// <summary>
        /// Built in PoliczProfileWypelnienia while the bottom rail width is being chosen, and later
        /// added to the drawing unchanged.
        /// </summary>
        private Modul_G ModulDolny;
        /// <summary>
        /// X of the left post's outer edge, shifted right past the hinge or lock clearance
        /// depending on the opening direction.
        /// </summary>
        private double xRamy;

        /// <summary>
        /// Order matters: LiczParametry needs the decoded XML fields, and PoliczProfileWypelnienia
        /// needs So, xRamy and DRamyDol from LiczParametry.
        /// </summary>
        public Furtka(object xml)
        {
            DekodujParametryXML(xml);

            LiczParametry();

            PoliczProfileWypelnienia();


        }
        /// <summary>
        /// Fixes frame constants and derives the opening width, lock height, antaba size and frame
        /// X position from L, H, the mounting type and the opening direction.
        /// </summary>
        private void LiczParametry()
        {
            odlegloscPoYDoWstawieniaModulu = 124.2;
            odsunYDol = 5;
            odsunYGora = 5;
            szerProfilWyp = 60;
            rozstaw = 40;
            WyznaczRodzajZawiasowFurtkaWzoryPoziome();
            DRamy = 40;
            DRamyDol = DRamy;
            DZawias = GetPrzestrzenNaZawias();
            DZamek = GetPrzestrzenNaZderzakFurtka();
            // Opening width between posts. For example, with L = 1000, DZamek = 25 and DZawias =
            // 30, So = 1000 - (25 + 30 + 80) = 865.
            So= L - (DZamek + DZawias + 2 * DRamy);

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                // Leaves room for the 20 mm mounting channels drawn at the leaf edges in
                // GetElementKonstrukcji.
                So -= 20;
            }

            odsuniecieZawias = 185;
            // Hk is the lock height measured up from the bottom edge. For example, H = 1110 gives
            // 940 - 100 = 840, H = 1500 gives 1020 and H = 1800 gives 1110.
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
            // H up to 1210 gets a600 and up to 1330 gets a680; any larger H falls through to a800.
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
            xRamy = PktWstaw.X;
            // In P_PO and L_UL the hinge clearance sits on the left, so the frame starts after
            // DZawias; in the other two directions the lock clearance is on the left.
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                xRamy = PktWstaw.X + DZawias;
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                xRamy = PktWstaw.X + DZamek;
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                {
                    // Also clears the 20 mm mounting channel at the left edge.
                    xRamy += 20;
                }
            }
  
        }
        /// <summary>
        /// Tries bottom rail widths of 40, 60 and 80 and keeps the first one whose lower module
        /// fits at least one horizontal profile. If none fits, DRamyDol stays at 40 while
        /// ModulDolny and ilPret keep the i = 80 result, and the ilPret of 0 later fails
        /// validation.
        /// </summary>
        private void PoliczProfileWypelnienia()
        {
            double ktory2 =DRamyDol;
            //pętla przechodząca przez najmniejsze do najniższych możliwości profili modułu dolnego
            for (double i = ktory2; i <= 80; i += 20)
            {
                // Height left under the 510 band and its rail. For example, H = 1500 with i = 40
                // gives 1500 - 600 - 40 = 860.
                double wysokosc = H - odsunYGora - DRamy - 510 - DRamy - odsunYDol- i;
                // The module's anchor is the top edge of the bottom rail, which is i wide and ends
                // 5 above the leaf's bottom.
                ModulDolny = new Modul_G(new Point(xRamy + DRamy, PktWstaw.Y + H - odsunYDol - i), So, wysokosc, TypElementu.Furtka, KolorCeownikow, KolorWyrobu);

                ilPret = ModulDolny.PoliczIloscProfiliPoziomych();

                if (ilPret != 0)
                {
                    DRamyDol = (int)i;
                    return;
                }
            }

        }

        /// <summary>
        /// Validates first and returns a placeholder drawing on failure; otherwise adds every
        /// component in turn and returns the finished element.
        /// </summary>
        public override ElementKonstrukcji GetElementKonstrukcji()
        {

            elemFurtka = new ElementKonstrukcji();
            // Recorded before validation, so the bar count is present even in the failed-case
            // element.
            DodajWartoscDoSlownikaZmienneElementy(elemFurtka, ZmienneElementy.IlePretow, ilPret);

            if (!SprawdzPoprawnosc(ref elemFurtka))
            {
                elemFurtka.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemFurtka;
            }

            // Both posts run the full height H, with their lower edge at the leaf bottom.
            ProfilRamy lewaRama = new ProfilLewy
            {

                XWstaw = xRamy,
                DlugoscProfil = H,
                SzerokoscProfil = DRamy,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y + H,

                PrzekrojProfil = "40x40x2.0"
            };

            elemFurtka.AddToList(lewaRama);


            // End cap centred on the top of the left post.
            ZakonczenieKsztaltownikowNOFPoziome l = new ZakonczenieKsztaltownikowNOFPoziome
            {
                pktWstawienia = new Point(xRamy + DRamy / 2, PktWstaw.Y),
                CzyPrzeslo = false

            };

            elemFurtka.AddToList(l);



            // The right post starts after the left post and the opening, at xRamy + DRamy + So.
            ProfilRamy prawaRama = new ProfilPrawy

            {

                XWstaw = xRamy + DRamy + So,
                DlugoscProfil = H,
                SzerokoscProfil = DRamy,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y + H,

                PrzekrojProfil = "40x40x2.0"
            };

            elemFurtka.AddToList(prawaRama);

            ZakonczenieKsztaltownikowNOFPoziome pr = new ZakonczenieKsztaltownikowNOFPoziome
            {
                pktWstawienia = new Point(xRamy + DRamy + So + DRamy / 2, PktWstaw.Y),
                CzyPrzeslo = false

            };

            elemFurtka.AddToList(pr);



            //górny ram
            ProfilRamy gorny = new ProfilGorny
            {

                XWstaw = xRamy + DRamy,
                DlugoscProfil = So,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy
            };
            // The top rail's lower edge sits at Y + 5 + 40 = Y + 45, below the 5 top gap.
            elemFurtka.AddToList(gorny);

            //dolny ram z wstawianym modułem
            ProfilRamy dolny = new ProfilDolny
            {

                XWstaw = xRamy + DRamy,
                DlugoscProfil = So,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamyDol,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol,

            };
            // Uses the width chosen in PoliczProfileWypelnienia, so it meets ModulDolny exactly at
            // its anchor.
            elemFurtka.AddToList(dolny);


            // The upper module starts 124.2 below the top and spans the opening width.
            elemFurtka.AddToList(RysujModul_2(new Point(xRamy + DRamy, PktWstaw.Y + odlegloscPoYDoWstawieniaModulu), So, TypElementu.Furtka));


            // Closes the 510 band below the top rail; its lower edge is Y + 45 + 510 + 40 = Y +
            // 595, which is where the lower module's height calculation starts.
            ProfilRamy goryMiejsceSkrzynki = new ProfilRamyPoziomy
            {

                XWstaw = xRamy + DRamy,
                DlugoscProfil = So,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy + 510 + DRamy
            };
            elemFurtka.AddToList(goryMiejsceSkrzynki);




            elemFurtka.AddToList(ModulDolny);

            // One 20-wide channel at each outer edge of L, on both sides of the leaf.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                CeownikMontazowyZawias CMF = new CeownikMontazowyZawias()
                {

                    XWstaw = PktWstaw.X,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemFurtka.AddToList(CMF);

                CeownikMontazowyZawias CMF2 = new CeownikMontazowyZawias()
                {

                    XWstaw = PktWstaw.X + L - 20,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemFurtka.AddToList(CMF2);


            }

            // The hinge side follows the same direction split as xRamy; zawiasyPrawe tells the
            // hinge and anchor which side they are on.
            Point pktZawGora = new Point();
            Point pktZawDol = new Point();
            bool zawiasyPrawe = false;
            double xWstawZawiasFurtka = PktWstaw.X;
            

            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {

                // Hinge X moves inward past the channel, or past the hinge clearance for
                // zawiasy180; other mounting types keep the outer edge.
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                {
                    xWstawZawiasFurtka += 20;
                }

                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                {
                    xWstawZawiasFurtka += DZawias;
                }

                // Both hinges share one X and sit odsuniecieZawias (185) from the top and bottom
                // edges.
                pktZawGora = new Point(xWstawZawiasFurtka, PktWstaw.Y + odsuniecieZawias);
                pktZawDol = new Point(xWstawZawiasFurtka, PktWstaw.Y + H - odsuniecieZawias);

            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                xWstawZawiasFurtka = PktWstaw.X + L;

                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                {
                    xWstawZawiasFurtka -= 20;
                }
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                {
                    xWstawZawiasFurtka -= DZawias;
                }
                zawiasyPrawe = true;

                pktZawGora = new Point(xWstawZawiasFurtka, PktWstaw.Y + odsuniecieZawias);
                pktZawDol = new Point(xWstawZawiasFurtka, PktWstaw.Y + H - odsuniecieZawias);
            }

            Zawias z = new Zawias()
            {
                pktWstawienia = pktZawGora,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = zawiasyPrawe,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
            };
            elemFurtka.AddToList(z);

            Zawias z2 = new Zawias()
            {
                pktWstawienia = pktZawDol,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = zawiasyPrawe,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
            };
            elemFurtka.AddToList(z2);

            // Anchors are added only for glued-in hinges, at the same points as the hinges.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa ko = new Kotwa()
                {
                    PktWstawienia = pktZawGora,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = zawiasyPrawe
                };
                elemFurtka.AddToList(ko);

                Kotwa ko1 = new Kotwa()
                {
                    PktWstawienia = pktZawDol,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = zawiasyPrawe
                };
                elemFurtka.AddToList(ko1);
            }
            Point pktZamekGora = new Point();
            Point pktChwytanyGora = new Point();

            bool zamekPrawa = false;
            // Lock-side clearance, used to place the catch outside the lock-side post.
            double poZamek = GetPrzestrzenNaZderzakFurtka();
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                zamekPrawa = true;
                // The lock sits 23 inside the outer edge of the right post, Hk above the bottom;
                // the catch sits at the same Y, poZamek beyond that post.
                pktZamekGora = new Point(xRamy + (2 * DRamy) + So - 23, PktWstaw.Y + H - Hk);
                pktChwytanyGora = new Point(xRamy + (2 * DRamy) + So + poZamek, pktZamekGora.Y);
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                // Mirrored case: 23 inside the left post's outer edge, with the catch poZamek to
                // its left.
                pktZamekGora = new Point(xRamy + 23, PktWstaw.Y + H - Hk);
                pktChwytanyGora = new Point(xRamy - poZamek, pktZamekGora.Y);
            }

            Zamek zam = new Zamek()
            {
                czyElektrozaczep = CzyElektrozaczep,
                rodzajKlamki = klamka,
                rodzajZamka = zamek,
                zamekPoPrawej = zamekPrawa,
                pktWstawienia = pktZamekGora
            };
            elemFurtka.AddToList(zam);

            if (klamka == RodzajKlamki.Antaba)
            {
                if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
                {
                    // The antaba uses a 20 inset instead of the lock's 23, at the same height Hk.
                    pktZamekGora = new Point(xRamy + (2 * DRamy) + So - 20, PktWstaw.Y + H - Hk);
                }
                else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
                {
                    pktZamekGora = new Point(xRamy + 20, PktWstaw.Y + H - Hk);
                }


                Antaba antabaKlamka = new Antaba()
                {
                    pktWstawienia = pktZamekGora,
                    antabaPoPrawej = zamekPrawa,
                    antaba = antaba
                };
                elemFurtka.AddToList(antabaKlamka);
            }

            ChwytakFurtki chwFurtka = new ChwytakFurtki
            {
                czyElektrozaczep = CzyElektrozaczep,
                rodzajZamka = zamek,
                zamekPoPrawej = zamekPrawa,
                pktWstawienia = pktChwytanyGora
            };
            elemFurtka.AddToList(chwFurtka);

            if (CzyRysowacKatownikMaskujacyFurtka())
            {
                // Only P_PO places the cover at xRamy - DZawias; every other direction uses the
                // right-hand position, ending 70 before the outer edge of the hinge clearance.
                MaskownicaZawiasow maskownicaZawias = new MaskownicaZawiasow()
                {
                    XWstaw = kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO ? xRamy - DZawias : xRamy + (2 * DRamy) + So + DZawias - 70,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H,
                    PrzekrojCeownik = "70x30x2.0",
                    SzerokoscCeownik = 70,
                    RysowacWypelnienie = true

                };

                elemFurtka.AddToList(maskownicaZawias);
            }


            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);

                // By default the letterbox top sits just under the top rail, inside the 510 band.
                double ySkrzynki = PktWstaw.Y + odsunYGora + DRamy;
                if (H > 1500 && H <= 1700)
                {
                    // For 1500 < H <= 1700 the letterbox's bottom is aligned with the top of the
                    // rail under the band, but never higher than under the top rail.
                    ySkrzynki = Math.Max(ySkrzynki, goryMiejsceSkrzynki.YDolnejKrawedzi - skrzynka.GetWysokoscSkrzynki - goryMiejsceSkrzynki.SzerokoscProfil);
                }
                else if (H > 1700)
                {
                    // Above 1700 the letterbox starts just below the band's rail, in the lower
                    // module area.
                    ySkrzynki = Math.Max(ySkrzynki, goryMiejsceSkrzynki.YDolnejKrawedzi);
                }
                double xSkrzynki = WyznaczXPolozeniaSkrzynka(xRamy + DRamy,skrzynka.GetSzerokoscSkrzynki,So, RodzajWzoru.poziomy);
                skrzynka.pktWstawienia = new System.Windows.Point(xSkrzynki, ySkrzynki);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;

                elemFurtka.AddToList(skrzynka);
            }
            return elemFurtka;

        }
    }
}
