/*
 * Builds the drawing model of one Szmaragd fence panel: vertical bars between a top and a bottom
 * rail, one or two four-bar decorative groups, an optional third rail and an optional mailbox. The
 * constructor's steps must run in order. Fixed dimensions and the group count are set first. A bar
 * placer then computes the bar count, spacing and edge margin, and those counts are split into bar
 * runs around the groups. GetElementKonstrukcji validates the result and walks the bars left to
 * right: plain bars are drawn one by one, and each group's four positions go to a decorative
 * element.
 */
using netDxf.Tables;
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.Poprzeczki;
using ObleTix.Konstrukcje.Wypelnienie;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml.Linq;

namespace ObleTix.Wzory.Szmaragd
{
    internal class Przeslo : SzmaragdMain
    {
        Konstrukcje.ElementKonstrukcji elemPrzeslo;

        public Przeslo(object xml)
        {
            DekodujParametryXML(xml);
            // LiczParametry reads L, H and CzyLuk, so they must already hold the panel's values
            // here.
            LiczParametry();
            // PoliczPrety passes ileOzdobnych to the placer, so LiczParametry must run first;
            // PoliczElementOzdobny then splits the ilPret that PoliczPrety produces.
            PoliczPrety();
            PoliczElementOzdobny();
        }

        private void LiczParametry()
        {
            szerProfilWyp = 15;
            DRamy = 25;
            ProfilPoprzeczki = "25x25x1,5";
            ProfilWypelnienia = "15x15";
            // Starting spacing only; PoliczPrety overwrites it with the placer's result.
            rozstaw = 112.2;
            szerWypelnienia = L;

            o1_ZakresMax = 102.4;
            o1_ZakresMin = 50;

            wysPG = 150;
            wysPG2 = 250;

            // Bottom rail offset from the bar ends at PktWstaw.Y + H: 100 plus the 25 frame depth.
            wysPD = 100 + DRamy;

            // On arched panels H1 excludes the arc height; the mailbox placement uses it for
            // panels up to 1700.
            if (CzyLuk)
                H1 = H - wysLuku;
            else
                H1 = H;

            // Panels 1500 wide or more get two decorative groups, narrower ones one;
            // PoliczElementOzdobny repeats this test.
            ileOzdobnych = L >= 1500 ? 2 : 1;
        }

        public void PoliczPrety()
        {
            RozmieszczeniePretow rozmieszczaczPrzeslo = new RozmieszczeniePretow()
            {
                So = szerWypelnienia,
                szerokoscPreta = szerProfilWyp,
                szerokoscPretaWzmocnieniowego = szerProfilWyp,
                o1_ZakresMin = 50,
                o1_ZakresMax = 102.4,
                rozstawKsiazkowy = 112.2,
                ileSzywnoRazyRozstawKsiazkowy = 3,
                rozstawKsiazkowyMax = 114.2,
                rozstawKsiazkowyMin = 110.2,
                dopuszczamySzerszyRozstawNaSrodkowymPrecie = false,
                ilePol = 1,
                ileElementowOzdobnych = ileOzdobnych,
                odlegloscDoOsiPretaOdKlamki = 0,
                typElementu = RozmieszczeniePretow.TypElementu.furtka
            };

            // The placer's results replace the bar count, the spacing and the margins to the first
            // and last bar axis.
            rozmieszczaczPrzeslo.Policz();
            ilPret = rozmieszczaczPrzeslo.iloscPretow;
            rozstaw = rozmieszczaczPrzeslo.rozstaw;
            o1 = rozmieszczaczPrzeslo.odlegloscDoOsiPierszegoPreta;
            o1bis = rozmieszczaczPrzeslo.odlegloscDoOsiOstatniegoPreta;

        }

        /// <summary>
        /// Searches for a spacing that puts the edge margin inside o1_ZakresMin..o1_ZakresMax for a
        /// fixed bar count, stepping 0.1 per recursive call within rozstawMin..rozstawMax. Each
        /// group counts as a fixed 336.6 span (three 112.2 gaps) and removes three bars, so in the
        /// formula it collapses to a single bar position. Returns {spacing, margin, margin}, or
        /// three zeros when a bound stops the search.
        /// </summary>
        private double[] PoliczRozstaw_2(int ilPret_temp, double rozstaw_temp)
        {
            double szerokoscDocelowa = szerWypelnienia - ileOzdobnych * 336.6;
            int iloscPretowDoPoliczenia = ilPret_temp - ileOzdobnych * 3;

            // Example: width 1000, one group, 8 bars, spacing 112.2 leaves 663.4 and 5 bars,
            // margin = (663.4 - 4*112.2)/2 = 107.3, above 102.4, so the spacing is raised.
            double o1_temp = (szerokoscDocelowa - (iloscPretowDoPoliczenia - 1) * rozstaw_temp) / 2;
            double o2_temp = o1_temp;

            if (o1_temp >= o1_ZakresMin && o1_temp <= o1_ZakresMax)
            {
                return new double[] { rozstaw_temp, o1_temp, o2_temp };
            }
            else
            {
                if (o1_temp > o1_ZakresMax)
                {
                    if (rozstaw_temp + 0.1 <= rozstawMax)
                        return PoliczRozstaw_2(ilPret_temp, rozstaw_temp + 0.1);
                }
                else if (o1_temp < o1_ZakresMin)
                {
                    if (rozstaw_temp - 0.1 >= rozstawMin)
                        return PoliczRozstaw_2(ilPret_temp, rozstaw_temp - 0.1);
                }

                return new double[3];
            }
        }

        /// <summary>
        /// Same margin rule as PoliczRozstaw_2, but it works on the fields in whole-unit steps. It
        /// widens the spacing toward 114.2 while the margin is too big and narrows it toward 110.2
        /// while the margin is below 50.
        /// </summary>
        public void PoliczRozstaw()
        {
            double szerokoscDocelowa = szerWypelnienia - ileOzdobnych * 336.6;
            int iloscPretowDoPoliczenia = ilPret - ileOzdobnych * 3;

            o1 = (szerokoscDocelowa - (iloscPretowDoPoliczenia - 1) * rozstaw) / 2;

            if (o1 > o1_ZakresMax)
            {
                do
                {
                    rozstaw++;
                    o1 = (szerokoscDocelowa - (iloscPretowDoPoliczenia - 1) * rozstaw) / 2;
                } while (!(o1 <= o1_ZakresMax) && rozstaw < 114.2);
            }

            if (o1 < 50)
            {
                do
                {
                    rozstaw--;
                    o1 = (szerokoscDocelowa - (iloscPretowDoPoliczenia - 1) * rozstaw) / 2;
                } while (!(o1 >= o1_ZakresMin) && rozstaw > 110.2);
            }

            // Spacing alone could not shrink the margin enough, so one more bar takes up the width
            // and the method reruns, starting from the spacing already reached.
            if (o1 > o1_ZakresMax)
            {
                iloscPretowDoPoliczenia++;
                ilPret = iloscPretowDoPoliczenia + ileOzdobnych * 3;
                PoliczRozstaw();
            }

            ilPret = iloscPretowDoPoliczenia + ileOzdobnych * 3;
        }

        /// <summary>
        /// Splits ilPret into runs around the groups. With one group, ilePretowZewnetrznych bars
        /// come before it, and whatever follows its four bars comes after. With two groups, the
        /// bars outside the eight group bars form runs before, between and after the groups.
        /// </summary>
        private void PoliczElementOzdobny()
        {
            ileOzdobnych = L >= 1500 ? 2 : 1;

            if (ileOzdobnych == 1)
            {
                // Integer division: when an odd number of bars is left, the extra bar falls after
                // the group.
                ilePretowZewnetrznych = (ilPret - 4) / 2;
                ilePretowPomiedzy = 0;
            }
            else
            {
                ilePretowPomiedzy = (ilPret - 8) / 3;
                int reszta = (ilPret - 8) % 3;
                // Remainder 1 goes to the middle run; remainder 2 adds one bar to each outer run.
                // For example, 19 bars leave 11, giving 4 before, 3 between and 4 after.
                if (reszta == 0)//rowny
                    ilePretowZewnetrznych = ilePretowPomiedzy;
                else if (reszta == 1)//nierowny zaczynamy z przodu
                {
                    ilePretowZewnetrznych = ilePretowPomiedzy;
                    ilePretowPomiedzy += 1;
                }
                else if (reszta == 2)
                    ilePretowZewnetrznych = ilePretowPomiedzy + 1;

                // A middle run longer than the outer runs and above 3 gives one bar to each side.
                // For example, 21 bars leave 13 and give 4/5/4 at first, then 5 before, 3 between
                // and 5 after.
                if (ilePretowPomiedzy > ilePretowZewnetrznych && ilePretowPomiedzy > 3)
                {
                    ilePretowZewnetrznych++;
                    ilePretowPomiedzy -= 2;
                }
            }
        }

        /// <summary>
        /// If validation fails, returns an element marked for individual design. Otherwise adds the
        /// rails, bars with their tips, decorative groups, the installation box cutout and an
        /// optional mailbox. Offsets are added to PktWstaw.Y: bar bottoms lie at PktWstaw.Y + H and
        /// bar tops at that value minus the bar length.
        /// </summary>
        public override Konstrukcje.ElementKonstrukcji GetElementKonstrukcji()
        {
            elemPrzeslo = new Konstrukcje.ElementKonstrukcji();

            // Validation also fails when ilPret is 0, that is, when the placer found no layout.
            if (!SprawdzPoprawnosc(ref elemPrzeslo))
            {
                elemPrzeslo.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemPrzeslo;
            }

            // The rails collected here are handed to every bar and group as collision rails.
            List<Poprzeczka> poprzeczki = new List<Poprzeczka>();

            // On an arched panel the top rail moves down by the arc height.
            var pog = new PoprzeczkaGorna()
            {
                Dp = L,
                Gp = DRamy,
                X = PktWstaw.X,
                wysokoscMontazu = CzyLuk ? PktWstaw.Y + wysLuku + wysPG : PktWstaw.Y + wysPG,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = ProfilPoprzeczki,
            };
            elemPrzeslo.AddToList(pog);
            poprzeczki.Add(pog);

            var pod = new PoprzeczkaDolna()
            {
                Dp = L,
                Gp = DRamy,
                X = PktWstaw.X,
                wysokoscMontazu = PktWstaw.Y + H - wysPD,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = ProfilPoprzeczki,
            };
            elemPrzeslo.AddToList(pod);
            poprzeczki.Add(pod);

            //poprzeczka dodatkowa
            if (H > 1700)
            {
                // Panels taller than 1700 get a third rail 250 below the top rail.
                var poprzeczkaDodatkowa = new PoprzeczkaDodatkowa()
                {
                    Dp = L,
                    Gp = 25,
                    X = PktWstaw.X,
                    wysokoscMontazu = CzyLuk ? PktWstaw.Y + wysLuku + wysPG + wysPG2 : PktWstaw.Y + wysPG + wysPG2,
                    RysowacWypelnienie = true,
                    PrzekrojProfilPoprzeczki = ProfilPoprzeczki
                };
                elemPrzeslo.AddToList(poprzeczkaDodatkowa);
                poprzeczki.Add(poprzeczkaDodatkowa);
            }

            // Arc width: L less both edge margins and one bar profile width.
            double HDoLiczeniaRamy = L - 2 * o1 - szerProfilWyp;
            LukWzoru lukDoLiczenia;
            // Arched panels use a 150 arc; straight panels pass 0 to the same length calculation.
            if (CzyLuk)
                lukDoLiczenia = new LukWzoru(150, HDoLiczeniaRamy, H);
            else
                lukDoLiczenia = new LukWzoru(0, HDoLiczeniaRamy, H);

            //wypelnienie
            int doLiczeniaOzdobnika = 0;
            // xOdPierwszegoPreta is the running X offset of the current bar from the first bar
            // axis. It includes the fixed group widths already passed.
            double xOdPierwszegoPreta = 0;
            // i counts bar positions, and a group consumes four of them at once. The drawn X comes
            // from xOdPierwszegoPreta, not from i * rozstaw, because the gaps inside a group are
            // 112.2 rather than rozstaw.
            for (int i = 0; i < ilPret; i++)
            {
                double dlPret;
                double deltaLuku = 0;
                double deltaKorekta = 0;
                double srodekPrzesla = PktWstaw.X + L / 2;
                // XPretu follows the uniform grid and only feeds the correction below.
                double XPretu = PktWstaw.X + o1 + i * rozstaw;

                deltaKorekta = WyznaczDeltaDlaRysowaniaPretow(XPretu, srodekPrzesla, TypElementu.Przeslo);

                // Bar position relative to the arc's middle: half the arc width minus the distance
                // already travelled, plus the correction. The arc object turns it into a bar
                // length.
                deltaLuku = HDoLiczeniaRamy / 2 - xOdPierwszegoPreta + deltaKorekta;
                dlPret = lukDoLiczenia.LiczDlugoscProfiluWPozycji(deltaLuku);

                // A group starts at index ilePretowZewnetrznych; the second group starts after the
                // first group's four bars and the middle run.
                if (i == ilePretowZewnetrznych || (ileOzdobnych == 2 && i == ilePretowZewnetrznych + 4 + ilePretowPomiedzy))
                {
                    var DlugoscPretowWynikajacaZLuku = new List<Tuple<double, double>>();
                    // Each of the four group bars gets its own arc length and tip at a fixed 112.2
                    // step. The list pairs each length, after tip shortening, with its X.
                    for (int j = 0; j < 4; j++)
                    {
                        double XPretu_elem = PktWstaw.X + o1 + xOdPierwszegoPreta + j * 112.2;

                        double deltaKorekta_elem = WyznaczDeltaDlaRysowaniaPretow(XPretu_elem, srodekPrzesla, TypElementu.Przeslo);

                        double deltaLuku_elem = HDoLiczeniaRamy / 2 - xOdPierwszegoPreta - j * 112.2 + deltaKorekta_elem;
                        double dlPret_elem = lukDoLiczenia.LiczDlugoscProfiluWPozycji(deltaLuku_elem);
                        var X = new ZakonczeniePreta(new Point(PktWstaw.X + o1 + xOdPierwszegoPreta + j * 112.2, PktWstaw.Y + H - dlPret_elem))
                        {
                            grot = ZakonczeniePretow
                        };
                        X = X.WybierzZakonczeniePreta();
                        elemPrzeslo.AddToList(X);

                        DlugoscPretowWynikajacaZLuku.Add(new Tuple<double, double>((dlPret_elem - X.SkrocPretODlugosc()), PktWstaw.X + o1 + xOdPierwszegoPreta + j * 112.2));
                    }
                    doLiczeniaOzdobnika++;

                    // The group element is centred at 168.3, half of the 336.6 span, and takes the
                    // longest bar length as its own. The first group is mirrored and the second is
                    // not.
                    var ksztp = new SzmaragdPretyElOzd
                    {
                        PoprzeczkiKolizyjne = poprzeczki,
                        XWstaw = PktWstaw.X + o1 + xOdPierwszegoPreta + 168.3,
                        DlugoscKszt = DlugoscPretowWynikajacaZLuku.OrderByDescending(c => c.Item1).ElementAt(0).Item1,
                        YDolnejKrawedziKszt = PktWstaw.Y + H,
                        SzerokoscKszt = szerProfilWyp,
                        RysowacWypelnienie = true,
                        Przekroj = ProfilWypelnienia,
                        DlugoscPretowWynikajacaZLuku = DlugoscPretowWynikajacaZLuku,
                        LustrzaneOdbicie = doLiczeniaOzdobnika % 2 != 0
                    };
                    elemPrzeslo.AddToList(ksztp);

                    // Together with the loop's i++, this skips the four group positions; X moves
                    // past the 336.6 span plus one normal gap.
                    i += 3;
                    xOdPierwszegoPreta += 336.6;
                    xOdPierwszegoPreta += rozstaw;
                    continue;
                }

                var zakonczeniePreta = new ZakonczeniePreta(new Point(PktWstaw.X + o1 + xOdPierwszegoPreta, PktWstaw.Y + H - dlPret))
                {
                    grot = ZakonczeniePretow
                };
                zakonczeniePreta = zakonczeniePreta.WybierzZakonczeniePreta();

                // A plain bar's profile is shortened by the length the chosen tip takes up.
                var ksztp2 = new KsztaltownikPionowy
                {
                    DlugoscKszt = dlPret - zakonczeniePreta.SkrocPretODlugosc(),
                    PoprzeczkiKolizyjne = poprzeczki,
                    RysowacWypelnienie = true,
                    SzerokoscKszt = szerProfilWyp,
                    XWstaw = PktWstaw.X + o1 + xOdPierwszegoPreta,
                    YDolnejKrawedziKszt = PktWstaw.Y + H,
                    Przekroj = ProfilWypelnienia
                };

                elemPrzeslo.AddToList(ksztp2);
                elemPrzeslo.AddToList(zakonczeniePreta);

                xOdPierwszegoPreta += rozstaw;
            }

            // skrzynka instalacyjna
            var wyciecie = new SkrzynkaWyciecie()
            {
                pktWstawienia = new Point(XWycieciaPodSkrzynke, PktWstaw.Y + H),
                WyciecieSzerokosc = SzerWycieciaPodSkrzynke,
                WyciecieWysokosc = WysWycieciaPodSkrzynke
            };
            // The installation box cutout is added on every call, at XWycieciaPodSkrzynke.
            elemPrzeslo.AddToList(wyciecie);

            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                var skrz = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                double Yska;
                // Up to 1700 the mailbox sits at PktWstaw.Y, plus the arc height when arched.
                // Taller panels place it just under the top rail, 150 plus the 25 frame depth
                // down.
                if (H <= 1700)
                    Yska = PktWstaw.Y + H - H1;
                else
                    Yska = CzyLuk ? PktWstaw.Y + wysLuku + wysPG + DRamy : PktWstaw.Y + wysPG + DRamy;
                double Xska = WyznaczXPolozeniaSkrzynka(PktWstaw.X, skrz.GetSzerokoscSkrzynki, L, RodzajWzoru.pionowy);
                skrz.pktWstawienia = new Point(Xska, Yska);
                skrz.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemPrzeslo.AddToList(skrz);
            }

            return elemPrzeslo;
        }
    }
}
