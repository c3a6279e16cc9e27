/*
 * Builds the drawing of a hinged wicket from parameters decoded from an XML object. The
 * constructor decodes the parameters, then LiczParametry fixes the profile sizes, widens L by the
 * hinge and stop spaces and derives the inner width So, and then PoliczPrety spreads the bars
 * across So. GetElementKonstrukcji draws two posts, two crossbars, optional mounting channels,
 * hinges, anchors, bars, lock, catch and mailbox. The opening direction decides which outer side
 * holds the hinges and which holds the lock, and it shifts the frame start xL accordingly.
 * PoliczPrety must run after LiczParametry because it reads So, rozstaw and szerProfilWyp.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Wypelnienie;
using FrameworkElement = System.Windows.FrameworkElement;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Poprzeczki;

namespace ObleTix.Wzory.SystemUniwersalny
{
    class Furtka : SystemUniwersalnyMain
    {
        /// <summary>
        /// Replaced with a new element on every GetElementKonstrukcji call, so repeated calls do
        /// not add parts to an earlier result.
        /// </summary>
        private ElementKonstrukcji elemFurtka;
        public Furtka(Object xml)
        {
            DekodujParametryXML(xml);

            LiczParametry();
            PoliczPrety();
        }

        private void PoliczPrety()
        {
            // The bar count follows the opening width at the set spacing, and the remaining space
            // is split evenly between both edges.
            ilPret = (int)Math.Floor((So - szerProfilWyp) / rozstaw);
            // E.g. So = 1000, szerProfilWyp = 20, rozstaw = 105 give ilPret = floor(980 / 105) = 9
            // and o1 = (1000 - 8 * 105) / 2 = 80. If So is smaller than the bar width the count is
            // negative and no bars are drawn.
            o1 = (So - (ilPret - 1) * rozstaw) / 2.0;
            o1bis = o1;
        }

        private void LiczParametry()
        {
            UstawProfilWypelnienia();

            odsunYDol = 5;
            odsunYGora = 5;
            // Profile sizes, bar spacing and hinge heights are fixed here for every input.
            DRamy = 40;
            DPoprzeczki = 35;
            ProfilPoprzeczki = "35x35x1.5";
            PrzekrojKonstrukcji = "40x40x1.2";
            rozstaw = 105;
            wysPG = 200;
            wysPD = 200;

            // Sets rodzajZawiasow before the hinge space DZawias is fixed below.
            WyznaczRodzajZawiasowFurtkaWzoryPionowe();

            DZawias = 60;

            DZamek = GetPrzestrzenNaZderzakFurtka();

            // L grows by the hinge and stop spaces, and So is what remains between the two posts;
            // e.g. L = 1000, DZawias = 60 and a stop space of 40 give L = 1100 and So = 1100 - (60
            // + 40 + 80) = 920.
            L = (int)(L + DZawias + DZamek);
            So = L - (DZawias + DZamek + 2 * DRamy);

            // Mounting channels take 20 more from the inner width, matching the 20 added to xL on
            // the lock side.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                So -= 20;

            H1 = H;
            Hk = 1020;
        }

        #region GetElementKonstrukcji
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemFurtka = new ElementKonstrukcji();

            // If the check fails, the element holds only the primitives from
            // RysujDoIndywidualnegoOpracowania and no wicket parts.
            if (!SprawdzPoprawnosc(ref elemFurtka))
            {
                elemFurtka.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemFurtka;
            }

            // The frame starts after the hinge space when the hinges are on the left, or after the
            // stop space, plus 20 for channels, when they are on the right; any other direction
            // keeps the insertion point.
            double xL = PktWstaw.X;
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
                xL = PktWstaw.X + DZawias;
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                xL = PktWstaw.X + DZamek;
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                    xL += 20;
            }


            //pionowe
            ProfilRamy profL = new ProfilLewy
            {
                XWstaw = xL,
                DlugoscProfil = H1,
                SzerokoscProfil = DRamy,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y + H,
                PrzekrojProfil = PrzekrojKonstrukcji
            };
            elemFurtka.AddToList(profL);

            ZaslepkaUniwersalny pionowe1Zas = new ZaslepkaUniwersalny
            {
                pktWstawienia = new Point(xL + DRamy / 2, PktWstaw.Y + H - H1),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 5
            };
            elemFurtka.AddToList(pionowe1Zas);

            // The right post sits just past the inner width, so the two posts enclose exactly So.
            ProfilRamy profP = new
                ProfilPrawy
            {
                XWstaw = xL + DRamy + So,
                DlugoscProfil = H1,
                SzerokoscProfil = DRamy,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y + H,
                PrzekrojProfil = PrzekrojKonstrukcji
            };
            elemFurtka.AddToList(profP);

            ZaslepkaUniwersalny pionowe2Zas = new ZaslepkaUniwersalny
            {
                pktWstawienia = new Point(xL + DRamy + So + DRamy / 2, PktWstaw.Y + H - H1),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 5
            };
            elemFurtka.AddToList(pionowe2Zas);

            //poziome
            List<Poprzeczka> poprzeczkiColAlg = new List<Poprzeczka>();

            // Crossbars span only the inner width; the top one hangs odsunYGora below the top and
            // the bottom one stands odsunYDol above the bottom.
            Poprzeczka poz1 = new PoprzeczkaGorna
            {
                Dp = So,
                Gp = DPoprzeczki,
                X = xL + DRamy,
                wysokoscMontazu = PktWstaw.Y + odsunYGora,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = ProfilPoprzeczki
            };
            elemFurtka.AddToList(poz1);
            poprzeczkiColAlg.Add(poz1);

            Poprzeczka poz2 = new PoprzeczkaDolna
            {
                Dp = So,
                Gp = DPoprzeczki,
                X = xL + DRamy,
                wysokoscMontazu = PktWstaw.Y + H - DPoprzeczki - odsunYDol,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = ProfilPoprzeczki
            };
            elemFurtka.AddToList(poz2);
            poprzeczkiColAlg.Add(poz2);

            #region Montaż ceówników

            // A 20 wide channel is drawn at each outer edge of the widened L, full height H1.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                CeownikMontazowyZawias cL = new CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X,
                    DlugoscCeownik = H1,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemFurtka.AddToList(cL);

                CeownikMontazowyZawias cP = new CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X + L - 20,
                    DlugoscCeownik = H1,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemFurtka.AddToList(cP);
            }

            Point pd = new Point(0, 0);
            Point dp = new Point(0, 0);
            bool isDirectionRight = false;

            // Hinges sit on the outer edge of the hinge side; channels move them 20 inward and 180
            // hinges move them by the hinge space, on the left by adding and on the right by
            // subtracting.
            double xWstawZlacza = PktWstaw.X;
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                //left
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                    xWstawZlacza += 20;

                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                    xWstawZlacza += DZawias;

                pd = new Point(xWstawZlacza, PktWstaw.Y + wysPG);
                dp = new Point(xWstawZlacza, PktWstaw.Y + H - wysPD);
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                //right
                xWstawZlacza = PktWstaw.X + L;
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                    xWstawZlacza -= 20;


                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                    xWstawZlacza -= DZawias;

                // Only the right-hand hinge case marks the hinges and anchors as right-sided.
                isDirectionRight = true;

                pd = new Point(xWstawZlacza, PktWstaw.Y + wysPG);
                dp = new Point(xWstawZlacza, PktWstaw.Y + H - wysPD);
            }
            #endregion

            // The two hinges sit wysPG below the top and wysPD above the bottom, at the x chosen
            // above.
            Zawias z1 = new Zawias
            {
                pktWstawienia = pd,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = isDirectionRight,
                PrzestrzenNaZawias = DZawias,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
            };
            elemFurtka.AddToList(z1);

            Zawias z2 = new Zawias
            {
                pktWstawienia = dp,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = isDirectionRight,
                PrzestrzenNaZawias = DZawias,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
            };
            elemFurtka.AddToList(z2);

            // Anchors are added only for glued hinges, at the same two hinge points.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                var k1 = new Kotwa
                {
                    PktWstawienia = pd,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = isDirectionRight
                };

                elemFurtka.AddToList(k1);

                var k2 = new Kotwa
                {
                    PktWstawienia = dp,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = isDirectionRight
                };
                elemFurtka.AddToList(k2);
            }

            double dl = 0;

            // Both o1 and o1bis hold the same value, so the direction only picks which field
            // supplies the first bar offset; other directions leave it 0.
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
                dl = o1;
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
                dl = o1bis;

            LukWzoru luk;
            if (!CzyLuk)
                luk = new LukWzoru(0, So, H);
            else
                luk = new LukWzoru(150, So, H);

            for (int i = 0; i < ilPret; i++)
            {
                // Bar height fills the space between the crossbars: H = 1500 gives 1500 - 70 - 10
                // = 1420.
                double wysK = H - 2 * DPoprzeczki - odsunYGora - odsunYDol;

                KsztaltownikPionowy ksz = new KsztaltownikPionowy
                {
                    DlugoscKszt = wysK,
                    RysowacWypelnienie = true,
                    SzerokoscKszt = szerProfilWyp,
                    XWstaw = xL + DRamy + dl + (i * rozstaw),
                    YDolnejKrawedziKszt = PktWstaw.Y + H - DPoprzeczki - odsunYDol,
                    Przekroj = ProfilWypelnienia
                };
                elemFurtka.AddToList(ksz);
            }

            Point pkt1 = new Point(0, 0);
            Point pkt2 = new Point(0, 0);
            bool czyPoPrawej = false;

            // The lock goes on the side opposite the hinges, 12 into the post there, and the catch
            // sits beyond that post by the stop space, at the same height Hk above the bottom.
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                czyPoPrawej = true;
                pkt1 = new Point(xL + DRamy + So + 12, PktWstaw.Y + H - Hk);
                pkt2 = new Point(xL + 2 * DRamy + So + GetPrzestrzenNaZderzakFurtka(), pkt1.Y);
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                pkt1 = new Point(xL + DRamy - 12, PktWstaw.Y + H - Hk);
                pkt2 = new Point(xL - GetPrzestrzenNaZderzakFurtka(), pkt1.Y);

            }

            Zamek zam = new Zamek
            {
                czyElektrozaczep = CzyElektrozaczep,
                rodzajKlamki = klamka,
                rodzajZamka = zamek,
                zamekPoPrawej = czyPoPrawej,
                pktWstawienia = pkt1,
            };
            elemFurtka.AddToList(zam);

            ChwytakFurtki chwyt = new ChwytakFurtki
            {
                czyElektrozaczep = CzyElektrozaczep,
                rodzajZamka = zamek,
                zamekPoPrawej = czyPoPrawej,
                pktWstawienia = pkt2,
            };
            elemFurtka.AddToList(chwyt);

            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy skrz = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);

                // The mailbox top is kept just below the top crossbar, and its x is placed across
                // So with the same first bar offset dl.
                double minY = PktWstaw.Y + DPoprzeczki + odsunYGora;
                double dpX = WyznaczXPolozeniaSkrzynka(xL + DRamy, skrz.GetSzerokoscSkrzynki, So, RodzajWzoru.pionowy, dl);
                skrz.pktWstawienia = new Point(dpX, minY);
                skrz.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;

                elemFurtka.AddToList(skrz);
            }

            return elemFurtka;
        }
        #endregion
    }
}
