/*
 * Builds the drawing of a sliding gate. The constructor reads the XML parameters, derives the
 * dimensions, lays out the vertical bars and splits the infill into one to three fields, storing
 * each result in fields that GetElementKonstrukcji reads later. The bar layout step adjusts the
 * spacing and bar count recursively until the end margins fall inside a set range. The drawing
 * step adds the carrier, frame profiles, brace, crossbars, bars with end pieces, decorative X
 * inserts and the optional catch, lock and mailbox to one ElementKonstrukcji. Horizontal offsets
 * and widths are multiplied by a direction factor, so a left-opening gate is drawn as the mirror
 * of a right-opening one around the start point.
 */
using netDxf.Entities;
using netDxf.Tables;
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Poprzeczki;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Xml.Linq;

namespace ObleTix.Wzory.Jantar
{
    class BramaPrzesuwna : JantarMain
    {
        /// <summary>
        /// Created anew on each GetElementKonstrukcji call, so repeated calls do not pile elements
        /// onto an earlier result.
        /// </summary>
        private ElementKonstrukcji elemBP;

        //Do ustawień:
        private bool BramaZKlamka = false;

        #region Wyznaczenie rozstawu i ilości prętów
        /// <summary>
        /// Lets the spacing search change the bar count once; if a second change is needed the
        /// count becomes zero instead, which stops the search from adding and removing bars in
        /// turn.
        /// </summary>
        bool juzZmienianoIloscPretow = false;

        /// <summary>
        /// Widths of the second and third infill fields, used only when the gate is split into two
        /// or three fields.
        /// </summary>
        double szerPola2 = 0;
        double szerPola3 = 0;

        /// <summary>
        /// Bar counts for the three-field split: bars in the middle field and in each side field,
        /// not counting the two bars that become posts.
        /// </summary>
        int ilePretowSrodek = 0;
        int ilePretowPolaBoczne = 0;
        /// <summary>
        /// 1-based index of the bar replaced by a post in the two-field split; the drawing loop
        /// compares it as index - 1.
        /// </summary>
        int ktoryPretSrodkowy = 0;
        #endregion

        public BramaPrzesuwna(object xml)
        {

            // The order matters: PoliczPrety needs So from LiczParametry, and PoliczSzerokoscPol
            // needs the bar count, spacing and field count set by the calls before it.
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczPrety();
            PoliczIloscPol();
            PoliczSzerokoscPol();
        }

        /// <summary>
        /// +1 when opening to the right, -1 otherwise; X lengths and widths are multiplied by it so
        /// the gate grows from PktStartBrama.X in the opening direction.
        /// </summary>
        private int wspKier = 1;

        private void LiczParametry()
        {
            szerProfilWyp = 15;
            ProfilWypelnienia = "15x15";
            ProfilPoprzeczkaDodatkowa = "25x25x1.5";
            DPoprzeczkaDodatkowa = 25;
            // Starting bar spacing; PoliczRozstaw moves it in 1-unit steps between 110.2 and 114.2
            // and resets it here after changing the bar count.
            rozstaw = 112.2;

            BramaZKlamka = CzyRysowacZamekKlamkaBramyPrzesuwnej();
            // H1 is the height at the straight part of the top; with an arch, the arch rise is
            // taken off H.
            if (CzyLuk)
                H1 = H - wysLuku;
            else
                H1 = H;

            WyznaczPrzekrojKonstrukcjiBramaPrzesuwnaNOF_Pionowe();

            // So is the infill width between the front and end profiles; the bar layout and the
            // crossbar lengths all use it.
            So = WyznaczSzerokoscRysowaniaBramaPrzesuwna(L, Lc, BramaZKlamka, NajazdBP.ToString());
            Lprzeciwwaga = WyznaczDlugoscPrzeciwwagi((int)So, Wzor, false, "");
            PktStartBrama = WyznaczPunktStartowyBramaPrzesuwna(Lc, DRamy, BramaZKlamka);

            //dodatkowo:
            Hn = 80; // stoper
            // Ln is the full length of the carrier profile; Ld is the length of the lower profile,
            // which starts DRamy in from the start point.
            Ln = PoliczCalkowitaDlugoscBramyPrzesuwnej(false, "");
            Ld = Ln - DRamy;
            Hd = DRamy;
            // Hc is the front profile height above the carrier; Hko is the end profile height,
            // which also stands on the lower profile.
            Hc = H1 - Hn;
            Hko = H1 - Hn - Hd;

            Lz = 200;

            // Vertical offsets: wysPG from the top to the top crossbar, wysPD from the lower
            // profile up to the bottom crossbar, and wysPG2 from the top crossbar to the extra
            // crossbar.
            wysPG = 150;
            wysPD = 100 + DRamy;
            wysPG2 = DRamy + 97;

            // Lock height is 1030 from the top at full height and drops by as much as H1 falls
            // below 1380. Example: H 1200 without an arch gives 1030 - 180 = 850. Both the test
            // and the formula use H1.
            if (H1 < 1380)
            {
                Hk = 1030 - (1380 - H1);
            }
            else
            {
                Hk = 1030;
            }

            Hp = H + 100;
            // Without a drive the guide post is 80x80; with a drive it is 140x140, and Lp follows
            // the section size.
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

            // sprawdzam czy jadę w prawo czy w lewo
            if (kierunekOtwieraniaBP == KierunekOtwieraniaBP.P)
            {
                // w prawo
                wspKier = 1;
            }
            else
            {
                //w lewo
                wspKier = -1;
            }

            //podaje wysokość początkową do wyliczenia kąta naciągu
            double P = H1 - wysPG - (2 * DRamy) - Hn;

            // With Hd equal to DRamy, P equals the vertical gap between the brace's top point and
            // its bottom edge. Because P is a double, a zero Lprzeciwwaga with a positive P gives
            // π/2 rather than throwing.
            KatNaciagRadiany = Math.Atan(P / Lprzeciwwaga);
            KatNaciagStopnie = MathUtils.RadianyNaStopnie(KatNaciagRadiany);
        }

        #region metody do wyznaczenia prętów
        /// <summary>
        /// Centres ilPret bars at spacing rozstaw across So. Example: for So 1000, ilPret is 8 and
        /// o1 = (1000 - 7*112.2)/2 = 107.3, which is above 106, so the spacing becomes 113.2 and o1
        /// becomes 103.8, inside the range.
        /// </summary>
        public void PoliczRozstaw()
        {
            //ustawiam pozycję pierwszego pręta
            o1 = Math.Round((So - (ilPret - 1) * rozstaw) / 2, 2);
            // o1bis is the margin before the first bar and o1 the margin after the last bar; they
            // are equal until the lock adjustment below.
            o1bis = o1;

            double xMin = 0;
            if (zamek == RodzajZamka.LAKQ)
            {
                xMin = 122.5;
            }
            // A LAKQ lock needs at least 122.5 before the first bar, so the whole bar row is
            // shifted away from the lock. Example: with o1 at 100, o1bis becomes 122.5 and o1
            // becomes 77.5, so the total of the two margins is unchanged.
            if (o1bis < xMin)
            {
                double różnica = Math.Round(xMin - o1, 2);
                o1 = Math.Round(o1 - różnica, 2);
                o1bis = Math.Round(o1bis + różnica, 2);
            }
            // The range checks use o1, the far-end margin, so a lock shift can push it below the
            // minimum and trigger a further search.
            if (o1 > o1_ZakresMax)
            {
                // At the top of the spacing range, one bar is added and the spacing is reset;
                // otherwise the spacing is widened by 1.
                if (rozstaw >= 114.2)
                {
                    if (juzZmienianoIloscPretow)
                    {
                        // A second count change is refused: with ilPret at 0, the drawing loops
                        // draw no bars.
                        ilPret = 0;
                        return;
                    }

                    ilPret++;
                    rozstaw = 112.2;
                    juzZmienianoIloscPretow = true;
                }
                else
                    rozstaw++;
                // The recursive call recomputes o1 from the new values. After it returns, this
                // call still runs the lower-bound check below against the updated fields.
                PoliczRozstaw();
            }
            if (o1 < o1_ZakresMin)
            {
                // Mirror of the case above: at the bottom of the range one bar is removed,
                // otherwise the spacing is narrowed by 1.
                if (rozstaw <= 110.2)
                {
                    if (juzZmienianoIloscPretow)
                    {
                        ilPret = 0;
                        return;
                    }

                    ilPret--;
                    rozstaw = 112.2;
                    juzZmienianoIloscPretow = true;
                }
                else
                    rozstaw--;
                PoliczRozstaw();
            }
        }

        public void PoliczPrety()
        {
            o1_ZakresMin = 50;
            o1_ZakresMax = 106;
            // The first guess is the whole number of spacings that fit into So; PoliczRozstaw then
            // corrects it.
            ilPret = (int)(So / rozstaw);
            PoliczRozstaw();
        }
        #endregion

        public void PoliczIloscPol()
        {
            ilePol = 1;
            // Gates under 4500 have one field, gates from 4500 up to but not including 5000 have
            // two, and gates of 5000 and over have three.
            if (L >= 4500 && L < 5000)
            {
                ilePol = 2;
                return;
            }
            else if (L >= 5000)
            {
                ilePol = 3;
                return;
            }
        }

        public void PoliczSzerokoscPol()
        {
            //Szerokość wypełnień
            if (ilePol == 1)
                szerPola = (int)So;

            else if (ilePol == 2)
            {
                // Picks the bar that becomes the middle post. Both 8 bars and 9 bars give bar 5:
                // (9 + 1)/2 and 8/2 + 1.
                if (ilPret % 2 != 0)
                {
                    ktoryPretSrodkowy = (ilPret + 1) / 2;
                }
                else
                {
                    ktoryPretSrodkowy = (ilPret / 2) + 1;
                }
                // The first field runs from the infill start to the post's centre, minus half a
                // frame width. The second field is what remains after one DRamy for the post.
                szerPola = o1bis + ((ktoryPretSrodkowy - 1) * rozstaw) - DRamy / 2;
                szerPola2 = So - szerPola - DRamy;
            }

            else if (ilePol == 3)
            {
                // Two bars become posts, so the remaining ilPret - 2 are shared out. The remainder
                // decides which fields get the extra bars.
                int resztaZ = (ilPret - 2) % 3;

                if (resztaZ == 0)
                {
                    ilePretowSrodek = (ilPret - 2) / 3;
                    ilePretowPolaBoczne = ilePretowSrodek;
                }

                else if (resztaZ == 1)
                {
                    // Example: 12 bars leave 10, with remainder 1, so the middle gets 4 and each
                    // side gets (10 - 4)/2 = 3.
                    ilePretowSrodek = ((ilPret - 2) / 3) + 1;
                    ilePretowPolaBoczne = (ilPret - 2 - ilePretowSrodek) / 2;
                }

                else if (resztaZ == 2)
                {
                    // Example: 13 bars leave 11, with remainder 2, so the middle gets 3 and each
                    // side gets 4; 4 + 3 + 4 + 2 = 13.
                    ilePretowSrodek = (ilPret - 2) / 3;
                    ilePretowPolaBoczne = ilePretowSrodek + 1;
                }

                // The first field ends at the centre of the first post; the second field spans
                // post centre to post centre (middle bars + 1 spacings) minus one DRamy; the third
                // field takes the rest of So after both posts.
                szerPola = o1bis + (ilePretowPolaBoczne * rozstaw) - DRamy / 2;
                szerPola2 = ((ilePretowSrodek + 1) * rozstaw) - DRamy;
                szerPola3 = So - szerPola - szerPola2 - DRamy - DRamy;
            }
        }

        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemBP = new ElementKonstrukcji();
            // The real width is recorded before validation, so the fallback result below carries
            // it as well.
            DodajWartoscDoSlownikaZmienneElementy(elemBP, ZmienneElementy.RzeczywistaSzerokoscBP, So + Lc);
            // When the parameters fail the check, only the individual-design drawing is returned
            // and no gate parts are drawn.
            if (!SprawdzPoprawnosc(ref elemBP))
            {
                elemBP.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemBP;
            }


            // Catch for the lock is drawn only for a front run-on when there is a lock; the
            // X offset depends on the opening direction.
            if (NajazdBP == Najazd.OdCzola && zamek != RodzajZamka.brak)
            {
                var chwytak = new ChwytakBramyPS()
                {
                    pktWstawienia = new Point(
                        kierunekOtwieraniaBP == KierunekOtwieraniaBP.P ? PktStartBrama.X - 20 : PktStartBrama.X - 5,
                        PktStartBrama.Y + H - Hk),
                    SzerChwytak = 25,
                    WysChwytak = 185f
                };
                elemBP.AddToList(chwytak);
            }
            // The crossbars are collected here and handed to each bar and post as
            // PoprzeczkiKolizyjne.
            var poprzeczki = new List<Poprzeczka>();

            // Y grows downward: PktStartBrama.Y + H is the bottom edge. The 80-high carrier lies
            // there, and each part above it sits at a smaller Y.
            var pRGP = new ProfilNosny()
            {
                XWstaw = PktStartBrama.X,
                PrzekrojProfil = "80x80",
                DlugoscProfil = Ln * wspKier,
                RysowacWypelnienie = true,
                SzerokoscProfil = Hn,
                YDolnejKrawedzi = PktStartBrama.Y + H,
            };
            elemBP.AddToList(pRGP);
            // The lower profile rests on the carrier and starts one frame width in from the start,
            // behind the front profile.
            var pRDP = new ProfilDolny()
            {
                XWstaw = PktStartBrama.X + DRamy * wspKier,
                PrzekrojProfil = PrzekrojKonstrukcji,
                DlugoscProfil = (Ln - DRamy) * wspKier,
                RysowacWypelnienie = true,
                SzerokoscProfil = Hd,
                YDolnejKrawedzi = PktStartBrama.Y + H - Hn
            };
            elemBP.AddToList(pRDP);
            // The front profile stands on the carrier at the start point. Its width is signed, so
            // it extends in the opening direction.
            var pRCP = new ProfilCzolowy()
            {
                XWstaw = PktStartBrama.X,
                PrzekrojProfil = PrzekrojKonstrukcji,
                DlugoscProfil = Hc,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy * wspKier,
                YDolnejKrawedzi = PktStartBrama.Y + H - Hn
            };
            elemBP.AddToList(pRCP);
            var pRZDolne = new ZakonczenieKsztaltownikowNOFPionowe()
            {
                pktWstawienia = new Point(PktStartBrama.X + wspKier * DRamy / 2, PktWstaw.Y + H - H1),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 15
            };
            elemBP.AddToList(pRZDolne);


            // The end profile begins after the front profile and the infill width So. It stands on
            // the lower profile, so it is Hd shorter than the front profile.
            var pRKP = new ProfilKoncowy()
            {
                XWstaw = PktStartBrama.X + (DRamy + (int)So) * wspKier,
                PrzekrojProfil = PrzekrojKonstrukcji,
                DlugoscProfil = Hko,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy * wspKier,
                YDolnejKrawedzi = PktStartBrama.Y + H - Hn - Hd,
            };
            elemBP.AddToList(pRKP);
            var pRZKolejne = new ZakonczenieKsztaltownikowNOFPionowe()
            {
                pktWstawienia = new Point(PktStartBrama.X + (DRamy + (int)So) * wspKier + wspKier * DRamy / 2, PktWstaw.Y + H - H1),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 15
            };
            elemBP.AddToList(pRZKolejne);

            // The brace runs from the far end of the carrier up to a point just past the end
            // profile, below the top crossbar, at the angle computed in LiczParametry.
            var pRNP = new ProfilNaciag()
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
            elemBP.AddToList(pRNP);


            var pGR = new PoprzeczkaGorna()
            {
                X = PktStartBrama.X + DRamy * wspKier,
                PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                Gp = DRamy,
                Dp = (int)So * wspKier,
                wysokoscMontazu = CzyLuk ? PktStartBrama.Y + wysLuku + wysPG : PktStartBrama.Y + wysPG,
            };
            elemBP.AddToList(pGR);
            poprzeczki.Add(pGR);

            // The horizontal frame profile continues Lz beyond the end profile, at the height just
            // under the top crossbar.
            var pRCPozPoziomy = new ProfilRamyPoziomy
            {
                XWstaw = PktStartBrama.X + (2 * DRamy + (int)So) * wspKier,
                YDolnejKrawedzi = CzyLuk ? PktStartBrama.Y + wysLuku + wysPG + DRamy : PktStartBrama.Y + wysPG + DRamy,
                DlugoscProfil = Lz * wspKier,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
            };
            elemBP.AddToList(pRCPozPoziomy);

            var pSR = new PoprzeczkaSrodkowa()
            {
                X = PktStartBrama.X + DRamy * wspKier,
                PrzekrojProfilPoprzeczki = ProfilPoprzeczkaDodatkowa,
                RysowacWypelnienie = true,
                Gp = DPoprzeczkaDodatkowa,
                Dp = (int)So * wspKier,
                wysokoscMontazu = CzyLuk ? PktStartBrama.Y + wysLuku + wysPG + wysPG2 : PktStartBrama.Y + wysPG + wysPG2,
            };
            elemBP.AddToList(pSR);
            poprzeczki.Add(pSR);
            // The bottom crossbar sits wysPD above the lower profile's bottom edge.
            var pDR = new PoprzeczkaDolna()
            {
                X = PktStartBrama.X + DRamy * wspKier,
                PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                Gp = DRamy,
                Dp = (int)So * wspKier,
                wysokoscMontazu = PktStartBrama.Y + H - Hn - Hd - wysPD,
            };
            elemBP.AddToList(pDR);
            poprzeczki.Add(pDR);

            double szer = So;
            // The arc used for bar lengths spans So with a rise of 150 when the top is arched, or
            // 0 for a straight top. Its height is measured from the lower profile's top.
            var lw = CzyLuk ? new LukWzoru(150, szer, H - Hn - Hd) : new LukWzoru(0, szer, H - Hn - Hd);
            for (int i = 0; i < ilPret; i++)
            {
                double a = 0;
                double delta = 0;
                double srodek = (int)So / 2;
                // MojeX is the bar's offset from the infill start. The delta from
                // WyznaczDeltaDlaRysowaniaPretow is added to the horizontal distance from the
                // arc's centre that sets the bar length.
                double MojeX = o1bis + i * rozstaw;
                delta = WyznaczDeltaDlaRysowaniaPretow(MojeX, srodek, TypElementu.BramaPrzesuwna, 0);

                a = (szer / 2) - o1bis - (i * rozstaw) + delta; //odległość w poziomie od osi do punktu na łuku pręta
                var dlugPretakorekta = lw.LiczDlugoscProfiluWPozycji(a);
                // The end piece is placed at the bar's top. WybierzZakonczeniePreta may return a
                // different object, and that object is the one that is used.
                var zp = new ZakonczeniePreta(new Point(PktStartBrama.X + (wspKier * (DRamy + o1bis + i * rozstaw)), PktWstaw.Y + H - Hn - Hd - dlugPretakorekta))
                {
                    grot = ZakonczeniePretow
                };
                zp = zp.WybierzZakonczeniePreta();
                KsztaltownikPionowy kp;
                // These indices are the post bars. With 12 bars in three fields the sides hold 3
                // bars each, so the posts are bars 3 and 8 (0-based).
                if ((ilePol == 2 && i == ktoryPretSrodkowy - 1) || (ilePol == 3 && (i == ilePretowPolaBoczne || i == ilePretowPolaBoczne + ilePretowSrodek + 1)))
                {

                    //Przedłużenia
                    kp = new KsztaltownikPionowy()
                    {
                        DlugoscKszt = H1 - wysPG - Hn - Hd,
                        PoprzeczkiKolizyjne = poprzeczki,
                        RysowacWypelnienie = true,
                        SzerokoscKszt = DRamy * wspKier,
                        XWstaw = PktStartBrama.X + (wspKier * (DRamy + o1bis + i * rozstaw)),
                        YDolnejKrawedziKszt = PktWstaw.Y + H - Hn - Hd,
                        Przekroj = "40x40x2.0"
                    };
                    //Pręty nad słupami środkowymi
                    KsztaltownikPionowy kpBis = new KsztaltownikPionowy()
                    {
                        DlugoscKszt = dlugPretakorekta - (H1 - wysPG - Hn - Hd) - zp.SkrocPretODlugosc(),
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp * wspKier,
                        XWstaw = PktStartBrama.X + (wspKier * (DRamy + o1bis + i * rozstaw)),
                        YDolnejKrawedziKszt = PktWstaw.Y + H - H1 + wysPG,
                        Przekroj = ProfilWypelnienia
                    };
                    // Above each post, a normal infill bar continues from the top crossbar's
                    // level. Its length is the full bar length minus the post length and the
                    // end-piece shortening.
                    elemBP.AddToList(kpBis);


                }
                else
                {
                    // A regular bar runs up from the lower profile and is shortened by the length
                    // its end piece takes.
                    kp = new KsztaltownikPionowy()
                    {
                        DlugoscKszt = dlugPretakorekta - zp.SkrocPretODlugosc(),
                        PoprzeczkiKolizyjne = poprzeczki,
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp * wspKier,
                        XWstaw = PktStartBrama.X + (wspKier * (DRamy + o1bis + i * rozstaw)),
                        YDolnejKrawedziKszt = PktWstaw.Y + H - Hn - Hd,
                        Przekroj = ProfilWypelnienia
                    };
                }
                elemBP.AddToList(kp);
                elemBP.AddToList(zp);
            }
            // xs is the clear gap between neighbouring bars; xp and xk are the clear spaces before
            // the first bar and after the last bar. Example: spacing 113.2 gives xs = 113.2 - 15 =
            // 98.2.
            var xs = rozstaw - szerProfilWyp;
            var xp = o1bis - (szerProfilWyp / 2);
            var xk = So - (o1bis + (((ilPret - 1) * rozstaw) + szerProfilWyp / 2));
            for (int i = 0; i < ilPret; i++)
            {
                // If the space before the first bar is at least 70, an extra insert is centred one
                // spacing before the first gap. It is trimmed by xs - xp on the outer side, which
                // is the left side when wspKier is 1 and the right side otherwise, because the
                // drawing is mirrored.
                if (i == 0 && xp >= 70)
                {
                    if (wspKier == 1)
                    {
                        // The insert's Y is 48 below the top crossbar's lower level, near the
                        // middle of the 97-high band that wysPG2 leaves before the extra crossbar.
                        var ek = new ElementOzdobnyX
                        {
                            pktWstawienia = new Point(
                                PktStartBrama.X + (wspKier * (DRamy + o1bis + szerProfilWyp / 2 + xs / 2 - rozstaw)),
                                CzyLuk ? PktWstaw.Y + wysLuku + wysPG + DRamy + 48 : PktWstaw.Y + wysPG + DRamy + 48
                            ),

                            szerX = xs,
                            wysX = 97,
                            profil = "",
                            ucieciezLewej = xs - xp > 0 ? xs - xp : 0
                        };
                        elemBP.AddToList(ek);
                    }
                    else
                    {

                        var ek = new ElementOzdobnyX
                        {
                            pktWstawienia = new Point(
                                PktStartBrama.X + (wspKier * (DRamy + o1bis + szerProfilWyp / 2 + xs / 2 - rozstaw)),
                                CzyLuk ? PktWstaw.Y + wysLuku + wysPG + DRamy + 48 : PktWstaw.Y + wysPG + DRamy + 48
                            ),

                            szerX = xs,
                            wysX = 97,
                            profil = "",
                            ucieciezPrawej = xs - xp > 0 ? xs - xp : 0
                        };
                        elemBP.AddToList(ek);
                    }
                }
                // The insert after the last bar is drawn only if at least 70 is left; it is
                // trimmed on the outer side by xs - xk.
                if (i == ilPret - 1 && xk >= 70)
                {
                    if (wspKier == 1)
                    {
                        var ek = new ElementOzdobnyX
                        {
                            pktWstawienia = new Point(
                                PktStartBrama.X + (wspKier * (DRamy + o1bis + szerProfilWyp / 2 + xs / 2 + i * rozstaw)),
                                CzyLuk ? PktWstaw.Y + wysLuku + wysPG + DRamy + 48 : PktWstaw.Y + wysPG + DRamy + 48
                            ),

                            szerX = xs,
                            wysX = 97,
                            profil = "",
                            ucieciezPrawej = xs - xk > 0 ? xs - xk : 0
                        };
                        elemBP.AddToList(ek);
                    }
                    else
                    {
                        var ek = new ElementOzdobnyX
                        {
                            pktWstawienia = new Point(
                                PktStartBrama.X + (wspKier * (DRamy + o1bis + szerProfilWyp / 2 + xs / 2 + i * rozstaw)),
                                CzyLuk ? PktWstaw.Y + wysLuku + wysPG + DRamy + 48 : PktWstaw.Y + wysPG + DRamy + 48
                            ),

                            szerX = xs,
                            wysX = 97,
                            profil = "",
                            ucieciezLewej = xs - xk > 0 ? xs - xk : 0
                        };
                        elemBP.AddToList(ek);
                    }
                }
                else if (!(i == ilPret - 1 && xk < 70))
                {
                    // Normal insert in the gap after bar i. It is skipped only for the last bar
                    // when xk is below 70. The first bar gets one here as well as the extra insert
                    // before it.
                    var ek = new ElementOzdobnyX
                    {
                        pktWstawienia = new Point(
                            PktStartBrama.X + (wspKier * (DRamy + o1bis + szerProfilWyp / 2 + xs / 2 + i * rozstaw)),
                            CzyLuk ? PktWstaw.Y + wysLuku + wysPG + DRamy + 48 : PktWstaw.Y + wysPG + DRamy + 48
                        ),

                        szerX = xs,
                        wysX = 97,
                        profil = ""
                    };
                    elemBP.AddToList(ek);
                }
            }
            // The same check that set BramaZKlamka in LiczParametry.
            if (CzyRysowacZamekKlamkaBramyPrzesuwnej())
            {
                // The lock sits at the inner edge of the front profile, Hk above the bottom edge.
                // It is placed on the right when the gate is mirrored.
                var z = new Zamek()
                {
                    czyElektrozaczep = CzyElektrozaczep,
                    rodzajKlamki = klamka,
                    rodzajZamka = zamek,
                    zamekPoPrawej = !(wspKier == 1),
                    pktWstawienia = new Point(PktStartBrama.X + wspKier * DRamy, PktWstaw.Y + H - Hk),
                    ZamekBramyPrzesuwnej = true
                };
                elemBP.AddToList(z);
            }
            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                var skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                var ySkrzynki = CzyLuk ? PktWstaw.Y + wysLuku + wysPG + DRamy : PktWstaw.Y + wysPG + DRamy;
                // The mailbox X is worked out across the infill width, starting after the front
                // profile. Its Y is just under the top crossbar, dropped by the arch rise when the
                // top is arched.
                var xSkrzynki = WyznaczXPolozeniaSkrzynka(
                    PktStartBrama.X + (wspKier * DRamy),
                    skrzynka.GetSzerokoscSkrzynki, So,
                    RodzajWzoru.pionowy, 0);
                skrzynka.pktWstawienia = new Point(xSkrzynki, ySkrzynki);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemBP.AddToList(skrzynka);
            }

            return elemBP;

        }



    }
}
