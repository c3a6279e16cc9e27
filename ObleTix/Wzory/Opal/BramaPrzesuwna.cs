/*
 * Builds the drawing of a sliding gate for the Opal pattern as a list of construction elements.
 * The constructor fixes the order of work: parameters are decoded from XML and turned into frame
 * sizes, then the count and spacing of vertical infill bars are fitted to the drawn width So, then
 * the gate is split into one to three fields by its length L and the field widths are derived from
 * the bar layout. GetElementKonstrukcji then reads these shared fields to place frame profiles,
 * reinforcing posts, top crossbars, bars, ornaments, lock and mailbox. Every X offset is
 * multiplied by the direction factor, so one layout serves both opening directions, mirrored about
 * the gate start point.
 */
using netDxf;
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.Poprzeczki;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using System;
using System.Windows;

namespace ObleTix.Wzory.Opal
{
    /// <summary>
    /// Sliding gate variant of the Opal pattern; most sizes it uses are inherited fields of
    /// OpalMain that LiczParametry writes.
    /// </summary>
    class BramaPrzesuwna : OpalMain
    {
        /// <summary>
        /// Element filled by GetElementKonstrukcji; a new one is created on every call.
        /// </summary>
        ElementKonstrukcji elemBP;

        /// <summary>
        /// Set once in LiczParametry and passed to the width and start point calculations.
        /// </summary>
        private bool BramaZKlamka;
        /// <summary>
        /// It is never reset, so one instance allows at most one change of bar count; a second
        /// attempt ends with ilPret set to 0.
        /// </summary>
        private bool juzZmienianoIloscPretow;      //flaga bool pilnująca ciagłej zmiany ilosci pretów w przypadku ich korekty w funkcji PoliczRozstaw()

        /// <summary>
        /// Length of the top frame profile: drawn width plus one frame depth plus the fixed 200
        /// extension Lz.
        /// </summary>
        private int LGornyProfilRamy;


        /// <summary>
        /// +1 when the gate opens to the P side, -1 otherwise; it multiplies every X offset and
        /// signed width in the drawing.
        /// </summary>
        int wspKier = 1;    //współczynnik kierunku

        #region nowe
        /// <summary>
        /// Width of the second field; used only when the gate has two or three fields.
        /// </summary>
        private double szerPola2;
        private double szerPola3;
        /// <summary>
        /// For three fields: bars in the middle field and in each side field. For two fields:
        /// 1-based index of the bar replaced by the reinforcing post.
        /// </summary>
        int ilePretowSrodek, ilePretowPolaBoczne, ktoryPretSrodkowy;
        #endregion

        /// <summary>
        /// The calls must stay in this order, since each step reads fields written by the one
        /// before it.
        /// </summary>
        public BramaPrzesuwna(object xml)
        {
            DekodujParametryXML(xml);

            LiczParametry();

            PoliczPrety();
            PoliczIloscPol();
            PoliczSzerokoscPol();
        }

        /// <summary>
        /// Derives frame dimensions in millimetres from the decoded parameters and writes them to
        /// inherited fields.
        /// </summary>
        private void LiczParametry()
        {
            BramaZKlamka = CzyRysowacZamekKlamkaBramyPrzesuwnej();

            odsunYGora = 0;

            szerProfilWyp = 15;
            ProfilWypelnienia = "15x15";

            // Starting bar spacing; PoliczRozstaw may move it by whole millimetres and resets it
            // to this value when it changes the bar count.
            rozstaw = 112.2;


            WyznaczPrzekrojKonstrukcjiBramaPrzesuwnaNOF_Pionowe();
            // So is the drawn width of the bar area between the front and end profiles; Lc is
            // added to it later for the real width.
            So = WyznaczSzerokoscRysowaniaBramaPrzesuwna(L, Lc, BramaZKlamka, NajazdBP.ToString());

            //Wyznaczamy długość przeciwwagi
            Lprzeciwwaga = WyznaczDlugoscPrzeciwwagi((int)So, Wzor);

            //BramaPrzesuwna

            PktStartBrama = WyznaczPunktStartowyBramaPrzesuwna(Lc, DRamy, BramaZKlamka);

            // Height of the load-bearing bottom profile.
            Hn = 80;

            Ln = PoliczCalkowitaDlugoscBramyPrzesuwnej();


            // The bottom profile starts one frame depth in from the gate start, so its length is
            // the total length less DRamy.
            Ld = Ln - DRamy;
            Hd = DRamy;

            Hc = H - Hn;

            // Height of the end profile and reinforcing posts: from the top of the bottom profile
            // up to the underside of the top profile.
            Hko = H - Hn - Hd - DRamy - odsunYGora;

            Lz = 200;

            LGornyProfilRamy = (int)So + DRamy + Lz;

            // Handle height Hk is 1030 for gates at least 1380 tall and drops by the shortfall
            // below that; for H = 1200 it is 1030 - 180 = 850.
            if (H < 1380)
            {
                Hk = 1030 - (1380 - H);
            }
            else
            {
                Hk = 1030;
            }

            Hp = H + 100;

            // The guide post section is 80x80 without a drive and 140x140 with one; Lp holds the
            // matching width.
            if (NapedBramy != RodzajNapeduBramy.Naped) {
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

            // Vertical side of the triangle formed by the tension profile; it equals Hko. The
            // angle is the arctangent of this side over the counterweight length, e.g. 1000 over
            // 1000 gives 45 degrees.
            double bokTrojkataPrzeciwwaga = H - Hn - Hd - DRamy - odsunYGora;

            KatNaciagRadiany = Math.Atan(bokTrojkataPrzeciwwaga / Lprzeciwwaga);

            KatNaciagStopnie = MathUtils.RadianyNaStopnie(KatNaciagRadiany);

        }

        /// <summary>
        /// Fits the bars so that the margin o1 at the ends stays within o1_ZakresMin..o1_ZakresMax.
        /// When o1 is out of range the spacing moves by 1 and the method calls itself; once the
        /// spacing is about 2 away from 112.2 the bar count changes instead and the spacing is
        /// reset. Example: So = 3020 gives 26 bars and o1 = (3020 - 25 * 112.2) / 2 = 107.5, above
        /// 106, so the spacing becomes 113.2 and o1 = (3020 - 2830) / 2 = 95.
        /// </summary>
        public void PoliczRozstaw()
        {
            o1 = Math.Round((So - (ilPret - 1) * rozstaw) / 2, 2);
            o1bis = o1;

            // A LAKQ lock needs at least 122.5 between the front profile and the first bar; other
            // locks need none.
            double minDystansOdPrzeciwwagi = 0;
            if (zamek == RodzajZamka.LAKQ)
            {
                minDystansOdPrzeciwwagi = 122.5;
            }


            // The bar row is shifted, not resized: o1bis is raised to the minimum and o1 at the
            // far end loses the same amount. With o1 = 97.5 and LAKQ, f3 = 25, giving o1bis =
            // 122.5 and o1 = 72.5. The range checks below test only o1.
            if (o1bis < minDystansOdPrzeciwwagi)
            {
                double f3 = Math.Round(minDystansOdPrzeciwwagi - o1, 2);
                o1 = Math.Round(o1 - f3, 2);
                o1bis = Math.Round(o1bis + f3, 2);
            }


            // Margin too wide: widen the spacing, or add a bar once the spacing is at its upper
            // limit.
            if (o1 > o1_ZakresMax)
            {
                if (rozstaw >= 114.2) //112.2 + 2 lub 112.2 - 2
                {
                    // ilPret = 0 marks that no layout within range was found after the single
                    // allowed change of bar count.
                    if (juzZmienianoIloscPretow == true)
                    {
                        ilPret = 0;
                        return;
                    }
                    ilPret++;
                    rozstaw = 112.2;
                    juzZmienianoIloscPretow = true;
                }
                else
                {
                    rozstaw++;
                }

                // The recursive call recomputes o1 and o1bis from the new count or spacing,
                // including the lock shift.
                PoliczRozstaw();
            }

            // Margin too narrow: narrow the spacing, or remove a bar once the spacing is at its
            // lower limit.
            if (o1 < o1_ZakresMin)
            {
                if (rozstaw <= 110.2)  //112.2 + 2 lub 112.2 - 2
                {
                    if (juzZmienianoIloscPretow == true)
                    {
                        ilPret = 0;
                        return;
                    }

                    ilPret--;
                    rozstaw = 112.2;
                    juzZmienianoIloscPretow = true;
                }
                else
                {
                    rozstaw--;
                }

                PoliczRozstaw();
            }
        }

        /// <summary>
        /// Sets the allowed margin range and starts from as many bars as whole spacings fit in So;
        /// needs So and rozstaw from LiczParametry.
        /// </summary>
        public void PoliczPrety()
        {
            o1_ZakresMin = 50;
            o1_ZakresMax = 106;

            // Truncation leaves less than one spacing of margin in total, e.g. So = 3000 gives 26
            // bars and 97.5 at each end.
            ilPret = (int)(So / rozstaw);

            PoliczRozstaw();
        }

        /// <summary>
        /// Gates shorter than 4500 get one field, 4500 to 4999 two, 5000 and longer three; the
        /// split uses L, not So.
        /// </summary>
        public void PoliczIloscPol()
        {
            ilePol = 1;

            if(L >= 4500 && L < 5000)
            {
                ilePol = 2;
            }
            else if(L >= 5000)
            {
                ilePol = 3;
            }
        }

        /// <summary>
        /// Splits the bar area into fields by replacing bars with reinforcing posts, so each post
        /// stands where a bar would and the remaining bars keep their spacing.
        /// </summary>
        public void PoliczSzerokoscPol()
        {
            if (ilePol == 1)
            {
                szerPola = (int)So;
            }
            else if (ilePol == 2)
            {
                // The chosen bar is the same for n and n - 1 bars when n is even: 41 and 40 bars
                // both give bar 21.
                if (ilPret % 2 != 0)
                {
                    ktoryPretSrodkowy = ((ilPret + 1) / 2);
                }

                else
                {
                    ktoryPretSrodkowy = (ilPret / 2 + 1);
                }

                // The post is centred on the X of the replaced bar: the first field runs from the
                // front profile to half a frame depth before that bar's position. The second field
                // takes the rest of So after the post.
                szerPola = o1bis + (ktoryPretSrodkowy - 1) * rozstaw - DRamy / 2;
                szerPola2 = So - szerPola - DRamy;
                
            }
            else if (ilePol == 3)
            {
                // Two bars become posts and the remaining ilPret - 2 are shared between the middle
                // field and the two side fields, with the side fields always equal.
                int reszZdzielenia = (ilPret - 2) % 3;

                if (reszZdzielenia == 0)
                {
                    // E.g. 26 bars leave 24, giving 8 bars in each field.
                    ilePretowSrodek = (ilPret - 2) / 3;
                    ilePretowPolaBoczne = ilePretowSrodek;
                }
                else if (reszZdzielenia == 1)
                {
                    // E.g. 27 bars leave 25: the middle gets 9 and each side (25 - 9) / 2 = 8.
                    ilePretowSrodek = (ilPret - 2) / 3 + 1;
                    ilePretowPolaBoczne = (ilPret - 2 - ilePretowSrodek) / 2;
                }
                else if (reszZdzielenia == 2)
                {
                    // E.g. 28 bars leave 26: the middle gets 8 and each side 9.
                    ilePretowSrodek = (ilPret - 2) / 3;
                    ilePretowPolaBoczne = ilePretowSrodek + 1;
                }

                // The first replaced bar has index ilePretowPolaBoczne. The two replaced bars are
                // ilePretowSrodek + 1 spacings apart, which less one post width gives the middle
                // field; the third field is what remains of So.
                szerPola = o1bis + ilePretowPolaBoczne * rozstaw - DRamy / 2;
                szerPola2 = (ilePretowSrodek + 1) * (rozstaw) - DRamy;

                szerPola3 = So - szerPola - szerPola2 - 2 * DRamy;
            }

        }






        /// <summary>
        /// Builds the gate drawing from the fields computed in the constructor, or only an
        /// individual-design placeholder when SprawdzPoprawnosc rejects the parameters.
        /// </summary>
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemBP = new ElementKonstrukcji();

            // The real width is recorded before the check, so the placeholder element carries it
            // too.
            DodajWartoscDoSlownikaZmienneElementy(elemBP, ZmienneElementy.RzeczywistaSzerokoscBP, So + Lc);

            if (!SprawdzPoprawnosc(ref elemBP))
            {
                elemBP.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemBP;
            }

            #region RysowanieIllustratora

            // The catcher is drawn only for a front run-on when a lock is ordered. Its X
            // offset depends on the opening direction.
            if (NajazdBP == Najazd.OdCzola && zamek != RodzajZamka.brak)
            {
                ChwytakBramyPS chwBP = new ChwytakBramyPS
                {
                    pktWstawienia = new Point(kierunekOtwieraniaBP == KierunekOtwieraniaBP.P ? PktStartBrama.X - 20 : PktStartBrama.X - 5, PktStartBrama.Y + H - Hk),
                    SzerChwytak = 25,
                    WysChwytak = 185
                };

                elemBP.AddToList(chwBP);
            }

            #endregion RysowanieIllustratora
            #region RysowanieProfilowRamy

            //PROFIL SŁUPKA PROWADZĄCEGO
            // zdecydowano, że profil powinien być maksymalnie blisko rozwartej bramy i nie powinien mieścić się poza powierzchnią bramy
            ProfilNosny pn = new ProfilNosny
            {
                XWstaw = PktStartBrama.X,
                PrzekrojProfil = "80x80",
                DlugoscProfil = Ln * wspKier,
                RysowacWypelnienie = true,
                SzerokoscProfil = Hn,
                YDolnejKrawedzi = PktStartBrama.Y + H
            };

            // Load-bearing profile at the very bottom: Hn high, the whole length Ln, with its
            // section fixed at 80x80.
            elemBP.AddToList(pn);
            #endregion RysowanieProfilowRamy

            // The bottom frame profile sits on the load-bearing one and starts after the front
            // profile.
            ProfilDolny pd = new ProfilDolny
            {
                XWstaw = PktStartBrama.X + DRamy * wspKier,
                PrzekrojProfil = PrzekrojKonstrukcji,
                DlugoscProfil = (Ln - DRamy) * wspKier,
                RysowacWypelnienie = true,
                SzerokoscProfil = Hd,
                YDolnejKrawedzi = PktStartBrama.Y + H - Hn
            };
            elemBP.AddToList(pd);

            // The front profile rises Hc from the top of the load-bearing profile at the gate
            // start.
            ProfilCzolowy pc = new ProfilCzolowy
            {
                XWstaw = PktStartBrama.X,
                PrzekrojProfil = PrzekrojKonstrukcji,
                DlugoscProfil = Hc,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy * wspKier,
                YDolnejKrawedzi = PktStartBrama.Y + H - Hn
            };
            elemBP.AddToList(pc);

            // The end profile closes the bar area DRamy + So from the start and is only Hko high,
            // standing on the bottom profile.
            ProfilKoncowy pk = new ProfilKoncowy
            {
                XWstaw = PktStartBrama.X + (DRamy + (int)So) * wspKier,
                PrzekrojProfil = PrzekrojKonstrukcji,
                DlugoscProfil = Hko,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy * wspKier,
                YDolnejKrawedzi = PktStartBrama.Y + H - Hn - Hd
            };
            elemBP.AddToList(pk);

            //PROFIL GÓRNY BRAMY PRZESUWNEJ
            ProfilGorny pg = new ProfilGorny
            {
                XWstaw = PktStartBrama.X + Lc * wspKier,
                PrzekrojProfil = "60x60x3.0",
                DlugoscProfil = LGornyProfilRamy * wspKier,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktStartBrama.Y + DRamy + odsunYGora
            };
            elemBP.AddToList(pg);

            // The top profile runs from Lc to Lc + LGornyProfilRamy. The tension profile runs
            // diagonally from the far end Ln at the bottom profile up to the end of the bar area,
            // shifted by Lc, at the top profile, using the angle from LiczParametry.
            ProfilNaciag pnaciag = new ProfilNaciag
            {
                XWstaw = PktStartBrama.X + Ln * wspKier,
                PrzekrojProfil = "60x60x3.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktStartBrama.Y + H - Hn - Hd,
                Xgora = PktStartBrama.X + (Lc + DRamy + (int)So) * wspKier,
                Ygora = PktStartBrama.Y + DRamy + odsunYGora,
                katNaciag = KatNaciagRadiany,
                wspK = wspKier
            };

            elemBP.AddToList(pnaciag);
            //SŁUPKI WZMACNIAJĄCE
            if (ilePol > 1)
            {
                // Reinforcing posts stand at the field boundaries from PoliczSzerokoscPol, each
                // one frame depth wide.
                ProfilRamy pr = new ProfilRamyPionowyWzmacniajacy
                {
                    XWstaw = PktStartBrama.X + wspKier * (DRamy + szerPola),
                    DlugoscProfil = Hko,
                    PrzekrojProfil = PrzekrojKonstrukcji,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = wspKier * DRamy,
                    YDolnejKrawedzi = PktWstaw.Y + H - Hn - Hd
                };

                elemBP.AddToList(pr);
                // The second post comes after the second field plus the first post.
                if (ilePol == 3)
                {
                    ProfilRamy pr2 = new ProfilRamyPionowyWzmacniajacy
                    {
                        XWstaw = PktStartBrama.X + wspKier * (DRamy + szerPola + DRamy + szerPola2),
                        DlugoscProfil = Hko,
                        PrzekrojProfil = PrzekrojKonstrukcji,
                        RysowacWypelnienie = true,
                        SzerokoscProfil = wspKier * DRamy,
                        YDolnejKrawedzi = PktWstaw.Y + H - Hn - Hd
                    };

                    elemBP.AddToList(pr2);
                }
            }

            //POPRZECZKI GÓRNE:
            //PROFIL 25x25x1.5

            double dlugoscPoprzeczki = (int)So;

            double XwstawPoprzeczki = PktStartBrama.X + DRamy * wspKier;

            // One 25x25 crossbar per field; each next start moves by the previous field width plus
            // one post width.
            for (int i = 0; i < ilePol; i++)
            {
                if (i == 0)
                {
                    dlugoscPoprzeczki = szerPola;
                }
                else if (i == 1)
                {
                    dlugoscPoprzeczki = szerPola2;
                    XwstawPoprzeczki = XwstawPoprzeczki + wspKier * (szerPola + DRamy);
                }
                else if (i == 2)
                {
                    dlugoscPoprzeczki = szerPola3;
                    XwstawPoprzeczki = XwstawPoprzeczki + wspKier * (szerPola2 + DRamy);
                }

                // The crossbar sits directly under the ornament space, below the top profile.
                Poprzeczka pp = new PoprzeczkaGorna
                {
                    X = XwstawPoprzeczki,
                    PrzekrojProfilPoprzeczki = "25x25x1.5",
                    RysowacWypelnienie = true,
                    Gp = 25,
                    Dp = dlugoscPoprzeczki * wspKier,
                    wysokoscMontazu = PktWstaw.Y + odsunYGora + DRamy + wysPrzestrzenElOzd//Elementy ozdobne powinny znajdować się w tym samym miejscu co poprzeczki górne
                };
                elemBP.AddToList(pp);
            }

            //PROFIL PIONOWY WYPEŁNIENIA
            double wysProfilWyp = H - Hn - Hd - odsunYGora - DRamy - wysPrzestrzenElOzd - 25;

            // Bars reach from the bottom profile up to the top crossbar: H less the bottom
            // profiles, top frame, offset, ornament space and the 25 crossbar.
            for (int i = 0; i < ilPret; i++)
            {
                // Bars whose places are taken by reinforcing posts are skipped, using the same
                // indices as PoliczSzerokoscPol, so bar positions do not shift between fields.
                if (ilePol == 2 && i == ktoryPretSrodkowy - 1)
                {
                    continue;
                }
                else if (ilePol == 3 && (i == ilePretowPolaBoczne || i == ilePretowPolaBoczne + ilePretowSrodek + 1))
                {
                    continue;
                }
                // Bar i stands o1bis + i * rozstaw past the front profile.
                KsztaltownikPionowy f = new KsztaltownikPionowy
                {
                    DlugoscKszt = wysProfilWyp,
                    RysowacWypelnienie = true,
                    SzerokoscKszt = szerProfilWyp * wspKier,
                    XWstaw = PktStartBrama.X + wspKier * (DRamy + o1bis + i * rozstaw),
                    YDolnejKrawedziKszt = PktWstaw.Y + H - Hn - Hd,
                    Przekroj = ProfilWypelnienia
                };

                elemBP.AddToList(f);
            }



            //ELEMENTY OZDOBNE bramy przesuwnej
            double srodekWstawElOzd = 0;
            // x is the start of the current field and advances the same way as the crossbar start.
            double x = 0;
            double szerElOzd = 0;

            for (int k = 0; k < ilePol; k++)
            {
                if (k == 0)
                {
                    x = PktStartBrama.X + wspKier * DRamy;
                    srodekWstawElOzd = x + wspKier * szerPola / 2;
                    szerElOzd = szerPola;
                }
                else if (k == 1)
                {
                    x = x + wspKier * (szerPola + DRamy);
                    srodekWstawElOzd = x + wspKier * szerPola2 / 2;
                    szerElOzd = szerPola2;
                }
                else if (k == 2)
                {
                    x = x + wspKier * (szerPola2 + DRamy);
                    srodekWstawElOzd = x + wspKier * szerPola3 / 2;
                    szerElOzd = szerPola3;
                }


                // Each field gets one ornament centred in its width, at a fixed 215 below the
                // insertion point.
                OpalElOzd eleOzd = new OpalElOzd(new Point(srodekWstawElOzd, PktWstaw.Y + 215));
                elemBP.AddToList(eleOzd);

                // Two 25x25 posts flank the ornament space, one on each side of the field centre.
                ProfilRamyPionowy rm1 = new ProfilRamyPionowy
                {
                    XWstaw = x + wspKier * (szerElOzd / 2 - szerPrzestrzenElOzd / 2 - 25),
                    DlugoscProfil = (int)wysPrzestrzenElOzd,
                    YDolnejKrawedzi = PktWstaw.Y + DRamy + odsunYGora + wysPrzestrzenElOzd,
                    PrzekrojProfil = "25x25x1.5",
                    RysowacWypelnienie = true,
                    SzerokoscProfil = wspKier * 25
                };

                elemBP.AddToList(rm1);

                ProfilRamyPionowy rm2 = new ProfilRamyPionowy
                {
                    XWstaw = x + wspKier * (szerElOzd / 2 + szerPrzestrzenElOzd / 2),
                    DlugoscProfil = (int)wysPrzestrzenElOzd,
                    YDolnejKrawedzi = PktWstaw.Y + DRamy + odsunYGora + wysPrzestrzenElOzd,
                    PrzekrojProfil = "25x25x1.5",
                    RysowacWypelnienie = true,
                    SzerokoscProfil = wspKier * 25
                };

                elemBP.AddToList(rm2);

                // Length of each section between a field edge and a flanking post, e.g. a 2000
                // field with a 600 space gives (2000 - 600 - 50) / 2 = 675.
                double szerZmniejszona = (szerElOzd - szerPrzestrzenElOzd - 25 * 2) / 2;

                // Outside 3000..4500 each side gets an upper and a lower 15x15 rail from the field
                // edge to the flanking post; the far-side rails start at the field end with
                // negative length.
                if (szerElOzd < 3000 || szerElOzd > 4500)
                {
                    ProfilRamyPoziomy rp1Gora = new ProfilRamyPoziomy
                    {
                        XWstaw = x,
                        DlugoscProfil = wspKier * szerZmniejszona,
                        PrzekrojProfil = "15x15x1.0",
                        RysowacWypelnienie = true,
                        SzerokoscProfil = 15,
                        YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy + 103.5 + 15
                    };
                    elemBP.AddToList(rp1Gora);

                    ProfilRamyPoziomy rp1Dol = new ProfilRamyPoziomy
                    {
                        XWstaw = x,
                        DlugoscProfil = wspKier * szerZmniejszona,
                        PrzekrojProfil = "15x15x1.0",
                        RysowacWypelnienie = true,
                        SzerokoscProfil = 15,
                        YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy + 221.5 + 15
                    };
                    elemBP.AddToList(rp1Dol);

                    ProfilRamyPoziomy rp2Gora = new ProfilRamyPoziomy { XWstaw = x + wspKier * (szerElOzd), DlugoscProfil = -wspKier * szerZmniejszona, PrzekrojProfil = "15x15x1.0", RysowacWypelnienie = true, SzerokoscProfil = 15, YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy + 103.5 + 15 };
                    elemBP.AddToList(rp2Gora);

                    ProfilRamyPoziomy rp2Dol = new ProfilRamyPoziomy
                    {
                        XWstaw = x + wspKier * (szerElOzd),
                        DlugoscProfil = -wspKier * szerZmniejszona,
                        PrzekrojProfil = "15x15x1.0",
                        RysowacWypelnienie = true,
                        SzerokoscProfil = 15,
                        YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy + 221.5 + 15
                    };
                    elemBP.AddToList(rp2Dol);
                }
                else
                {
                    // For fields 3000 to 4500 wide each side section is split by an extra 25x25
                    // post near its middle, and each half rail is szerZmniejszona / 2 + 12.5 long
                    // (signs as for wspKier = 1).
                    ProfilRamyPoziomy rp1Gora = new ProfilRamyPoziomy
                    {
                        XWstaw = x + wspKier * (szerElOzd),
                        DlugoscProfil = -wspKier * szerZmniejszona / 2 - 12 - 0.5,
                        PrzekrojProfil = "15x15x1.0",
                        RysowacWypelnienie = true,
                        SzerokoscProfil = 15,
                        YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy + 103.5 + 15
                    };
                    elemBP.AddToList(rp1Gora);

                    ProfilRamyPoziomy rp1Dol = new ProfilRamyPoziomy
                    {
                        XWstaw = x + wspKier * (szerElOzd),
                        DlugoscProfil = -wspKier * szerZmniejszona / 2 - 12 - 0.5,
                        PrzekrojProfil = "15x15x1.0",
                        RysowacWypelnienie = true,
                        SzerokoscProfil = 15,
                        YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy + 221.5 + 15
                    };
                    elemBP.AddToList(rp1Dol);

                    // The extra post on the far side is placed half a section less 12.5 back from
                    // the field end.
                    ProfilRamyPionowy rmWzm1 = new ProfilRamyPionowy
                    {
                        XWstaw = x + wspKier * (szerElOzd) + (-wspKier * szerZmniejszona / 2 + 12 + 0.5),
                        DlugoscProfil = (int)wysPrzestrzenElOzd,
                        YDolnejKrawedzi = PktWstaw.Y + DRamy + odsunYGora + wysPrzestrzenElOzd,
                        PrzekrojProfil = "25x25x1.5",
                        RysowacWypelnienie = true,
                        SzerokoscProfil = wspKier * 25
                    };

                    elemBP.AddToList(rmWzm1);

                    ProfilRamyPoziomy rp1Gora_2 = new ProfilRamyPoziomy { XWstaw = x + wspKier * (szerElOzd) + (-wspKier * szerZmniejszona / 2 + 12) + 0.5, DlugoscProfil = -wspKier * szerZmniejszona / 2 - 12 - 0.5, PrzekrojProfil = "15x15x1.0", RysowacWypelnienie = true, SzerokoscProfil = 15, YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy + 103.5 + 15 };
                    elemBP.AddToList(rp1Gora_2);

                    ProfilRamyPoziomy rp1Dol_2 = new ProfilRamyPoziomy
                    {
                        XWstaw = x + wspKier * (szerElOzd) + (-wspKier * szerZmniejszona / 2 + 12) + 0.5,
                        DlugoscProfil = -wspKier * szerZmniejszona / 2 - 12 - 0.5,
                        PrzekrojProfil = "15x15x1.0",
                        RysowacWypelnienie = true,
                        SzerokoscProfil = 15,
                        YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy + 221.5 + 15
                    };
                    elemBP.AddToList(rp1Dol_2);

                    ProfilRamyPoziomy rp2Gora = new ProfilRamyPoziomy
                    {
                        XWstaw = x,
                        DlugoscProfil = wspKier * szerZmniejszona / 2 + 12 + 0.5,
                        PrzekrojProfil = "15x15x1.0",
                        RysowacWypelnienie = true,
                        SzerokoscProfil = 15,
                        YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy + 103.5 + 15
                    };
                    elemBP.AddToList(rp2Gora);

                    ProfilRamyPoziomy rp2Dol = new ProfilRamyPoziomy { XWstaw = x, DlugoscProfil = wspKier * szerZmniejszona / 2 + 12 + 0.5, PrzekrojProfil = "15x15x1.0", RysowacWypelnienie = true, SzerokoscProfil = 15, YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy + 221.5 + 15 };
                    elemBP.AddToList(rp2Dol);

                    // The extra post on the near side is placed relative to the first flanking
                    // post, moved back towards the field start.
                    ProfilRamyPionowy rmWzm2 = new ProfilRamyPionowy
                    {
                        XWstaw = x + wspKier * (szerElOzd / 2 - szerPrzestrzenElOzd / 2 - 25) - (wspKier * szerZmniejszona / 2 - 12 - 0.5),
                        DlugoscProfil = (int)wysPrzestrzenElOzd,
                        YDolnejKrawedzi = PktWstaw.Y + DRamy + odsunYGora + wysPrzestrzenElOzd,
                        PrzekrojProfil = "25x25x1.5",
                        RysowacWypelnienie = true,
                        SzerokoscProfil = wspKier * 25
                    };

                    elemBP.AddToList(rmWzm2);

                    ProfilRamyPoziomy rp3Gora = new ProfilRamyPoziomy
                    {
                        XWstaw = x + wspKier * (szerElOzd / 2 - szerPrzestrzenElOzd / 2 - 25) - (wspKier * szerZmniejszona / 2 + 12 + 0.5),
                        DlugoscProfil = wspKier * szerZmniejszona / 2 + 12 + 0.5,
                        PrzekrojProfil = "15x15x1.0",
                        RysowacWypelnienie = true,
                        SzerokoscProfil = 15,
                        YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy + 103.5 + 15
                    };
                    elemBP.AddToList(rp3Gora);

                    ProfilRamyPoziomy rp3Dol = new ProfilRamyPoziomy
                    {
                        XWstaw = x + wspKier * (szerElOzd / 2 - szerPrzestrzenElOzd / 2 - 25) - (wspKier * szerZmniejszona / 2 + 12 + 0.5),
                        DlugoscProfil = wspKier * szerZmniejszona / 2 + 12 + 0.5,
                        PrzekrojProfil = "15x15x1.0",
                        RysowacWypelnienie = true,
                        SzerokoscProfil = 15,
                        YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy + 221.5 + 15
                    };
                    elemBP.AddToList(rp3Dol);
                }
            }

            //ZAMEK I KLAMKA
            if (CzyRysowacZamekKlamkaBramyPrzesuwnej())
            {
                // The lock sits against the inner edge of the front profile at handle height Hk
                // above the bottom; it is marked as right-hand for the -1 direction.
                Zamek zamekBramy = new Zamek
                {
                    czyElektrozaczep = CzyElektrozaczep,
                    rodzajKlamki = klamka,
                    rodzajZamka = zamek,
                    zamekPoPrawej = wspKier != 1,
                    pktWstawienia = new Point(PktStartBrama.X + wspKier * DRamy, PktWstaw.Y + H - Hk),
                    ZamekBramyPrzesuwnej = true
                };
                elemBP.AddToList(zamekBramy);
            }

            //SKRZYNKA NA LISTY
            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                // The mailbox hangs just below the top profile; its X is chosen across the width
                // So, starting at the first field.
                SkrzynkaNaListy skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                double ySkrzynka = PktWstaw.Y + DRamy;
                double xSkrzynka = WyznaczXPolozeniaSkrzynka(PktStartBrama.X + wspKier * DRamy, skrzynka.GetSzerokoscSkrzynki, So, RodzajWzoru.pionowy, 0);
                skrzynka.pktWstawienia = new Point(xSkrzynka, ySkrzynka);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemBP.AddToList(skrzynka);
            }

            return elemBP;
        }
    }
}
