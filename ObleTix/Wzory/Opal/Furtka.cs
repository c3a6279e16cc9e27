/*
 * Builds the drawing of a single-leaf gate as one ElementKonstrukcji: a frame, a top crossbar, a
 * row of vertical bars, a decorative panel, hinges, a lock with its catch and an optional mailbox.
 * The constructor decodes the XML parameters, fixes the profile sizes and the clear width So
 * between the side frames, and then runs a fitting loop that picks the bar count ilPret and
 * spacing rozstaw. That loop also sets the edge gaps o1 and o1bis. GetElementKonstrukcji reads
 * only those fields, so the constructor must finish before any drawing is requested. Hinge side
 * and lock side are swapped according to kierunekOtwierania.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Poprzeczki;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using System.Collections.Generic;
using System.Windows;

namespace ObleTix.Wzory.Opal
{
    /// <summary>
    /// Gate variant of the Opal pattern; all sizes come from inherited fields filled by
    /// DekodujParametryXML and from the values set in LiczParametry.
    /// </summary>
    class Furtka : OpalMain
    {
        /// <summary>
        /// Rebuilt on every GetElementKonstrukcji call and passed by ref to the validity check, so
        /// each call returns a new element.
        /// </summary>
        ElementKonstrukcji elemFurtka;
        /// <summary>
        /// Allows the bar count to change at most once per instance; a second change request in
        /// PoliczRozstaw gives up and sets ilPret to 0.
        /// </summary>
        bool juzZmienianoIloscPretow=false;
        /// <summary>
        /// Order matters: LiczParametry needs the decoded L, H and lock type, and PoliczPrety needs
        /// So and rozstaw from LiczParametry.
        /// </summary>
        public Furtka(object xml)
        {
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczPrety();
        }

        /// <summary>
        /// Sets the allowed range for the edge gap o1 and starts from as many bars as fit at the
        /// current spacing.
        /// </summary>
        void PoliczPrety()
        {
            o1_ZakresMin = 42.5;
            o1_ZakresMax = 114.2;
            // Truncating division, e.g. So = 1000 with rozstaw 112.2 gives 8 bars, because 9 ×
            // 112.2 = 1009.8 would exceed So.
            ilPret = (int)(So / rozstaw);
            PoliczRozstaw();
        }

        /// <summary>
        /// Recursive fit: it computes the two edge gaps, shifts part of one gap to the other on the
        /// lock side, then nudges rozstaw by 1 or changes ilPret once until o1 falls inside
        /// [o1_ZakresMin, o1_ZakresMax].
        /// </summary>
        void PoliczRozstaw()
        {
            // Symmetric gap rounded to 2 decimals, e.g. So = 1000, 8 bars, 112.2: (1000 − 7 ×
            // 112.2) / 2 = 107.3.
            o1 = System.Math.Round((So - (ilPret - 1) * rozstaw) / 2.0,2);
            o1bis = o1;
            double dodatkowaKorekta = 0;
            if (zamek == RodzajZamka.LAKQ)
            {
                dodatkowaKorekta = 107.5;
            }
            else
            {
                dodatkowaKorekta = 97.5;

            }

            // Raises o1bis to the lock-dependent minimum and takes the same amount from o1, so o1
            // + o1bis is unchanged; e.g. LAKQ with o1 = 107.3 gives korekta 0.2, o1 = 107.1, o1bis
            // = 107.5.
            if (o1bis < dodatkowaKorekta)
            {
                double korekta = System.Math.Round(dodatkowaKorekta - o1,2);
                o1 = System.Math.Round(o1 - korekta,2);
                o1bis = System.Math.Round(o1bis + korekta,2);
            }


            // The range checks use o1, which after the lock correction may be the smaller of the
            // two gaps.
            if (o1 > o1_ZakresMax)
            {
                if (rozstaw>= 114.2)
                {
                    // ilPret = 0 makes the bar loop in GetElementKonstrukcji draw no bars.
                    if (juzZmienianoIloscPretow)
                    {
                        ilPret = 0;
                        return;
                    }
                    // One more bar with the spacing reset to its starting value; the recursive
                    // call recomputes the gaps.
                    ilPret = ilPret + 1;
                    rozstaw = 112.2;
                    juzZmienianoIloscPretow = true;
                }
                else
                {
                    rozstaw = rozstaw + 1;
                }

                // The recursive call rewrites o1, o1bis, rozstaw and ilPret, and the lower-bound
                // check below then runs on those recomputed field values.
                PoliczRozstaw();
            }

            if (o1 < o1_ZakresMin)
            {
                // Below the lower limit the fit first shrinks the spacing by 1 and only drops a
                // bar once rozstaw has reached 108.2 or less.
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
        /// Fixes the gate profile sizes and the starting spacing, then derives the clear width So
        /// and the lock height Hk from L and H.
        /// </summary>
        void LiczParametry()
        {
            szerProfilWyp = 15.0;
            DRamy = 40;
            ProfilWypelnienia = "15x15x1.0";
            PrzekrojKonstrukcji = "40x40x2.0";
            
            rozstaw = 112.2;
            WyznaczRodzajZawiasowFurtkaWzoryPionowe();
            DZawias = GetPrzestrzenNaZawias();
            DZamek = GetPrzestrzenNaZderzakFurtka();
            // Clear width between the two side frames: total width minus hinge space, lock space
            // and two 40 mm frames.
            So = L - (DZawias + DZamek + 2 * DRamy);

            if (typMontazuFurtkaBrama==TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                // The channel mounting takes another 20 out of the clear width, matching the 20
                // added to X and the 20-wide channels drawn at both ends.
                So = So - 20;
            }

            // Piecewise lock height measured up from the bottom edge: e.g. H = 1200 gives 960, H =
            // 1300 gives 1030, H = 1400 gives 920 and H = 1600 gives 1030.
            if (H< 1270)
            {
                Hk = 1030 - (1270-H);
            }else if ((H>=1270) && (H <= 1310))
            {
                Hk = 1030;
            }else if ((H> 1310) && (H < 1510))
            {
                Hk = 1030 - (1510 - H);
            }else if (H>=1510)
            {
                Hk = 1030;
            }

            odsunYDol = 5;
            odsunYGora = 5;
        }

        /// <summary>
        /// Assembles all parts in leaf coordinates that start at PktWstaw, with Y growing downward
        /// so that PktWstaw.Y + H is the bottom edge.
        /// </summary>
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemFurtka = new ElementKonstrukcji();

            List<Poprzeczka> CalaListaPoprzeczek = new List<Poprzeczka>();

            // When the parameters fail validation, only a placeholder drawing is returned and no
            // parts are built.
            if (!SprawdzPoprawnosc(ref elemFurtka))
            {
                elemFurtka.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemFurtka;
            }

            double X = PktWstaw.X;

            // Left edge of the leaf frame: after the hinge space when hinges are on the left,
            // after the lock space (plus 20 for channels) when the lock is on the left; for any
            // other direction X stays at PktWstaw.X.
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                X = PktWstaw.X + DZawias;
            }else if ((kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO) || (kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL))
            {
                X = PktWstaw.X + DZamek;
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                {
                    X = X + 20;
                }
            }


            ProfilLewy profLewy = new ProfilLewy()
            {
                XWstaw = X,
                DlugoscProfil = H,
                SzerokoscProfil = DRamy,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y + H,
                PrzekrojProfil = PrzekrojKonstrukcji
            };
            elemFurtka.AddToList(profLewy);

            // Right side frame sits right after the clear width So, so the leaf spans X to X +
            // 2·DRamy + So.
            ProfilPrawy profPrawy = new ProfilPrawy()
            {
                XWstaw = X + DRamy + So,
                DlugoscProfil = H,
                SzerokoscProfil = DRamy,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y + H,
                PrzekrojProfil = PrzekrojKonstrukcji

            };
            elemFurtka.AddToList(profPrawy);

            ProfilDolny profDolny = new ProfilDolny()
            {
                XWstaw = X + DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H- odsunYDol,
                DlugoscProfil = So,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy

            };
            elemFurtka.AddToList(profDolny);

            // The crossbar sits below the top frame and the decorative space, so the bars only run
            // under it.
            PoprzeczkaGorna poprzeczkaGorna = new PoprzeczkaGorna()
            {
                X = X + DRamy,
                Dp = So,
                Gp = 25,
                PrzekrojProfilPoprzeczki = "25x25x1.5",
                RysowacWypelnienie = true,
                wysokoscMontazu = PktWstaw.Y + odsunYGora + DRamy + wysPrzestrzenElOzd
            };
            elemFurtka.AddToList(poprzeczkaGorna);

            ProfilGorny profGorny = new ProfilGorny()
            {
                XWstaw = X + DRamy,
                YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy,
                DlugoscProfil = So,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy

            };
            elemFurtka.AddToList(profGorny);

            // The optional crossbar is also collected in CalaListaPoprzeczek, which every bar
            // receives as its list of crossing crossbars.
            if (CzyDodatkowaPoprzeczka)
            {
                PoprzeczkaDodatkowa poprzeczkaDodatkowa = new PoprzeczkaDodatkowa()
                {
                    Dp = So,
                    Gp = DRamy,
                    X = X + DRamy,
                    wysokoscMontazu = PktWstaw.Y + H - wysPD2,
                    RysowacWypelnienie = true,
                    PrzekrojProfilPoprzeczki = ProfilPoprzeczki
                };

                elemFurtka.AddToList(poprzeczkaDodatkowa);
                CalaListaPoprzeczek.Add(poprzeczkaDodatkowa);

            }

            // The first bar starts at the gap on the hinge side: o1 when hinges are on the left,
            // o1bis when the lock is on the left, and 0 for any other direction.
            double odsunWypelnienia = 0;
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                odsunWypelnienia = o1;
            }else if ((kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO) || (kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL))
            {
                odsunWypelnienia = o1bis;
            }

            // Bar length: H minus both vertical offsets, the two frames, the decorative space and
            // the 25 mm top crossbar.
            double golymiKawalkamiWysokosc = H - odsunYDol - odsunYGora - 2 * DRamy - wysPrzestrzenElOzd - 25;
            double tymczasowa1 = szerProfilWyp;
            string tymczasowa2 = ProfilWypelnienia;

            // Bars are spaced by rozstaw from the chosen edge gap; with ilPret 0 none are drawn.
            for (int i = 0; i < ilPret; i++)
            {
                KsztaltownikPionowy wypelnienie = new KsztaltownikPionowy()
                {
                    DlugoscKszt = golymiKawalkamiWysokosc,
                    RysowacWypelnienie = true,
                    SzerokoscKszt = tymczasowa1,
                    XWstaw = X + DRamy + odsunWypelnienia + i * rozstaw,
                    YDolnejKrawedziKszt = PktWstaw.Y + H - DRamy - odsunYDol,
                    Przekroj = tymczasowa2,
                    PoprzeczkiKolizyjne = CalaListaPoprzeczek
                };

                elemFurtka.AddToList(wypelnienie);
            }

            // The decorative element is centred horizontally on the clear width.
            OpalElOzd elemOzd = new OpalElOzd(new Point(X + DRamy + So / 2, PktWstaw.Y + 215));
            elemFurtka.AddToList(elemOzd);

            // The two 25 mm posts sit on either side of the decorative space, centred on So.
            ProfilRamyPionowy profilOzd1 = new ProfilRamyPionowy()
            {
                XWstaw = X + DRamy + So / 2 - szerPrzestrzenElOzd / 2 - 25,
                DlugoscProfil = (int)wysPrzestrzenElOzd,
                YDolnejKrawedzi = PktWstaw.Y + DRamy + odsunYGora + wysPrzestrzenElOzd,
                PrzekrojProfil = "25x25x1.5",
                RysowacWypelnienie = true,
                SzerokoscProfil = 25
            };
            elemFurtka.AddToList(profilOzd1);

            ProfilRamyPionowy profilOzd2 = new ProfilRamyPionowy()
            {
                XWstaw = X + DRamy + So / 2 + szerPrzestrzenElOzd / 2,
                DlugoscProfil = (int)wysPrzestrzenElOzd,
                YDolnejKrawedzi = PktWstaw.Y + DRamy + odsunYGora + wysPrzestrzenElOzd,
                PrzekrojProfil = "25x25x1.5",
                RysowacWypelnienie = true,
                SzerokoscProfil = 25
            };
            elemFurtka.AddToList(profilOzd2);


            // Length of each horizontal filler between a side frame and a decor post: (So − decor
            // width − two 25 mm posts) / 2.
            double scPoziomaDlugosc = (So - szerPrzestrzenElOzd - 2 * 25) / 2;



            ProfilRamyPoziomy pp1 = new ProfilRamyPoziomy()
            {
                XWstaw = X + DRamy,
                DlugoscProfil = scPoziomaDlugosc,
                PrzekrojProfil = "15x15x1.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = 15,
                YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy + 90 + 13.5 + 15
            };
            elemFurtka.AddToList(pp1);

            ProfilRamyPoziomy pp2 = new ProfilRamyPoziomy()
            {
                XWstaw = X + DRamy,
                DlugoscProfil = scPoziomaDlugosc,
                PrzekrojProfil = "15x15x1.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = 15,
                YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy + 208 + 13.5 + 15
            };
            elemFurtka.AddToList(pp2);

            // Starts at the right frame with a negative length, so it mirrors pp1 leftward from
            // that edge.
            ProfilRamyPoziomy pp3 = new ProfilRamyPoziomy()
            {
                XWstaw = X + DRamy + So,
                DlugoscProfil = -scPoziomaDlugosc,
                PrzekrojProfil = "15x15x1.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = 15,
                YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy + 90 + 13.5 + 15
            };
            elemFurtka.AddToList(pp3);

            ProfilRamyPoziomy pp4 = new ProfilRamyPoziomy()
            {
                XWstaw = X + DRamy + So,
                DlugoscProfil = -scPoziomaDlugosc,
                PrzekrojProfil = "15x15x1.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = 15,
                YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy + 208 + 13.5 + 15
            };
            elemFurtka.AddToList(pp4);

            // Channel mounting adds a 20-wide channel at each outer end of the full width L.
            if (typMontazuFurtkaBrama==TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                CeownikMontazowyZawias cmz1 = new CeownikMontazowyZawias()
                {
                    XWstaw = PktWstaw.X,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemFurtka.AddToList(cmz1);

                CeownikMontazowyZawias cmz2 = new CeownikMontazowyZawias()
                {
                    XWstaw = PktWstaw.X + L - 20,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemFurtka.AddToList(cmz2);
            }

            Point pktWstawienia1 = new Point(0, 0);
            Point pktWstawienia2 = new Point(0, 0);

            bool czyZawiasyPrawe = false;
            double przesuniecieZawias = PktWstaw.X;

            // Hinges go on the outer edge of the hinge side, moved inward by 20 for channels or by
            // DZawias for 180° hinges, 200 from the top and the bottom.
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                {
                    przesuniecieZawias += 20;
                }

                if (typMontazuFurtkaBrama==TypMontazuFurtkaBrama.zawiasy180)
                {
                    przesuniecieZawias += DZawias;
                }

                pktWstawienia1 = new Point(przesuniecieZawias, PktWstaw.Y + 200);
                pktWstawienia2 = new Point(przesuniecieZawias, PktWstaw.Y + H - 200);


            }else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                przesuniecieZawias = PktWstaw.X + L;
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                {
                    przesuniecieZawias -= 20;
                }

                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                {
                    przesuniecieZawias -= DZawias;
                }

                czyZawiasyPrawe = true;

                pktWstawienia1 = new Point(przesuniecieZawias, PktWstaw.Y + 200);
                pktWstawienia2 = new Point(przesuniecieZawias, PktWstaw.Y + H - 200);
            }

        
            Zawias zawias1 = new Zawias()
            {
                pktWstawienia = pktWstawienia1,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = czyZawiasyPrawe,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias
            };
            elemFurtka.AddToList(zawias1);

            Zawias zawias2 = new Zawias()
            {
                pktWstawienia = pktWstawienia2,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = czyZawiasyPrawe,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias
            };
            elemFurtka.AddToList(zawias2);


            // Glued hinges also get an anchor at each of the two hinge points.
            if (typMontazuFurtkaBrama==TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kotwa1 = new Kotwa()
                {
                    PktWstawienia = pktWstawienia1,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = czyZawiasyPrawe
                };
                elemFurtka.AddToList(kotwa1);

                Kotwa kotwa2 = new Kotwa()
                {
                    PktWstawienia = pktWstawienia2,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = czyZawiasyPrawe
                };
                elemFurtka.AddToList(kotwa2);
            }

            Point pktWstawienia3 = new Point(0, 0);
            Point pktWstawienia4 = new Point(0, 0);
            bool czyZamekPrawy = false;

            // The lock sits on the leaf edge opposite the hinges at height Hk from the bottom; the
            // catch is placed across the lock space from it.
            double przestrzenNaZamek = GetPrzestrzenNaZderzakFurtka();

            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                czyZamekPrawy = true;
                pktWstawienia3 = new Point(X + DRamy + So, PktWstaw.Y + H - Hk);
                pktWstawienia4 = new Point(X + DRamy + DRamy + So + przestrzenNaZamek, pktWstawienia3.Y);
            }else if ((kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO) || (kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL))
            {
                pktWstawienia3 = new Point(X + DRamy, PktWstaw.Y + H - Hk);
                pktWstawienia4 = new Point(X - przestrzenNaZamek, pktWstawienia3.Y);

            }

           

            Zamek zamekFurtki = new Zamek()
            {
                czyElektrozaczep = CzyElektrozaczep,
                rodzajKlamki = this.klamka,
                rodzajZamka = this.zamek,
                zamekPoPrawej = czyZamekPrawy,
                pktWstawienia = pktWstawienia3
            };
            elemFurtka.AddToList(zamekFurtki);

            ChwytakFurtki chwytakFurtki = new ChwytakFurtki()
            {
                czyElektrozaczep=this.CzyElektrozaczep,
                rodzajZamka = this.zamek,
                zamekPoPrawej=czyZamekPrawy,
                pktWstawienia=pktWstawienia4
            };
            elemFurtka.AddToList(chwytakFurtki);

            // The mailbox hangs under the top frame, its X chosen within the clear width.
            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                double wysokoscMontazuSkrzynki = PktWstaw.Y + DRamy + odsunYGora;
                double XSkrzynki = WyznaczXPolozeniaSkrzynka(X + DRamy, skrzynka.GetSzerokoscSkrzynki, So, RodzajWzoru.pionowy);

                skrzynka.pktWstawienia = new System.Windows.Point(XSkrzynki, wysokoscMontazuSkrzynki);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;

                elemFurtka.AddToList(skrzynka);
            }
            

            return elemFurtka;


        }

    }
}
