/*
 * Builds the drawing of a sliding gate for this pattern family. The constructor decodes the XML
 * parameters and then runs a fixed sequence: dimensions, number of fields, rod layout, field
 * widths and decorative counts, each step reading fields set by the steps before it.
 * GetElementKonstrukcji turns that shared state into profiles, crossbars, rods, decorative groups,
 * lock, catch and mailbox, all added to one ElementKonstrukcji. Rod x positions are accumulated
 * from the first rod's axis. The direction factor wspKier multiplies every x offset and width, so
 * the same drawing is mirrored for the other opening side.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Poprzeczki;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace ObleTix.Wzory.Szafir3
{
    class BramaPrzesuwna : Szafir3Main
    {
        /// <summary>
        /// Result element built anew on each GetElementKonstrukcji call; every drawn part is added
        /// to it.
        /// </summary>
        ElementKonstrukcji elemBP;
        bool BramaZKlamka;
        /// <summary>
        /// Lets PoliczRozstaw change the rod count only once. Once the flag is set, any further
        /// need to add or drop a rod sets ilPret to 0 instead. It is set to true in two places and
        /// never reset here.
        /// </summary>
        bool juzZmienianoIloscPretow = false;
        /// <summary>
        /// Widths of the second and third fields, set by PoliczSzerokoscPol only for two or three
        /// fields.
        /// </summary>
        double szerPola2, szerPola3;
        /// <summary>
        /// Rod counts per field for three fields, plus the 1-based index of the middle rod for two
        /// fields. ktoryPretSrodkowy stays 0 unless two fields are in use.
        /// </summary>
        int ilePretowPoleSrodkowe, ilePretowPolaBoczne, ktoryPretSrodkowy;
        /// <summary>
        /// Outputs of WyliczIloscPretowPrzyOzdobnym for the middle field of a three-field gate.
        /// </summary>
        int ilePretowZewnetrznychPoleSrodkowe;
        int ilePretowPomiedzyPoleSrodkowe;

        /// <summary>
        /// Same outputs for each side field of a three-field gate.
        /// </summary>
        int ilePretowZewnetrznychPoleZewn;
        int ilePretowPomiedzyPoleZewn;
        /// <summary>
        /// Required distance to the last rod's axis when a LAKQ lock is fitted. Otherwise it keeps
        /// its default of 0, which disables the shift in PoliczRozstaw.
        /// </summary>
        double t;

        /// <summary>
        /// Extra gap added on both sides of the middle rod while drawing. It only has an effect
        /// when ktoryPretSrodkowy is set.
        /// </summary>
        double dodatkowy_odstep_do_srodkowego_preta;
        /// <summary>
        /// 1 for opening direction P and -1 otherwise. Multiplying x offsets, lengths and widths by
        /// it mirrors the drawing.
        /// </summary>
        int wspKier = 1;
        public BramaPrzesuwna(object xml)
        {
            // The order matters. PoliczPrety needs So and szerProfilWyp from LiczParametry and
            // ilePol from PoliczIloscPol. PoliczSzerokoscPol needs the rod count and spacing.
            // PoliczElementOzdobny needs the per-field counts from PoliczSzerokoscPol.
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczIloscPol();
            PoliczPrety();

            PoliczSzerokoscPol();

            PoliczElementOzdobny();
        }

        /// <summary>
        /// Fixes the infill profile, the starting spacing and the gate dimensions that the later
        /// steps and the drawing read. Hn is the carrier profile height, Hd the lower profile
        /// height (equal to the frame width DRamy), Hc and Hko the heights of the front and end
        /// verticals, and Hk the lock height.
        /// </summary>
        void LiczParametry()
        {
            szerProfilWyp = 20;
            ProfilWypelnienia = "20x20x1.5";
            rozstaw = 112.2;
            BramaZKlamka = CzyRysowacZamekKlamkaBramyPrzesuwnej();

            // H1 is the height without the arc, so verticals and crossbars are placed below the
            // arc.
            if (CzyLuk)
            {
                H1 = H - wysLuku;
            }
            else
            {
                H1 = H;
            }
            WyznaczPrzekrojKonstrukcjiBramaPrzesuwnaNOF_Pionowe();
            // So is the infill width between the front and end verticals. Most later x positions
            // and field widths are measured within it.
            So = WyznaczSzerokoscRysowaniaBramaPrzesuwna(L, Lc, BramaZKlamka, NajazdBP.ToString());
            Lprzeciwwaga = WyznaczDlugoscPrzeciwwagi((int)So, Wzor, false, "");

            PktStartBrama = WyznaczPunktStartowyBramaPrzesuwna(Lc, DRamy, BramaZKlamka);

            Hn = 80;
            // Ln is the total length of the carrier profile. The lower profile Ld starts after the
            // front vertical, so it is shorter by DRamy.
            Ln = PoliczCalkowitaDlugoscBramyPrzesuwnej(false, "");

            Ld = Ln - DRamy;

            Hd = DRamy;
            // Hc spans from the top of the carrier profile to the top of the gate. Hko also leaves
            // out the lower profile, because the end vertical stands on it.
            Hc = H1 - Hn;
            Hko = H1 - Hn - Hd;
            Lz = 200;
            wysPG = 150;
            wysPD = 100 + DRamy;
            wysPG2 = 250;


            // Below H1 = 1380 the lock is lowered by the shortfall. For H1 = 1280 this gives Hk =
            // 1030 - 100 = 930.
            if (H1 < 1380)
            {
                Hk = 1030 - (1380 - H1);
            }
            else
            {
                Hk = 1030;
            }
            Hp = H + 100;

            // A driven gate uses the larger 140x140 guide post, and Lp follows the same size.
            if (NapedBramy != RodzajNapeduBramy.Naped)
            {
                PrzekrojSlupaProwadzacego = "80x80";
                Lp = 80;
            }
            else
            {
                PrzekrojSlupaProwadzacego = "140x140";
                Lp = 140;
            }

            if (kierunekOtwieraniaBP == KierunekOtwieraniaBP.P)
            {
                wspKier = 1;
            }
            else
            {
                wspKier = -1;
            }

            // Hny is the vertical span of the tension member, from the top crossbar's lower edge
            // down to the carrier profile. For example, with H1 = 1500 and DRamy = 40 it is 1500 -
            // 150 - 80 - 80 = 1190. Its angle over the counterweight length Lprzeciwwaga gives the
            // tilt drawn by ProfilNaciag.
            double Hny = H1 - wysPG - (2 * DRamy) - Hn;
            KatNaciagRadiany = Math.Atan(Hny / Lprzeciwwaga);
            KatNaciagStopnie = MathUtils.RadianyNaStopnie(KatNaciagRadiany);

            LiczPolozenieElementuOzdobnego();

            // Only the LAKQ lock sets t, which then forces space for the lock at the last rod.
            if (zamek == RodzajZamka.LAKQ)
                t = 122.5;
        }

        #region Liczenie prętów bramy przesuwnej
        /// <summary>
        /// Searches for a spacing and rod count whose edge gap o1 falls within
        /// o1_ZakresMin..o1_ZakresMax. Each decorative group replaces three rod positions and spans
        /// 336.6 between its outer rods, so both are taken out before the gap is computed. The
        /// spacing is stepped by 1 within 110.2..114.2 and the method calls itself again. When the
        /// limits are reached, one rod is added or removed and the spacing is reset to 112.2.
        /// </summary>
        public void PoliczRozstaw()
        {
            int sumaOdstepuWWiekszychOttworach = 25;
            double sumaPolSzerzejTrzebaPrzejsc = So - ileOzdobnych * 336.6;
            int iloscPretow = ilPret - ileOzdobnych * 3;

            // Half of the width left after the rods' spacing gives the same gap at both ends.
            o1 = (sumaPolSzerzejTrzebaPrzejsc - (iloscPretow - 1) * rozstaw) / 2;
            o1bis = o1;

            // Moves the rods so that the last gap o1bis equals t, while keeping the sum o1 +
            // o1bis. For example, with o1 = 100 and t = 122.5 the difference is 22.5, giving o1 =
            // 77.5 and o1bis = 122.5.
            if (o1bis < t || (t > 0 && o1bis > o1_ZakresMax))
            {
                double roznica = Math.Round(t - o1, 2);
                o1 = Math.Round(o1 - roznica, 2);
                o1bis = Math.Round(o1bis + roznica, 2);
            }

            // With two fields, the upper limit is relaxed by 25 before the spacing is changed.
            if (o1 > o1_ZakresMax + ((ilePol == 2) ? sumaOdstepuWWiekszychOttworach : 0))
            {
                if (rozstaw >= 114.2)
                {
                    if (juzZmienianoIloscPretow)
                    {
                        // A second change of rod count is not attempted. A count of zero ends the
                        // search.
                        ilPret = 0;
                        return;
                    }
                    ilPret += 1;
                    rozstaw = 112.2;
                    juzZmienianoIloscPretow = true;
                }
                else
                {
                    rozstaw += 1;
                }
                PoliczRozstaw();
            }
            if (o1 < o1_ZakresMin)
            {
                if (rozstaw <= 110.2)
                {
                    if (juzZmienianoIloscPretow)
                    {
                        ilPret = 0;
                        return;
                    }
                    ilPret -= 1;
                    rozstaw = 112.2;
                    juzZmienianoIloscPretow = true;
                }
                else
                {
                    rozstaw -= 1;
                }
                PoliczRozstaw();
            }

            // This only happens with two fields, when o1 is within the 25 allowance. Half of the
            // surplus is moved to the gaps around the middle rod, and the edge gaps are capped at
            // o1_ZakresMax.
            if (o1 > o1_ZakresMax)
            {
                if (o1 <= o1_ZakresMax + ((ilePol == 2) ? sumaOdstepuWWiekszychOttworach : 0))
                {
                    dodatkowy_odstep_do_srodkowego_preta = (o1 - o1_ZakresMax) / 2;
                    o1 = o1_ZakresMax;
                    o1bis = o1;
                }
            }
        }

        /// <summary>
        /// Sets the number of decorative groups by gate length: 2 below 4000, 4 below 5000, 6
        /// otherwise. The spacing search is then left to RozmieszczeniePretow, and its rod count,
        /// spacing, edge gaps and middle-rod extra gap are copied into the fields used for drawing.
        /// </summary>
        public void PoliczPrety()
        {
            if (L < 4000)
                ileOzdobnych = 2;
            else
            if (L < 5000)
                ileOzdobnych = 4;
            else
                ileOzdobnych = 6;

            var rp = new RozmieszczeniePretow()
            {
                So = So,
                szerokoscPreta = szerProfilWyp,
                szerokoscPretaWzmocnieniowego = 40,
                o1_ZakresMin = 50,
                o1_ZakresMax = 106,
                rozstawKsiazkowy = 112.2,
                ileSzywnoRazyRozstawKsiazkowy = 3,
                rozstawKsiazkowyMax = 114.2,
                rozstawKsiazkowyMin = 110.2,
                dopuszczamySzerszyRozstawNaSrodkowymPrecie = true,
                ilePol = ilePol,
                ileElementowOzdobnych = ileOzdobnych,
                odlegloscDoOsiPretaOdKlamki = zamek == RodzajZamka.LAKQ ? 115 + szerProfilWyp / 2 : 0,
                typElementu = RozmieszczeniePretow.TypElementu.bramaP
            };

            rp.Policz();

            ilPret = rp.iloscPretow;
            rozstaw = rp.rozstaw;
            dodatkowy_odstep_do_srodkowego_preta = rp.dodatkoweRozsuniecieNaSrodkowymPrecie;
            o1 = rp.odlegloscDoOsiPierszegoPreta;
            o1bis = rp.odlegloscDoOsiOstatniegoPreta;

            
        }
        #endregion

        #region Liczenie szerokości poszczegolnych pol oraz ilości pol
        /// <summary>
        /// Field count by length L: one below 4500, two for 4500 to 4999, three from 5000 up.
        /// Lengths from 4000 to 4499 therefore have one field but four decorative groups.
        /// </summary>
        public void PoliczIloscPol()
        {
            ilePol = 1;

            if (L >= 4500 && L < 5000)
            {
                ilePol = 2;
                return;
            }
            else if (L >= 5000)
            {
                ilePol = 3;
            }
        }

        /// <summary>
        /// Field widths run from the frame's inner edge to the middle of each post that splits the
        /// infill. The widths subtract half a post (DRamy / 2) on each side of a split.
        /// </summary>
        public void PoliczSzerokoscPol()
        {
            if (ilePol == 1)
            {
                // The cast truncates So to whole millimetres.
                szerPola = (int)So;
                return;
            }
            else if (ilePol == 2)
            {
                // ktoryPretSrodkowy is 1-based. For 39 rods it is 20, the exact middle. For 40
                // rods it is 21, the first rod of the second half.
                if (ilPret % 2 != 0)
                {
                    ktoryPretSrodkowy = ((ilPret + 1) / 2);
                }
                else
                {
                    ktoryPretSrodkowy = (ilPret / 2) + 1;
                }
                // The rod at 0-based index ktoryPretSrodkowy - 1 becomes the post, so its axis
                // lies (ktoryPretSrodkowy - 1) spacings past the first rod's axis.
                szerPola = (o1bis + (ktoryPretSrodkowy - 1) * rozstaw) - DRamy / 2;
                szerPola2 = So - szerPola - DRamy;
                return;
            }
            else if (ilePol == 3)
            {
                // Two rod positions become posts, and the other ilPret - 2 are split over three
                // fields. For 47 rods each field gets 15. For 48 the middle gets 16 and the sides
                // 15. For 49 the middle gets 15 and the sides 16.
                int reszta = (ilPret - 2) % 3;
                if (reszta == 0)
                {
                    ilePretowPoleSrodkowe = (ilPret - 2) / 3;
                    ilePretowPolaBoczne = ilePretowPoleSrodkowe;
                }
                else if (reszta == 1)
                {
                    ilePretowPoleSrodkowe = ((ilPret - 2) / 3) + 1;
                    ilePretowPolaBoczne = (ilPret - 2 - ilePretowPoleSrodkowe) / 2;
                }
                else if (reszta == 2)
                {
                    ilePretowPoleSrodkowe = (ilPret - 2) / 3;
                    ilePretowPolaBoczne = ilePretowPoleSrodkowe + 1;
                }

                // The first post is at 0-based index ilePretowPolaBoczne. The middle field spans
                // one spacing more than its rod count, from post to post, minus half a post on
                // each side.
                szerPola = (o1bis + ilePretowPolaBoczne * rozstaw) - DRamy / 2;
                szerPola2 = (ilePretowPoleSrodkowe + 1) * rozstaw - DRamy;
                szerPola3 = So - szerPola - szerPola2 - 2 * DRamy;
            }
        }

        #endregion

        /// <summary>
        /// Works out how the rods in a space split around two decorative groups. It uses the whole
        /// gate below 4000, half of the rods (rounded down) for 4000 to 4999, and the middle and
        /// side fields separately from 5000 up. The last case relies on the per-field counts from
        /// PoliczSzerokoscPol.
        /// </summary>
        private void PoliczElementOzdobny()
        {
            if (L < 4000)
            {
                WyliczIloscPretowPrzyOzdobnym(ilPret, ref ilePretowZewnetrznych, ref ilePretowPomiedzy);
            }
            else
            if (L >= 4000 && L < 5000)
            {
                int ilePretow = 0;
                if (ilPret % 2 == 0)
                {
                    ilePretow = ilPret / 2;
                }
                else
                {
                    ilePretow = (ilPret - 1) / 2;
                }

                WyliczIloscPretowPrzyOzdobnym(ilePretow, ref ilePretowZewnetrznych, ref ilePretowPomiedzy);
            }
            else
            if (L >= 5000)
            {

                WyliczIloscPretowPrzyOzdobnym(ilePretowPoleSrodkowe, ref ilePretowZewnetrznychPoleSrodkowe, ref ilePretowPomiedzyPoleSrodkowe);

                WyliczIloscPretowPrzyOzdobnym(ilePretowPolaBoczne, ref ilePretowZewnetrznychPoleZewn, ref ilePretowPomiedzyPoleZewn);
            }
        }
        /// <summary>
        /// Takes out the 8 rods of two groups of four and shares the rest over three gaps: before,
        /// between and after the groups. For 20 rods: 12 / 3 = 4 each. For 21: 4 outside and 5
        /// between. For 22: 5 outside and 4 between. Below 8 rods the remainder can be negative, so
        /// no branch matches and the outer count keeps its incoming value.
        /// </summary>
        public void WyliczIloscPretowPrzyOzdobnym(int iloscPretowWPrzestrzeni, ref int ilePretowZewnetrznychPrzedOzdobnymi, ref int ilePretowPomiedzyOzdobnymi)
        {
            ilePretowPomiedzyOzdobnymi = (iloscPretowWPrzestrzeni - 8) / 3;
            int reszta48 = (iloscPretowWPrzestrzeni - 8) % 3;
            if (reszta48 == 0)
            {
                ilePretowZewnetrznychPrzedOzdobnymi = ilePretowPomiedzyOzdobnymi;
                return;
            }
            else if (reszta48 == 1)
            {
                ilePretowZewnetrznychPrzedOzdobnymi = ilePretowPomiedzyOzdobnymi;
                ilePretowPomiedzyOzdobnymi += 1;
                return;
            }
            else if (reszta48 == 2)
            {
                ilePretowZewnetrznychPrzedOzdobnymi = ilePretowPomiedzyOzdobnymi + 1;
                return;
            }
        }

        /// <summary>
        /// Lookup of the 0-based rod indices at which a decorative group of four rods starts, keyed
        /// by rod count, group count and field count. Combinations not listed return false, so no
        /// groups are drawn for them. odwrocDlaDrugiejPolowy mirrors the index from the far end,
        /// allowing for the group's width. For 18 rods, index 11 gives 18 - 11 - 4 = 3, so that
        /// group ends three rods before the last one, matching the group starting at index 3.
        /// </summary>
        private bool CzyJestToPierwszyPretElemOzdobnego(int ilPretow, int ileElemOzdobnych, int ilePrzedzialow, int biezacyIndexPreta)
        {
            int odwrocDlaDrugiejPolowy = ilPretow - biezacyIndexPreta - 4;
            if (ilePrzedzialow == 1 && ileElemOzdobnych == 2)
            {
                    if(ilPretow <= 18) { if (biezacyIndexPreta == 3 || odwrocDlaDrugiejPolowy == 3) { return true; } }
                    else if(ilPretow <= 21) { if (biezacyIndexPreta == 4 || odwrocDlaDrugiejPolowy == 4) { return true; } }
                    else if(ilPretow <= 23) { if (biezacyIndexPreta == 5 || odwrocDlaDrugiejPolowy == 5) { return true; } }
                    else if(ilPretow <= 26) { if (biezacyIndexPreta == 6 || odwrocDlaDrugiejPolowy == 6) { return true; } }
                    else if(ilPretow <= 29) { if (biezacyIndexPreta == 7 || odwrocDlaDrugiejPolowy == 7) { return true; } }
                    else if(ilPretow <= 32) { if (biezacyIndexPreta == 8 || odwrocDlaDrugiejPolowy == 8) { return true; } }
                    else if(ilPretow <= 35 && (biezacyIndexPreta == 9 || odwrocDlaDrugiejPolowy == 9)) { return true; }
            }
            else if(ilePrzedzialow == 1 && ileElemOzdobnych == 4)
            {
                if(ilPretow == 35 && 
                    (biezacyIndexPreta == 4 || biezacyIndexPreta == 11 || odwrocDlaDrugiejPolowy == 4 || odwrocDlaDrugiejPolowy == 11))
                { return true; }//35
                else if((ilPretow == 36 || ilPretow == 37) && 
                    (biezacyIndexPreta == 4 || biezacyIndexPreta == 12 || odwrocDlaDrugiejPolowy == 4 || odwrocDlaDrugiejPolowy == 12))
                { return true; } //36, 37
                else if ((ilPretow == 38 || ilPretow == 39) &&
                    (biezacyIndexPreta == 5 || biezacyIndexPreta == 13 || odwrocDlaDrugiejPolowy == 5 || odwrocDlaDrugiejPolowy == 13))
                { return true; } //38, 39
                else if ((ilPretow == 40 || ilPretow == 41) &&
                    (biezacyIndexPreta == 5 || biezacyIndexPreta == 14 || odwrocDlaDrugiejPolowy == 5 || odwrocDlaDrugiejPolowy == 14))
                { return true; } //40, 41
            }
            else if(ilePrzedzialow == 2)
            {
                // For two fields the table lists the starting indices of both halves directly
                // (except for 39 rods). It also overwrites ktoryPretSrodkowy, and this call runs
                // before the middle-rod check in the drawing loop, so the values set here are the
                // ones used for the post and the extra gap.
                if(ilPretow == 39)
                {
                    ktoryPretSrodkowy = 20;
                    if (biezacyIndexPreta == 4 || biezacyIndexPreta == 11 || odwrocDlaDrugiejPolowy == 4 || odwrocDlaDrugiejPolowy == 11)
                        return true;
                }//39
                else if(ilPretow == 40)
                {
                    ktoryPretSrodkowy = 20;
                    if (biezacyIndexPreta == 3 || biezacyIndexPreta == 11 || biezacyIndexPreta == 24 || biezacyIndexPreta == 32)
                        return true;
                } //40
                else if (ilPretow == 41)
                {
                    ktoryPretSrodkowy = 21;
                    if (biezacyIndexPreta == 4 || biezacyIndexPreta == 12 || biezacyIndexPreta == 25 || biezacyIndexPreta == 33)
                        return true;
                } //41
                else if (ilPretow == 42)
                {
                    ktoryPretSrodkowy = 22;
                    if (biezacyIndexPreta == 5 || biezacyIndexPreta == 13 || biezacyIndexPreta == 26 || biezacyIndexPreta == 34)
                        return true;
                } //42
                else if (ilPretow == 43)
                {
                    ktoryPretSrodkowy = 22;
                    if (biezacyIndexPreta == 5 || biezacyIndexPreta == 12 || biezacyIndexPreta == 27 || biezacyIndexPreta == 34)
                        return true;
                } //43
                else if (ilPretow == 44)
                {
                    ktoryPretSrodkowy = 22;
                    if (biezacyIndexPreta == 4 || biezacyIndexPreta == 12 || biezacyIndexPreta == 27 || biezacyIndexPreta == 35)
                        return true;
                } //44
                else if (ilPretow == 45)
                {
                    ktoryPretSrodkowy = 23;
                    if (biezacyIndexPreta == 5 || biezacyIndexPreta == 13 || biezacyIndexPreta == 28 || biezacyIndexPreta == 36)
                        return true;
                } //45
            }
            else if(ilePrzedzialow == 3)
            {
                if(ilPretow == 43 &&
                    (biezacyIndexPreta == 2 || biezacyIndexPreta == 8 || biezacyIndexPreta == 17 ||
                     odwrocDlaDrugiejPolowy == 2 || odwrocDlaDrugiejPolowy == 8 || odwrocDlaDrugiejPolowy == 17))
                { return true; } //43
                else if((ilPretow == 44 || ilPretow == 45) &&
                    (biezacyIndexPreta == 2 || biezacyIndexPreta == 8 || biezacyIndexPreta == 17 ||
                     odwrocDlaDrugiejPolowy == 2 || odwrocDlaDrugiejPolowy == 8 || odwrocDlaDrugiejPolowy == 17))
                { return true; } //44, 45
                else if((ilPretow == 46 || ilPretow == 47) &&
                    (biezacyIndexPreta == 2 || biezacyIndexPreta == 9 || biezacyIndexPreta == 18 ||
                     odwrocDlaDrugiejPolowy == 2 || odwrocDlaDrugiejPolowy == 9 || odwrocDlaDrugiejPolowy == 18))
                { return true; } //46, 47
                else if(ilPretow == 48 &&
                    (biezacyIndexPreta == 2 || biezacyIndexPreta == 9 || biezacyIndexPreta == 19 ||
                     odwrocDlaDrugiejPolowy == 2 || odwrocDlaDrugiejPolowy == 9 || odwrocDlaDrugiejPolowy == 19))
                { return true; } //48
                else if(ilPretow == 49 &&
                    (biezacyIndexPreta == 3 || biezacyIndexPreta == 9 || biezacyIndexPreta == 19 ||
                     odwrocDlaDrugiejPolowy == 3 || odwrocDlaDrugiejPolowy == 9 || odwrocDlaDrugiejPolowy == 19))
                { return true; } //49
                else if((ilPretow == 50 || ilPretow == 51) &&
                    (biezacyIndexPreta == 3 || biezacyIndexPreta == 9 || biezacyIndexPreta == 20 ||
                     odwrocDlaDrugiejPolowy == 3 || odwrocDlaDrugiejPolowy == 9 || odwrocDlaDrugiejPolowy == 20))
                { return true; } //50, 51
                else if((ilPretow == 52 || ilPretow == 53) &&
                    (biezacyIndexPreta == 3 || biezacyIndexPreta == 10 || biezacyIndexPreta == 21 ||
                     odwrocDlaDrugiejPolowy == 3 || odwrocDlaDrugiejPolowy == 10 || odwrocDlaDrugiejPolowy == 21))
                { return true; } //52, 53
            } 
            return false;
        }
        /// <summary>
        /// Assembles the drawing. If SprawdzPoprawnosc rejects the element, only the
        /// individual-design placeholder is drawn. Otherwise the frame profiles come first, then
        /// the crossbars, rods and decorative groups, then the lock and mailbox. y grows downward
        /// here, since bottom edges are placed at Y + H.
        /// </summary>
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemBP = new ElementKonstrukcji()
            {
                IloscPretow = ilPret
            };

            // The recorded real width adds the Lc part to the infill width So.
            DodajWartoscDoSlownikaZmienneElementy(elemBP, ZmienneElementy.RzeczywistaSzerokoscBP, So + Lc);

            if (!SprawdzPoprawnosc(ref elemBP))
            {
                elemBP.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemBP;
            }

            // The catch is drawn only for the front approach when a lock is fitted.
            if (NajazdBP == Najazd.OdCzola && zamek != RodzajZamka.brak)
            {
                ChwytakBramyPS wyc = new ChwytakBramyPS()
                {
                    pktWstawienia = new Point((kierunekOtwieraniaBP == KierunekOtwieraniaBP.P) ? PktStartBrama.X - 20 : PktStartBrama.X - 5, PktStartBrama.Y + H - Hk),
                    SzerChwytak = 25,
                    WysChwytak = 185
                };
                elemBP.AddToList(wyc);
            }

            // Crossbars that the rods and decorative groups must respect. Both the top crossbar
            // and the extra one are added to this list.
            List<Poprzeczka> PoprzeczkiKolizyjne = new List<Poprzeczka>();

            var profilNosny = new ProfilNosny()
            {
                XWstaw = PktStartBrama.X,
                PrzekrojProfil = "80x80",
                DlugoscProfil = Ln * wspKier,
                RysowacWypelnienie = true,
                SzerokoscProfil = Hn,
                YDolnejKrawedzi = PktStartBrama.Y + H
            };
            elemBP.AddToList(profilNosny);

            // The lower profile sits on the carrier profile, which is Hn high, and starts after
            // the front vertical, which is DRamy wide.
            var profilDolny = new ProfilDolny()
            {
                XWstaw = PktStartBrama.X + DRamy * wspKier,
                PrzekrojProfil = PrzekrojKonstrukcji,
                DlugoscProfil = (Ln - DRamy) * wspKier,
                RysowacWypelnienie = true,
                SzerokoscProfil = Hd,
                YDolnejKrawedzi = PktStartBrama.Y + H - Hn
            };
            elemBP.AddToList(profilDolny);

            var profilCzolowy = new ProfilCzolowy()
            {
                XWstaw = PktStartBrama.X,
                PrzekrojProfil = PrzekrojKonstrukcji,
                DlugoscProfil = Hc,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy * wspKier,
                YDolnejKrawedzi = PktStartBrama.Y + H - Hn
            };
            elemBP.AddToList(profilCzolowy);

            var zakonczenieProfilPionowyLewyGora = new ZakonczenieKsztaltownikowNOFPionowe()
            {
                pktWstawienia = new System.Windows.Point(PktStartBrama.X + wspKier * DRamy / 2, PktWstaw.Y + H - H1),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 15
            };
            elemBP.AddToList(zakonczenieProfilPionowyLewyGora);

            // The end vertical stands on the lower profile, So past the inner edge of the front
            // vertical.
            var profilKoncowy = new ProfilKoncowy()
            {
                XWstaw = PktStartBrama.X + (DRamy + (int)So) * wspKier,
                PrzekrojProfil = PrzekrojKonstrukcji,
                DlugoscProfil = Hko,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy * wspKier,
                YDolnejKrawedzi = PktStartBrama.Y + H - Hn - Hd
            };
            elemBP.AddToList(profilKoncowy);

            var zakonczenieProfilPionowyPrawyGora = new ZakonczenieKsztaltownikowNOFPionowe()
            {
                pktWstawienia = new Point(PktStartBrama.X + (DRamy + (int)So) * wspKier + wspKier * DRamy / 2, PktWstaw.Y + H - H1),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 15
            };
            elemBP.AddToList(zakonczenieProfilPionowyPrawyGora);

            // The tension member runs from the far end of the carrier profile up to the end
            // vertical's outer side, below the top crossbar.
            var profilNaciag = new ProfilNaciag()
            {
                XWstaw = PktStartBrama.X + Ln * wspKier,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = 40,
                YDolnejKrawedzi = PktStartBrama.Y + H - Hn - Hd,
                Xgora = PktStartBrama.X + (2 * DRamy + (int)So) * wspKier,
                Ygora = PktStartBrama.Y + H - H1 + wysPG + DRamy,
                katNaciag = KatNaciagRadiany,
                wspK = wspKier
            };
            elemBP.AddToList(profilNaciag);

            // With an arc, the top crossbar drops by the arc height, so it stays wysPG below the
            // start of the straight part.
            var pGorna = new PoprzeczkaGorna()
            {
                X = PktStartBrama.X + DRamy * wspKier,
                PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                Gp = DRamy,
                Dp = (int)So * wspKier,
                wysokoscMontazu = CzyLuk ? PktStartBrama.Y + wysLuku + wysPG : PktStartBrama.Y + wysPG
            };
            elemBP.AddToList(pGorna);
            PoprzeczkiKolizyjne.Add(pGorna);

            // A 200 mm stub continues the top level beyond the end vertical.
            var pDolna = new ProfilRamyPoziomy()
            {
                XWstaw = PktStartBrama.X + (2 * DRamy + (int)So) * wspKier,
                YDolnejKrawedzi = CzyLuk ? PktStartBrama.Y + wysLuku + wysPG + DRamy : PktStartBrama.Y + wysPG + DRamy,
                DlugoscProfil = Lz * wspKier,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy
            };
            elemBP.AddToList(pDolna);

            // Gates taller than 1700 get a second crossbar 250 below the top one. It is also added
            // to the collision list.
            if (H > 1700)
            {
                var pGorna2 = new PoprzeczkaDodatkowa()
                {
                    X = PktStartBrama.X + DRamy * wspKier,
                    PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji,
                    RysowacWypelnienie = true,
                    Gp = DRamy,
                    Dp = (int)So * wspKier,
                    wysokoscMontazu = CzyLuk ? PktStartBrama.Y + wysLuku + wysPG + wysPG2 : PktStartBrama.Y + wysPG + wysPG2
                };
                elemBP.AddToList(pGorna2);
                PoprzeczkiKolizyjne.Add(pGorna2);
            }

            double szerRysowaniaOkladinia = So;

            LukWzoru wzor = null;

            // The arc curve spans the infill width, from the top of the lower profile. It is 150
            // high when an arc is used and flat otherwise.
            if (CzyLuk)
                wzor = new LukWzoru(150, szerRysowaniaOkladinia, H - Hn - Hd);
            else
                wzor = new LukWzoru(0, szerRysowaniaOkladinia, H - Hn - Hd);

            // Running offset of the current rod's axis from the first rod's axis. Each step adds a
            // spacing, a decorative group's width or the extra middle gap.
            double odstepPomiedzy = 0;

            for (int i = 0; i < ilPret; i++)
            {
                double sl = 0;
                double skrocenie = 0;

                double srodekWypelnienia = (int)So / 2;

                double odlegloscOdSrodkaDoPreta = o1bis + odstepPomiedzy;
                // x1 is the rod's signed distance from the middle of the infill, corrected by the
                // delta. The arc gives the rod length at that position.
                skrocenie = WyznaczDeltaDlaRysowaniaPretow(odlegloscOdSrodkaDoPreta, srodekWypelnienia, TypElementu.BramaPrzesuwna);
                double x1 = szerRysowaniaOkladinia / 2 - o1bis - odstepPomiedzy + skrocenie;

                sl = wzor.LiczDlugoscProfiluWPozycji(x1);

                // A decorative group draws four rods 112.2 apart, each with its own arc length and
                // end cap. The ornament is centred 168.3 from the first of them, which is half of
                // 3 × 112.2.
                if (CzyJestToPierwszyPretElemOzdobnego(ilPret, ileOzdobnych, ilePol, i))
                {
                    var dlugosciPretow = new List<Tuple<double, double>>();

                    for (int j = 0; j< 4;j++)
                    {
                        double odlegloscOdSrodkaDoPretaDlaKonca = o1bis + odstepPomiedzy + j * 112.2;
                        double skroceniedlakonca = WyznaczDeltaDlaRysowaniaPretow(odlegloscOdSrodkaDoPretaDlaKonca, srodekWypelnienia, TypElementu.BramaPrzesuwna);
                        double x1dlakonca = szerRysowaniaOkladinia / 2 - o1bis - odstepPomiedzy - j * 112.2 + skroceniedlakonca;
                        double dlugoscdlakonca = wzor.LiczDlugoscProfiluWPozycji(x1dlakonca);
                        var zakonczenieDlaPierwszego = new ZakonczeniePreta(new Point(PktStartBrama.X + wspKier * (DRamy + o1bis + odstepPomiedzy + j * 112.2),
                                                       PktWstaw.Y + H - Hn - Hd - dlugoscdlakonca))
                        {
                            grot = ZakonczeniePretow
                        };
                        zakonczenieDlaPierwszego = zakonczenieDlaPierwszego.WybierzZakonczeniePreta();
                        elemBP.AddToList(zakonczenieDlaPierwszego);

                        // Each entry pairs the rod length (shortened by its end cap) with the
                        // rod's x position, for the ornament to draw from.
                        dlugosciPretow.Add(new Tuple<double, double>(dlugoscdlakonca - zakonczenieDlaPierwszego.SkrocPretODlugosc(), PktStartBrama.X + wspKier * (DRamy + o1bis + odstepPomiedzy + j * 112.2)));
                    }

                    var elemOzdobny = new Szafir3PretyElOzd()
                    {
                        PoprzeczkiKolizyjne = PoprzeczkiKolizyjne,
                        XWstaw = PktStartBrama.X + wspKier * (DRamy + o1bis + odstepPomiedzy + 168.3),
                        DlugoscKszt = dlugosciPretow.OrderByDescending(c => c.Item1).ElementAt(0).Item1 - Hn - Hd,
                        YDolnejKrawedziKszt = PktWstaw.Y + H - Hn - Hd,
                        SzerokoscKszt = szerProfilWyp,
                        RysowacWypelnienie = true,
                        Przekroj = ProfilWypelnienia,
                        DlugoscPretowWynikajacaZLuku = dlugosciPretow,
                        YPolozenieOzdobnego = GetYPolozenieElementuOzdobnego(PoprzeczkiKolizyjne),
                        YProfilDolnyBramaPrzesuwna = PktWstaw.Y + H - Hn - Hd,
                        WystajePozaPoprzeczkeDolna = false
                    };

                    elemBP.AddToList(elemOzdobny);

                    // Together with the loop's own increment this skips the four rods of the
                    // group. The offset then moves 336.6 to the fourth rod plus one spacing to the
                    // next rod.
                    i = i + 3;
                    odstepPomiedzy += 336.6;
                    odstepPomiedzy += rozstaw;
                }
                else
                {
                    var zakonczenie = new ZakonczeniePreta(new Point(PktStartBrama.X + wspKier * (DRamy + o1bis + odstepPomiedzy),
                                                       PktWstaw.Y + H - Hn - Hd - sl))
                    {
                        grot = ZakonczeniePretow
                    };
                    zakonczenie = zakonczenie.WybierzZakonczeniePreta();
                    KsztaltownikPionowy kszt;
                    // Rod positions chosen as field posts: the middle rod for two fields, or the
                    // first rod of the middle and of the last field for three fields. There, a
                    // frame-section post rises to the top crossbar, and a rod-section piece above
                    // it carries the remaining arc length.
                    if ((ilePol == 2 && i == ktoryPretSrodkowy - 1) ||
                        ((ilePol == 3) && (i == ilePretowPolaBoczne || i == (ilePretowPolaBoczne + ilePretowPoleSrodkowe + 1))))
                    {

                        kszt = new KsztaltownikPionowy()
                        {
                            DlugoscKszt = H1 - wysPG - Hn - Hd,
                            PoprzeczkiKolizyjne = PoprzeczkiKolizyjne,
                            RysowacWypelnienie = true,
                            SzerokoscKszt = DRamy * wspKier,
                            XWstaw = PktStartBrama.X + wspKier * (DRamy + o1bis + odstepPomiedzy),
                            YDolnejKrawedziKszt = PktWstaw.Y + H - Hn - Hd,
                            Przekroj = PrzekrojKonstrukcji
                        };

                        var kszt2 = new KsztaltownikPionowy()
                        {
                            DlugoscKszt = sl - (H1 - wysPG - Hn - Hd) - zakonczenie.SkrocPretODlugosc(),
                            RysowacWypelnienie = true,
                            SzerokoscKszt = szerProfilWyp * wspKier,
                            XWstaw = PktStartBrama.X + wspKier * (DRamy + o1bis + odstepPomiedzy),
                            YDolnejKrawedziKszt = PktWstaw.Y + H - H1 + wysPG,
                            Przekroj = ProfilWypelnienia
                        };
                        elemBP.AddToList(kszt2);
                    }
                    else
                    {
                        kszt = new KsztaltownikPionowy()
                        {
                            DlugoscKszt = sl - zakonczenie.SkrocPretODlugosc(),
                            PoprzeczkiKolizyjne = PoprzeczkiKolizyjne,
                            RysowacWypelnienie = true,
                            SzerokoscKszt = szerProfilWyp * wspKier,
                            XWstaw = PktStartBrama.X + wspKier * (DRamy + o1bis + odstepPomiedzy),
                            YDolnejKrawedziKszt = PktWstaw.Y + H - Hn - Hd,
                            Przekroj = ProfilWypelnienia
                        };
                    }

                    elemBP.AddToList(kszt);
                    elemBP.AddToList(zakonczenie);
                    odstepPomiedzy += rozstaw;
                    // The extra gap is added after the rod before the middle one and after the
                    // middle rod, widening both sides of it. With ktoryPretSrodkowy = 0 neither
                    // index is reached.
                    if (i == ktoryPretSrodkowy - 2 || i == ktoryPretSrodkowy - 1)
                    {
                        odstepPomiedzy += dodatkowy_odstep_do_srodkowego_preta;
                    }
                }
            }

            if (CzyRysowacZamekKlamkaBramyPrzesuwnej())
            {
                // The lock is placed at the inner edge of the front vertical, at height Hk from
                // the bottom. It is drawn on the right when the gate opens the other way.
                var zamek1 = new Zamek()
                {
                    czyElektrozaczep = this.CzyElektrozaczep,
                    rodzajKlamki = this.klamka,
                    rodzajZamka = zamek,
                    zamekPoPrawej = wspKier != 1,
                    pktWstawienia = new Point(PktStartBrama.X + wspKier * DRamy, PktWstaw.Y + H - Hk),
                    ZamekBramyPrzesuwnej = true
                };
                elemBP.AddToList(zamek1);
            }

            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                var ss = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                // The mailbox hangs just below the top crossbar, and its x position is chosen
                // within the infill width So.
                var y = CzyLuk ? PktWstaw.Y + wysLuku + wysPG + DRamy : PktWstaw.Y + wysPG + DRamy;
                var x = WyznaczXPolozeniaSkrzynka(PktStartBrama.X + wspKier * DRamy, ss.GetSzerokoscSkrzynki, So, RodzajWzoru.pionowy);
                ss.pktWstawienia = new System.Windows.Point(x, y);
                ss.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemBP.AddToList(ss);
            }
            

            return elemBP;
        }

        /// <summary>
        /// Places the decorative element halfway between the lowest crossbar's bottom edge and the
        /// top of the lower profile. For example, with H = 1500, Hn = 80, Hd = 40, DRamy = 40 and
        /// the lowest crossbar at 150, delte = (1380 - 190) / 2 = 595, giving y = 785. The list
        /// always holds the top crossbar here, so Max never gets an empty list. The result is also
        /// stored in YPolozeniaElementuOzdobnego.
        /// </summary>
        private double GetYPolozenieElementuOzdobnego(List<Poprzeczka> listaPoprzeczek)
        {
            var maxWysokoscPoprzeczek = listaPoprzeczek.Max(p => p.wysokoscMontazu);
            double delte = (H - Hn - Hd - (maxWysokoscPoprzeczek + DRamy)) / 2;
            YPolozeniaElementuOzdobnego = H - Hn - Hd - delte;
            return YPolozeniaElementuOzdobnego;
        }
    }

}
