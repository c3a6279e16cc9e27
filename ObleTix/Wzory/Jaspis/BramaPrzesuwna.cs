/*
 * Computes the dimensions of a sliding gate and builds the drawing elements for it. The
 * constructor runs the steps in a fixed order. The gate length L sets the field count, then the
 * profile sizes and opening width So are derived. A bar layout calculator fixes the bar count and
 * spacing, and the widths of up to three fields are split from So. GetElementKonstrukcji reads all
 * of these fields and emits profiles, top crossbars, vertical bars with decorative positions, and
 * optionally a catcher, lock and mailbox. Every horizontal coordinate is multiplied by the
 * direction sign wspKier.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Poprzeczki;
using ObleTix.Wzory.Jaspis;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.Wypelnienie;

namespace ObleTix.Wzory.Jaspis
{
	class BramaPrzesuwna : JaspisMain
	{
		/// <summary>
		/// Direction sign: 1 for opening direction P, -1 otherwise. Every horizontal offset and
		/// length in the drawing is multiplied by it, so the same layout mirrors the gate to the
		/// other side of PktStartBrama.
		/// </summary>
		int wspKier = 1;
        private ElementKonstrukcji elemBP;
        bool BramaZKlamka;
        /// <summary>
        /// Set once PoliczRozstaw has changed the bar count. A second need to change it sets ilPret
        /// to 0 instead, which also stops the recursion. Nothing here resets the flag.
        /// </summary>
        bool juzZmienianoIloscPretow = false;
        int LGornyProfilRamy;
        /// <summary>
        /// Bar counts per field. For three fields both counts are set; for two fields only
        /// ilePretowPolaBoczne is set, to ilPret / 2.
        /// </summary>
        int ilePretowPoleSrodkowe;
        int ilePretowPolaBoczne;
        /// <summary>
        /// ceil(ilPret / 2) for two fields. It is one more than the index of the 50x50 divider
        /// post, so 37 bars give 19 and the divider sits at index 18.
        /// </summary>
        int ktoryPretSrodkowy;
        double szerPola2;
        double szerPola3;
        /// <summary>
        /// Extra gap returned by the bar calculator. It is added to the field widths and to the two
        /// spacings after each divider post.
        /// </summary>
        double dodatkowy_odstep_do_srodkowego_preta = 0;

        /// <summary>
        /// The order matters. ilePol must exist before PoliczPrety passes it to the calculator, So
        /// must exist before PoliczPrety, and PoliczSzerokoscPol needs ilPret, rozstaw, o1bis and
        /// the extra gap from PoliczPrety.
        /// </summary>
        public BramaPrzesuwna(object xml)
		{
			this.DekodujParametryXML(xml);
			this.PoliczIloscPol();
			this.LiczParametry();
			this.PoliczPrety();
			this.PoliczSzerokoscPol();
        }

        public void PoliczIloscPol()
        {
            // For example, L = 4700 gives 2 fields, L = 5000 or more gives 3, and anything under
            // 4500 stays at 1.
            ilePol = 1;
            if(L >= 4500 && L<5000)
            {
                ilePol = 2;
            }
            if(L >= 5000)
            {
                ilePol = 3;
            }
        }

        public void PoliczSzerokoscPol()
        {
            if(ilePol == 1)
            {
                // A single field spans the whole opening width; So is truncated to int before
                // being stored.
                szerPola = (int)So;

            }else if (ilePol == 2)
            {
                // Rounds half of ilPret up: 37 gives 19 and 36 gives 18.
                if (ilPret % 2 != 0)
                    ktoryPretSrodkowy = ((ilPret + 1) / 2);
                else
                    ktoryPretSrodkowy = ((ilPret) / 2);

                szerPola = o1bis + (ktoryPretSrodkowy - 3) * rozstaw + 224.4 - DRamy / 2 + dodatkowy_odstep_do_srodkowego_preta;

                // The second field gets whatever is left of So after the first field and one
                // DRamy-wide divider.
                szerPola2 = (So - szerPola - DRamy);

                // With 37 bars this gives 18, matching the 18 bars on each side of the divider at
                // index 18.
                ilePretowPolaBoczne = ilPret / 2;

            }else if (ilePol == 3)
            {
                // Two of the bars are the 50x50 dividers, and the rest are split three ways. 44
                // bars leave 42, split 14/14/14. 45 leave 43, split 14/15/14 with the extra bar in
                // the middle. 46 leave 44, split 15/14/15.
                int reszta = (ilPret - 2) % 3;
                if(reszta == 0)
                {
                    ilePretowPoleSrodkowe = (ilPret - 2) / 3;
                    ilePretowPolaBoczne = ilePretowPoleSrodkowe;
                }else if (reszta == 1)
                {
                    ilePretowPoleSrodkowe = ((ilPret - 2) / 3) + 1;
                    ilePretowPolaBoczne = (ilPret - 2 - ilePretowPoleSrodkowe) / 2;
                }else if (reszta == 2)
                {
                    ilePretowPoleSrodkowe = (ilPret - 2) / 3;
                    ilePretowPolaBoczne = ilePretowPoleSrodkowe + 1;
                }
                
                //pionowe czyli wypełnienie z 20x20
                szerPola = o1bis + (ilePretowPolaBoczne - 2) * rozstaw + 224.4 - DRamy / 2 + dodatkowy_odstep_do_srodkowego_preta;

                //kwadratowe czyli wypełnienie z 20x30
                szerPola2 = (ilePretowPoleSrodkowe - 1) * rozstaw + 224.4 - DRamy + dodatkowy_odstep_do_srodkowego_preta;

                // The third field gets the remainder of So after the first two fields and two
                // DRamy-wide dividers.
                szerPola3 = (So - szerPola - szerPola2 - (2 * DRamy));
            }
        }

        private void LiczParametry()
        {
            // Starting infill profile and book spacing. PoliczPrety overwrites rozstaw later with
            // the calculator's result.
            szerProfilWyp = 20;
            ProfilWypelnienia = @"20x20x1.5";

            rozstaw = 112.2;

            BramaZKlamka = CzyRysowacZamekKlamkaBramyPrzesuwnej();

            // So, the counterweight, the start point and the total length are computed after the
            // lock check and the cross-section, because each later value builds on the earlier
            // ones.
            WyznaczPrzekrojKonstrukcjiBramaPrzesuwnaNOF_Pionowe();

            //Szerokość bramy
            So = WyznaczSzerokoscRysowaniaBramaPrzesuwna(L, Lc, BramaZKlamka, NajazdBP.ToString());

            //Długość przeciwwagi
            Lprzeciwwaga = WyznaczDlugoscPrzeciwwagi((int)So, Wzor, false, "");

            // All x coordinates in GetElementKonstrukcji are offsets from this point, multiplied
            // by wspKier.
            PktStartBrama = WyznaczPunktStartowyBramaPrzesuwna(Lc, DRamy, BramaZKlamka);

            //Wysokość profilu nośnego(nad bramą)
            Hn = 80;

            //Całkowita długość bramy
            Ln = PoliczCalkowitaDlugoscBramyPrzesuwnej(false, "");

            //Długość profilu dolnego
            Ld = Ln - DRamy;

            //Wysokość profilu dolnego
            Hd = DRamy;

            //Wysokość profilu czołowego 1
            Hc = H - Hn;

            //Wysokość profilu czołowego 2
            Hko = H - Hn - Hd - DRamy;

            //Rozsunięcia profilu górnego
            Lz = 200;

            //Długość górnego profilu ramy
            LGornyProfilRamy = (int)So + DRamy + Lz;

            //Wysokość klamki
            if (H < 1380)
                Hk = 1030 - (1380 - H);
            else//Wysokość klamki 50mm powyżej wysokości 6 karty w
                Hk = 1030;

            //Wysokość profilu prowadzącego
            Hp = H + 100;

            //Słupek prowadzący
            if (NapedBramy != RodzajNapeduBramy.Naped)
            {
                //Silownik
                PrzekrojSlupaProwadzacego = "80x80";
                // Lp follows the guide post cross-section: 80 for anything other than
                // RodzajNapeduBramy.Naped, 140 for Naped.
                Lp = 80;
            }
            else
            {
                //Naped
                PrzekrojSlupaProwadzacego = "140x140";
                Lp = 140;
            }


            // Any direction other than P counts as mirrored.
            if (kierunekOtwieraniaBP == KierunekOtwieraniaBP.P)
                wspKier = 1;
            else
                wspKier = -1;


            //Naciągnięcie profilu
            double Y = (H - DRamy);
            // Angle of the pull profile from the rise H - DRamy over the counterweight length. Y
            // is a double, so the division is floating point.
            KatNaciagRadiany = Math.Atan(Y / Lprzeciwwaga);
            // The radian value is what the pull profile receives; the degree value is only stored
            // here.
            KatNaciagStopnie = MathUtils.RadianyNaStopnie(KatNaciagRadiany);

            //Liczenie polozenia elementu ozdobnego
            LiczPolozenieElementuOzdobnego();
        }



        //wersja prefabrykaty
        public void PoliczRozstaw()
        {
            // Half of what is left after the bar spacings. For example, So = 3000 with 26 bars
            // gives (3000 - 25 * 112.2) / 2 = 97.5 for each end gap.
            o1 = Math.Round((So - ((ilPret - 1) * rozstaw)) / 2, 2);

            o1bis = o1;//dodatkowa zmienna, do rozsunięcia

            //czy mieści się w minimalnym  ROZSUNIĘCIU OD KLAMKI?
            double MinOdlegloscOdKlamki = 0;
            if(zamek == RodzajZamka.LAKQ)
            {
                MinOdlegloscOdKlamki = 122.5;
            }
            // With a LAKQ lock the handle side needs at least 122.5. Starting from o1 = 97.5, the
            // difference of 25 moves o1 to 72.5 and o1bis to 122.5, so their sum stays the same.
            if (o1bis < MinOdlegloscOdKlamki)
            {
                double roznica;
                roznica = Math.Round(MinOdlegloscOdKlamki - o1, 2);
                o1 = Math.Round(o1 - roznica, 2);
                o1bis = Math.Round(o1bis + roznica, 2);
            }

            // An end gap that is too wide is corrected first by raising rozstaw in steps of 1.
            // Once rozstaw reaches the upper limit, one bar is added and rozstaw goes back to
            // 112.2.
            if(o1 > o1_ZakresMax)
            {
                if(rozstaw >= 114.2)
                {
                    // Only one change of bar count is allowed. A second one marks the layout as
                    // impossible with ilPret = 0 and returns.
                    if (juzZmienianoIloscPretow)
                    {
                        ilPret = 0;
                        return;
                    }
                    ilPret = ilPret + 1;
                    rozstaw = 112.2;
                    juzZmienianoIloscPretow = true;
                }else
                {
                    rozstaw = rozstaw + 1;
                }
                // The recursive call recomputes o1 from the new values. The lower-limit check
                // below then sees the o1 left by the recursion.
                PoliczRozstaw();
            }

            // This mirrors the upper case: rozstaw is lowered in steps of 1 down to its limit,
            // then one bar is removed.
            if(o1 < o1_ZakresMin)
            {
                if(rozstaw <= 110.2)
                {
                    if (juzZmienianoIloscPretow)
                    {
                        ilPret = 0;
                        return;
                    }
                    ilPret = ilPret - 1;
                    rozstaw = 112.2;
                    juzZmienianoIloscPretow = true;
                }else
                {
                    rozstaw = rozstaw - 1;
                }
                PoliczRozstaw();
            }

        }

        public void PoliczPrety()
        {
            // The calculator gets the opening width, the bar widths, the allowed end-gap range of
            // 50 to 106 and the spacing range of 110.2 to 114.2. It places one decorative element
            // per field.
            RozmieszczeniePretow r = new RozmieszczeniePretow();
            r.So = So;
            r.szerokoscPreta = szerProfilWyp;
            r.szerokoscPretaWzmocnieniowego = 50;
            r.o1_ZakresMin = 50;
            r.o1_ZakresMax = 106;
            r.rozstawKsiazkowy = 112.2;
            r.ileSzywnoRazyRozstawKsiazkowy = 2;
            r.rozstawKsiazkowyMax = 114.2;
            r.rozstawKsiazkowyMin = 110.2;
            r.dopuszczamySzerszyRozstawNaSrodkowymPrecie = true;
            r.ilePol = ilePol;
            r.ileElementowOzdobnych = ilePol;

            // With a LAKQ lock the first bar axis must be at least 115 + 20 / 2 = 125 from the
            // handle side.
            if (zamek == RodzajZamka.LAKQ)
                r.odlegloscDoOsiPretaOdKlamki = 115 + szerProfilWyp / 2;
            else
                r.odlegloscDoOsiPretaOdKlamki = 0;

            r.wymuszonaLiczbaPretow = RozmieszczeniePretow.WymuszonaLiczbaPretow.dowolna;

            r.typElementu = RozmieszczeniePretow.TypElementu.bramaP;

            r.Policz();

            // These results replace the defaults from LiczParametry. PoliczSzerokoscPol and
            // GetElementKonstrukcji use them from here on.
            ilPret = r.iloscPretow;
            rozstaw = r.rozstaw;
            dodatkowy_odstep_do_srodkowego_preta = r.dodatkoweRozsuniecieNaSrodkowymPrecie;
            o1 = r.odlegloscDoOsiPierszegoPreta;
            o1bis = r.odlegloscDoOsiOstatniegoPreta;
        }

        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            // A new element is built on each call, and elemBP keeps only the latest one.
            elemBP = new ElementKonstrukcji
            {
                IloscPretow = ilPret
            };
            // Records the real width as the opening width plus Lc.
            DodajWartoscDoSlownikaZmienneElementy(elemBP, ZmienneElementy.RzeczywistaSzerokoscBP, (So + Lc));

            List<Poprzeczka> poprzeczkiKolizyjne = new List<Poprzeczka>(); //OZDOBNE pręty uciekające przed skrętem poniżej poprzeczek, czyli mogą być dowolnej długości



            //weryfikacja poprawoności (wyświetlanie komunikatu na kratę gdy wystąpią niezgodności. Np zamek nie pasuje do rozmiaru skrzydła lub klamia do zamka)
            if(!SprawdzPoprawnosc(ref elemBP))
            {
                // When validation fails, only the placeholder drawing is added and none of the
                // profiles, bars or fittings are drawn.
                elemBP.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemBP;
            }


            

            // The catcher is drawn only for a front run-on with a lock. Its x offset differs
            // with the opening direction.
            if(NajazdBP == Najazd.OdCzola && zamek != RodzajZamka.brak)
            {
                ChwytakBramyPS chwytkaBP = new ChwytakBramyPS();
                chwytkaBP.pktWstawienia = new Point(kierunekOtwieraniaBP == KierunekOtwieraniaBP.P ? PktStartBrama.X - 20 : PktStartBrama.X - 5, PktStartBrama.Y + H - Hk);
                chwytkaBP.SzerChwytak = 25;//Z dokumentacji
                chwytkaBP.WysChwytak = 185;//Z dokumentacji

                elemBP.AddToList(chwytkaBP);
            }

            //Profil nośny (nad bramą)
            ProfilRamy pNosny = new ProfilNosny();
            pNosny.XWstaw = PktStartBrama.X;
            pNosny.PrzekrojProfil = "80x80";
            // Lengths and widths along x carry the sign of wspKier, so each profile extends away
            // from the start point in the opening direction.
            pNosny.DlugoscProfil = Ln*wspKier;
            pNosny.RysowacWypelnienie = true;
            pNosny.SzerokoscProfil = Hn;
            pNosny.YDolnejKrawedzi = PktStartBrama.Y + H;
            elemBP.AddToList(pNosny);


            //Profil dolny
            ProfilRamy pDolny = new ProfilDolny();
            // The bottom profile starts after the DRamy-wide front profile and runs to the full
            // length Ln.
            pDolny.XWstaw = PktStartBrama.X + DRamy*wspKier;
            pDolny.PrzekrojProfil = PrzekrojKonstrukcji;
            pDolny.DlugoscProfil = (Ln - DRamy)*wspKier;
            pDolny.RysowacWypelnienie = true;
            pDolny.SzerokoscProfil = Hd;
            pDolny.YDolnejKrawedzi = PktStartBrama.Y + H - Hn;
            elemBP.AddToList(pDolny);


            //Profil czołowy
            ProfilRamy pCzolowy = new ProfilCzolowy();
            pCzolowy.XWstaw = PktStartBrama.X;
            pCzolowy.PrzekrojProfil = PrzekrojKonstrukcji;
            pCzolowy.DlugoscProfil = Hc;
            pCzolowy.RysowacWypelnienie = true;
            pCzolowy.SzerokoscProfil = DRamy*wspKier;
            pCzolowy.YDolnejKrawedzi = PktStartBrama.Y + H - Hn;
            elemBP.AddToList(pCzolowy);

            //Profil koncowy
            ProfilRamy pKoncowy = new ProfilKoncowy();
            // The end profile stands just past the opening, at DRamy + So from the start.
            pKoncowy.XWstaw = PktStartBrama.X + (DRamy + (int)So)*wspKier;
            pKoncowy.PrzekrojProfil = PrzekrojKonstrukcji;
            pKoncowy.DlugoscProfil = Hko;
            pKoncowy.RysowacWypelnienie = true;
            pKoncowy.SzerokoscProfil = DRamy*wspKier;
            pKoncowy.YDolnejKrawedzi = PktStartBrama.Y + H - Hn - Hd;
            elemBP.AddToList(pKoncowy);


            //Profil górny
            ProfilRamy pGorny = new ProfilGorny();
            // The top frame profile is offset by Lc and runs DRamy + So + Lz, so it reaches Lz
            // past the end profile.
            pGorny.XWstaw = PktStartBrama.X + Lc*wspKier;
            pGorny.PrzekrojProfil = PrzekrojKonstrukcji;
            pGorny.DlugoscProfil = LGornyProfilRamy*wspKier;
            pGorny.RysowacWypelnienie = true;
            pGorny.SzerokoscProfil = DRamy;
            pGorny.YDolnejKrawedzi = PktStartBrama.Y + DRamy;
            elemBP.AddToList(pGorny);


            //Profil naciągający
            ProfilNaciag pNaciag = new ProfilNaciag();
            // The pull profile runs from the far end of the bottom profile at Ln to the top corner
            // at Lc + DRamy + So, tilted by the angle from LiczParametry.
            pNaciag.XWstaw = PktStartBrama.X + Ln*wspKier;
            pNaciag.PrzekrojProfil = PrzekrojKonstrukcji;
            pNaciag.RysowacWypelnienie = true;
            pNaciag.SzerokoscProfil = DRamy;
            pNaciag.YDolnejKrawedzi = PktStartBrama.Y + H - Hn - Hd;
            pNaciag.Xgora = PktStartBrama.X + (Lc + DRamy + (int)So)*wspKier;
            pNaciag.Ygora = PktStartBrama.Y + DRamy;
            pNaciag.katNaciag = KatNaciagRadiany;
            pNaciag.wspK = wspKier;
            elemBP.AddToList(pNaciag);





            //Pola i poprzeczki górne
            double dlPola = L;
            // The first field starts just inside the front profile. Each next field is shifted by
            // the previous field's width plus one DRamy divider.
            double x = PktStartBrama.X + DRamy * wspKier;

            for(int i = 0; i < ilePol; i++)
            {
                if(i == 0)
                {
                    // The loop always overwrites the starting value L, since i = 0 takes szerPola.
                    dlPola = szerPola;
                }else if(i == 1)
                {
                    dlPola = szerPola2;
                    x = x + wspKier * (szerPola + DRamy);
                }else if(i == 2)
                {
                    dlPola = szerPola3;
                    x = x + wspKier * (szerPola2 + DRamy);
                }

                //Poprzeczki górne
                var poprzeczka = new PoprzeczkaGorna();
                poprzeczka.X = x;
                poprzeczka.PrzekrojProfilPoprzeczki = @"25x25x1.5";
                poprzeczka.RysowacWypelnienie = true;
                poprzeczka.Gp = 25;
                poprzeczka.Dp = dlPola * wspKier;
                poprzeczka.wysokoscMontazu = PktWstaw.Y + DRamy + wysPG;
                elemBP.AddToList(poprzeczka);
                // Only the first field's crossbar is collected. This same list object is later
                // handed to the bars, so they all see that single crossbar.
                if(poprzeczkiKolizyjne.Count == 0)
                {
                    poprzeczkiKolizyjne.Add(poprzeczka);
                }

                
            }

            //elemOzdobny Wysowkość stała zależna od rozstawu poprzeczek dolnych i górnych.

			double r = 0;
			// r is the running offset of the current bar from DRamy + o1bis. Each branch below
			// advances it to the next bar position.
			for (int i = 0; i < ilPret; i++)
            {
                if(CzyJestToPierwszyPretElemOzdobnego(ilPret, 1, ilePol, i))
                {
                    // The decorative element takes three bar slots but draws one 20x30 bar in the
                    // middle slot, at the fixed book spacing of 112.2.
                    r = r + 112.2;
                    JaspisPretyElOzd pret = new JaspisPretyElOzd
                    {
                        DlugoscKszt = H - Hn - Hd - DRamy,
                        RysowacWypelnienie = true,
                        SzerokoscKszt = 20,
                        XWstaw = PktStartBrama.X + wspKier * (DRamy + o1bis + r),
                        PoprzeczkiKolizyjne = poprzeczkiKolizyjne,
                        Przekroj = @"20x30",
                        YDolnejKrawedziKszt = PktWstaw.Y + H - Hn - Hd,
                        PretDlugiPrzyOzdobnym = (i % 2 == 0),
                        PolozenieYElementuOzdobnego = this.YPolozeniaElementuOzdobnego
                    };
                    elemBP.AddToList(pret);
                    // Together with the loop increment this skips the two remaining slots. r then
                    // moves to the slot after the three, which is 2 * 112.2 + rozstaw from the
                    // first.
                    i = i + 2;
                    r = r + 112.2 + rozstaw;
                }
                else
                {
                    // The divider positions separate the fields. With 45 bars split 14/15/14 the
                    // dividers are indices 14 and 30, and they are drawn as full-height 50x50
                    // posts.
                    if(ilePol == 2 && i == ktoryPretSrodkowy - 1 || ((ilePol == 3) && (i == ilePretowPolaBoczne || i == ilePretowPolaBoczne + ilePretowPoleSrodkowe + 1)))
                    {
                        KsztaltownikPionowy pret = new KsztaltownikPionowy
                        {
                            DlugoscKszt = H - Hn - Hd - DRamy,
                            RysowacWypelnienie = true,
                            SzerokoscKszt = 50,
                            XWstaw = PktStartBrama.X + wspKier * (DRamy + o1bis + r),
                            YDolnejKrawedziKszt = PktWstaw.Y + H - Hn - Hd,
                            Przekroj = @"50x50x1.5"
                        };
                        elemBP.AddToList(pret);
                    }else if (i % 2 != 0)
                    {
                        // Odd indices get full-height 20x20 bars.
                        KsztaltownikPionowy pret = new KsztaltownikPionowy
                        {
                            DlugoscKszt = H - Hn - Hd - DRamy,
                            RysowacWypelnienie = true,
                            SzerokoscKszt = 20,
                            XWstaw = PktStartBrama.X + wspKier * (DRamy + o1bis + r),
                            YDolnejKrawedziKszt = PktWstaw.Y + H - Hn - Hd,
                            Przekroj = @"20x20x1.5",
                            PoprzeczkiKolizyjne = poprzeczkiKolizyjne
                        };
                        elemBP.AddToList(pret);
                    }
                    else
                    {
                        // Even indices are shortened by wysPG + DRamy and do not pass the top
                        // crossbar, so long and short bars alternate.
                        KsztaltownikPionowy pret = new KsztaltownikPionowy
                        {
                            DlugoscKszt = H - Hn - Hd - DRamy - wysPG - DRamy,
                            RysowacWypelnienie = true,
                            SzerokoscKszt = 20,
                            XWstaw = PktStartBrama.X + wspKier * (DRamy + o1bis + r),
                            YDolnejKrawedziKszt = PktWstaw.Y + H - Hn - Hd,
                            Przekroj = @"20x20x1.5",
                            PoprzeczkiKolizyjne = poprzeczkiKolizyjne,
                            WystajePonadPoprzeczkeGorna = false
                        };
                        elemBP.AddToList(pret);
                    }


                    // The gap after each divider and the gap after the bar following it are
                    // widened by the extra calculator gap. This matches the widths in
                    // PoliczSzerokoscPol.
                    if(ilePol == 2 && i == ktoryPretSrodkowy - 1 || ilePol == 3 && (i == ilePretowPolaBoczne || i == ilePretowPolaBoczne + ilePretowPoleSrodkowe + 1) || (ilePol == 2 && i == ktoryPretSrodkowy) || (ilePol == 3 && ( i == ilePretowPolaBoczne + 1 || i == ilePretowPolaBoczne + ilePretowPoleSrodkowe + 2)))
                    {
                        r = r + rozstaw + dodatkowy_odstep_do_srodkowego_preta;
                    }
                    else
                    {
                        r = r + rozstaw;
                    }
                    
                }
                
            }


            if(CzyRysowacZamekKlamkaBramyPrzesuwnej() == true)
            {
                //Zamek
                Zamek z = new Zamek();
                z.czyElektrozaczep = CzyElektrozaczep;
                z.rodzajKlamki = klamka;
                z.rodzajZamka = zamek;
                // The lock goes on the right side when the gate is mirrored.
                z.zamekPoPrawej = !(wspKier == 1);
                z.pktWstawienia = new Point(PktStartBrama.X + wspKier * DRamy, PktWstaw.Y + H - Hk);
                z.ZamekBramyPrzesuwnej = true;
                elemBP.AddToList(z);
            }

            //Skrzynka na listy
            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                double ySkrzynki = PktWstaw.Y + DRamy;
                // The mailbox x is chosen inside the opening, from the inner start and So. Its y
                // is one frame depth from the insertion point.
                double xSkrzynki = WyznaczXPolozeniaSkrzynka(PktStartBrama.X + wspKier * DRamy, skrzynka.GetSzerokoscSkrzynki, So, RodzajWzoru.pionowy, 0);
                skrzynka.pktWstawienia = new Point(xSkrzynki, ySkrzynki);
				skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
				elemBP.AddToList(skrzynka);
            }

            return elemBP;
        }

        /// <summary>
        /// Returns true for the first of the three slots of a decorative element. Only the branches
        /// for a single element apply, because GetElementKonstrukcji always passes 1.
        /// </summary>
        bool CzyJestToPierwszyPretElemOzdobnego(int ilPretow, int ileElemOzdobnych, int ilePrzedzialow, int biezacyIndexPreta)
        {
            if(ilePrzedzialow == 1 && ileElemOzdobnych == 1)
            {
                // For a single field the three slots are centred: 25 bars give index 11 (slots 11
                // to 13 around the middle index 12), and 26 bars also give 11.
                int d = (ilPretow % 2 == 0) ? 1 : 0;
                if (biezacyIndexPreta == ((ilPretow / 2) - 1 - d))
                    return true;
            }else if(ilePrzedzialow == 2 && ileElemOzdobnych == 1)
            {
                // With 37 bars and 18 per side, d is 0. The right field gets index 37 - 18 - 9 - 2
                // = 8 and the left gets 18 + 9 - 1 = 26, which is one element in each 18-bar
                // field.
                int d = (ilePretowPolaBoczne % 2 != 0) ? 1 : 0;
                if (biezacyIndexPreta == ilPretow - ilePretowPolaBoczne - (ilePretowPolaBoczne / 2) - 2 - d)
                    return true;
                if (biezacyIndexPreta == ilePretowPolaBoczne + (ilePretowPolaBoczne / 2) - 1 + d)
                    return true;
            }else if (ilePrzedzialow == 3 && ileElemOzdobnych == 1)
            {
                // With 44 bars split 14/14/14 these give indices 6, 20 and 35, placing one element
                // inside each of the three fields.
                if (biezacyIndexPreta == (ilePretowPolaBoczne / 2) - 1)
                    return true;
                if (biezacyIndexPreta == ilPretow - ilePretowPolaBoczne - (ilePretowPoleSrodkowe / 2) - 3)
                    return true;
                if (biezacyIndexPreta == ilPretow - (ilePretowPolaBoczne / 2) - 2)
                    return true;
            }
            // Any other combination of counts places no decorative element at this index.
            return false;
        }
    }
}
