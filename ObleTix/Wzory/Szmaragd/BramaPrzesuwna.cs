/*
 * Builds the drawing of a sliding gate whose infill is vertical 15x15 bars, some of them gathered
 * into fixed four-bar groups drawn as SzmaragdPretyElOzd. The constructor fills the instance
 * fields in a fixed order (dimensions, field count, bar layout, field split, group split), and
 * each step reads fields set by the one before it. GetElementKonstrukcji then turns those fields
 * into profiles, cross bars, bars, groups, a lock and a letterbox, all added to one
 * ElementKonstrukcji. Every X length and width is multiplied by wspKier, so one code path draws
 * the gate for both opening directions. The cross bars go into a shared list that is passed to
 * each bar and group drawn after them.
 */
using netDxf.Tables;
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Poprzeczki;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace ObleTix.Wzory.Szmaragd
{
    class BramaPrzesuwna : SzmaragdMain
    {
        /// <summary>
        /// Created anew on each GetElementKonstrukcji call, filled with primitives, and returned.
        /// </summary>
        ElementKonstrukcji elemBP;
        /// <summary>
        /// Result of CzyRysowacZamekKlamkaBramyPrzesuwnej. It feeds both the drawn width So and the
        /// start point.
        /// </summary>
        bool BramaZKlamka;
        /// <summary>
        /// Lets PoliczRozstaw change the bar count once per instance. Nothing resets it, so a
        /// second need for a change sets ilPret to 0 instead.
        /// </summary>
        bool juzZmienianoIloscPretow = false;
        /// <summary>
        /// Widths of the middle and last field. They are set only when there are three fields.
        /// </summary>
        double szerPola2, szerPola3;
        /// <summary>
        /// Bar counts per field for the three-field case. ktoryPretSrodkowy is set only inside
        /// CzyJestToPierwszyPretElemOzdobnego for two fields; elsewhere it stays 0, so no bar index
        /// can equal ktoryPretSrodkowy - 1 or - 2.
        /// </summary>
        int ilePretowPoleSrodkowe, ilePretowPolaBoczne, ktoryPretSrodkowy;
        /// <summary>
        /// wspKier is +1 for opening direction P and -1 otherwise. It mirrors every X offset in the
        /// drawing.
        /// </summary>
        int ilePretowZewnetrznychPoleSrodkowe, ilePretowPomiedzyPoleSrodkowe, ilePretowZewnetrznychPoleZewn, ilePretowPomiedzyPoleZewn, wspKier = 1;
        /// <summary>
        /// Margin required on the lock side. It is 122.5 only for the LAKQ lock and otherwise keeps
        /// the default 0, which turns off both lock checks in PoliczRozstaw for non-negative
        /// margins.
        /// </summary>
        double t;
        /// <summary>
        /// Extra gap added to each of the two spacings around the middle-post bar in the two-field
        /// layout.
        /// </summary>
        double dodatkowy_odstep_do_srodkowego_preta;

        /// <summary>
        /// The call order is required. PoliczPrety needs So from LiczParametry and ilePol from
        /// PoliczIloscPol. PoliczSzerokoscPol needs ilPret, o1bis and rozstaw from PoliczPrety.
        /// PoliczElementOzdobny needs the per-field counts from PoliczSzerokoscPol.
        /// </summary>
        public BramaPrzesuwna(object xml)
        {
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczIloscPol();
            PoliczPrety();
            PoliczSzerokoscPol();
            PoliczElementOzdobny();
        }

        /// <summary>
        /// Sets the base dimensions shared by the layout and drawing methods. H1 is the straight
        /// height without the arc. Hn (carrier), Hd and DRamy (frame depth) are stacked from the
        /// bottom.
        /// </summary>
        void LiczParametry()
        {
            // The 15 mm infill width and the 112.2 start spacing are also passed to
            // RozmieszczeniePretow in PoliczPrety.
            szerProfilWyp = 15;
            ProfilWypelnienia = "15x15";
            rozstaw = 112.2;
            BramaZKlamka = CzyRysowacZamekKlamkaBramyPrzesuwnej();

            if (CzyLuk)
            {
                H1 = H - wysLuku;
            }
            else
            {
                H1 = H;
            }

            WyznaczPrzekrojKonstrukcjiBramaPrzesuwnaNOF_Pionowe();

            // So must exist before Lprzeciwwaga, because the counterweight length is derived from
            // its truncated integer value.
            So = WyznaczSzerokoscRysowaniaBramaPrzesuwna(L, Lc, BramaZKlamka, NajazdBP.ToString());
            Lprzeciwwaga = WyznaczDlugoscPrzeciwwagi((int)So, Wzor, false, "");
            PktStartBrama = WyznaczPunktStartowyBramaPrzesuwna(Lc, DRamy, BramaZKlamka);

            Hn = 80;
            // Hc is the height of the front post above the carrier. Hko also leaves out the guide
            // profile, so the end post stands on it. For example, H1 1500, Hn 80 and DRamy 60 give
            // Hc 1420 and Hko 1360.
            Ln = PoliczCalkowitaDlugoscBramyPrzesuwnej(false, "");
            Ld = Ln - DRamy;
            Hd = DRamy;
            Hc = H1 - Hn;
            Hko = H1 - Hn - Hd;
            Lz = 200;
            // wysPG is the depth of the top cross bar below the straight top edge. wysPD is
            // measured up from the guide profile to the bottom cross bar. wysPG2 is the gap from
            // the top cross bar down to the extra cross bar.
            wysPG = 150;
            wysPD = 100 + DRamy;
            wysPG2 = 235;

            // Gates lower than 1380 bring the lock height down by the same shortfall. For example,
            // H1 1280 gives Hk 930.
            if (H1 < 1380)
            {
                Hk = 1030 - (1380 - H1);
            }
            else
            {
                Hk = 1030;
            }

            Hp = H + 100;

            // Any drive setting other than Naped gets the 80x80 guide post. Only Naped gets
            // 140x140.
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

            // a is the vertical drop of the counterweight tie, from below the top cross bar down
            // to the carrier profile. The tie angle is the arctangent of drop over counterweight
            // length. For example, H1 1500, DRamy 60 and Hn 80 give a = 1500 − 150 − 120 − 80 =
            // 1150.
            double a = H1 - wysPG - 2 * DRamy - Hn;
            // The angle in radians is passed as katNaciag to the tension profile drawn in
            // GetElementKonstrukcji.
            KatNaciagRadiany = Math.Atan(a / Lprzeciwwaga);
            KatNaciagStopnie = MathUtils.RadianyNaStopnie(KatNaciagRadiany);

            LiczPolozenieElementuOzdobnego();

            // 122.5 equals the 115 + 15 / 2 lock offset passed to RozmieszczeniePretow in
            // PoliczPrety, so both keep the same lock-side margin.
            if (zamek == RodzajZamka.LAKQ)
                t = 122.5;
        }

        /// <summary>
        /// Recursive spacing fit. Each four-bar group takes a fixed 3 × 112.2 = 336.6 of width and
        /// three gaps out of the count. The rest is spread with equal margins. For example, So
        /// 3000, two groups and 26 bars give SoOdj 2326.8, 20 bars and o1 = (2326.8 − 19 × 112.2) /
        /// 2 = 97.5.
        /// </summary>
        public void PoliczRozstaw()
        {
            int zakresKorekty = 25;
            // Removes each group's fixed width and three of its four bars. The remaining bars are
            // then treated as evenly spaced.
            double SoOdj = this.So - ileOzdobnych * 336.6;
            int ilPretOdj = this.ilPret - ileOzdobnych * 3;

            // o1 and o1bis start equal, which centres the bars between the frame posts.
            this.o1 = (SoOdj - (ilPretOdj - 1) * this.rozstaw) / 2;
            this.o1bis = this.o1;

            // Moves margin to the lock side so that o1bis becomes t. The sum o1 + o1bis stays the
            // same. For example, o1 97.5 and t 122.5 give korekta 25, o1 72.5 and o1bis 122.5.
            if (this.o1bis < t || (t > 0 && this.o1bis > this.o1_ZakresMax))
            {
                double korekta = Math.Round(t - this.o1, 2);
                this.o1 = Math.Round(this.o1 - korekta, 2);
                this.o1bis = Math.Round(this.o1bis + korekta, 2);
            }

            // chyba na boki za daleko
            if (this.o1 > this.o1_ZakresMax + (ilePol == 2 ? zakresKorekty : 0))
            {
                // The far margin is too wide, so the spacing grows by 1 mm up to 114.2 (112.2 →
                // 113.2 → 114.2). Only then is a bar added and the spacing reset. After the
                // recursive call returns, this call still runs the later checks on the fields it
                // left behind.
                if (this.rozstaw >= 114.2)
                {
                    // A second count change is refused by setting ilPret to 0.
                    if (juzZmienianoIloscPretow)
                    {
                        this.ilPret = 0;
                        return;
                    }
                    else
                    {
                        this.ilPret++;
                        this.rozstaw = 112.2;
                        juzZmienianoIloscPretow = true;
                    }
                }
                else
                {
                    // A wider spacing uses more width, so o1 shrinks on the next pass.
                    this.rozstaw += 1;
                }
                // Recursion ends once o1 is in range or the count has already been changed.
                PoliczRozstaw();
            }
            // chyba na boki za blisko
            if (this.o1 < this.o1_ZakresMin)
            {
                // Mirror of the case above. The spacing shrinks to 110.2 and then one bar is
                // removed.
                if (this.rozstaw <= 110.2)
                {
                    if (juzZmienianoIloscPretow)
                    {
                        this.ilPret = 0;
                        return;
                    }
                    else
                    {
                        this.ilPret--;
                        this.rozstaw = 112.2;
                        juzZmienianoIloscPretow = true;
                    }
                }
                else
                {
                    this.rozstaw -= 1;
                }
                PoliczRozstaw();
            }
            // Odległość od brzegu ramy zbyt duża idąc do słupków w stosunku do grubości profila wypełnienia
            if (this.o1 > this.o1_ZakresMax && this.o1 <= this.o1_ZakresMax + (ilePol == 2 ? zakresKorekty : 0))
            {
                // Only reachable with two fields, where o1 may overshoot o1_ZakresMax by up to 25.
                // Half of the overshoot goes to each of the two gaps beside the middle bar, and o1
                // is clamped. For example, o1 116 and max 106 give a 5 mm extra gap.
                dodatkowy_odstep_do_srodkowego_preta = ((this.o1 - this.o1_ZakresMax) / 2);
                this.o1 = this.o1_ZakresMax;
                this.o1bis = this.o1;
            }
        }

        /// <summary>
        /// Delegates the layout to RozmieszczeniePretow with margins 50–106 and spacing 110.2–114.2
        /// around 112.2. The group count depends on So, while the field count in ilePol depends on
        /// L.
        /// </summary>
        public void PoliczPrety()
        {
            if (So < 4000) ileOzdobnych = 2;  // jeden przedział, dwa elementy ozdobne
            else if (So < 5000) ileOzdobnych = 4; // jeden przedział, 4 elementy ozdobne
            else ileOzdobnych = 6; // dwa przedziały, 3 elementy ozdobne

            // For LAKQ the offset to the first bar axis is 115 + 15 / 2 = 122.5. Otherwise it is
            // 0.
            var wyznaczonoIloscPretow = new RozmieszczeniePretow() { So = So, szerokoscPreta = szerProfilWyp, szerokoscPretaWzmocnieniowego = 40, o1_ZakresMin = 50, o1_ZakresMax = 106, rozstawKsiazkowy = 112.2, ileSzywnoRazyRozstawKsiazkowy = 3, rozstawKsiazkowyMax = 114.2, rozstawKsiazkowyMin = 110.2, dopuszczamySzerszyRozstawNaSrodkowymPrecie = true, ilePol = ilePol, ileElementowOzdobnych = this.ileOzdobnych, odlegloscDoOsiPretaOdKlamki = zamek == RodzajZamka.LAKQ ? 115 + szerProfilWyp / 2.0 : 0, typElementu = RozmieszczeniePretow.TypElementu.bramaP };
            wyznaczonoIloscPretow.Policz();

            // These results replace whatever the fields held before. o1bis is the margin on the
            // lock side, where drawing starts.
            this.ilPret = wyznaczonoIloscPretow.iloscPretow;
            this.rozstaw = wyznaczonoIloscPretow.rozstaw;
            this.dodatkowy_odstep_do_srodkowego_preta = wyznaczonoIloscPretow.dodatkoweRozsuniecieNaSrodkowymPrecie;

            this.o1 = wyznaczonoIloscPretow.odlegloscDoOsiPierszegoPreta;
            this.o1bis = wyznaczonoIloscPretow.odlegloscDoOsiOstatniegoPreta;
        }

        // Ustala ilość pól
        void PoliczIloscPol()
        {
            // The limits are in L, not So. Below 4500 there is one field, from 4500 to 4999 two,
            // and from 5000 up three.
            ilePol = 1;

            if (L >= 4500 && L < 5000)
            {
                ilePol = 2;
            }
            else if (L >= 5000)
            {
                ilePol = 3;
            }
        }

        /// <summary>
        /// Splits the bars and So into fields. For two fields nothing is set here. The layout then
        /// relies on ktoryPretSrodkowy and dodatkowy_odstep_do_srodkowego_preta.
        /// </summary>
        public void PoliczSzerokoscPol()
        {
            if (ilePol == 1)
            {
                // Truncates So to whole millimetres.
                szerPola = (int)So;
            }
            else if (ilePol == 2)
            {
                //policzamy to inaczej
            }
            else if (ilePol == 3)
            {
                // Two bars are left out because the drawing loop turns them into frame posts.
                // These are the bars at index ilePretowPolaBoczne and ilePretowPolaBoczne +
                // ilePretowPoleSrodkowe + 1, with the rest split into three.
                int reszta = (ilPret - 2) % 3;
                // For example, 47 bars split as 15/15/15. With 48 the spare bar goes to the middle
                // (15/16/15). With 49 the two spares go to the side fields (16/15/16).
                if (reszta == 0)
                {
                    ilePretowPoleSrodkowe = (ilPret - 2) / 3;
                    ilePretowPolaBoczne = ilePretowPoleSrodkowe;
                }
                else if (reszta == 1)
                {
                    ilePretowPoleSrodkowe = (ilPret - 2) / 3 + 1;
                    ilePretowPolaBoczne = (ilPret - 2 - ilePretowPoleSrodkowe) / 2;
                }
                else if (reszta == 2)
                {
                    ilePretowPoleSrodkowe = (ilPret - 2) / 3;
                    ilePretowPolaBoczne = ilePretowPoleSrodkowe + 1;
                }
                // The first field runs from the frame to the centre of the first post. The middle
                // one spans from post to post less one frame depth. The last takes what is left of
                // So after the first two fields and both posts.
                szerPola = o1bis + ilePretowPolaBoczne * rozstaw - DRamy / 2;
                szerPola2 = (ilePretowPoleSrodkowe + 1) * rozstaw - DRamy;
                szerPola3 = So - szerPola - szerPola2 - 2 * DRamy;
            }
        }

        /// <summary>
        /// Splits bars around two groups. Below L 4000 all bars are used. From 4000 to 4999 it uses
        /// half the bars rounded down, so both branches equal ilPret / 2. From 5000 up the middle
        /// and side fields are handled separately.
        /// </summary>
        void PoliczElementOzdobny()
        {
            if (L < 4000)
            {
                WyliczIloscPretowPrzyOzdobnym(ilPret, ref ilePretowZewnetrznych, ref ilePretowPomiedzy);
            }
            else if (L >= 4000 && L < 5000)
            {
                int ilePretow = 0;
                if (ilPret % 2 == 0)
                    ilePretow = ilPret / 2;
                else
                    ilePretow = (ilPret - 1) / 2;

                WyliczIloscPretowPrzyOzdobnym(ilePretow, ref ilePretowZewnetrznych, ref ilePretowPomiedzy);
            }
            else if (L >= 5000)
            {
                WyliczIloscPretowPrzyOzdobnym(ilePretowPoleSrodkowe, ref ilePretowZewnetrznychPoleSrodkowe, ref ilePretowPomiedzyPoleSrodkowe);
                WyliczIloscPretowPrzyOzdobnym(ilePretowPolaBoczne, ref ilePretowZewnetrznychPoleZewn, ref ilePretowPomiedzyPoleZewn);
            }
        }

        /// <summary>
        /// dost # angielski i patrzymy tylko na ilPretow -> (da ilePretowPoleSrodkowe lub ilPret)
        /// </summary>
        public void WyliczIloscPretowPrzyOzdobnym(int iloscPretowWPrzestrzeni, ref int ilePretowZewnetrznychPrzedOzdobnymi, ref int ilePretowPomiedzyOzdobnymi)
        {
            // Takes the eight bars of two four-bar groups out of the count and shares the rest
            // over outer, between and outer runs. For example, 26 gives 6/6/6, 27 gives 6/7/6 and
            // 28 gives 7/6/7, each summing back with the 8.
            ilePretowPomiedzyOzdobnymi = (iloscPretowWPrzestrzeni - 8) / 3;
            // One spare bar goes to the run between the groups. Two spare bars go one to each
            // outer run.
            int reszta = (iloscPretowWPrzestrzeni - 8) % 3;

            if (reszta == 0)
                ilePretowZewnetrznychPrzedOzdobnymi = ilePretowPomiedzyOzdobnymi;
            else if (reszta == 1)
            {
                ilePretowZewnetrznychPrzedOzdobnymi = ilePretowPomiedzyOzdobnymi;
                ilePretowPomiedzyOzdobnymi = ilePretowPomiedzyOzdobnymi + 1;
            }
            else if (reszta == 2)
                ilePretowZewnetrznychPrzedOzdobnymi = ilePretowPomiedzyOzdobnymi + 1;
        }

        /// <summary>
        /// Sprawdza czy pręty to te elementy które mają sąsiadów z elementem ozdobnym.
        /// <para>Wersja angielska (dot.)</para>
        /// </summary>
        private bool CzyJestToPierwszyPretElemOzdobnego(int ilPretow, int ileElemOzdobnych, int ilePrzedzialow, int biezacyIndexPreta)
        {
            //Sprawdź punkty 3 i 6 na liscie z # oraz punkty: 5, 6, 7, 8 na liscie z ## (angielskie)
            if (ilePrzedzialow == 1 && ileElemOzdobnych == 2)
            {
                // A group starts at index k or at ilPretow − 4 − k, leaving k plain bars before
                // the first group and k after the last. For example, 18 bars with k 3 give groups
                // at 3 and 11: 3 + 4 + 4 + 4 + 3 = 18.
                if (ilPretow <= 18)
                {
                    if (biezacyIndexPreta == 3 || (ilPretow - biezacyIndexPreta - 4 == 3))
                    {
                        return true;
                    }
                }
                else if (ilPretow <= 21)
                {
                    if (biezacyIndexPreta == 4 || (ilPretow - biezacyIndexPreta - 4 == 4))
                    {
                        return true;
                    }
                }
                else if (ilPretow <= 23)
                {
                    if (biezacyIndexPreta == 5 || (ilPretow - biezacyIndexPreta - 4 == 5))
                    {
                        return true;
                    }
                }
                else if (ilPretow <= 26)
                {
                    if (biezacyIndexPreta == 6 || (ilPretow - biezacyIndexPreta - 4 == 6))
                    {
                        return true;
                    }
                }
                else if (ilPretow <= 29)
                {
                    if (biezacyIndexPreta == 7 || (ilPretow - biezacyIndexPreta - 4 == 7))
                    {
                        return true;
                    }
                }
                else if (ilPretow <= 32)
                {
                    if (biezacyIndexPreta == 8 || (ilPretow - biezacyIndexPreta - 4 == 8))
                    {
                        return true;
                    }
                }
                else if (ilPretow <= 35 && (biezacyIndexPreta == 9 || (ilPretow - biezacyIndexPreta - 4 == 9)))
                {
                    return true;
                }
            }
            //Sprawdź punkty 5, 6 oraz 12, 13 na liscie z # oraz punkty: 4, 5,    13, 14         z ## (ang.)
            else if (ilePrzedzialow == 1 && ileElemOzdobnych == 4)
            {
                // With four groups, the listed counts 35 to 41 each have two start indices and
                // their mirrors. Any other count returns false.
                if (ilPretow == 35 && (biezacyIndexPreta == 4 || biezacyIndexPreta == 11 || ((ilPretow - biezacyIndexPreta - 4 == 4) || (ilPretow - biezacyIndexPreta - 4 == 11))))
                {
                    return true;
                }
                else if ((ilPretow == 36 || ilPretow == 37) && (biezacyIndexPreta == 4 || biezacyIndexPreta == 12 || ((ilPretow - biezacyIndexPreta - 4 == 4) || (ilPretow - biezacyIndexPreta - 4 == 12))))
                {
                    return true;
                }
                else if ((ilPretow == 38 || ilPretow == 39) && (biezacyIndexPreta == 5 || biezacyIndexPreta == 13 || ((ilPretow - biezacyIndexPreta - 4 == 5) || (ilPretow - biezacyIndexPreta - 4 == 13))))
                {
                    return true;
                }
                else if ((ilPretow == 40 || ilPretow == 41) && (biezacyIndexPreta == 5 || biezacyIndexPreta == 14 || ((ilPretow - biezacyIndexPreta - 4 == 5) || (ilPretow - biezacyIndexPreta - 4 == 14))))
                {
                    return true;
                }
            }
            //Sprawdź punkty 5, 7, 12 na liscie z # oraz: 5, 7,    14, 24, 27         z ## (ang.)
            else if (ilePrzedzialow == 2)
            {
                // The two-field case also sets ktoryPretSrodkowy as a side effect. The drawing
                // loop calls this method before it tests i against that field, so the value is
                // ready in the same iteration.
                if (ilPretow == 39)
                {
                    ktoryPretSrodkowy = 20;
                    if (biezacyIndexPreta == 4 || biezacyIndexPreta == 11 || ((ilPretow - biezacyIndexPreta - 4 == 4) || (ilPretow - biezacyIndexPreta - 4 == 11)))
                    {
                        return true;
                    }
                }
                else if (ilPretow == 40)
                {
                    ktoryPretSrodkowy = 20;
                    // For 40 to 45 bars the four start indices are listed directly instead of
                    // being mirrored.
                    if (biezacyIndexPreta == 3 || biezacyIndexPreta == 11 || biezacyIndexPreta == 24 || biezacyIndexPreta == 32)
                    {
                        return true;
                    }
                }
                else if (ilPretow == 41)
                {
                    ktoryPretSrodkowy = 21;
                    if (biezacyIndexPreta == 4 || biezacyIndexPreta == 12 || biezacyIndexPreta == 25 || biezacyIndexPreta == 33)
                    {
                        return true;
                    }
                }
                else if (ilPretow == 42)
                {
                    ktoryPretSrodkowy = 22;
                    if (biezacyIndexPreta == 5 || biezacyIndexPreta == 13 || biezacyIndexPreta == 26 || biezacyIndexPreta == 34)
                    {
                        return true;
                    }
                }
                else if (ilPretow == 43)
                {
                    ktoryPretSrodkowy = 22;
                    if (biezacyIndexPreta == 5 || biezacyIndexPreta == 12 || biezacyIndexPreta == 27 || biezacyIndexPreta == 34)
                    {
                        return true;
                    }
                }
                else if (ilPretow == 44)
                {
                    ktoryPretSrodkowy = 22;
                    if (biezacyIndexPreta == 4 || biezacyIndexPreta == 12 || biezacyIndexPreta == 27 || biezacyIndexPreta == 35)
                    {
                        return true;
                    }
                }
                else if (ilPretow == 45)
                {
                    ktoryPretSrodkowy = 23;
                    if (biezacyIndexPreta == 5 || biezacyIndexPreta == 13 || biezacyIndexPreta == 28 || biezacyIndexPreta == 36)
                    {
                        return true;
                    }
                }
            }
            else if (ilePrzedzialow == 3)
            {
                // Three fields use three starts per side, giving six groups for the listed counts
                // 44 to 53. The group count argument is not checked in this branch.
                if ((ilPretow == 44 || ilPretow == 45) && (biezacyIndexPreta == 2 || biezacyIndexPreta == 8 || biezacyIndexPreta == 17 || ((ilPretow - biezacyIndexPreta - 4 == 2) || (ilPretow - biezacyIndexPreta - 4 == 8) || (ilPretow - biezacyIndexPreta - 4 == 17))))
                {
                    return true;
                }
                else if ((ilPretow == 46 || ilPretow == 47) && (biezacyIndexPreta == 2 || biezacyIndexPreta == 9 || biezacyIndexPreta == 18 || ((ilPretow - biezacyIndexPreta - 4 == 2) || (ilPretow - biezacyIndexPreta - 4 == 9) || (ilPretow - biezacyIndexPreta - 4 == 18))))
                {
                    return true;
                }
                else if (ilPretow == 48 && (biezacyIndexPreta == 2 || biezacyIndexPreta == 9 || biezacyIndexPreta == 19 || ((ilPretow - biezacyIndexPreta - 4 == 2) || (ilPretow - biezacyIndexPreta - 4 == 9) || (ilPretow - biezacyIndexPreta - 4 == 19))))
                {
                    return true;
                }
                else if (ilPretow == 49 && (biezacyIndexPreta == 3 || biezacyIndexPreta == 9 || biezacyIndexPreta == 19 || ((ilPretow - biezacyIndexPreta - 4 == 3) || (ilPretow - biezacyIndexPreta - 4 == 9) || (ilPretow - biezacyIndexPreta - 4 == 19))))
                {
                    return true;
                }
                else if ((ilPretow == 50 || ilPretow == 51) && (biezacyIndexPreta == 3 || biezacyIndexPreta == 9 || biezacyIndexPreta == 20 || ((ilPretow - biezacyIndexPreta - 4 == 3) || (ilPretow - biezacyIndexPreta - 4 == 9) || (ilPretow - biezacyIndexPreta - 4 == 20))))
                {
                    return true;
                }
                else if ((ilPretow == 52 || ilPretow == 53) && (biezacyIndexPreta == 3 || biezacyIndexPreta == 10 || biezacyIndexPreta == 21 || ((ilPretow - biezacyIndexPreta - 4 == 3) || (ilPretow - biezacyIndexPreta - 4 == 10) || (ilPretow - biezacyIndexPreta - 4 == 21))))
                {
                    return true;
                }
            }

            // Counts outside the listed cases never start a group, so all of their bars are drawn
            // plain.
            return false;
        }

        /// <summary>
        /// Y grows downward: the straight top edge is at PktStartBrama.Y + H − H1 and the carrier's
        /// bottom edge at PktStartBrama.Y + H. X runs from PktStartBrama.X and is multiplied by
        /// wspKier.
        /// </summary>
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemBP = new ElementKonstrukcji
            {
                IloscPretow = ilPret
            };

            // The stored real width adds Lc to the drawn width So.
            DodajWartoscDoSlownikaZmienneElementy(elemBP, ZmienneElementy.RzeczywistaSzerokoscBP, (So + Lc));

            // If the parameters fail validation, only the individual-design drawing is returned,
            // with no frame or bars.
            if (!SprawdzPoprawnosc(ref elemBP))
            {
                elemBP.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemBP;
            }

            // The catch is drawn only for the front approach and when a lock is chosen.
            if (NajazdBP == Najazd.OdCzola && zamek != RodzajZamka.brak)
            {
                // The catch sits Hk above the bottom edge. Its X offset from the start point is 20
                // for opening direction P and 5 for the other.
                ChwytakBramyPS chwytakBramyPS = new ChwytakBramyPS
                {
                    pktWstawienia = new Point(kierunekOtwieraniaBP == KierunekOtwieraniaBP.P ? PktStartBrama.X - 20 : PktStartBrama.X - 5, PktStartBrama.Y + H - Hk),
                    SzerChwytak = 25,
                    WysChwytak = 185
                };
                elemBP.AddToList(chwytakBramyPS);

            }
            var PoprzeczkiKolizyjne = new List<Poprzeczka>();
            // The carrier profile runs the full length Ln, including the counterweight section,
            // along the bottom edge.
            ProfilRamy profilNosny = new ProfilNosny
            {
                XWstaw = PktStartBrama.X,
                PrzekrojProfil = "80x80",
                DlugoscProfil = Ln * wspKier,
                RysowacWypelnienie = true,
                SzerokoscProfil = Hn,
                YDolnejKrawedzi = PktStartBrama.Y + H
            };
            elemBP.AddToList(profilNosny);
            // The guide profile sits on the carrier and starts one frame depth in, after the front
            // post.
            ProfilRamy profilProwadzacy = new ProfilDolny
            {
                XWstaw = PktStartBrama.X + DRamy * wspKier,
                PrzekrojProfil = PrzekrojKonstrukcji,
                DlugoscProfil = (Ln - DRamy) * wspKier,
                RysowacWypelnienie = true,
                SzerokoscProfil = Hd,
                YDolnejKrawedzi = PktStartBrama.Y + H - Hn
            };
            elemBP.AddToList(profilProwadzacy);
            ProfilRamy profilCzolowy = new ProfilCzolowy
            {
                XWstaw = PktStartBrama.X,
                PrzekrojProfil = PrzekrojKonstrukcji,
                DlugoscProfil = Hc,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy * wspKier,
                YDolnejKrawedzi = PktStartBrama.Y + H - Hn
            };
            elemBP.AddToList(profilCzolowy);
            ZakonczenieKsztaltownikowNOFPionowe zakonczenieProfilu = new ZakonczenieKsztaltownikowNOFPionowe
            {
                pktWstawienia = new Point(PktStartBrama.X + wspKier * DRamy / 2, PktWstaw.Y + H - H1),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 15
            };
            elemBP.AddToList(zakonczenieProfilu);
            // The end post stands at DRamy + So from the start, which closes the infill width So
            // between the two posts.
            ProfilRamy profilKoncowy = new ProfilKoncowy
            {
                XWstaw = PktStartBrama.X + (DRamy + (int)So) * wspKier,
                PrzekrojProfil = PrzekrojKonstrukcji,
                DlugoscProfil = Hko,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy * wspKier,

                YDolnejKrawedzi = PktStartBrama.Y + H - Hn - Hd
            };
            elemBP.AddToList(profilKoncowy);
            ZakonczenieKsztaltownikowNOFPionowe zakonczenieProfilu2 = new ZakonczenieKsztaltownikowNOFPionowe
            {
                pktWstawienia = new Point(PktStartBrama.X + (DRamy + (int)So) * wspKier + wspKier * DRamy / 2, PktWstaw.Y + H - H1),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 15
            };
            elemBP.AddToList(zakonczenieProfilu2);

            // The tension profile joins the carrier's far end to the top outer corner of the end
            // post at the angle set in LiczParametry.
            ProfilRamy profilNaciag = new ProfilNaciag
            {
                XWstaw = PktStartBrama.X + Ln * wspKier,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = 40,
                YDolnejKrawedzi = (PktStartBrama.Y + H - Hn - Hd),
                Xgora = PktStartBrama.X + (DRamy * 2 + (int)So) * wspKier,
                Ygora = PktStartBrama.Y + H - H1 + wysPG + DRamy,
                katNaciag = KatNaciagRadiany,
                wspK = wspKier
            };
            elemBP.AddToList(profilNaciag);

            Poprzeczka poprzeczkaGorna = new PoprzeczkaGorna
            {
                X = PktStartBrama.X + DRamy * wspKier,
                PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                Gp = DRamy,
                Dp = (int)So * wspKier,
                wysokoscMontazu = CzyLuk ? PktStartBrama.Y + wysLuku + wysPG : PktStartBrama.Y + wysPG
            };
            elemBP.AddToList(poprzeczkaGorna);
            // Cross bars added to PoprzeczkiKolizyjne are handed to the bars and groups drawn
            // later. The list must be complete before the bar loop.
            PoprzeczkiKolizyjne.Add(poprzeczkaGorna);

            // A horizontal profile of Lz 200 extends past the end post, level with the underside
            // of the top cross bar.
            ProfilRamy profilRamyPoziomy = new ProfilRamyPoziomy
            {
                XWstaw = PktStartBrama.X + (DRamy * 2 + (int)So) * wspKier,
                YDolnejKrawedzi = CzyLuk ? PktStartBrama.Y + wysLuku + wysPG + DRamy : PktStartBrama.Y + wysPG + DRamy,
                DlugoscProfil = Lz * wspKier,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy
            };
            elemBP.AddToList(profilRamyPoziomy);

            Poprzeczka poprzeczkaDolna = new PoprzeczkaDolna
            {
                X = PktStartBrama.X + DRamy * wspKier,
                PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                Gp = DRamy,
                Dp = (int)So * wspKier,
                wysokoscMontazu = PktStartBrama.Y + H - Hn - Hd - wysPD
            };
            elemBP.AddToList(poprzeczkaDolna);
            PoprzeczkiKolizyjne.Add(poprzeczkaDolna);

            // The third cross bar is added only when the full height H exceeds 1700.
            if (H > 1700)
            {
                Poprzeczka poprzeczkaDodatkowa = new PoprzeczkaDodatkowa
                {
                    X = PktStartBrama.X + DRamy * wspKier,
                    PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji,
                    RysowacWypelnienie = true,
                    Gp = DRamy,
                    Dp = (int)So * wspKier,
                    wysokoscMontazu = CzyLuk ? PktStartBrama.Y + wysLuku + wysPG + wysPG2 : PktStartBrama.Y + wysPG + wysPG2
                };
                elemBP.AddToList(poprzeczkaDodatkowa);
                PoprzeczkiKolizyjne.Add(poprzeczkaDodatkowa);
            }

            double odcinek0 = So;
            // The arc has a fixed rise of 150 when arched and 0 otherwise, so bar lengths come
            // from one call in both cases.
            LukWzoru lw = CzyLuk ? new LukWzoru(150, odcinek0, H - Hn - Hd) : new LukWzoru(0, odcinek0, H - Hn - Hd);
            // o1_kolejne accumulates the axis offset of the current bar from o1bis. The loop index
            // counts all bars, including the four in each group.
            int ileOzdobnychJuzPrzyszlo = 0;
            double o1_kolejne = 0;
            for (int i = 0; i < ilPret; i++)
            {
                double xTemp = 0;
                double deltaXUsuniecie = 0;
                // Half the width truncated to whole millimetres is the reference for
                // WyznaczDeltaDlaRysowaniaPretow.
                double xPolowa_szerokosci = (int)So / 2;
                var aktualnaOdlOdOsiPreta = o1bis + o1_kolejne;

                deltaXUsuniecie = WyznaczDeltaDlaRysowaniaPretow(aktualnaOdlOdOsiPreta, xPolowa_szerokosci, TypElementu.BramaPrzesuwna);
                // xTemp is the bar position measured from the centre of So, used to read the arc
                // height. For example, So 3000 and o1bis 122.5 give 1377.5 for the first bar,
                // before the delta.
                xTemp = odcinek0 / 2.0 - o1bis - o1_kolejne + deltaXUsuniecie;


                double DlugoscPretaWynikajacaZLuku = lw.LiczDlugoscProfiluWPozycji(xTemp);
                // A group replaces four consecutive bars. Its internal spacing is a fixed 112.2,
                // whatever rozstaw is.
                if (CzyJestToPierwszyPretElemOzdobnego(ilPret, ileOzdobnych, ilePol, i))
                {
                    var a = new List<Tuple<double, double>>();

                    for (int j = 0; j < 4; j++)
                    {
                        // Each group bar gets its own tip and arc length, stored with its X so the
                        // group follows the arc.
                        var abis = o1bis + o1_kolejne + j * 112.2;

                        deltaXUsuniecie = WyznaczDeltaDlaRysowaniaPretow(abis, xPolowa_szerokosci, TypElementu.BramaPrzesuwna);
                        xTemp = odcinek0 / 2.0 - o1bis - o1_kolejne - j * 112.2 + deltaXUsuniecie;

                        var DlugoscPretaWynikajacaZLukubis = lw.LiczDlugoscProfiluWPozycji(xTemp);
                        var zakonczeniePreta_bis = new ZakonczeniePreta(new Point(PktStartBrama.X + wspKier * (DRamy + o1bis + o1_kolejne + j * 112.2), PktWstaw.Y + H - Hn - Hd - DlugoscPretaWynikajacaZLukubis))
                        {
                            grot = ZakonczeniePretow
                        };
                        zakonczeniePreta_bis = zakonczeniePreta_bis.WybierzZakonczeniePreta();
                        elemBP.AddToList(zakonczeniePreta_bis);
                        // The stored length is the arc length less the shortening the chosen tip
                        // requires.
                        a.Add(new Tuple<double, double>(DlugoscPretaWynikajacaZLukubis - zakonczeniePreta_bis.SkrocPretODlugosc(), PktStartBrama.X + wspKier * (DRamy + o1bis + o1_kolejne + j * 112.2)));
                    }
                    ileOzdobnychJuzPrzyszlo++;
                    // The mirror flag alternates. For wspKier 1 the 1st, 3rd and 5th groups are
                    // mirrored; for −1 the 2nd, 4th and 6th.
                    var zmianaKolejnosci = false;
                    if (wspKier == -1 && ileOzdobnychJuzPrzyszlo % 2 == 0)
                        zmianaKolejnosci = true;
                    else if (wspKier == 1 && ileOzdobnychJuzPrzyszlo % 2 != 0)
                        zmianaKolejnosci = true;

                    // 168.3 is 1.5 × 112.2, halfway between the group's first and fourth bar. Its
                    // height comes from the longest of the four bars.
                    var szmaragdPretyElOzd = new SzmaragdPretyElOzd()
                    {
                        PoprzeczkiKolizyjne = PoprzeczkiKolizyjne,
                        XWstaw = PktStartBrama.X + wspKier * (DRamy + o1bis + o1_kolejne + 168.3),
                        DlugoscKszt = a.OrderByDescending(c => c.Item1).ElementAt(0).Item1 - Hn - Hd,
                        YDolnejKrawedziKszt = PktWstaw.Y + H - Hn - Hd,
                        SzerokoscKszt = szerProfilWyp,
                        RysowacWypelnienie = true,
                        Przekroj = ProfilWypelnienia,
                        DlugoscPretowWynikajacaZLuku = a,
                        LustrzaneOdbicie = zmianaKolejnosci,
                        YPolozenieOzdobnego = YPolozeniaElementuOzdobnego
                    };
                    elemBP.AddToList(szmaragdPretyElOzd);
                    // Together with the loop's i++ this moves past all four group bars. The offset
                    // jumps over the group's 336.6 plus one normal gap.
                    i += 3;
                    o1_kolejne += 336.6;
                    o1_kolejne += rozstaw;
                }
                else
                {
                    var zakonczeniePreta = new ZakonczeniePreta(new Point(PktStartBrama.X + wspKier * (DRamy + o1bis + o1_kolejne), PktWstaw.Y + H - Hn - Hd - DlugoscPretaWynikajacaZLuku))
                    {
                        grot = ZakonczeniePretow
                    };
                    zakonczeniePreta = zakonczeniePreta.WybierzZakonczeniePreta();

                    KsztaltownikPionowy ksztaltownikPionowy;
                    // Bars at the field boundaries become frame posts up to the top cross bar.
                    // Only the part above the cross bar stays a 15 mm bar.
                    if ((ilePol == 2 && i == ktoryPretSrodkowy - 1) || (ilePol == 3 && (i == ilePretowPolaBoczne || i == ilePretowPolaBoczne + ilePretowPoleSrodkowe + 1)))
                    {
                        ksztaltownikPionowy = new KsztaltownikPionowy()
                        {
                            DlugoscKszt = H1 - wysPG - Hn - Hd,
                            PoprzeczkiKolizyjne = PoprzeczkiKolizyjne,
                            RysowacWypelnienie = true,
                            SzerokoscKszt = DRamy * wspKier,
                            XWstaw = PktStartBrama.X + wspKier * (DRamy + o1bis + o1_kolejne),
                            YDolnejKrawedziKszt = PktWstaw.Y + H - Hn - Hd,
                            Przekroj = PrzekrojKonstrukcji
                        };
                        // The short bar above the post starts at the top cross bar. Its length is
                        // the arc length less the post length and the tip shortening.
                        var pretNadKsztaltownikiem = new KsztaltownikPionowy()
                        {
                            DlugoscKszt = DlugoscPretaWynikajacaZLuku - (H1 - wysPG - Hn - Hd) - zakonczeniePreta.SkrocPretODlugosc(),
                            RysowacWypelnienie = true,
                            SzerokoscKszt = szerProfilWyp * wspKier,
                            XWstaw = PktStartBrama.X + wspKier * (DRamy + o1bis + o1_kolejne),
                            YDolnejKrawedziKszt = PktWstaw.Y + H - H1 + wysPG,
                            Przekroj = ProfilWypelnienia
                        };
                        elemBP.AddToList(pretNadKsztaltownikiem);
                    }
                    else
                    {
                        ksztaltownikPionowy = new KsztaltownikPionowy()
                        {
                            DlugoscKszt = DlugoscPretaWynikajacaZLuku - zakonczeniePreta.SkrocPretODlugosc(),
                            PoprzeczkiKolizyjne = PoprzeczkiKolizyjne,
                            RysowacWypelnienie = true,
                            SzerokoscKszt = szerProfilWyp * wspKier,
                            XWstaw = PktStartBrama.X + wspKier * (DRamy + o1bis + o1_kolejne),
                            YDolnejKrawedziKszt = PktWstaw.Y + H - Hn - Hd,
                            Przekroj = ProfilWypelnienia
                        };
                    }
                    elemBP.AddToList(ksztaltownikPionowy);

                    elemBP.AddToList(zakonczeniePreta);

                    // In the two-field layout both gaps next to bar ktoryPretSrodkowy − 1 receive
                    // the extra spacing from PoliczRozstaw or RozmieszczeniePretow.
                    o1_kolejne += rozstaw;

                    if (i == ktoryPretSrodkowy - 2 || i == ktoryPretSrodkowy - 1)
                    {
                        o1_kolejne += dodatkowy_odstep_do_srodkowego_preta;
                    }
                }
            }

            // The lock sits at the inner edge of the front post, Hk above the bottom edge, and is
            // placed on the right when wspKier is not 1. For example, H 1500 and Hk 1030 put it
            // 470 below the top line.
            if (CzyRysowacZamekKlamkaBramyPrzesuwnej())
            {
                Zamek zamek = new Zamek
                {
                    czyElektrozaczep = CzyElektrozaczep,
                    rodzajKlamki = klamka,
                    rodzajZamka = this.zamek,
                    zamekPoPrawej = wspKier != 1,
                    pktWstawienia = new Point(PktStartBrama.X + wspKier * DRamy, PktWstaw.Y + H - Hk),
                    ZamekBramyPrzesuwnej = true,
                };
                elemBP.AddToList(zamek);
            }

            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy skrzynkaNaListy = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                // The letterbox hangs just below the top cross bar.
                double YWstawieniaSkrzynki = CzyLuk ? PktWstaw.Y + wysLuku + wysPG + DRamy : PktWstaw.Y + wysPG + DRamy;
                // The X position is derived from the inner edge of the front post and the infill
                // width So.
                double XWstawieniaSkrzynki = WyznaczXPolozeniaSkrzynka(PktStartBrama.X + wspKier * DRamy, skrzynkaNaListy.GetSzerokoscSkrzynki, So, RodzajWzoru.pionowy);
                skrzynkaNaListy.pktWstawienia = new Point(XWstawieniaSkrzynki, YWstawieniaSkrzynki);
                skrzynkaNaListy.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemBP.AddToList(skrzynkaNaListy);
            }
            return elemBP;
        }
    }
}
