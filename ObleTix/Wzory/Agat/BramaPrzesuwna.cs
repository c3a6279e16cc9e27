/*
 * Computes the dimensions of an Agat-pattern sliding gate from decoded XML parameters and turns
 * them into a list of drawable parts. The constructor fixes the order of work: parameters first,
 * then the count and spacing of vertical bars, then the number of panels and their widths, because
 * each step reads fields set by the step before. GetElementKonstrukcji then reads these shared
 * fields to place frame profiles, rails, bars, divider posts and the optional gripper, lock and
 * letterbox. Every X offset and width is multiplied by wspKier, so the opening direction mirrors
 * the whole drawing.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Poprzeczki;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.Wypelnienie;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Wzory.Agat;

namespace ObleTix.Wzory.Agat
{
    class BramaPrzesuwna:AgatMain
    {
        ElementKonstrukcji elemBP;
        bool BramaZKlamka = false;
        /// <summary>
        /// Lets PoliczRozstaw change the bar count only once per object; a second need to change it
        /// sets ilPret to 0 instead of searching further.
        /// </summary>
        bool juzZmienianoIloscPretow = false;
        /// <summary>
        /// Widths of the second and third panel, filled by PoliczSzerokoscPol only when the gate is
        /// split into two or three panels.
        /// </summary>
        double szerPola2, szerPola3;
        /// <summary>
        /// wspKier is +1 for direction P and -1 otherwise. ktoryPretSrodkowy is 1-based, and the
        /// ilePretow counts exclude the bars that become dividers.
        /// </summary>
        int ilePretowSrodek, ilePretowPolaBoczne, ktoryPretSrodkowy, wspKier = 1;
        
        public BramaPrzesuwna(Object xml)
        {
            // Order matters: PoliczPrety needs So and rozstaw from LiczParametry, and
            // PoliczSzerokoscPol needs ilPret, o1bis and rozstaw from PoliczPrety plus ilePol from
            // PoliczIloscPol.
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczPrety();
            PoliczIloscPol();
            PoliczSzerokoscPol();
        }
        private void LiczParametry()
        {
            UstawProfilWypelnienia();
            // Starting bar pitch; PoliczRozstaw moves it in steps of 1 and resets it to this value
            // when the bar count changes.
            rozstaw = 112.2;
            // H1 is the height without the arch rise; the straight frame parts are sized from it.
            if (CzyLuk)
                H1 = H - wysLuku;
            else H1 = H;
            BramaZKlamka = CzyRysowacZamekKlamkaBramyPrzesuwnej();
            WyznaczPrzekrojKonstrukcjiBramaPrzesuwnaNOF_Pionowe();
            So = WyznaczSzerokoscRysowaniaBramaPrzesuwna(L, Lc, BramaZKlamka, NajazdBP.ToString());
            Lprzeciwwaga = WyznaczDlugoscPrzeciwwagi((int)So, Wzor, false, "");
            PktStartBrama = WyznaczPunktStartowyBramaPrzesuwna(Lc, DRamy, BramaZKlamka);
            Hn = 80;
            Ln = PoliczCalkowitaDlugoscBramyPrzesuwnej(false, "");
            Ld = Ln - DRamy;
            Hd = DRamy;
            Hc = H1 - Hn;
            Hko = H1 - Hn - Hd;
            Lz = 200;
            wysPG = 150;
            wysPD = 100 + DRamy;
            wysPG2 = WariantAgat == 0 ? 235 : 250;
            // A closed ending moves the rails: the top rail almost to the top edge, the bottom
            // rail onto the lower profile, and the extra rail offset by DRamy, with a smaller base
            // for frames thicker than 40.
            if (CzyZakonczenieZamkniete)
            {
                wysPG = 5;
                wysPD = DRamy;
                wysPG2 = 230 + DRamy;
                if(DRamy > 40 && WariantAgat == 0)
                    wysPG2 = 220 + DRamy;
                else if (DRamy > 40 && WariantAgat != 0)
                    wysPG2 = 225 + DRamy;
            }

            // Hk is the lock height measured up from the bottom. It stays 1030 unless H1 is below
            // the threshold, then drops by the shortfall; e.g. H1 = 1200 gives 1030 - 40 = 990
            // when closed and 1030 - 180 = 850 when open.
            if (CzyZakonczenieZamkniete)
            {
                if (H1 < 1240)
                    Hk = 1030 - (1240 - H1);
                else
                    Hk = 1030;
            }
            else
            {
                if (H1 < 1380)
                    Hk = 1030 - (1380 - H1);
                else Hk = 1030;
            }

            Hp = H + 100;
            // Without a drive the guide post is 80x80, raised to 140x140 only for closed endings
            // with L of 5000 or more; with a drive it is 140x140.
            if (NapedBramy != RodzajNapeduBramy.Naped) // inne niż napęd
            {
                PrzekrojSlupaProwadzacego = "80x80";
                Lp = 80;
                if (CzyZakonczenieZamkniete && L >= 5000)
                {
                    PrzekrojSlupaProwadzacego = "140x140";
                    Lp = 140;
                }
            }
            else
            {
                PrzekrojSlupaProwadzacego = "140x140";
                Lp = 140;
            }
            if (kierunekOtwieraniaBP == KierunekOtwieraniaBP.P)
                wspKier = 1;
            else
                wspKier = -1;
            // Vertical span for the diagonal brace, from below the top rail down to the carrier
            // profile; e.g. H1 = 1500, wysPG = 150, DRamy = 40, Hn = 80 gives 1190, and the angle
            // is the arctangent of that over Lprzeciwwaga.
            double katDla5 = H1 - wysPG - (2 * DRamy) - Hn;
            KatNaciagRadiany = Math.Atan(katDla5 / Lprzeciwwaga);
            KatNaciagStopnie = MathUtils.RadianyNaStopnie(KatNaciagRadiany);
        }

        // wylicza rozstaw między profilami wypełnienia
        public void PoliczRozstaw()
        {
            // o1 is the margin left on each side when ilPret bars at pitch rozstaw are centred in
            // So; e.g. So = 2000 with 17 bars at 112.2 gives (2000 - 16 * 112.2) / 2 = 102.4.
            o1 = Math.Round((So - (ilPret - 1) * rozstaw) / 2, 2);
            // o1bis is the margin before the first bar and drives bar positions; it equals o1
            // unless a LAKQ lock needs more room.
            o1bis = o1;
            double o1tmp = 0;
            if (zamek == RodzajZamka.LAKQ)
            {
                o1tmp = 122.5;
            }
            // For LAKQ the first margin must be at least 122.5. The difference moves from o1 to
            // o1bis, so pitch and total width stay the same; e.g. 102.4 becomes o1bis = 122.5 and
            // o1 = 82.3, and that o1 is then checked against the limits.
            if (o1bis < o1tmp)
            {
                double roznica = Math.Round(o1tmp - o1, 2);
                o1 = Math.Round(o1-roznica, 2);
                o1bis = Math.Round(o1bis+roznica, 2);
            }
            // Margin too wide: widen the pitch by 1 and recompute. Once the pitch is at or above
            // 114.2, add one bar at the base pitch instead. Each recursive call recomputes o1 and
            // o1bis from scratch, including the LAKQ shift.
            if (o1 > o1_ZakresMax)
            {
                if (rozstaw >= 114.2) // powyżej normy, zwiększam ilość pretów, zmieniam rozstaw pretów
                {
                    // The bar count was already changed once, so ilPret = 0 ends the search and
                    // leaves no bars for the drawing loop.
                    if (juzZmienianoIloscPretow)
                    {
                        ilPret = 0;
                        return;
                    }
                    else
                    {
                        ilPret++;
                        rozstaw = 112.2;
                        juzZmienianoIloscPretow = true;
                    }
                }
                else
                {
                    rozstaw++;
                }
                PoliczRozstaw();
            }
            // Mirror of the case above for a margin under the minimum: narrow the pitch until it
            // is at or below 110.2, then remove one bar at the base pitch.
            if (o1 < o1_ZakresMin)
            {
                if (rozstaw <= 110.2) // poniżej normy, zmniejszam ilość pretów, zmieniam rozstaw pretów
                {
                    if (juzZmienianoIloscPretow)
                    {
                        ilPret = 0;
                        return;
                    }
                    else
                    {
                        ilPret--;
                        rozstaw = 112.2;
                        juzZmienianoIloscPretow = true;
                    }
                    
                }
                else
                {
                    rozstaw--;
                }
                
                PoliczRozstaw();
            }            
        }

        // wylicza ile bedzie pretów w zależności od dlugosci konstrukcji
        public void PoliczPrety()
        {
            // Allowed range of the side margin o1 that PoliczRozstaw aims for.
            o1_ZakresMin = 50;
            o1_ZakresMax = 106;
            // The initial count is the whole number of pitches that fit in So, e.g. 2000 / 112.2 =
            // 17.8 gives 17; PoliczRozstaw then corrects both count and pitch.
            ilPret = (int)(So / rozstaw);
            PoliczRozstaw();
        }

        // czy powinny byc dzielone na poszczegolne pola 
        public void PoliczIloscPol()
        {
            // The panel count depends only on L: under 4500 gives one panel, 4500 up to 5000 gives
            // two, and 5000 or more gives three.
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

        // w zależności od ilości pól bierze pod uwagę potrzebny rozstaw profili wypełnienia i wylicza szerokość poszczegolnych pól
        public void PoliczSzerokoscPol()
        {
            if (ilePol == 1) // jedno pole
            {
                szerPola = (int)So;
            }
            else if (ilePol == 2) // dwa pola
            {
                // 1-based number of the bar that becomes the divider: the middle one for an odd
                // count (17 gives 9), or the first one past the middle for an even count (18 gives
                // 10).
                if (ilPret % 2 != 0)
                {
                    ktoryPretSrodkowy = (ilPret + 1) / 2;
                }
                else // parzsyta ilość 
                {
                    ktoryPretSrodkowy = ilPret / 2 + 1;
                }

                // The first panel runs from the frame to the divider's centre line, less half a
                // frame width. The second panel takes the rest of So, less one frame width for the
                // divider.
                szerPola = o1bis + (ktoryPretSrodkowy - 1) * rozstaw - (DRamy / 2);
                szerPola2 = So - szerPola - DRamy;

            }
            else if (ilePol == 3) // trzy pola
            {
                // Two bars become dividers, and the other ilPret - 2 are split into two side
                // panels and a middle panel. A remainder of 1 goes to the middle, a remainder of 2
                // to both sides; e.g. 17 bars give 5/5/5 with dividers at indices 5 and 11, 18
                // give 5/6/5, and 19 give 6/5/6.
                int modulo = (ilPret - 2) % 3;
                if ( modulo == 0)
                {
                    ilePretowSrodek = (ilPret - 2) / 3;
                    ilePretowPolaBoczne = ilePretowSrodek;
                }
                else if (modulo == 1)
                {
                    ilePretowSrodek = (ilPret - 2) / 3 + 1;
                    ilePretowPolaBoczne = (ilPret - 2 - ilePretowSrodek) / 2;
                }
                else if (modulo == 2)
                {
                    ilePretowSrodek = (ilPret - 2) / 3;
                    ilePretowPolaBoczne = ilePretowSrodek + 1;
                }
                // The first panel ends at the first divider (index ilePretowPolaBoczne), less half
                // a frame width. The middle spans ilePretowSrodek + 1 pitches between divider
                // centres, less one frame width. The third takes what is left of So after both
                // divider widths.
                szerPola = o1bis + ilePretowPolaBoczne * rozstaw - (DRamy / 2);
                szerPola2 = (ilePretowSrodek+1) * rozstaw - DRamy;
                szerPola3 = So - szerPola - szerPola2 - DRamy * 2;
            }

        }
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            // A new element is built on each call. The real width So + Lc is recorded before
            // validation, so it is present even when the gate cannot be drawn.
            elemBP = new ElementKonstrukcji();
            DodajWartoscDoSlownikaZmienneElementy(elemBP, ZmienneElementy.RzeczywistaSzerokoscBP, So + Lc);
            // When validation fails, only the individual-design placeholder is drawn and none of
            // the parts below.
            if (!SprawdzPoprawnosc(ref elemBP))    // jezeli sa bledy to przerwanie rysowania
            {
                elemBP.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemBP;
            }
            // Rysowanie ,wsadzanie do Listy rysujacej elementu konstrukcji

            if (NajazdBP == Najazd.OdCzola
                && zamek != RodzajZamka.brak)
            {
                // The gripper is drawn only for front entry with a lock. It is placed at lock
                // height Hk from the bottom, and its X offset depends on direction.
                Konstrukcje.PozostaleKonstrukcja.ChwytakBramyPS chw = new Konstrukcje.PozostaleKonstrukcja.ChwytakBramyPS()
                {
                    pktWstawienia = new Point(kierunekOtwieraniaBP == KierunekOtwieraniaBP.P ? PktStartBrama.X - 20 : PktStartBrama.X - 5, PktStartBrama.Y + H - Hk),
                    SzerChwytak = 25,
                    WysChwytak = 185
                };
                elemBP.AddToList(chw);
            }
            List<Poprzeczka> konstrukcjeKolizyjne = new List<Poprzeczka>();
            // Y grows downwards: the carrier profile sits on the bottom edge (start Y plus H) and
            // runs the full length Ln, and the profiles that follow are stacked on top of it.
            ProfilRamy p1 = new ProfilNosny()
            {
                XWstaw = PktStartBrama.X,
                PrzekrojProfil = "80x80x.40",
                DlugoscProfil = Ln * wspKier,
                RysowacWypelnienie = true,
                SzerokoscProfil = Hn,
                YDolnejKrawedzi = PktStartBrama.Y + H
            };
            elemBP.AddToList(p1);
            // The lower frame profile lies on the carrier, starts after the front post and is
            // DRamy shorter.
            ProfilRamy p2 = new ProfilDolny()
            { 
                XWstaw = PktStartBrama.X + DRamy * wspKier,
                PrzekrojProfil = PrzekrojKonstrukcji,
                DlugoscProfil = (Ln - DRamy) * wspKier,
                RysowacWypelnienie = true, SzerokoscProfil = Hd,
                YDolnejKrawedzi = PktStartBrama.Y + H - Hn,
            };
            elemBP.AddToList(p2);
            // The front post rises Hc from the top of the carrier, which brings it up to H1. For
            // wspKier = -1 its SzerokoscProfil is negative, so it extends leftwards.
            ProfilRamy p3 = new ProfilCzolowy()
            {
                XWstaw = PktStartBrama.X,
                PrzekrojProfil = PrzekrojKonstrukcji,
                DlugoscProfil = Hc,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy * wspKier,
                YDolnejKrawedzi = PktStartBrama.Y + H - Hn,
            };
            elemBP.AddToList(p3);

            // End cap centred on the front post at the top of the straight part, H - H1 below the
            // start Y.
            ZakonczenieKsztaltownikowNOFPionowe zakLewePion = new ZakonczenieKsztaltownikowNOFPionowe()
            {
                pktWstawienia = new Point(PktStartBrama.X + DRamy * wspKier/2, PktWstaw.Y + H - H1),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 15,
            };
            elemBP.AddToList(zakLewePion);

            // The end post sits So past the front post and rises Hko from the lower profile. With
            // a closed ending it is shortened by 5 + DRamy, which is the closed-ending wysPG of 5
            // plus one frame thickness.
            ProfilRamy p4 = new ProfilKoncowy()
            {
                XWstaw = PktStartBrama.X + (DRamy + (int)So) * wspKier,
                PrzekrojProfil = PrzekrojKonstrukcji,
                DlugoscProfil = Hko,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy * wspKier,
                YDolnejKrawedzi = PktStartBrama.Y + H - Hn - Hd,
            };
            if (CzyZakonczenieZamkniete)
                p4.DlugoscProfil -= 5 + DRamy;
            elemBP.AddToList(p4);

            ZakonczenieKsztaltownikowNOFPionowe zakPrawePion = new ZakonczenieKsztaltownikowNOFPionowe()
            {
                pktWstawienia = new Point(PktStartBrama.X + (DRamy + (int)So) * wspKier + wspKier * DRamy / 2, PktWstaw.Y + H - H1),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 15,
            };

            // The right cap and the horizontal extension Lz are drawn only for an open ending; a
            // closed ending lengthens the top rail instead.
            if(!CzyZakonczenieZamkniete)
                elemBP.AddToList(zakPrawePion);

            // Diagonal brace from the far end of Ln up to a point past the end post, one frame
            // thickness below the top rail, at the angle computed in LiczParametry.
            ProfilRamy ram1 = new ProfilNaciag()
            {
                XWstaw = PktStartBrama.X + Ln * wspKier,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = 40,
                YDolnejKrawedzi = PktStartBrama.Y + H - Hn - Hd,
                Xgora = PktStartBrama.X + (2 * DRamy + (int)So) * wspKier,
                Ygora = PktStartBrama.Y + H - H1 + wysPG + DRamy,
                katNaciag = KatNaciagRadiany,
                wspK = wspKier,
            };
            elemBP.AddToList(ram1);
            Poprzeczka pop1 = new PoprzeczkaGorna()
            {
                X = PktStartBrama.X + DRamy * wspKier,
                PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                Gp = DRamy,
                Dp = (int)So * wspKier,
                wysokoscMontazu = CzyLuk ? PktStartBrama.Y + wysLuku + wysPG : PktStartBrama.Y + wysPG,
            };
            elemBP.AddToList(pop1);
            // A closed top rail runs Lz + DRamy further, past the end post. Only the open one goes
            // into the collision list handed to the bars.
            if(CzyZakonczenieZamkniete)
                pop1.Dp += (Lz + DRamy)*wspKier;
            if (!CzyZakonczenieZamkniete)
                konstrukcjeKolizyjne.Add(pop1);
            ProfilRamyPoziomy profRam1 = new ProfilRamyPoziomy()
            {
                XWstaw = PktStartBrama.X + (2 * DRamy + (int)So) * wspKier,
                YDolnejKrawedzi = CzyLuk ? PktStartBrama.Y + wysLuku + wysPG + DRamy : PktStartBrama.Y + wysPG + DRamy,
                DlugoscProfil =  Lz * wspKier,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
            };
            if (!CzyZakonczenieZamkniete)
                elemBP.AddToList(profRam1);
            // The bottom rail sits wysPD above the lower profile and is drawn and used for
            // collisions only with an open ending.
            Poprzeczka pop2 = new PoprzeczkaDolna()
            {
                X = PktStartBrama.X + DRamy * wspKier,
                PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                Gp = DRamy,
                Dp = (int)So * wspKier,
                wysokoscMontazu = PktStartBrama.Y + H - Hn - Hd - wysPD,
            };
            if (!CzyZakonczenieZamkniete)
            {
                elemBP.AddToList(pop2);
                konstrukcjeKolizyjne.Add(pop2);
            }
            // The extra rail sits wysPG2 below the top rail and is drawn only for tall gates: H
            // over 1700, or over 1600 with a closed ending.
            if (H > 1700 || (CzyZakonczenieZamkniete && H > 1600))
            {
                Poprzeczka pop3 = new PoprzeczkaDodatkowa()
                {
                    X = PktStartBrama.X + DRamy * wspKier,
                    PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji,
                    RysowacWypelnienie = true,
                    Gp = DRamy,
                    Dp = (int)So * wspKier,
                    wysokoscMontazu = CzyLuk ? PktStartBrama.Y + wysLuku + wysPG + wysPG2 : PktStartBrama.Y + wysPG + wysPG2,
                };
                elemBP.AddToList(pop3);
                konstrukcjeKolizyjne.Add(pop3);
            }


            double dlProfilu = So;

            // An arch over span So, with rise 150 (or flat when there is no arch) and base height
            // H - Hn - Hd, gives each bar its length from its horizontal position.
            LukWzoru luk = CzyLuk ? new LukWzoru(150, dlProfilu, H - Hn - Hd) : new LukWzoru(0, dlProfilu, H - Hn - Hd);
            for (int i = 0; i < ilPret; i++)
            {

                double dlInd;          //dlInd - dlugość profilu indywidualnego
                double dXLuk = 0;
                double deltaDlaPreta = 0;
                // Ssr uses integer division of the truncated width, e.g. So = 2001.6 gives 1000.
                double Ssr = (int)So / 2;
                double Xpreta = o1bis + i * rozstaw;
                deltaDlaPreta = WyznaczDeltaDlaRysowaniaPretow(Xpreta, Ssr, TypElementu.BramaPrzesuwna);
                // The bar's signed distance from the span centre, corrected by the helper's delta,
                // is what the arch uses to give this bar's length.
                dXLuk = (dlProfilu / (double)2) - o1bis - (i * rozstaw) + deltaDlaPreta;
                dlInd = luk.LiczDlugoscProfiluWPozycji(dXLuk);
                // The bar tip sits dlInd above the lower profile. WybierzZakonczeniePreta may
                // return a different object, so the variable is reassigned.
                ZakonczeniePreta zakonczeniePreta = new ZakonczeniePreta(new Point(PktStartBrama.X + wspKier*(DRamy + o1bis + (i * rozstaw)), PktWstaw.Y + H - Hn - Hd - dlInd));
                {
                    zakonczeniePreta.grot = ZakonczeniePretow;
                }
                zakonczeniePreta = zakonczeniePreta.WybierzZakonczeniePreta();
                KsztaltownikPionowy k1;
                // Divider positions match PoliczSzerokoscPol: index ktoryPretSrodkowy - 1 for two
                // panels, and indices ilePretowPolaBoczne and ilePretowPolaBoczne +
                // ilePretowSrodek + 1 for three.
                if ((ilePol == 2 && i == ktoryPretSrodkowy-1) || (ilePol == 3 && (i == ilePretowPolaBoczne || i == (ilePretowPolaBoczne + ilePretowSrodek + 1))))
                {
                    // A divider is a frame-section post up to the top rail, plus a filling-profile
                    // piece above it (k2) for the rest of dlInd less the tip shortening. With a
                    // closed ending the post loses DRamy and the piece is not drawn.
                    k1 = new KsztaltownikPionowy()
                    {
                        DlugoscKszt = H1 - wysPG - Hn - Hd,
                        PoprzeczkiKolizyjne = konstrukcjeKolizyjne,
                        RysowacWypelnienie = true,
                        SzerokoscKszt = DRamy * wspKier,
                        XWstaw = PktStartBrama.X + wspKier * (DRamy + o1bis + (i * rozstaw)),
                        YDolnejKrawedziKszt = PktWstaw.Y + H - Hn - Hd,
                        Przekroj = PrzekrojKonstrukcji,
                    };
                    if (CzyZakonczenieZamkniete)
                        k1.DlugoscKszt -= DRamy;
                    KsztaltownikPionowy k2 = new KsztaltownikPionowy()
                    {
                        DlugoscKszt = dlInd - (H1 -wysPG - Hn - Hd) - zakonczeniePreta.SkrocPretODlugosc(),                      
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp * wspKier,
                        XWstaw = PktStartBrama.X + wspKier * (DRamy + o1bis + (i * rozstaw)),
                        YDolnejKrawedziKszt = PktWstaw.Y + H - H1 + wysPG,
                        Przekroj = ProfilWypelnienia,
                    };
                    if(!CzyZakonczenieZamkniete)
                        elemBP.AddToList(k2);
                }
                else
                {
                    // Ordinary bar: the full arch length less the tip shortening, shortened by a
                    // further DRamy + 5 for a closed ending.
                    k1 = new KsztaltownikPionowy()
                    {
                        DlugoscKszt = dlInd - zakonczeniePreta.SkrocPretODlugosc(),
                        PoprzeczkiKolizyjne = konstrukcjeKolizyjne,
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp * wspKier,
                        XWstaw = PktStartBrama.X + wspKier * (DRamy + o1bis + (i * rozstaw)),
                        YDolnejKrawedziKszt = PktWstaw.Y + H - Hn - Hd,
                        Przekroj = ProfilWypelnienia,
                    };
                    if (CzyZakonczenieZamkniete)
                        k1.DlugoscKszt -= DRamy + 5;
                    
                }

                elemBP.AddToList(k1);
                elemBP.AddToList(zakonczeniePreta);

            }


            // dodatkowe elementy dla bramy z zamkiem
            if (CzyRysowacZamekKlamkaBramyPrzesuwnej())
            {
                // Zamek klamka
                bool _zamPrzesuwnyPS = wspKier == 1 ? false : true;

                // zamekPoPrawej is true when wspKier is -1. The lock sits right after the front
                // post, at height Hk above the bottom.
                Konstrukcje.PozostaleKonstrukcja.Zamek zam = new Konstrukcje.PozostaleKonstrukcja.Zamek()
                {
                    czyElektrozaczep = CzyElektrozaczep,
                    rodzajKlamki = klamka,
                    rodzajZamka = zamek,
                    zamekPoPrawej = _zamPrzesuwnyPS,
                    pktWstawienia = new Point(PktStartBrama.X + wspKier * DRamy, PktWstaw.Y + H - Hk),
                    ZamekBramyPrzesuwnej = true,
                };
                elemBP.AddToList(zam);
            }
            // Skrzynka pocztowa
            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);

                // Default letterbox height is just below the top rail, shifted down by the arch
                // rise when there is an arch.
                double ySkrzynki = CzyLuk ? PktWstaw.Y + wysLuku + wysPG + DRamy : PktWstaw.Y + wysPG + DRamy;
               
                double	xSkrzynki = WyznaczXPolozeniaSkrzynka
                    (PktStartBrama.X + wspKier * DRamy, 
                    skrzynka.GetSzerokoscSkrzynki, 
                    So, 
                    RodzajWzoru.pionowy, 
                    0);

                // Closed endings override the height by range of H: over 1500 up to 1600, and over
                // 1800, place it 1450 above the bottom edge; over 1600 up to 1800 places it DRamy
                // + wysPG2 + 5 below the top. At 1500 or less the default stays.
                if (CzyZakonczenieZamkniete)
                {
                    if(H > 1500 && H <= 1600)
                        ySkrzynki = PktWstaw.Y + H - 1450;
                    else if(H > 1600 && H <= 1800)
                        ySkrzynki = PktWstaw.Y + DRamy + wysPG2 + 5;
                    else if(H > 1800)
                        ySkrzynki = PktWstaw.Y + H - 1450;
                }

                skrzynka.pktWstawienia = new Point(xSkrzynki, ySkrzynki);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemBP.AddToList(skrzynka);
            }



            return elemBP;
        }
    }
}
