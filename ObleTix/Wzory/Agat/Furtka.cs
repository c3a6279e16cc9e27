/*
 * Builds the drawing of a single-leaf gate in the Agat vertical-bar pattern from decoded XML
 * parameters. The constructor sets frame depth, profiles, crossbar distances, the clear width So
 * between the stiles and the lock height Hk. It then fits the bar count and spacing so both side
 * gaps stay within a range, with extra room kept on the lock side. GetElementKonstrukcji reads
 * those fields to place stiles, crossbars, optional mounting channels, hinges, anchors, bars,
 * lock, catch and mailbox into one ElementKonstrukcji. Positions are measured from PktWstaw with Y
 * growing downward, so the bottom edge is at PktWstaw.Y + H.
 */
using ObleTix.Konstrukcje;
using System.Collections.Generic;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.Poprzeczki;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using System.Windows;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using Pozostale = ObleTix.Konstrukcje.Pozostale;

namespace ObleTix.Wzory.Agat
{
    class Furtka : AgatMain
    {
        /// <summary>
        /// Element filled by GetElementKonstrukcji; a new one is created on every call.
        /// </summary>
        ElementKonstrukcji elemFurtka;

        /// <summary>
        /// Set the first time PoliczRozstaw changes the bar count; if a second change is needed,
        /// the fit ends with ilPret = 0. Nothing resets it, so the count can change only once per
        /// instance.
        /// </summary>
        bool juzZmienianoIloscPretow;
        /// <summary>
        /// The order matters: LiczParametry needs the decoded fields, and PoliczPrety needs So and
        /// the starting spacing that LiczParametry sets.
        /// </summary>
        public Furtka(object xml)
        {          
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczPrety();
        }

        /// <summary>
        /// Starts with as many bars as whole spacings fit into So. Example: So = 1000 with spacing
        /// 112.2 gives 8 bars, since 9 × 112.2 = 1009.8 exceeds the width.
        /// </summary>
        private void PoliczPrety()
        {
            o1_ZakresMin = 42.5;
            o1_ZakresMax = 114.2;
            ilPret = (int)(So / rozstaw);
            PoliczRozstaw();
        }

        /// <summary>
        /// Recursive fit of spacing and bar count. Each pass centres the bars, so o1 = (So −
        /// (ilPret − 1) × rozstaw) / 2; So = 1000, 8 bars and 112.2 give (1000 − 785.4) / 2 =
        /// 107.3. Each 1 mm change of spacing moves o1 by (ilPret − 1) / 2.
        /// </summary>
        private void PoliczRozstaw()
        {
            o1 = System.Math.Round((So - (ilPret - 1) * rozstaw) / 2.0, 2);
            o1bis = o1;

            // Minimum value for o1bis, which is larger with the LAKQ lock.
            double przestrzenNaOdgiecie = 0.0;
            if (zamek == RodzajZamka.LAKQ)
                przestrzenNaOdgiecie = 107.5;
            else
                przestrzenNaOdgiecie = 97.5;

            // When the centred gap is too small, the bars are shifted: o1bis becomes exactly
            // przestrzenNaOdgiecie and o1 shrinks by the same delta, so o1 + o1bis is unchanged.
            // With LAKQ and o1 = 107.3, delta 0.2 gives o1 = 107.1 and o1bis = 107.5.
            if (o1bis < przestrzenNaOdgiecie)
            {
                double delta = System.Math.Round(przestrzenNaOdgiecie - o1, 2);
                o1 = System.Math.Round(o1 - delta, 2);
                o1bis = System.Math.Round(o1bis + delta, 2);
            }

            // The range check uses o1 after the shift, so the shift alone can push o1 below
            // o1_ZakresMin and cause a spacing change.
            if (o1 > o1_ZakresMax)
            {
                if (rozstaw >= 114.2)
                {
                    if(juzZmienianoIloscPretow)
                    {
                        // The fit gives up here; with ilPret = 0 the bar loop in
                        // GetElementKonstrukcji draws no bars.
                        ilPret = 0;
                        return;
                    }else
                    {
                        ilPret++;
                        rozstaw = 112.2; //i ustawic od poczatku rozstaw
                        juzZmienianoIloscPretow = true;
                    }                    
                }
                else
                    rozstaw += 1;

                // The recursive call recomputes o1 and o1bis from the new spacing; after it
                // returns, the lower check below sees the gap it left.
                PoliczRozstaw();
            }

            if (o1 < o1_ZakresMin)
            {
                // Together with the 114.2 limit above, this keeps the spacing between 108.2 and
                // 114.2, moving in 1 mm steps from 112.2 before a bar is added or removed.
                if (rozstaw <= 108.2)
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
                    rozstaw -= 1;

                PoliczRozstaw();
            }
        }

        /// <summary>
        /// Variants outside the switch keep whatever DRamy and profile values are already held.
        /// </summary>
        private void LiczParametry()
        {
            UstawProfilWypelnienia();
            switch (WariantAgat)
            {
                case WariantWypelnieniaAgat.v15_15:
                    DRamy = 40;
                    ProfilPoprzeczki = @"40x40x2.0";
                    PrzekrojKonstrukcji = @"40x40x2.0";
                    break;
                case WariantWypelnieniaAgat.v20_20:
                    DRamy = 30;
                    ProfilPoprzeczki = @"50x30x2.0";
                    PrzekrojKonstrukcji = @"50x30x2.0";
                    break;
                case WariantWypelnieniaAgat.v25_25:
                    DRamy = 30;
                    ProfilPoprzeczki = @"50x30x2.0";
                    PrzekrojKonstrukcji = @"50x30x2.0";
                    break;
                default:
                    break;
            }
            rozstaw = 112.2;
            wysPG = 150;
            // wysPG is the top crossbar's distance from the top edge, wysPG2 the further distance
            // to the additional crossbar, and wysPD the bottom crossbar's distance from the bottom
            // edge.
            wysPG2 = WariantAgat == WariantWypelnieniaAgat.v15_15 ? 235 : 250;
            wysPD = 100 + DRamy;
            WyznaczRodzajZawiasowFurtkaWzoryPionowe();
            // The hinge kind is set on the line before, then the hinge and stop spaces are read.
            DZawias = GetPrzestrzenNaZawias();
            DZamek = GetPrzestrzenNaZderzakFurtka();
            // So is what is left of L after the hinge space, the stop space and both stiles.
            // Example: L = 1200, DZawias 50, DZamek 40 and DRamy 40 give 1200 − 170 = 1030.
            So = L - (DZawias + DZamek + (2 * DRamy));

            // Mounting channels take another 20, matching the 20-wide channels drawn in
            // GetElementKonstrukcji.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                So -= 20;

            // With a closed end, the top and bottom crossbars move to 5 from the edges and the
            // additional crossbar distance grows by DRamy.
            if(CzyZakonczenieZamkniete)
            {
                //w tym przypadku mamy pusty prostokat
                wysPG = 5;
                wysPD = 5 + DRamy;

                wysPG2 = 230 + DRamy;
                if (WariantAgat != WariantWypelnieniaAgat.v15_15)
                {
                    wysPG2 = 245 + DRamy;
                }
            }

            // H1 is the straight stile height; with an arch the stiles start wysLuku below the
            // top.
            if (CzyLuk)
                H1 = H - (wysLuku);
            else
                H1 = H;

            // Hk is the lock height above the bottom edge: 1030 once H1 reaches the threshold,
            // otherwise reduced mm for mm. Example: open end with H1 = 1200 gives 1030 − 90 = 940.
            if(CzyZakonczenieZamkniete)
            {
                if (H1 < 1180)
                    Hk = 1030 - (1180 - H1);
                else
                    Hk = 1030;
            }
            else
            {
                if (H1 < 1290)
                    Hk = 1030 - (1290 - H1);
                else
                    Hk = 1030;
            }            
        }

        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemFurtka = new ElementKonstrukcji();
            if (!SprawdzPoprawnosc(ref elemFurtka))
            {
                elemFurtka.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemFurtka;
            }

            // xOffset is the left stile's left edge. It is moved by the hinge space when hinges
            // are on the left (L_UL, P_PO), otherwise by the stop space plus 20 for channels. Any
            // other direction leaves it at PktWstaw.X.
            double xOffset = PktWstaw.X;
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL || kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO)
            {
                xOffset = PktWstaw.X + DZawias;
            }
            else if(kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                xOffset = PktWstaw.X + DZamek;
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                    xOffset += 20;
            }
            // Stiles are H1 tall with their bottom at PktWstaw.Y + H, so their tops are at
            // PktWstaw.Y + H − H1, where the 15-high end caps are centred.
            ProfilLewy pl = new ProfilLewy
            {
                XWstaw = xOffset,
                DlugoscProfil = H1,
                SzerokoscProfil = DRamy,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y + H,
                PrzekrojProfil = PrzekrojKonstrukcji,
            };
            elemFurtka.AddToList(pl);
            ZakonczenieKsztaltownikowNOFPionowe zplp = new ZakonczenieKsztaltownikowNOFPionowe
            {
                pktWstawienia = new Point(xOffset + DRamy / 2, PktWstaw.Y + H - H1),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 15
            };
            elemFurtka.AddToList(zplp);
            ProfilPrawy pp = new ProfilPrawy {
                XWstaw = xOffset + DRamy + So,
                DlugoscProfil = H1,
                SzerokoscProfil = DRamy,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y + H,
                PrzekrojProfil = PrzekrojKonstrukcji,
            };
            elemFurtka.AddToList(pp);
            ZakonczenieKsztaltownikowNOFPionowe zppp = new ZakonczenieKsztaltownikowNOFPionowe
            {
                pktWstawienia = new Point(xOffset + DRamy + So + (DRamy / 2), PktWstaw.Y + H - H1),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 15
            };
            elemFurtka.AddToList(zppp);
            // Crossbars in this list go to every vertical bar; with a closed end the top and
            // bottom ones are left out.
            List<Poprzeczka> poprzeczkiKolizyjne = new List<Poprzeczka>();
            // The top crossbar is wysPG below the top edge, or below the arch when CzyLuk is set.
            Poprzeczka pgp = new PoprzeczkaGorna
            {
                Dp = So,
                Gp = DRamy,
                X = xOffset + DRamy,
                wysokoscMontazu = CzyLuk ? PktWstaw.Y + wysLuku + wysPG : PktWstaw.Y + wysPG,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = ProfilPoprzeczki,
            };
            elemFurtka.AddToList(pgp);
            if(!CzyZakonczenieZamkniete)
                poprzeczkiKolizyjne.Add(pgp);

            Poprzeczka p = new PoprzeczkaDolna
            {
                Dp = So,
                Gp = DRamy,
                X = xOffset + DRamy,
                wysokoscMontazu = PktWstaw.Y + H - wysPD,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = ProfilPoprzeczki,
            };
            elemFurtka.AddToList(p);
            if (!CzyZakonczenieZamkniete)
                poprzeczkiKolizyjne.Add(p);

            // Tall gates get a crossbar wysPG + wysPG2 below the top; closed ends use the lower
            // 1600 threshold.
            if (H > 1700 || (CzyZakonczenieZamkniete && H > 1600))
            {
                Poprzeczka pd = new PoprzeczkaDodatkowa
                {
                    Dp = So,
                    Gp = DRamy,
                    X = xOffset + DRamy,
                    wysokoscMontazu = CzyLuk ? PktWstaw.Y + wysLuku + wysPG + wysPG2 : PktWstaw.Y + wysPG + wysPG2,
                    RysowacWypelnienie = true,
                    PrzekrojProfilPoprzeczki = ProfilPoprzeczki,
                };
                elemFurtka.AddToList(pd);
                poprzeczkiKolizyjne.Add(pd);
            }

            // Optional extra crossbar wysPD2 above the bottom. With a closed end it is replaced by
            // one placed 200 + DRamy above the bottom crossbar.
            if (CzyDodatkowaPoprzeczka)
            {
                Poprzeczka pd = new PoprzeczkaDodatkowa
                {
                    Dp = So,
                    Gp = DRamy,
                    X = xOffset + DRamy,
                    wysokoscMontazu = PktWstaw.Y + H - wysPD2,
                    RysowacWypelnienie = true,
                    PrzekrojProfilPoprzeczki = ProfilPoprzeczki,
                };

                if (CzyZakonczenieZamkniete)
                {
                    pd = new PoprzeczkaDodatkowa
                    {
                        Dp = So,
                        Gp = DRamy,
                        X = xOffset + DRamy,
                        wysokoscMontazu = PktWstaw.Y + H - wysPD - 200 - DRamy, //jezeli prostokat pusty to pozioma tak samo jak dolna
                        RysowacWypelnienie = true,
                        PrzekrojProfilPoprzeczki = ProfilPoprzeczki,
                    };
                }

                elemFurtka.AddToList(pd);
                poprzeczkiKolizyjne.Add(pd);
            }
            // Two 20-wide channels at both outer edges of L, as tall as the stiles.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                CeownikMontazowyZawias c = new CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X,
                    DlugoscCeownik = H1,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = @"60x20",
                    RysowacWypelnienie = true,
                };
                elemFurtka.AddToList(c);

                CeownikMontazowyZawias c2 = new CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X + L - 20,
                    DlugoscCeownik = H1,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = @"60x20",
                    RysowacWypelnienie = true,
                };
                elemFurtka.AddToList(c2);
            }

            // Hinge x is the left edge for L_UL and P_PO, and the right edge PktWstaw.X + L
            // otherwise (ZawiasyPrawe). It moves inward by 20 for channels or by DZawias for
            // zawiasy180.
            Point zawiasL = new Point(0, 0);
            Point zawiasR = new Point(0, 0);
            bool ZawiasyPrawe = false;
            double xOffsetZawias = PktWstaw.X;
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL || kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO)
            {
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                    xOffsetZawias += 20;

                if(typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                    xOffsetZawias += DZawias;             
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                xOffsetZawias = PktWstaw.X + L;
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                    xOffsetZawias -= 20;

                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                    xOffsetZawias -= DZawias;
                ZawiasyPrawe = true;
            }
            // zawiasL is the upper hinge, centred on the top crossbar, and zawiasR the lower one,
            // centred on the bottom crossbar. A closed end puts them 200 from the top and bottom.
            zawiasL = new Point(xOffsetZawias, CzyLuk ? PktWstaw.Y + wysLuku + wysPG + (DRamy / 2) : PktWstaw.Y + wysPG + (DRamy / 2));
            zawiasR = new Point(xOffsetZawias, PktWstaw.Y + H - wysPD + (DRamy / 2));

            if (CzyZakonczenieZamkniete)
            { 
                zawiasL = new Point(xOffsetZawias, PktWstaw.Y + 200);
                zawiasR = new Point(xOffsetZawias, PktWstaw.Y + H - 200);
            }

            Zawias z = new Zawias
            {
                pktWstawienia = zawiasL,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = ZawiasyPrawe,
                PrzestrzenNaZawias = DZawias,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
            };
            elemFurtka.AddToList(z);
            Zawias z2 = new Zawias
            {
                pktWstawienia = zawiasR,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = ZawiasyPrawe,
                PrzestrzenNaZawias = DZawias,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
            };
            elemFurtka.AddToList(z2);

            // Glued hinges get an anchor at each hinge point.
            if(typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kzl = new Kotwa
                {
                    PktWstawienia = zawiasL,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = ZawiasyPrawe,
                };
                elemFurtka.AddToList(kzl);

                Kotwa kzp = new Kotwa
                {
                    PktWstawienia = zawiasR,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = ZawiasyPrawe,
                };
                elemFurtka.AddToList(kzp);
            }

            // pozostalo is the gap from the left stile to the first bar. With hinges on the left
            // it is o1, and the right (lock) gap is So − o1 − (ilPret − 1) × rozstaw = o1bis. With
            // the lock on the left it is o1bis, so the lock side always gets o1bis. Other
            // directions give 0.
            double pozostalo = 0;
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL || kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO)
                pozostalo = o1;
            else if(kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
                pozostalo = o1bis;

            double szerWypFurtki = So;
            LukWzoru lukWzoru;
            // An arch of height 150 over the clear width So; a height of 0 gives a flat top.
            if (CzyLuk)
                lukWzoru = new LukWzoru(150, szerWypFurtki, H);
            else
                lukWzoru = new LukWzoru(0, szerWypFurtki, H);

            for (int i = 0; i < ilPret; i++)
            {
                double WysKszt = 0;
                double przesunZLewejKrawedzi = 0;
                double delta = 0;
                double przeslo_x_srodek = xOffset + DRamy + (So / 2);
                double xKszt = xOffset + DRamy + pozostalo + (i * rozstaw);
                delta = WyznaczDeltaDlaRysowaniaPretow(xKszt, przeslo_x_srodek, TypElementu.Furtka, 0);

                // Half of So minus the bar's distance from the left stile, plus delta, which is
                // the offset from the opening centre; the arch gives the bar height at that point.
                przesunZLewejKrawedzi = (szerWypFurtki / 2) - (pozostalo + (i * rozstaw)) + delta;
                WysKszt = lukWzoru.LiczDlugoscProfiluWPozycji(przesunZLewejKrawedzi);

                // The bar end sits at the bar top, and the end chosen sets how much the bar is
                // shortened.
                ZakonczeniePreta z3 = new ZakonczeniePreta(new Point(xOffset + DRamy + pozostalo + (i * rozstaw), PktWstaw.Y + H - WysKszt));
                z3.grot = ZakonczeniePretow;
                z3 = z3.WybierzZakonczeniePreta();
                KsztaltownikPionowy kp = new KsztaltownikPionowy
                {
                    DlugoscKszt = (WysKszt) - z3.SkrocPretODlugosc(),
                    PoprzeczkiKolizyjne = poprzeczkiKolizyjne,
                    RysowacWypelnienie = true,
                    SzerokoscKszt = szerProfilWyp,
                    XWstaw = xOffset + DRamy + pozostalo + (i * rozstaw),
                    YDolnejKrawedziKszt = PktWstaw.Y + H,
                    Przekroj = ProfilWypelnienia,
                };

                if (CzyZakonczenieZamkniete)
                {
                    //w przypadku prostokata trzeba skrocic o 5mm na gorze i dole oraz po bokach dodatkowo
                    kp.DlugoscKszt -= 2 * DRamy + 10;
                    kp.YDolnejKrawedziKszt -= (DRamy + 5);
                }

                elemFurtka.AddToList(kp);

                // Bar ends are drawn only with an open end.
                if(!CzyZakonczenieZamkniete)
                    elemFurtka.AddToList(z3);
            }

            Point punktWstawieniaZamka = new Point(0, 0);
            Point punktWstawieniaChwytaka = new Point(0, 0);
            bool zamekPoPrawej = false;

            // The lock goes opposite the hinges. With hinges on the left it is on the right
            // stile's inner edge, and the catch is one stop space past the right stile. Otherwise
            // the lock is on the left stile's inner edge and the catch one stop space left of
            // xOffset. Both are Hk above the bottom.
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL || kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO)
            {
                zamekPoPrawej = true;
                punktWstawieniaZamka = new Point(xOffset + DRamy + So, PktWstaw.Y + H - Hk);
                punktWstawieniaChwytaka = new Point(xOffset + (DRamy * 2) + So + GetPrzestrzenNaZderzakFurtka(), punktWstawieniaZamka.Y);
            }
            else if(kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                punktWstawieniaZamka = new Point(xOffset + DRamy, PktWstaw.Y + H - Hk);
                punktWstawieniaChwytaka = new Point(xOffset - GetPrzestrzenNaZderzakFurtka(), punktWstawieniaZamka.Y);
            }

            Zamek zamek = new Zamek
            {
                czyElektrozaczep = CzyElektrozaczep,
                rodzajKlamki = klamka,
                rodzajZamka = this.zamek,
                zamekPoPrawej = zamekPoPrawej,
                pktWstawienia = punktWstawieniaZamka
            };
            elemFurtka.AddToList(zamek);
            ChwytakFurtki chwytak = new ChwytakFurtki
            {
                czyElektrozaczep = CzyElektrozaczep,
                rodzajZamka = this.zamek,
                zamekPoPrawej = zamekPoPrawej,
                pktWstawienia = punktWstawieniaChwytaka
            };
            elemFurtka.AddToList(chwytak);

            // By default the mailbox sits just below the top crossbar, with x from the shared
            // helper using pozostalo.
            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {                
                Pozostale.SkrzynkaNaListy skrzynka = new Pozostale.SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);                
                double ySkrzynki = CzyLuk ? PktWstaw.Y + wysLuku + wysPG + DRamy : PktWstaw.Y + wysPG + DRamy;
                double xSkrzynki = WyznaczXPolozeniaSkrzynka(xOffset + DRamy, skrzynka.GetSzerokoscSkrzynki, So, RodzajWzoru.pionowy, pozostalo);

                // For a closed end the height depends on H: from 1500 to 1600 and over 1800 it
                // goes 1450 above the bottom, from 1600 to 1800 it goes 5 below the additional
                // crossbar, and up to 1500 the default is kept.
                if(CzyZakonczenieZamkniete)
                {
                    if (H > 1500 && H <= 1600)
                    {
                        ySkrzynki = PktWstaw.Y + H - 1450;
                    }
                    else if (H > 1600 && H <= 1800)
                    {
                        ySkrzynki = PktWstaw.Y + DRamy + wysPG2 + 5;
                    }
                    else if (H > 1800)
                    {
                        ySkrzynki = PktWstaw.Y + H - 1450;
                    }
                }

                skrzynka.pktWstawienia = new Point(xSkrzynki, ySkrzynki);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemFurtka.AddToList(skrzynka);
            }

            return elemFurtka;
        }
    }  
}
