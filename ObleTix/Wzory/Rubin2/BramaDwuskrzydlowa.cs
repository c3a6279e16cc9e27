/*
 * Builds the drawing of a two-leaf Rubin 2 gate from parameters decoded from XML. The constructor
 * decodes the input, derives frame, leaf and lock dimensions into inherited fields, then computes
 * the count and spacing of the vertical bars. GetElementKonstrukcji reads those fields to assemble
 * frame profiles, hinges, bars, ornaments and accessories into one ElementKonstrukcji, mirroring
 * the left leaf onto the right. The constructor steps must run in order because each reads fields
 * the previous one set.
 */
namespace ObleTix.Wzory.Rubin2
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using ObleTix.Konstrukcje;
    using ObleTix.Konstrukcje.PozostaleKonstrukcja;
    using ObleTix.Konstrukcje.Pozostale;
    using ObleTix.Konstrukcje.Rama;
    using ObleTix.Konstrukcje.Poprzeczki;
    using ObleTix.Konstrukcje.Wypelnienie;

    /// <summary>
    /// Mirrored two-leaf gate: each leaf has the same inner opening width, and the right leaf is
    /// drawn from its outer edge leftwards.
    /// </summary>
    internal class BramaDwuskrzydlowa : Rubin2Main
    {
        /// <summary>
        /// Result of the latest GetElementKonstrukcji call; a new element replaces it on every
        /// call.
        /// </summary>
        private ElementKonstrukcji elemBD;
        /// <summary>
        /// Lets PoliczRozstaw change the bar count once; on a second needed change it gives up by
        /// setting ilPret to 0.
        /// </summary>
        private bool juzZmienianoIloscPretow;

        /// <summary>
        /// The order matters: LiczParametry needs the decoded H, L and options, and PoliczPrety
        /// needs SoL and szerProfilWyp from LiczParametry.
        /// </summary>
        public BramaDwuskrzydlowa(object xml)
        {
            this.DekodujParametryXML(xml);
            this.LiczParametry();
            this.PoliczPrety();
        }

        /// <summary>
        /// Hides the base LiczParametry with `new`, so only a call made through this class runs
        /// this version, as the constructor does.
        /// </summary>
        private new void LiczParametry()
        {
            // Wzory Rubin 2 dla ramy
            szerProfilWyp = 15;
            ProfilWypelnienia = "15x15";
            // Starting spacing only; PoliczPrety overwrites rozstaw with the value its calculation
            // returns.
            rozstaw = 112.2;

            WyznaczRodzajZawiasowBDWzoryPionowe();

            // rozstaw od góry i od dołu
            // Zmiana dla odległości między profilami poziomymi a prętami (2) - 09.12.2019
            odsunYDol = 5;
            // The 5 mm top and bottom offsets feed the profile Y positions, the vertical fill
            // space and the bar lengths below.
            odsunYGora = 5;

            // wyznaczam wielkość profili ramy
            if (this.H <= 1700 && this.L <= 5500 || this.H > 1700 && this.L <= 5000)
            {
                // && binds tighter than ||, so 40 mm profiles are used up to L 5500 for gates no
                // taller than 1700 and up to L 5000 for taller ones. For example, H 1800 with L
                // 5200 gets 50 mm.
                DRamy = 40;
                PrzekrojKonstrukcji = "40x40x2.0";
            }
            else
            {
                // Every other size gets 50 mm profiles. This includes every case where the middle
                // hinge is drawn (H > 1700 and L > 5500).
                DRamy = 50;
                PrzekrojKonstrukcji = "50x50x2.0";
            }

            SMiedzySkrzydl = ZwrocWielkoscOdstepuMiedzySkrzydlamiBramy();
            DZawias = GetPrzestrzenNaZawias();

            // Outer leaf width is half the gate minus half the gap minus the hinge space. For
            // example, L 4000 with a gap of 20 and hinge space of 40 gives 2000 - 10 - 40 = 1950.
            SsL = this.L / 2 - SMiedzySkrzydl / 2 - DZawias;
            SsP = SsL;

            // Clear width inside a leaf, between its two vertical profiles. With 40 mm profiles,
            // 1950 becomes 1870.
            SoL = SsL - (DRamy * 2);
            SoP = SoL;

            if (this.H < 1270)
            {
                // Hk is the lock height measured up from the gate's bottom edge; the lock position
                // uses PktWstaw.Y + H - Hk. Below 1270 it drops mm for mm, for example H 1200
                // gives 960.
                this.Hk = 1030 - (1270 - this.H);
            }
            else if (this.H >= 1270 && this.H <= 1310)
            {
                this.Hk = 1030;
            }
            else if (this.H > 1310 && this.H < 1510)
            {
                // Between 1310 and 1510 it is measured back from 1510. For example, H 1400 gives
                // 920, and H 1311 gives 831.
                this.Hk = 1030 - (1510 - this.H);
            }
            else if (this.H >= 1510)
            {
                this.Hk = 1030;
            }

            // zmiana dla reali 3 (27.09.2019)
            if (NapedBramy == RodzajNapeduBramy.Naped || (NapedBramy == RodzajNapeduBramy.PodNaped && zamek == RodzajZamka.brak))
            {
                // The 30x30 closing angle is chosen for a drive, or for drive preparation without
                // a lock. Every other combination, including manual gates, gets 60x41.
                LKatownikDomyk = 30;
                ProfilKatownikDomyk = "30x30";
            }
            else
            {
                LKatownikDomyk = 60;
                ProfilKatownikDomyk = "60x41";
            }

            HkatownikDomyk = H;
            LiczPolozenieElementuOzdobnego();
            // Height left for the bars between the frame profiles and offsets. For example, H 1500
            // with 40 mm profiles gives 1500 - 5 - 5 - 80 = 1410.
            przestrzenWPionieDoWypelnienia = H - odsunYDol - odsunYGora - (2 * DRamy);

            // A zero ornament position means none was set, so the ornament is centred at H/2.
            wysPolozeniaElemOzd = YPolozeniaElementuOzdobnego == 0 ? H / 2 : YPolozeniaElementuOzdobnego;
        }

        /// <summary>
        /// Delegates bar layout to RozmieszczeniePretow over the left leaf's clear width; the right
        /// leaf reuses the result because SoP equals SoL.
        /// </summary>
        private void PoliczPrety()
        {
            // Wyznaczam ilość i odstep prętów
            RozmieszczeniePretow rozmieszczeniePretow = new RozmieszczeniePretow
            {
                So = SoL,
                szerokoscPreta = szerProfilWyp,
                szerokoscPretaWzmocnieniowego = 40,
                o1_ZakresMin = 42.5,
                o1_ZakresMax = 114.2,
                rozstawKsiazkowy = 112.2,
                ileSzywnoRazyRozstawKsiazkowy = 2,
                rozstawKsiazkowyMax = 114.2,
                rozstawKsiazkowyMin = 108.2,
                dopuszczamySzerszyRozstawNaSrodkowymPrecie = false,
                ilePol = 1,
                ileElementowOzdobnych = 1,

                odlegloscDoOsiPretaOdKlamki = zamek == RodzajZamka.LAKQ ? 107.5 :
                zamek == RodzajZamka.LAKY ? 97.5 : 0
            };
            // Policz must run before its results are read. The handle distance is 107.5 for LAKQ,
            // 97.5 for LAKY and 0 for any other lock.
            rozmieszczeniePretow.Policz();

            // These four fields drive the bar loop, the ornament offset and the first and last bar
            // axes in GetElementKonstrukcji.
            ilPret = rozmieszczeniePretow.iloscPretow;
            rozstaw = rozmieszczeniePretow.rozstaw;
            this.o1 = rozmieszczeniePretow.odlegloscDoOsiPierszegoPreta;
            this.o1bis = rozmieszczeniePretow.odlegloscDoOsiOstatniegoPreta;

        }

        /// <summary>
        /// Centres the bars in SoL, then adjusts spacing by 1 mm steps or the bar count by one,
        /// recursing until o1 falls within o1_ZakresMin..o1_ZakresMax. ilPret = 0 is the failure
        /// result.
        /// </summary>
        private void PoliczRozstaw()
        {
            // Punkt 9: zmienione rysowanie zamka w wersji na 2 płotki. Wymagane jest z lewej 107,5
            // a z prawej 97,5 miejsca po osi pręta środkowego. Jeżeli jest za mało miejsca należy
            // uzupełnić o brakujące minimum zmniejszając rozstaw.
            o1 = Math.Round(((SoL - ((ilPret - 1) * rozstaw)) / 2), 2);
            // Equal margins on both sides before any lock correction. For example, SoL 1000 with 8
            // bars at 112.2 gives (1000 - 785.4) / 2 = 107.3.
            o1bis = o1;

            if (RysujZamekBramaDwuskrzydlowa())
            {
                double wymaganaOdlegloscPierwszegoPreta = 0;
                if (zamek == RodzajZamka.LAKQ)
                {
                    wymaganaOdlegloscPierwszegoPreta = 107.5;
                }
                else
                {
                    wymaganaOdlegloscPierwszegoPreta = 97.5;
                }
                // When the lock side lacks room, the shortfall moves from one margin to the other.
                // For example, LAKQ with o1 = 107.3 gives 0.2, so o1 becomes 107.1 and o1bis
                // becomes 107.5.
                if (o1bis < wymaganaOdlegloscPierwszegoPreta)
                {
                    double doPrzSt = Math.Round(wymaganaOdlegloscPierwszegoPreta - o1, 2);
                    o1 = Math.Round(o1 - doPrzSt, 2);
                    o1bis = Math.Round(o1bis + doPrzSt, 2);
                }
            }

            // Margin too wide: widen the spacing up to 114.2, then add a bar and restart at 112.2.
            if (o1 > this.o1_ZakresMax)
            {
                if (rozstaw >= 114.2)
                {
                    // Only one change of bar count is allowed per object, which stops the
                    // recursion from flipping between counts.
                    if (juzZmienianoIloscPretow)
                    {
                        ilPret = 0;
                        return;
                    }

                    ilPret = ilPret + 1;
                    rozstaw = 112.2;
                    juzZmienianoIloscPretow = true;
                }
                else
                {
                    rozstaw = rozstaw + 1;
                }

                // Each recursion recomputes o1 from scratch with the new spacing or count. After
                // it returns, the minimum check below still runs on the updated fields.
                PoliczRozstaw();
            }

            if (this.o1 < this.o1_ZakresMin)
            {
                // Margin too narrow: shrink the spacing down to 108.2, then remove a bar and
                // restart at 112.2.
                if (rozstaw <= 108.2)
                {
                    if (juzZmienianoIloscPretow)
                    {
                        ilPret = 0;
                        return;
                    }

                    ilPret = ilPret - 1;
                    rozstaw = 112.2;
                    juzZmienianoIloscPretow = true;
                }
                else
                {
                    rozstaw = rozstaw - 1;
                }

                PoliczRozstaw();
            }
        }

        /// <summary>
        /// Coordinates are absolute from PktWstaw. Y grows downward, so the frame verticals have
        /// their lower edge at PktWstaw.Y + H. Both leaves, hinges, bars, ornaments and accessories
        /// go into one new element.
        /// </summary>
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            this.elemBD = new ElementKonstrukcji();

            // W momencie rysowania napędu PŚR umieszczana na 15 mm poniżej profila dolnego i 15 mm od
            // lewej krawędzi skrzydła tzw. "kieszeni" pod napęd
            if (this.NapedBramy != RodzajNapeduBramy.Reczna)
            {
                // Recorded before validation, so a driven gate keeps this position even when the
                // drawing is replaced below.
                DodajWartoscDoSlownikaZmienneElementy(this.elemBD, ZmienneElementy.PolozeniePoprzeczkiNapedowej, (odsunYDol + (2 * DRamy) + 200));
            }

            // Sprawdzam poprawność danych - jeżeli dane niepoprawne nie rysuję elementu
            if (!SprawdzPoprawnosc(ref this.elemBD))
            {
                // On invalid data only the placeholder is drawn, and none of the parts below are
                // added.
                this.elemBD.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return this.elemBD;
            }

            #region lewe skrzydło

            // Rysuję profile ramy skrzydła lewego - od lewej EL
            double xEL = PktWstaw.X + DZawias;

            // EL - profil zewnętrzny poziony SL
            ProfilRamy profZewSL = new ProfilZewSL
            {
                XWstaw = xEL,
                DlugoscProfil = this.H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H,
            };
            // The outer vertical runs the full height H and starts after the hinge space DZawias.
            this.elemBD.AddToList(profZewSL);

            // EL - profil wewnętrzny położony SL
            ProfilRamy profWewSL = new ProfilWewSL
            {
                XWstaw = xEL + DRamy + SoL,
                DlugoscProfil = this.H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H,
            };
            // The inner vertical sits one profile width plus the clear width SoL to the right. Its
            // right edge is at PktWstaw.X + L/2 - gap/2.
            this.elemBD.AddToList(profWewSL);

            // EL - profil górny - SL
            ProfilRamy profGoreSL = new ProfilGornySL
            {
                XWstaw = xEL + DRamy,
                YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy,
                SzerokoscProfil = DRamy,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                DlugoscProfil = SoL,
            };
            // The horizontal profiles fit between the verticals, starting at xEL + DRamy with
            // length SoL. The top one's reference edge is at offset plus profile width from the
            // top.
            this.elemBD.AddToList(profGoreSL);

            // EL - profil dolny - SL
            ProfilRamy profDolneSL = new ProfilDolnySL
            {
                XWstaw = xEL + DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol,
                SzerokoscProfil = DRamy,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                DlugoscProfil = SoL,
            };
            this.elemBD.AddToList(profDolneSL);

            // Given to the lower bar pieces of the left leaf so they can react to the drive
            // crossbar. It stays empty for manual gates.
            List<Poprzeczka> poprzeczkiKolizyjneL = new List<Poprzeczka>();
            if (this.NapedBramy != RodzajNapeduBramy.Reczna)
            {
                Poprzeczka poprzeczkaDodatkowaWBramieL = new PoprzeczkaDodatkowa
                {
                    Dp = SoL,
                    Gp = DRamy,
                    X = xEL + DRamy,
                    wysokoscMontazu = PktWstaw.Y + H - odsunYDol - DRamy - 200 - DRamy, // Poniżej dolnego profila mam 200 milimetrów
                    RysowacWypelnienie = true,
                    PrzekrojProfilPoprzeczki = this.PrzekrojKonstrukcji
                };
                // The crossbar's height subtracts the bottom offset, two profile widths and the
                // 200 mm gap from the bottom edge.
                this.elemBD.AddToList(poprzeczkaDodatkowaWBramieL);
                poprzeczkiKolizyjneL.Add(poprzeczkaDodatkowaWBramieL);
            }

            // rysuję zawiasy na dole furtki
            Point punktZawia5DmL = new Point(0, 0),
                punktZawia4DmL = new Point(0, 0),
                punktZawia6DmL = new Point(0, 0);
            // Hinges sit on the gate's outer edge. Channel-strip mounting shifts them in by the 20
            // mm strip width drawn later, and 180-degree hinges shift them by the hinge space.
            double pozycjaXZawiasowL = PktWstaw.X;

            if (this.typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                pozycjaXZawiasowL += 20;
            }

            if (this.typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
            {
                pozycjaXZawiasowL += DZawias;
            }

            // Hinge points are 200 mm from the top edge (PktWstaw.Y + 200) and 200 mm from the
            // bottom edge (PktWstaw.Y + H - 200).
            punktZawia5DmL = new Point(pozycjaXZawiasowL, PktWstaw.Y + 200);
            punktZawia6DmL = new Point(pozycjaXZawiasowL, PktWstaw.Y + H - 200);
            punktZawia4DmL = new Point(
                pozycjaXZawiasowL, this.CzyLuk ? PktWstaw.Y + wysLuku + wysPG + (DRamy / 2) :
                PktWstaw.Y + wysPG + wysPG2 + (DRamy / 2));
            ElementKonstrukcji zawiasDolnyL = new Zawias
            {
                pktWstawienia = punktZawia5DmL,
                typMontazu = this.typMontazuFurtkaBrama,
                rodzajZawiasu = this.rodzajZawiasow,
                ZawiasyPrawe = false,
                KierunekOtwierania = this.GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = this.CzyZawiasWspawany,
            };
            this.elemBD.AddToList(zawiasDolnyL);

            // Glued hinges get an anchor at the same point as the hinge.
            if (this.typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                ElementKonstrukcji kotwaDolnyL = new Kotwa
                {
                    PktWstawienia = punktZawia5DmL,
                    RodzajZawiasu = this.rodzajZawiasow,
                    ZawiasyPrawe = false
                };
                this.elemBD.AddToList(kotwaDolnyL);
            }

            ElementKonstrukcji zawiasGornyL = new Zawias
            {
                pktWstawienia = punktZawia6DmL,
                typMontazu = this.typMontazuFurtkaBrama,
                rodzajZawiasu = this.rodzajZawiasow,
                ZawiasyPrawe = false,
                KierunekOtwierania = this.GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = this.CzyZawiasWspawany,
            };
            this.elemBD.AddToList(zawiasGornyL);

            if (this.typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                ElementKonstrukcji kotwaGornyL = new Kotwa
                {
                    PktWstawienia = punktZawia6DmL,
                    RodzajZawiasu = this.rodzajZawiasow,
                    ZawiasyPrawe = false
                };
                this.elemBD.AddToList(kotwaGornyL);
            }

            // The middle hinge appears only for large gates. The same condition always selects 50
            // mm profiles in LiczParametry.
            if (H > 1700 && L > 5500)
            {
                ElementKonstrukcji zawiasSrodkowyL = new Zawias
                {
                    pktWstawienia = punktZawia4DmL,
                    typMontazu = this.typMontazuFurtkaBrama,
                    rodzajZawiasu = this.rodzajZawiasow,
                    ZawiasyPrawe = false,
                    KierunekOtwierania = this.GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                    PrzestrzenNaZawias = DZawias,
                    ZawiasWspawany = this.CzyZawiasWspawany,
                };
                this.elemBD.AddToList(zawiasSrodkowyL);

                if (this.typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
                {
                    ElementKonstrukcji kotwaSrodkowyL = new Kotwa
                    {
                        PktWstawienia = punktZawia4DmL,
                        RodzajZawiasu = this.rodzajZawiasow,
                        ZawiasyPrawe = false
                    };
                    this.elemBD.AddToList(kotwaSrodkowyL);
                }
            }
            #endregion

            #region Prawe skrzydło

            // EP - profil zewnętrzny położony SP
            double wsp_xEP = PktWstaw.X + L - DZawias - DRamy;
            // wsp_xEP is the left edge of the right outer vertical, the mirror of xEL: PktWstaw.X
            // + L - DZawias - DRamy.
            ProfilRamy profZewSP = new ProfilZewSP
            {
                XWstaw = wsp_xEP,
                DlugoscProfil = this.H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H,
            };

            this.elemBD.AddToList(profZewSP);

            // EP - profil wewnętrzny położony SP
            ProfilRamy profWewSP = new ProfilWewSP
            {
                XWstaw = wsp_xEP + DRamy - SsP,
                DlugoscProfil = this.H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H,
            };
            // wsp_xEP + DRamy - SsP equals wsp_xEP - SoP - DRamy, so the clear width matches the
            // left leaf. Its left edge is at PktWstaw.X + L/2 + gap/2.
            this.elemBD.AddToList(profWewSP);

            // EP - profil górny - SP
            ProfilRamy profGornySP = new ProfilGornySP
            {
                XWstaw = wsp_xEP,
                YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy,
                SzerokoscProfil = DRamy,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                DlugoscProfil = -SoP,
            };
            // The right leaf's horizontals start at the outer vertical and use a negative length
            // -SoP.
            this.elemBD.AddToList(profGornySP);

            // EK - profil dolny - SP
            ProfilRamy profDolneSP = new ProfilDolnySP
            {
                XWstaw = wsp_xEP,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol,
                SzerokoscProfil = DRamy,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                DlugoscProfil = -SoP,
            };
            this.elemBD.AddToList(profDolneSP);

            // Collision list for the right leaf's lower bar pieces.
            List<Poprzeczka> poprzeczkiKolizyjne = new List<Poprzeczka>();
            if (this.NapedBramy != RodzajNapeduBramy.Reczna)
            {
                // This crossbar starts at the inner side (wsp_xEP - SoP) with a positive length,
                // unlike the horizontal profiles.
                Poprzeczka poprzeczkaDodatkowaWBramieP = new PoprzeczkaDodatkowa
                {
                    Dp = SoP,
                    Gp = DRamy,
                    X = wsp_xEP - SoP,
                    wysokoscMontazu = PktWstaw.Y + H - odsunYDol - DRamy - 200 - DRamy, // Poniżej dolnego profila mam 200 milimetrów
                    RysowacWypelnienie = true,
                    PrzekrojProfilPoprzeczki = this.PrzekrojKonstrukcji
                };
                this.elemBD.AddToList(poprzeczkaDodatkowaWBramieP);
                poprzeczkiKolizyjne.Add(poprzeczkaDodatkowaWBramieP);
            }

            // rysuje zawiasy na dole bramy
            Point punktZawia5DmP = new Point(0, 0),
                punktZawia4DmP = new Point(0, 0),
                punktZawia6DmP = new Point(0, 0);
            // The hinge X is mirrored from the right edge PktWstaw.X + L with the same shifts
            // subtracted.
            double pozycjaXZawiasowP = PktWstaw.X + L;

            if (this.typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                pozycjaXZawiasowP -= 20;
            }

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
            {
                pozycjaXZawiasowP -= DZawias;
            }

            punktZawia5DmP = new Point(pozycjaXZawiasowP,
                PktWstaw.Y + 200);
            punktZawia6DmP = new Point(pozycjaXZawiasowP,
                PktWstaw.Y + H - 200);
            punktZawia4DmP = new Point(pozycjaXZawiasowP,
                this.CzyLuk ? PktWstaw.Y + wysLuku + wysPG + (DRamy / 2) : PktWstaw.Y + wysPG + wysPG2 + (DRamy / 2));

            ElementKonstrukcji zawiasDolnyP = new Zawias
            {
                pktWstawienia = punktZawia5DmP,
                typMontazu = this.typMontazuFurtkaBrama,
                rodzajZawiasu = this.rodzajZawiasow,
                ZawiasyPrawe = true,
                KierunekOtwierania = this.GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = this.CzyZawiasWspawany,
            };
            this.elemBD.AddToList(zawiasDolnyP);

            if (this.typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                ElementKonstrukcji kotwaDolnyP = new Kotwa
                {
                    PktWstawienia = punktZawia5DmP,
                    RodzajZawiasu = this.rodzajZawiasow,
                    ZawiasyPrawe = true
                };
                this.elemBD.AddToList(kotwaDolnyP);
            }

            ElementKonstrukcji zawiasGornyP = new Zawias
            {
                pktWstawienia = punktZawia6DmP,
                typMontazu = this.typMontazuFurtkaBrama,
                rodzajZawiasu = this.rodzajZawiasow,
                ZawiasyPrawe = true,
                KierunekOtwierania = this.GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = this.CzyZawiasWspawany,
            };
            this.elemBD.AddToList(zawiasGornyP);

            if (this.typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                ElementKonstrukcji kotwaGornyP = new Kotwa
                {
                    PktWstawienia = punktZawia6DmP,
                    RodzajZawiasu = this.rodzajZawiasow,
                    ZawiasyPrawe = true
                };
                this.elemBD.AddToList(kotwaGornyP);
            }

            if (H > 1700 && L > 5500)
            {
                ElementKonstrukcji zawiasSrodkowyP = new Zawias
                {
                    pktWstawienia = punktZawia4DmP,
                    typMontazu = this.typMontazuFurtkaBrama,
                    rodzajZawiasu = this.rodzajZawiasow,
                    ZawiasyPrawe = true,
                    KierunekOtwierania = this.GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                    PrzestrzenNaZawias = DZawias,
                    ZawiasWspawany = this.CzyZawiasWspawany,
                };
                this.elemBD.AddToList(zawiasSrodkowyP);

                if (this.typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
                {
                    ElementKonstrukcji kotwaSrodkowyP = new Kotwa
                    {
                        PktWstawienia = punktZawia4DmP,
                        RodzajZawiasu = this.rodzajZawiasow,
                        ZawiasyPrawe = true
                    };
                    this.elemBD.AddToList(kotwaSrodkowyP);
                }
            }
            #endregion

            #region Pręty pionowe

            // Index of the bar with the ornament, found by integer division. For example, 7 bars
            // give 3 and 8 bars give 4.
            int srodkowy = this.ilPret / 2;
            // Offset from the first bar axis to bar srodkowy, matching the loop's steps: rozstaw
            // up to the bar before it, then 112.2. For example, 8 bars at 113.2 give 3 * 113.2 +
            // 112.2 = 451.8.
            double przesuniecieOzd = srodkowy > 0 ? ((srodkowy - 1) * rozstaw) + 112.2 : 0;

            // The ornament sits on the middle bar axis. The last two arguments split SoL into the
            // part left and the part right of that axis.
            ElementKonstrukcji elemOzdLKaseton = new Rubin2ElOzd(
                new Point(xEL + DRamy + this.o1 + przesuniecieOzd, PktWstaw.Y + wysPolozeniaElemOzd),
                this.o1 + przesuniecieOzd,
                SoL - (this.o1 + przesuniecieOzd)
            );
            this.elemBD.AddToList(elemOzdLKaseton);
            this.elemBD.AddToList(((Rubin2ElOzd)elemOzdLKaseton).GetProfilePrzyRubin2());

            // On the right leaf the X and the split are mirrored from wsp_xEP, so the ornament
            // faces the left one.
            ElementKonstrukcji elemOzdPKaseton = new Rubin2ElOzd(
                new Point(wsp_xEP - (this.o1 + przesuniecieOzd),
                PktWstaw.Y + wysPolozeniaElemOzd),
                SoP - (this.o1 + przesuniecieOzd),
                (this.o1 + przesuniecieOzd)
            );
            this.elemBD.AddToList(elemOzdPKaseton);
            this.elemBD.AddToList(((Rubin2ElOzd)elemOzdPKaseton).GetProfilePrzyRubin2());

            // Lengths of the upper and lower pieces for ordinary bars. Together they span
            // przestrzenWPionieDoWypelnienia minus 2 * 124.7, leaving a gap around the ornament
            // height.
            double dlKsztGSrodSrodkowy = wysPolozeniaElemOzd - (124.7) - (odsunYGora + DRamy);
            double dlKsztDSrodSrodkowy = przestrzenWPionieDoWypelnienia - wysPolozeniaElemOzd - (124.7) + (odsunYDol + DRamy);
            double roznicaWysokoscPrzyEOS = 0,
                dlKsztGSrodek = 0,
                dlKsztDSrodek = 0,
                przesuniecieX = 0,
                dlKszt1 = 0,
                dlKszt2 = 0;
            // Each pass draws four pieces, upper and lower, on both leaves at mirrored X.
            for (int i = 0; i < this.ilPret; i++)
            {
                // tworzę ksztaltownik góra_srodek
                if (i == srodkowy)
                {
                    // The middle bar stops at the ornament itself, so the gap equals wysRubin2
                    // instead of 2 * 124.7.
                    double wysKszt1 = wysPolozeniaElemOzd - (elemOzdLKaseton as Rubin2ElOzd).wysRubin2 / 2 - (odsunYGora + DRamy);
                    double wysKszt2 = przestrzenWPionieDoWypelnienia - wysPolozeniaElemOzd - (elemOzdLKaseton as Rubin2ElOzd).wysRubin2 / 2 + (odsunYDol + DRamy);
                    dlKszt1 = wysKszt1;
                    dlKszt2 = wysKszt2;
                }
                else
                {
                    dlKszt1 = dlKsztGSrodSrodkowy;
                    dlKszt2 = dlKsztDSrodSrodkowy;
                }

                // Upper pieces start at the top profile's reference Y and take negative length;
                // lower pieces start above the bottom profile and take positive length.
                ElementKonstrukcji perforatedV1Srod = new KsztaltownikPionowy
                {
                    DlugoscKszt = -dlKszt1,
                    RysowacWypelnienie = true,
                    SzerokoscKszt = this.szerProfilWyp,
                    XWstaw = xEL + DRamy + this.o1 + przesuniecieX,
                    YDolnejKrawedziKszt = PktWstaw.Y + odsunYGora + DRamy,
                    Przekroj = this.ProfilWypelnienia
                };
                this.elemBD.AddToList(perforatedV1Srod);

                // Only lower pieces get the crossbar list, because the drive crossbar sits in the
                // lower part of the leaf.
                ElementKonstrukcji perforatedV2Srod = new KsztaltownikPionowy
                {
                    DlugoscKszt = dlKszt2,
                    RysowacWypelnienie = true,
                    SzerokoscKszt = this.szerProfilWyp,
                    XWstaw = xEL + DRamy + this.o1 + przesuniecieX,
                    YDolnejKrawedziKszt = PktWstaw.Y + H - DRamy - odsunYDol,
                    Przekroj = this.ProfilWypelnienia,
                    PoprzeczkiKolizyjne = poprzeczkiKolizyjneL
                };
                this.elemBD.AddToList(perforatedV2Srod);

                // The right leaf mirrors with o1, not o1bis, so both leaves have the same margin
                // at their outer profile.
                ElementKonstrukcji perforatedV1Srod2 = new KsztaltownikPionowy
                {
                    DlugoscKszt = -dlKszt1,
                    RysowacWypelnienie = true,
                    SzerokoscKszt = this.szerProfilWyp,
                    XWstaw = wsp_xEP - (this.o1 + przesuniecieX),
                    YDolnejKrawedziKszt = PktWstaw.Y + odsunYGora + DRamy,
                    Przekroj = this.ProfilWypelnienia
                };
                this.elemBD.AddToList(perforatedV1Srod2);

                ElementKonstrukcji perforatedV2Srod2 = new KsztaltownikPionowy
                {
                    DlugoscKszt = dlKszt2,
                    RysowacWypelnienie = true,
                    SzerokoscKszt = this.szerProfilWyp,
                    XWstaw = wsp_xEP - (this.o1 + przesuniecieX),
                    YDolnejKrawedziKszt = PktWstaw.Y + H - DRamy - odsunYDol,
                    Przekroj = this.ProfilWypelnienia,
                    PoprzeczkiKolizyjne = poprzeczkiKolizyjne
                };
                this.elemBD.AddToList(perforatedV2Srod2);

                // The steps into and out of the middle bar are fixed at 112.2, whatever rozstaw
                // is. This matches przesuniecieOzd.
                if (i == srodkowy || i + 1 == srodkowy)
                {
                    // zmiana wersji chodząca o tym że w 2 wypelnieniu jest różnica w odległości między ostatnim prętem
                    // a elementem ozdobnym - 09.12.2019
                    przesuniecieX += 112.2;
                    continue;
                }

                // All other steps use the computed spacing.
                przesuniecieX += rozstaw;
            }

            // sprawdzam czy mam uwzględnić dodatkowe dane na montaż furtki zawiasowej
            if (this.typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                // Two 20 mm channels at the gate's outer edges. The hinges moved in by the same 20
                // mm to sit on them.
                ElementKonstrukcji perfCeownikMontazowyL = new CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                this.elemBD.AddToList(perfCeownikMontazowyL);

                ElementKonstrukcji perfCeownikMontazowyP = new CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X + L - 20,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                this.elemBD.AddToList(perfCeownikMontazowyP);
            }

            // Rysuję katownik domykający furtkę
            Point pktKatDom = new Point(0, 0);
            // With the left leaf active, the angle's right edge lines up with the right leaf's
            // inner edge (L/2 + gap/2). Otherwise it starts at the left leaf's inner edge (L/2 -
            // gap/2). Either way it covers the gap.
            if (this.AktywneSkrzydloBD == SkrzydloAktywne.L)
            {
                pktKatDom = new Point(PktWstaw.X + (L / 2) + (SMiedzySkrzydl / 2) - LKatownikDomyk,
                    PktWstaw.Y + H);
            }
            else
            {
                pktKatDom = new Point(PktWstaw.X + (L / 2) - (SMiedzySkrzydl / 2),
                    PktWstaw.Y + H);
            }

            // The angle runs the full height H; its width is 30 or 60 from LiczParametry.
            ProfilRamy katDom = new KatownikDomykajacy
            {
                XWstaw = pktKatDom.X,
                DlugoscProfil = this.H,
                PrzekrojProfil = this.ProfilKatownikDomyk,
                RysowacWypelnienie = true,
                SzerokoscProfil = this.LKatownikDomyk,
                YDolnejKrawedzi = pktKatDom.Y,
            };
            this.elemBD.AddToList(katDom);

            // rysuję zamek BD
            if (this.RysujZamekBramaDwuskrzydlowa())
            {
                // The lock goes on the inner vertical of the active leaf, at Hk above the bottom
                // edge.
                Point polozenieZamka = new Point(0, 0);
                bool zamekPoPrawej = false;

                if (this.AktywneSkrzydloBD == SkrzydloAktywne.L)
                {
                    // The left edge of the left leaf's inner vertical. For example, H 1400 gives
                    // Hk 920, so Y is PktWstaw.Y + 480.
                    polozenieZamka = new Point(
                        PktWstaw.X + (this.L / 2) - (this.SMiedzySkrzydl / 2) - DRamy,
                        PktWstaw.Y + this.H - this.Hk);
                    zamekPoPrawej = true;
                }
                else
                {
                    polozenieZamka = new Point(
                        PktWstaw.X + (this.L / 2) + (this.SMiedzySkrzydl / 2) + DRamy,
                        PktWstaw.Y + this.H - this.Hk);
                    zamekPoPrawej = false;
                }

                ElementKonstrukcji zamekBDDodatek = new Zamek
                {
                    czyElektrozaczep = false,
                    rodzajKlamki = this.klamka,
                    rodzajZamka = this.zamek,
                    zamekPoPrawej = zamekPoPrawej,
                    pktWstawienia = polozenieZamka,
                };
                this.elemBD.AddToList(zamekBDDodatek);
            }

            // rysuję maskowanie zawiasów bramy
            if (this.CzyRysowacKatownikMaskujacyBramaDwuskrzydlowa())
            {
                // The left masking channel starts at PktWstaw.X, because xEL - DZawias undoes the
                // hinge space.
                ElementKonstrukcji maskownicZawiasow1 = new MaskownicaZawiasow
                {
                    XWstaw = xEL - (DZawias),
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H,
                    PrzekrojCeownik = "80x30x2.0",
                    SzerokoscCeownik = 80,
                    RysowacWypelnienie = true,
                };
                this.elemBD.AddToList(maskownicZawiasow1);

                // wsp_xEP + DRamy + DZawias equals PktWstaw.X + L, so subtracting 80 aligns the 80
                // mm channel with the right edge.
                ElementKonstrukcji maskownicZawiasow2 = new MaskownicaZawiasow
                {
                    XWstaw = wsp_xEP + DRamy + DZawias - 80,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H,
                    PrzekrojCeownik = "80x30x2.0",
                    SzerokoscCeownik = 80,
                    RysowacWypelnienie = true,
                };
                this.elemBD.AddToList(maskownicZawiasow2);
            }

            // Rysuję skrzynkę pocztową
            if (this.SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                // The box is drawn only when a mailbox type is chosen; its size comes from the
                // type or the custom dimensions.
                SkrzynkaNaListy skrzynka = new SkrzynkaNaListy(this.SkrzynkaPocztowa, this.SkrzynkaPocztowaInnaWymiary);
                // For gates taller than 1700 the box's Y is the bottom edge minus its height and
                // 1250. Otherwise it is placed at the top profile's reference edge.
                double wysSkrzynki = this.H > 1700 ? PktWstaw.Y + this.H - skrzynka.GetWysokoscSkrzynki - 1250 : PktWstaw.Y + odsunYGora + DRamy;
                double wspXSkrzynkaPocztowa = 0,
                    xVarSkrzynkaPocztowa = 0,
                    soVar = 0;
                // The leaf is picked by whether the position enum's name contains "SL". Every
                // other value puts the box on the right leaf.
                if (this.PolozenieSkrzynki.ToString().Contains("SL"))
                {
                    xVarSkrzynkaPocztowa = xEL + DRamy;
                    soVar = SoL;
                }
                else
                {
                    xVarSkrzynkaPocztowa = wsp_xEP;
                    soVar = SoP;
                }

                // For the right leaf the reference is the outer vertical's left edge, with the
                // clear width SoP lying to its left.
                wspXSkrzynkaPocztowa = this.WyznaczXPolozeniaSkrzynka(xVarSkrzynkaPocztowa,
                        skrzynka.GetSzerokoscSkrzynki,
                        soVar,
                        RodzajWzoru.pionowy,
                        0);

                skrzynka.pktWstawienia = new Point(wspXSkrzynkaPocztowa, wysSkrzynki);
                skrzynka.TekstWarstwaJezykowa = this.StringSkrzynkaPocztowa;
                this.elemBD.AddToList(skrzynka);
            }
            #endregion
            // The same object stays in elemBD until the next call builds a new one.
            return this.elemBD;
        }
    }
}
