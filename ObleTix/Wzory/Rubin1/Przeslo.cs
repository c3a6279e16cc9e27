/*
 * Builds the Rubin1 fence span. The constructor decodes the XML, fixes profile sizes and crossbar
 * heights, and then lets RozmieszczeniePretow work out bar count, spacing and edge distances, so
 * GetElementKonstrukcji only draws. Drawing adds top and bottom crossbars, plus an extra one when
 * the height exceeds 1700. It then walks the bars left to right with a running offset, replacing
 * the bars starting at index ilPret/2 - 1 with one three-bar decorative group. The collected
 * crossbars are passed to each bar, and a box cut-out and an optional mailbox finish the element.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.Poprzeczki;
using ObleTix.Konstrukcje.Wypelnienie;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace ObleTix.Wzory.Rubin1
{
    class Przeslo : Rubin1Main
    {
        private ElementKonstrukcji elemPrzeslo;
        /// <summary>
        /// Amount by which the first bar's axis falls short of the 50 minimum; the first bar is
        /// moved right and the last bar left by this much.
        /// </summary>
        private double scisnieciePomiedzySkrajnymiPretami = 0;
        /// <summary>
        /// Order matters: PoliczPrety reads szerWypelnienia and szerProfilWyp, which LiczParametry
        /// sets from the decoded L.
        /// </summary>
        public Przeslo(Object xml)
        {
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczPrety();
        }

        /// <summary>
        /// Fixed Rubin1 sizes. The starting spacing is 101 + 11.2 = 112.2, and the bottom crossbar
        /// sits 100 + DRamy = 125 above the lower edge. For an arched span, H1 excludes the arch
        /// height.
        /// </summary>
        private void LiczParametry()
        {
            szerProfilWyp = 15;
            DRamy = 25;
            ProfilPoprzeczki = "25x25x1,5";
            ProfilWypelnienia = "15x15";
            rozstaw = 101 + 11.2;
            szerWypelnienia = L;

            //Przeslo
            o1_ZakresMax = 102.4;
            o1_ZakresMin = 50;
            wysPG = 150;
            wysPG2 = 250;
            wysPD = 100 + DRamy;
            //W z uwzględnieniem prześwitu
            if (CzyLuk)
                H1 = H - wysLuku;
            else
                H1 = H;
        }

        /// <summary>
        /// o1 is half of what remains of the width after (ilPret - 1) spacings. If o1 is too large,
        /// spacing grows in steps of 1, up to 114.2. If o1 is too small, spacing shrinks, down to
        /// 110.2. If o1 is still too large, one more bar is added and the method recurses. Example:
        /// width 2010, 17 bars: (2010 - 16 * 112.2) / 2 = 107.4; spacing 113.2 gives 99.4, which is
        /// in range.
        /// </summary>
        public void PoliczRozstaw()
        {
            o1 = (szerWypelnienia - ((ilPret - 1) * rozstaw)) / 2;
            if (o1 > o1_ZakresMax) //>102.4
            {
                do
                {
                    rozstaw = rozstaw + 1;
                    o1 = (szerWypelnienia - ((ilPret - 1) * rozstaw)) / 2;
                } while (o1 > o1_ZakresMax && rozstaw < 114.2);
            }
            if (o1 < 50) //50
            {
                do
                {
                    rozstaw = rozstaw - 1;
                    o1 = (szerWypelnienia - ((ilPret - 1) * rozstaw)) / 2;
                } while (o1 < o1_ZakresMin && rozstaw > 110.2);
            }
            if (o1 > o1_ZakresMax)
            {
                ilPret = ilPret + 1;
                PoliczRozstaw();
            }
        }
        public void PoliczPrety()
        {
            // Spacing limits match those in PoliczRozstaw. A LAKQ lock adds a handle clearance of
            // 115 + 15 / 2 = 122.5 to the first bar axis; other locks use 0.
            var policzPrety = new RozmieszczeniePretow
            {
                So = szerWypelnienia,
                szerokoscPreta = szerProfilWyp, //15
                szerokoscPretaWzmocnieniowego = 40,
                o1_ZakresMin = 50,
                o1_ZakresMax = 102.4,
                rozstawKsiazkowy = 112.2,
                ileSzywnoRazyRozstawKsiazkowy = 2,
                rozstawKsiazkowyMax = 114.2,
                rozstawKsiazkowyMin = 110.2,
                dopuszczamySzerszyRozstawNaSrodkowymPrecie = false,
                ilePol = 1,
                ileElementowOzdobnych = 1,
                odlegloscDoOsiPretaOdKlamki = zamek == RodzajZamka.LAKQ ? 115 + (szerProfilWyp / 2) : 0,
                wymuszonaLiczbaPretow = RozmieszczeniePretow.WymuszonaLiczbaPretow.priorytetNieparzysta,
                typElementu = RozmieszczeniePretow.TypElementu.przeslo
            };
            //Rozmieszczenie prętów z uwzględnieniem przęsła zamkniętego
            policzPrety.Policz();
            ilPret = policzPrety.iloscPretow;
            rozstaw = policzPrety.rozstaw;
            o1 = policzPrety.odlegloscDoOsiPierszegoPreta;
            o1bis = policzPrety.odlegloscDoOsiOstatniegoPreta;
            // The shortfall is recorded only when o1 is under the minimum; for example, o1 = 45
            // gives 50 - 45 = 5.
            scisnieciePomiedzySkrajnymiPretami = o1 < policzPrety.o1_ZakresMin ? policzPrety.o1_ZakresMin - o1 : 0;
        }

        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            // IloscPretow is set before the check, so even the placeholder result carries the bar
            // count.
            elemPrzeslo = new ElementKonstrukcji
            {
                IloscPretow = ilPret
            };
            if (!SprawdzPoprawnosc(ref elemPrzeslo))
            {
                elemPrzeslo.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemPrzeslo;
            }
            List<Poprzeczka> PoprzeczkiKolizyjne = new List<Poprzeczka>();
            // Y grows downward: the top crossbar sits wysPG below PktWstaw.Y, pushed further down
            // by wysLuku when arched, while the bottom one sits wysPD above PktWstaw.Y + H.
            Poprzeczka pg = new PoprzeczkaGorna
            {
                Dp = L, Gp = DRamy, X = PktWstaw.X, wysokoscMontazu = CzyLuk ? PktWstaw.Y + wysLuku + wysPG : PktWstaw.Y + wysPG,
                RysowacWypelnienie = true, PrzekrojProfilPoprzeczki = ProfilPoprzeczki
            };
            elemPrzeslo.AddToList(pg);
            PoprzeczkiKolizyjne.Add(pg);
            var pd = new PoprzeczkaDolna
            {
                Dp = L, Gp = DRamy, X = PktWstaw.X, wysokoscMontazu = PktWstaw.Y + H - wysPD, RysowacWypelnienie = true, PrzekrojProfilPoprzeczki = ProfilPoprzeczki
            };
            elemPrzeslo.AddToList(pd);
            PoprzeczkiKolizyjne.Add(pd);
            // Spans taller than 1700 get a third crossbar wysPG2 = 250 below the top crossbar; it
            // joins the collision list like the others.
            if (H > 1700)
            {
                var pgdod = new PoprzeczkaDodatkowa
                {
                    Dp = L, Gp = 25, X = PktWstaw.X, wysokoscMontazu = CzyLuk ? PktWstaw.Y + wysLuku + wysPG + wysPG2 : PktWstaw.Y + wysPG + wysPG2,
                    RysowacWypelnienie = true, PrzekrojProfilPoprzeczki = ProfilPoprzeczki
                };
                elemPrzeslo.AddToList(pgdod);
                PoprzeczkiKolizyjne.Add(pgdod);
            }
            // Local width between the outer bar axes less one profile width, shadowing the field.
            // For example, L = 2000 and o1 = 102.4 give 2000 - 204.8 - 15 = 1780.2.
            var szerWypelnienia = L - o1 - o1 - szerProfilWyp;
            // The arch argument is 150 for an arched span and 0 otherwise.
            var luk = CzyLuk ? new LukWzoru(150, szerWypelnienia, H) : new LukWzoru(0, szerWypelnienia, H);
            // temp is the running horizontal offset of the current bar from the first bar axis.
            double temp = 0;
            for (int i = 0; i < ilPret; i++)
            {
                double wysTemp;
                double lDyl = 0;
                double deltaDlaRysowaniaPretow = 0;
                var xPocztkuLuku = PktWstaw.X + (L / 2);
                var posXPreta = PktWstaw.X + o1 + i * rozstaw;
                deltaDlaRysowaniaPretow = WyznaczDeltaDlaRysowaniaPretow(posXPreta, xPocztkuLuku,
                    TypElementu.Przeslo);
                // lDyl equals half the filling width for the first bar and drops by rozstaw per
                // index, corrected by the delta; it gives the bar length at that position on the
                // arch.
                lDyl = szerWypelnienia / 2 - i * rozstaw + deltaDlaRysowaniaPretow;
                wysTemp = luk.LiczDlugoscProfiluWPozycji(lDyl);
                // Integer division picks the group start; for example, 17 bars give index 7, so
                // bars 7, 8 and 9 form one three-bar group at a fixed 112.2 spacing.
                if (i == ilPret / 2 - 1)
                {
                    var lst = new List<Tuple<double, double>>();
                    for (int j = 0; j < 3; j++)
                    {
                        var xProfilu = PktWstaw.X + o1 + temp + j * 112.2;
                        var deltaProfilu = WyznaczDeltaDlaRysowaniaPretow(xProfilu, xPocztkuLuku, TypElementu.Przeslo);
                        var lDylProfilu = szerWypelnienia / 2 - temp - j * 112.2 + deltaProfilu;
                        var wysTempProfilu = luk.LiczDlugoscProfiluWPozycji(lDylProfilu);
                        var zakPr = new ZakonczeniePreta(new Point(PktWstaw.X + o1 + temp + j * 112.2, PktWstaw.Y + H - wysTempProfilu))
                        {
                            grot = ZakonczeniePretow
                        };
                        zakPr = zakPr.WybierzZakonczeniePreta();
                        elemPrzeslo.AddToList(zakPr);
                        // Each tuple pairs the bar length, already shortened by its end piece,
                        // with the bar's x position.
                        lst.Add(new Tuple<double, double>(wysTempProfilu - zakPr.SkrocPretODlugosc(), PktWstaw.X + o1 + temp + j * 112.2));
                    }
                    var rubinPretyEl = new RubinPretyElOzd
                    {
                        PoprzeczkiKolizyjne = PoprzeczkiKolizyjne,
                        XWstaw = PktWstaw.X + o1 + i * rozstaw + 112.2,
                        DlugoscKszt = lst.OrderByDescending(c => c.Item1).ElementAt(0).Item1,
                        YDolnejKrawedziKszt = PktWstaw.Y + H,
                        SzerokoscKszt = szerProfilWyp,
                        RysowacWypelnienie = true,
                        Przekroj = ProfilWypelnienia,
                        DlugoscPretowWynikajacaZLuku = lst,
                    };
                    elemPrzeslo.AddToList(rubinPretyEl);
                    // Together with the loop's own increment this skips the two bars already drawn
                    // in the group; temp moves past them plus one normal spacing.
                    i = i + 2;
                    temp += 2 * 112.2 + rozstaw;
                }
                else
                {
                    // Only the outer bars are shifted, each inward by the shortfall; inner bars
                    // keep their computed position.
                    double x = scisnieciePomiedzySkrajnymiPretami;
                    if (i == 0)
                    {
                        x = scisnieciePomiedzySkrajnymiPretami;
                    }
                    else if (i == ilPret - 1)
                    {
                        x = -1 * scisnieciePomiedzySkrajnymiPretami;
                    }
                    else
                    {
                        x = 0;
                    }

                    var zakPr = new ZakonczeniePreta(new Point(PktWstaw.X + o1 + temp + x, PktWstaw.Y + H - wysTemp))
                    {
                        grot = ZakonczeniePretow
                    };
                    // The chosen end piece determines how much the bar below it is shortened.
                    zakPr = zakPr.WybierzZakonczeniePreta();

                    var ksz = new KsztaltownikPionowy
                    {
                        DlugoscKszt = wysTemp - zakPr.SkrocPretODlugosc(),
                        PoprzeczkiKolizyjne = PoprzeczkiKolizyjne,
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp,
                        XWstaw = PktWstaw.X + o1 + temp + x,
                        YDolnejKrawedziKszt = PktWstaw.Y + H,
                        Przekroj = ProfilWypelnienia
                    };
                    elemPrzeslo.AddToList(ksz);
                    elemPrzeslo.AddToList(zakPr);
                    temp += rozstaw;
                }
            }
            // The installation-box cut-out is added on every successful drawing, anchored at the
            // bottom edge; its placement was validated in SprawdzPoprawnosc.
            var wyciecie = new SkrzynkaWyciecie
            {
                pktWstawienia = new Point(XWycieciaPodSkrzynke, PktWstaw.Y + H),
                WyciecieSzerokosc = SzerWycieciaPodSkrzynke,
                WyciecieWysokosc = WysWycieciaPodSkrzynke,
            };
            elemPrzeslo.AddToList(wyciecie);

            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                var skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);

                double yRubina, yPold;
                // For heights up to 1700 this reduces to PktWstaw.Y + wysLuku when arched and
                // PktWstaw.Y otherwise, since H1 = H - wysLuku. Taller spans place the mailbox
                // just under the top crossbar, at wysPG + DRamy = 175 below the top, or below the
                // arch.
                if (H <= 1700)
                {
                    yPold = PktWstaw.Y + H - H1;
                    yRubina = yPold;
                }
                else
                {
                    yPold = CzyLuk ? PktWstaw.Y + wysLuku + wysPG + DRamy : PktWstaw.Y + wysPG + DRamy;
                    yRubina = yPold;
                    yRubina = CzyLuk ? PktWstaw.Y + wysLuku + wysPG + DRamy : PktWstaw.Y + wysPG + DRamy;
                }

                var xPol = WyznaczXPolozeniaSkrzynka(PktWstaw.X, skrzynka.GetSzerokoscSkrzynki, L, RodzajWzoru.pionowy, 0);
                skrzynka.pktWstawienia = new Point(xPol, yRubina);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemPrzeslo.AddToList(skrzynka);
            }
            return elemPrzeslo;
        }
    }
}
