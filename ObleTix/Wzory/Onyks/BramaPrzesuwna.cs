/*
 * Computes the dimensions of a sliding gate and builds its drawing from XML parameters. The
 * constructor runs its steps in a fixed order, and each step reads fields the earlier ones set:
 * base dimensions and heights, bar pairs fitted to the drawing width So, the field count from
 * length L, the final bar layout, then field widths. PoliczIloscPol must run before PoliczPrety
 * because the bar layout receives ilePol. GetElementKonstrukcji then turns those fields into frame
 * profiles, rails, bars, optional field dividers, catch, lock and letterbox. Every x offset and
 * width is multiplied by wspKier, so one code path draws both opening directions.
 */
using netDxf.Tables;
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Poprzeczki;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Xml.Linq;

namespace ObleTix.Wzory.Onyks
{
    /// <summary>
    /// Sliding-gate variant of the Onyks pattern; all calculation happens in the constructor, and
    /// drawing happens in GetElementKonstrukcji.
    /// </summary>
    internal class BramaPrzesuwna : OnyksMain
    {
        /// <summary>
        /// Holds the element assembled by GetElementKonstrukcji; a new instance replaces it on
        /// every call.
        /// </summary>
        private ElementKonstrukcji elemBP;
        /// <summary>
        /// The two juzZmieniano flags let PoliczRozstaw change the pair count once and the spacing
        /// once. Neither flag is reset here, so a second request of the same kind ends with zero
        /// pairs. BramaZKlamka feeds So and the start point.
        /// </summary>
        private bool BramaZKlamka, juzZmienianoIloscPretow, juzZmienianoRozstaw;
        /// <summary>
        /// Widths of the second and third field, set only when the gate is split into two or three
        /// fields.
        /// </summary>
        private double szerPola2, szerPola3;
        /// <summary>
        /// Pair counts for the middle field and for each side field, used only in the three-field
        /// split.
        /// </summary>
        private int ileParPretowSrodek, ileParPretowPolaBoczne;
        /// <summary>
        /// Bar indices after which a divider is drawn: ktoryPretSrodkowy for two fields,
        /// ilePretowPolaBoczne, counted from both ends, for three.
        /// </summary>
        private int ktoraParaPretSrodkowy, ktoryPretSrodkowy, ilePretowPolaBoczne;
        /// <summary>
        /// Sign applied to every horizontal offset and width: 1 for opening direction P, -1
        /// otherwise. This mirrors the whole drawing around PktStartBrama.X.
        /// </summary>
        private int wspKier = 1;

        public BramaPrzesuwna(object xml)
        {
            // Parameters must be decoded first, because every following step reads the dimensions
            // they set.
            DekodujParametryXML(xml);
            LiczParametry();
            // Produces a first pair count and o1/o1bis. PoliczPrety later overwrites ilPret,
            // rozstaw, o1 and o1bis but keeps iloscParPretow, which PoliczSzerokoscPol still uses.
            PoliczParyPretow();
            PoliczIloscPol();
            PoliczPrety();
            PoliczSzerokoscPol();
        }

        public void PoliczPrety()
        {
            // Distance from the handle to the first bar axis depends on the lock type: 107.5 for
            // LAKQ, 97.5 for LAKY, and 0 for any other type.
            double odlegloscDoPierwszegoPreta = 0;
            if (zamek == RodzajZamka.LAKQ)
            {
                odlegloscDoPierwszegoPreta = 107.5;
            }
            else if (zamek == RodzajZamka.LAKY)
            {
                odlegloscDoPierwszegoPreta = 97.5;
            }

            // Fixed ranges for the first-bar offset and for the book spacing of 59 to 65 around 62
            // go in with So, bar width and field count. PoliczOnyks returns the layout copied into
            // this object's fields below.
            RozmieszczeniePretow rozmieszczeniePretow = new RozmieszczeniePretow()
            {
                So = (int)So,
                szerokoscPreta = this.szerProfilWyp,
                szerokoscPretaWzmocnieniowego = 40,
                o1_ZakresMin = 50,
                o1_ZakresMax = 102.4,
                rozstawKsiazkowy = 62,
                rozstawKsiazkowyMax = 65,
                rozstawKsiazkowyMin = 59,
                rozstawKsiazkowy2 = 108,
                ilePol = this.ilePol,
                odlegloscDoOsiPretaOdKlamki = odlegloscDoPierwszegoPreta,
                typElementu = RozmieszczeniePretow.TypElementu.bramaP,
            };

            rozmieszczeniePretow.PoliczOnyks();

            this.ilPret = rozmieszczeniePretow.iloscPretow;
            this.rozstaw = rozmieszczeniePretow.rozstaw;
            this.o1 = rozmieszczeniePretow.odlegloscDoOsiPierszegoPreta;
            this.o1bis = rozmieszczeniePretow.odlegloscDoOsiOstatniegoPreta;
        }

        private void LiczParametry()
        {
            //ustalanie szerokosci wypelnienia
            szerProfilWyp = 15.0;
            // Bars with the P0 ending use wall thickness 1.0; every other ending uses 1.2.
            this.ProfilWypelnienia = (this.ZakonczeniePretow == Grot.P0)
                ? "15x15x1.0"
                : "15x15x1.2";

            rozstawMaly = 62;
            rozstawDuzy = 108;
            // Starting spacing from the small and large spacings 62 and 108; PoliczRozstaw may
            // later nudge both by 1.
            rozstaw = PoliczRozstawMiedzyParami(rozstawMaly, rozstawDuzy);
            BramaZKlamka = CzyRysowacZamekKlamkaBramyPrzesuwnej();

            if (CzyLuk)
            {
                // On an arched gate the straight frame height H1 excludes the arch height.
                H1 = H - wysLuku;
            }
            else
            {
                H1 = H;
            }

            WyznaczPrzekrojKonstrukcjiBramaPrzesuwnaNOF_Pionowe();
            // The drawing width So depends on L, Lc, whether a handle is drawn, and the run-on
            // type. The counterweight length and start point below are derived from So and the
            // handle flag, so they must follow this line.
            So = WyznaczSzerokoscRysowaniaBramaPrzesuwna(L, Lc, BramaZKlamka, NajazdBP.ToString());
            Lprzeciwwaga = WyznaczDlugoscPrzeciwwagi((int)So, Wzor, false, "");
            PktStartBrama = WyznaczPunktStartowyBramaPrzesuwna(Lc, DRamy, BramaZKlamka);

            Hn = 80;
            // Ln is the total gate length; Ld and Hd follow from it and the frame depth. Hc and
            // Hko are the heights of the front and end posts, which stand on the carrier profile
            // and, for the end post, also on the bottom profile.
            Ln = PoliczCalkowitaDlugoscBramyPrzesuwnej(false, "");
            Ld = Ln - DRamy;
            Hd = DRamy;
            Hc = H1 - Hn;
            Hko = H1 - Hn - Hd;
            Lz = 200;
            wysPG = 150;
            wysPD = 100 + DRamy;
            // The extra rail sits 235 below the top rail for the v15_15 Agat variant and 250 for
            // every other variant.
            wysPG2 = (WariantAgat == WariantWypelnieniaAgat.v15_15) ? 235 : 250;

            // The lock height is 1030 at most. Below H1=1380 it drops by however much H1 is short
            // of 1380. For example, H1=1200 gives Hk=850.
            if (H1 < 1380)
            {
                Hk = 1030 - (1380 - H1);
            }
            else
            {
                Hk = 1030;
            }

            // Post height is the gate height plus 100.
            Hp = H + 100;

            // A drive needs the larger 140x140 guide post; without one it is 80x80.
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

            // bokTrojkataPrzeciwwaga is the vertical run of the counterweight brace. The angle is
            // atan(bokTrojkataPrzeciwwaga / Lprzeciwwaga), kept in both radians and degrees.
            double bokTrojkataPrzeciwwaga = H - wysPG - 2 * DRamy - Hn;
            KatNaciagRadiany = Math.Atan(bokTrojkataPrzeciwwaga / Lprzeciwwaga);
            KatNaciagStopnie = MathUtils.RadianyNaStopnie(KatNaciagRadiany);
        }

        public void PoliczRozstaw()
        {
            // Centres the pairs inside So with equal margins. For example, So=2000, 11 pairs and
            // rozstaw=170 give o1=(2000-1700)/2=150. o1bis starts equal to o1.
            o1 = Math.Round((So - (iloscParPretow - 1) * rozstaw) / 2, 2);
            o1bis = o1;

            double odlegloscDoPierwszegoPreta = 0;
            if (zamek == RodzajZamka.LAKQ)
            {
                odlegloscDoPierwszegoPreta = 122.5;
            }

            // Minimum allowed o1bis is half the small spacing, plus 122.5 with an LAKQ lock. When
            // o1bis falls short, the layout shifts by the shortfall: o1bis ends exactly at the
            // minimum and o1 shrinks by the same amount. For example, o1=140 against a minimum of
            // 153.5 gives o1=126.5 and o1bis=153.5.
            odlegloscDoPierwszegoPreta += (rozstawMaly / 2);
            if (o1bis < odlegloscDoPierwszegoPreta)
            {
                double odlegloscDoDodania = Math.Round(odlegloscDoPierwszegoPreta - o1, 2);

                o1 = Math.Round(o1 - odlegloscDoDodania, 2);
                o1bis = Math.Round(o1bis + odlegloscDoDodania, 2);
            }

            // A margin above the allowed range is corrected in one of two ways. At rozstaw 174 or
            // more, one pair is added and the spacing reset to 170. Otherwise both spacings widen
            // by 1. Either correction is allowed once, then the method recurses to recompute o1. A
            // second request of the same kind sets the pair count to 0 as a failure marker.
            if (o1 > o1_ZakresMax)
            {
                if (rozstaw >= 174)
                {
                    if (juzZmienianoIloscPretow)
                    {
                        iloscParPretow = 0;
                        return;
                    }

                    iloscParPretow += 1;
                    rozstaw = 170;

                    juzZmienianoIloscPretow = true;
                }
                else
                {
                    if (juzZmienianoRozstaw)
                    {
                        iloscParPretow = 0;
                        return;
                    }

                    rozstawMaly += 1;
                    rozstawDuzy += 1;
                    rozstaw = PoliczRozstawMiedzyParami(rozstawMaly, rozstawDuzy);
                    juzZmienianoRozstaw = true;
                }

                PoliczRozstaw();
            }

            // Mirror of the case above for a margin below range. At rozstaw 166 or less, one pair
            // is removed and the spacing reset to 170; otherwise both spacings narrow by 1. The
            // same once-only rule and the same 0 failure marker apply.
            if (o1 < o1_ZakresMin)
            {
                if (rozstaw <= 166)
                {
                    if (juzZmienianoIloscPretow)
                    {
                        iloscParPretow = 0;
                        return;
                    }

                    iloscParPretow -= 1;
                    rozstaw = 170;

                    juzZmienianoIloscPretow = true;
                }
                else
                {
                    if (juzZmienianoRozstaw)
                    {
                        iloscParPretow = 0;
                        return;
                    }

                    rozstawMaly -= 1;
                    rozstawDuzy -= 1;
                    rozstaw = PoliczRozstawMiedzyParami(rozstawMaly, rozstawDuzy);
                    juzZmienianoRozstaw = true;
                }

                PoliczRozstaw();
            }
        }

        public void PoliczParyPretow()
        {
            // The allowed o1 range is shifted by half the small spacing. With rozstawMaly=62 it is
            // 81 to 137.
            this.o1_ZakresMin = 50 + (rozstawMaly / 2);
            this.o1_ZakresMax = 106 + (rozstawMaly / 2);

            // Initial guess is the whole number of spacings that fit in So. For example, So=2000
            // with rozstaw 170 gives 11 pairs, which PoliczRozstaw then corrects.
            iloscParPretow = (int)(So / rozstaw);

            PoliczRozstaw();

            // Each pair is two bars. A failed fit, marked by 0 pairs, yields no bars.
            if (iloscParPretow > 0)
            {
                ilPret = iloscParPretow * 2;
            }
            else
            {
                ilPret = 0;
            }
        }

        public void PoliczIloscPol()
        {
            // Field count depends on the gate length L only: below 4500 one field, from 4500 to
            // 4999 two, from 5000 three.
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
        public void PoliczSzerokoscPol()
        {
            if (ilePol == 1)
            {
                // A single field spans the whole drawing width, truncated to a whole number.
                szerPola = (int)(So);
            }
            else if (ilePol == 2)
            {
                // Picks the pair at which the two fields meet. For an odd count the centre pair is
                // chosen, e.g. 11 gives 6. For an even count the pair just past the centre is
                // chosen, e.g. 10 gives 6.
                if (iloscParPretow % 2 != 0)
                {
                    ktoraParaPretSrodkowy = (iloscParPretow + 1) / 2;
                }
                else
                {
                    ktoraParaPretSrodkowy = iloscParPretow / 2 + 1;
                }
                // The first field runs from its edge through o1bis and the pairs before the
                // divider, to the divider's centre line. The second field is the remainder minus
                // one frame depth.
                szerPola = o1bis + (ktoraParaPretSrodkowy - 1) * rozstaw - DRamy / 2;
                szerPola2 = So - szerPola - DRamy;

                // Divider bar index is half the bar count when that half is odd, otherwise one
                // less. For example, 22 bars gives 11 and 20 bars gives 9.
                if (ilPret / 2 % 2 != 0)
                {
                    ktoryPretSrodkowy = ilPret / 2;
                }
                else
                {
                    ktoryPretSrodkowy = ilPret / 2 - 1;
                }

            }
            else if (ilePol == 3)
            {
                // Two pairs are reserved and the rest split into three. Remainder 0 splits evenly
                // (11 pairs: 3,3,3). Remainder 1 gives the extra pair to the middle (12: 4 middle,
                // 3 sides). Remainder 2 gives one each to the sides (13: 3 middle, 4 sides). With
                // fewer than 2 pairs the C# remainder is 0 or negative, no branch for a negative
                // one matches, and the counts keep their earlier values.
                int c = (iloscParPretow - 2) % 3;

                if (c == 0)
                {
                    ileParPretowSrodek = (iloscParPretow - 2) / 3;
                    ileParPretowPolaBoczne = ileParPretowSrodek;
                }
                else if (c == 1)
                {
                    ileParPretowSrodek = (iloscParPretow - 2) / 3 + 1;
                    ileParPretowPolaBoczne = (iloscParPretow - 2 - ileParPretowSrodek) / 2;
                }
                else if (c == 2)
                {
                    ileParPretowSrodek = (iloscParPretow - 2) / 3;
                    ileParPretowPolaBoczne = ileParPretowSrodek + 1;
                }

                // The side field reaches from o1bis across its pairs to the divider centre. The
                // middle field spans its pairs plus one spacing minus a frame depth. The third
                // field takes what is left after two dividers.
                szerPola = o1bis + ileParPretowPolaBoczne * rozstaw - DRamy / 2;
                szerPola2 = (ileParPretowSrodek + 1) * rozstaw - DRamy;
                szerPola3 = So - szerPola - szerPola2 - 2 * DRamy;

                // Side bar count is a third of all bars, forced odd by subtracting 1. For example,
                // 22 bars gives 7, and 24 bars gives 8, reduced to 7.
                ilePretowPolaBoczne = ilPret / 3;

                if (ilePretowPolaBoczne % 2 != 1)
                {
                    ilePretowPolaBoczne -= 1;
                }
            }
        }

        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemBP = new ElementKonstrukcji
            {
                IloscPretow = ilPret
            };

            // Records the real gate width as drawing width plus Lc, and does so before validation,
            // so it is set even when only a placeholder is drawn.
            DodajWartoscDoSlownikaZmienneElementy(elemBP, ZmienneElementy.RzeczywistaSzerokoscBP, So + Lc);

            // When validation fails, only the individual-design placeholder is drawn and none of
            // the construction below.
            if (!SprawdzPoprawnosc(ref elemBP))
            {
                elemBP.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemBP;
            }

            // The catch is drawn only for a front run-on when a lock is chosen. Its x offset
            // depends on the opening direction.
            if (NajazdBP == Najazd.OdCzola && zamek != RodzajZamka.brak)
            {
                ChwytakBramyPS chwytakBramyPS = new ChwytakBramyPS
                {
                    pktWstawienia = new Point(
                        (kierunekOtwieraniaBP == KierunekOtwieraniaBP.P) ? PktStartBrama.X - 20 : PktStartBrama.X - 5,
                        PktStartBrama.Y + H - Hk),
                    SzerChwytak = 25,
                    WysChwytak = 185
                };

                elemBP.AddToList(chwytakBramyPS);
            }

            List<Poprzeczka> poprzeczki = new List<Poprzeczka>();

            // The carrier profile runs the full length Ln along the bottom edge at PktStartBrama.Y
            // + H; y grows downward in these coordinates. The bottom profile sits on it, starting
            // one frame depth in.
            ProfilRamy ramaDolIProfilNosny = new ProfilNosny
            {
                XWstaw = PktStartBrama.X,
                PrzekrojProfil = "80x80x.40",
                DlugoscProfil = Ln * wspKier,
                RysowacWypelnienie = true,
                SzerokoscProfil = Hn,
                YDolnejKrawedzi = PktStartBrama.Y + H,
            };

            elemBP.AddToList(ramaDolIProfilNosny);

            ProfilRamy ramaDol = new ProfilDolny
            {
                XWstaw = PktStartBrama.X + DRamy * wspKier,
                PrzekrojProfil = PrzekrojKonstrukcji,
                DlugoscProfil = (Ln - DRamy) * wspKier,
                RysowacWypelnienie = true,
                SzerokoscProfil = Hd,
                YDolnejKrawedzi = PktStartBrama.Y + H - Hn,
            };

            elemBP.AddToList(ramaDol);

            // The front post starts at the start point, and its bottom edge rests on the carrier
            // profile.
            ProfilRamy ramaBok = new ProfilCzolowy
            {
                XWstaw = PktStartBrama.X,
                PrzekrojProfil = PrzekrojKonstrukcji,
                DlugoscProfil = Hc,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy * wspKier,
                YDolnejKrawedzi = PktStartBrama.Y + H - Hn,
            };

            elemBP.AddToList(ramaBok);

            // Fixed end caps 15 high, centred on the front post, and below on the end post, at the
            // top of the straight frame.
            ZakonczenieKsztaltownikowNOFPionowe noga1 = new ZakonczenieKsztaltownikowNOFPionowe
            {
                pktWstawienia = new Point(PktStartBrama.X + wspKier * DRamy / 2, PktWstaw.Y + H - H1),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 15
            };

            elemBP.AddToList(noga1);

            // The end post stands one frame depth plus So from the start, on top of both bottom
            // profiles, so its height is Hko rather than Hc.
            ProfilRamy ramaBokKoncowy = new ProfilKoncowy
            {
                XWstaw = PktStartBrama.X + (DRamy + (int)So) * wspKier,
                PrzekrojProfil = PrzekrojKonstrukcji,
                DlugoscProfil = Hko,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy * wspKier,
                YDolnejKrawedzi = PktStartBrama.Y + H - Hn - Hd,
            };

            elemBP.AddToList(ramaBokKoncowy);

            ZakonczenieKsztaltownikowNOFPionowe noga2 = new ZakonczenieKsztaltownikowNOFPionowe
            {
                pktWstawienia = new Point(PktStartBrama.X + (DRamy + (int)So) * wspKier + wspKier * DRamy / 2, PktWstaw.Y + H - H1),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 15
            };

            elemBP.AddToList(noga2);

            // The counterweight brace runs from the far end of Ln up to the outer edge of the end
            // post, just under the top rail. It uses the angle computed in LiczParametry.
            ProfilRamy gornyPrzeciwwagi = new ProfilNaciag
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

            elemBP.AddToList(gornyPrzeciwwagi);

            // The top rail spans So between the posts at wysPG below the top, lowered by the arch
            // height on arched gates. Every rail is also collected in poprzeczki so the bars can
            // be checked against them.
            Poprzeczka poprzeczkaGorna = new PoprzeczkaGorna
            {
                X = PktStartBrama.X + DRamy * wspKier,
                PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                Gp = DRamy,
                Dp = (int)So * wspKier,
                wysokoscMontazu = (CzyLuk) ? PktStartBrama.Y + wysLuku + wysPG : PktStartBrama.Y + wysPG
            };

            elemBP.AddToList(poprzeczkaGorna);
            poprzeczki.Add(poprzeczkaGorna);

            // A 200-long horizontal piece continues past the end post, one frame depth below the
            // top rail.
            ProfilRamy ramaGora = new ProfilRamyPoziomy
            {
                XWstaw = PktStartBrama.X + (2 * DRamy + (int)So) * wspKier,
                YDolnejKrawedzi = (CzyLuk) ? PktStartBrama.Y + wysLuku + wysPG + DRamy : PktStartBrama.Y + wysPG + DRamy,
                DlugoscProfil = Lz * wspKier,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy
            };

            elemBP.AddToList(ramaGora);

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
            poprzeczki.Add(poprzeczkaDolna);

            // Gates taller than 1700 get a third rail wysPG2 below the top rail.
            if (H > 1700)
            {
                Poprzeczka dodatkowaPoprzeczkaDolna = new PoprzeczkaDodatkowa
                {
                    X = PktStartBrama.X + DRamy * wspKier,
                    PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji,
                    RysowacWypelnienie = true,
                    Gp = DRamy,
                    Dp = (int)So * wspKier,
                    wysokoscMontazu = (CzyLuk) ? PktStartBrama.Y + wysLuku + wysPG + wysPG2 : PktStartBrama.Y + wysPG + wysPG2
                };

                elemBP.AddToList(dodatkowaPoprzeczkaDolna);
                poprzeczki.Add(dodatkowaPoprzeczkaDolna);
            }

            double szerokoscBramy = So;
            // Bar lengths follow an arch of height 150 when the gate is arched, otherwise a flat
            // top of height 0, over width So above both bottom profiles.
            LukWzoru luk = (CzyLuk)
                ? new LukWzoru(150, szerokoscBramy, H - Hn - Hd)
                : new LukWzoru(0, szerokoscBramy, H - Hn - Hd);

            double odlegloscOdSrodka = 0,
                   odlegloscOdLewejStrony = 0;
            double o2 = 0;

            //dorysowywanie pretow
            for (int i = 0; i < ilPret; i++)
            {
                // odlegloscOdSrodka is the signed distance of the current bar from the gate
                // centre, which the arch needs to return that bar's length.
                o2 = (o1bis) + odlegloscOdLewejStrony;
                odlegloscOdSrodka = szerokoscBramy / 2 - (o2);

                double dlugoscKszt = luk.LiczDlugoscProfiluWPozycji(odlegloscOdSrodka);

                elemBP.AddToList(RysujPretWypelnienia(
                    PktStartBrama.X + wspKier * (DRamy + (o1bis) + odlegloscOdLewejStrony),
                    PktWstaw.Y + H - Hn - Hd,
                    dlugoscKszt,
                    poprzeczki));

                // At a field boundary the next bar is skipped over by rozstaw + 46 plus half of
                // (40 minus bar width) twice. The divider is drawn at the first step, so it sits
                // midway.
                if (ilePol == 2 && i == ktoryPretSrodkowy ||
                    ilePol == 3 && (i == ilePretowPolaBoczne || ilPret - i - 2 == ilePretowPolaBoczne))
                {

                    odlegloscOdLewejStrony +=
                         rozstaw + 46 + (40 - szerProfilWyp) / 2;

                    ZakonczeniePreta zakonczenieSrodkowe = new ZakonczeniePreta(
                        new Point(
                        PktStartBrama.X + wspKier * (DRamy + (o1bis) + odlegloscOdLewejStrony),
                        PktWstaw.Y + H - Hn - Hd - dlugoscKszt));
                    zakonczenieSrodkowe.grot = ZakonczeniePretow;
                    zakonczenieSrodkowe = zakonczenieSrodkowe.WybierzZakonczeniePreta();

                    // The divider's lower part is a frame profile from the bottom profile up to
                    // the top rail. Its upper part is an infill profile from the top rail to the
                    // bar top, shortened by the chosen end cap.
                    KsztaltownikPionowy wypelnienieDolneWewnatrz = new KsztaltownikPionowy
                    {
                        DlugoscKszt = H1 - wysPG - Hn - Hd,
                        PoprzeczkiKolizyjne = poprzeczki,
                        RysowacWypelnienie = true,
                        SzerokoscKszt = DRamy * wspKier,
                        XWstaw = PktStartBrama.X + wspKier * (DRamy + (o1bis) + odlegloscOdLewejStrony),
                        YDolnejKrawedziKszt = PktWstaw.Y + H - Hn - Hd,
                        Przekroj = PrzekrojKonstrukcji
                    };

                    KsztaltownikPionowy wypelnienieGorneWnetrzeOdZakonczenia = new KsztaltownikPionowy
                    {
                        DlugoscKszt = dlugoscKszt - (H1 - wysPG - Hn - Hd) - zakonczenieSrodkowe.SkrocPretODlugosc(),
                        RysowacWypelnienie = true,
                        SzerokoscKszt = this.szerProfilWyp * wspKier,
                        XWstaw = PktStartBrama.X + wspKier * (DRamy + (o1bis) + odlegloscOdLewejStrony),
                        YDolnejKrawedziKszt = PktWstaw.Y + H - H1 + wysPG,
                        Przekroj = this.ProfilWypelnienia
                    };

                    elemBP.AddToList(wypelnienieGorneWnetrzeOdZakonczenia);
                    elemBP.AddToList(wypelnienieDolneWewnatrz);
                    elemBP.AddToList(zakonczenieSrodkowe);

                    odlegloscOdLewejStrony += rozstaw + 46 + (40 - szerProfilWyp) / 2;
                }
                else
                {
                    // Bars advance by rozstaw, with an extra 46 after each odd-indexed bar except
                    // the last. This groups the bars into pairs (0,1), (2,3) and so on, with wider
                    // gaps between the pairs.
                    odlegloscOdLewejStrony += rozstaw;
                    if (i != ilPret - 2 && i > 0 && i < ilPret - 1 && i % 2 == 1)
                    {
                        odlegloscOdLewejStrony += 46;
                    }
                }
            }

            if (CzyRysowacZamekKlamkaBramyPrzesuwnej())
            {
                // The lock sits just inside the front post at height Hk above the bottom edge. It
                // is drawn on the right side when the gate opens in the non-P direction.
                Zamek zamekBramy = new Zamek
                {
                    czyElektrozaczep = CzyElektrozaczep,
                    rodzajKlamki = this.klamka,
                    rodzajZamka = this.zamek,
                    zamekPoPrawej = (wspKier == 1) ? false : true,
                    pktWstawienia = new Point(PktStartBrama.X + wspKier * DRamy, PktWstaw.Y + H - Hk),
                    ZamekBramyPrzesuwnej = true
                };

                elemBP.AddToList(zamekBramy);
            }

            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy skrzynka = new SkrzynkaNaListy(this.SkrzynkaPocztowa, this.SkrzynkaPocztowaInnaWymiary);
                // The letterbox is placed one frame depth below the top rail, with the arch height
                // added on arched gates. Its x position comes from fitting its width into So.
                double y = (CzyLuk) ? PktWstaw.Y + wysLuku + wysPG + DRamy : PktWstaw.Y + wysPG + DRamy;
                double x = WyznaczXPolozeniaSkrzynka(
                    PktStartBrama.X + wspKier * DRamy,
                    skrzynka.GetSzerokoscSkrzynki,
                    So,
                    RodzajWzoru.pionowy,
                    0);

                skrzynka.pktWstawienia = new Point(x, y);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemBP.AddToList(skrzynka);
            }
            return elemBP;
        }
    }
}
