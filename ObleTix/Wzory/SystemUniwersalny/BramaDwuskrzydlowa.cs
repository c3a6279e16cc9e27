/*
 * Builds the drawing of a symmetric two-leaf swing gate with vertical infill bars. The constructor
 * decodes the XML parameters, works out the fixed dimensions and bar spacing, and picks the bar
 * count. GetElementKonstrukcji then validates the gate. If it is valid, it lays out the stiles,
 * caps, crossbars, hinges, optional mounting channels, bars, lock, catch and mailbox into a new
 * ElementKonstrukcji. Bar settings are given only for leaf widths 2000 and 2250. Y grows downward
 * from PktWstaw.Y, the top of the gate, so the bottom edge is PktWstaw.Y+H.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Poprzeczki;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using System;
using System.Collections.Generic;
using System.Windows;

namespace ObleTix.Wzory.SystemUniwersalny
{
    /// <summary>
    /// Chains to the parameterless base constructor, so no dispatch on element type happens here.
    /// It inherits the shared fields (L, H, PktWstaw, ilPret, o1 and others) and SprawdzPoprawnosc.
    /// </summary>
    class BramaDwuskrzydlowa : SystemUniwersalnyMain
    {
        /// <summary>
        /// Recreated on every GetElementKonstrukcji call and returned to the caller. A later call
        /// replaces the field but does not touch an element returned earlier.
        /// </summary>
        private ElementKonstrukcji elemBD;
        public BramaDwuskrzydlowa(object xml)
        {
            // The order matters: LiczParametry needs the decoded L, H and options, and PoliczPrety
            // reads the half-width SsL that LiczParametry derives.
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczPrety();
        }

        private void LiczParametry()
        {           
            UstawProfilWypelnienia();
            odsunYDol = 5;
            odsunYGora = 5;
            // The stile width of 40 and crossbar height of 35 feed every X and Y offset used when
            // drawing.
            DRamy = 40;
            DPoprzeczki = 35;
            ProfilPoprzeczki = "35x35x1.2";
            PrzekrojKonstrukcji = "40x40x2.0";
            WyznaczRodzajZawiasowBDWzoryPionowe();
            // A spacing of 107.8 for a 4000 input width gives 17 bars centred in the 1920 opening
            // (see PoliczPrety). Every other width uses 110.
            if (L == 4000)
            {
                rozstaw = 107.8;
            }
            else
            {
                rozstaw = 110;
            }
            SMiedzySkrzydl = 25;
            DZawias = 65;
            // The input width is split into two equal leaves, and L is then enlarged to the
            // overall width with the gap and both hinge spaces. Example: L=4000 gives SsL=2000,
            // then L=2000*2+25+65*2=4155.
            SsL = L / 2;
            SsP = SsL;
            L = (int)(SsL * 2 + SMiedzySkrzydl + DZawias * 2);
            // Each leaf's infill opening is its width minus two 40-wide stiles, so 2000 gives
            // 1920.
            SoL = SsL - DRamy * 2;
            SoP = SoL;
            // With an arch only the outer stiles are shortened by the arch height; the inner
            // stiles keep the full H.
            if (CzyLuk)
            {
                H1 = H - wysLuku;
            }
            else
            {
                H1 = H;
            }
            wysPG = 200;
            wysPD = 200;
            // The extra crossbar sits 300 plus two crossbar heights plus the bottom offset above
            // the bottom edge: 300+70+5=375.
            wysPD2 = 300 + 2 * DPoprzeczki + odsunYDol;
            // The lock and catch points are placed 1020 above the bottom edge.
            Hk = 1020;
            // The 30x30 closing angle is chosen when a drive is fitted, or when the gate is
            // prepared for one with zamek equal to zero. Every other case takes 60x41, and the
            // angle spans the full height H.
            if (NapedBramy == RodzajNapeduBramy.Naped || (NapedBramy == RodzajNapeduBramy.PodNaped && zamek == 0))
            {
                LKatownikDomyk = 30;
                ProfilKatownikDomyk = "30x30";
            }
            else
            {
                LKatownikDomyk = 60;
                ProfilKatownikDomyk = "60x41";
            }
            HkatownikDomyk = H;
        }
        /// <summary>
        /// Sets the first-bar offset and bar count as centring gives them. For 2000:
        /// (1920-16*107.8)/2=97.6 with 17 bars. For 2250: (2170-18*110)/2=95 with 19 bars. Other
        /// widths leave o1, o1bis and ilPret unchanged, and SprawdzPoprawnosc rejects the gate
        /// while ilPret is 0.
        /// </summary>
        private void PoliczPrety()
        {
            if (SsL == 2000)
            {
                o1 = 97.6;
                o1bis = 97.6;
                ilPret = 17;
            }
            else if (SsL == 2250)
            {
                o1 = 95;
                o1bis = 95;
                ilPret = 19;
            }
        }
        /// <summary>
        /// Centres ilPret bars in the opening with an equal margin o1=(SoL-(ilPret-1)*rozstaw)/2,
        /// rounded to 2 decimals. When a lock is drawn and the margin is below the threshold, the
        /// shortfall moves from o1 to o1bis. o1bis then equals the threshold and the sum stays the
        /// same. Example, non-LAKQ: o1=95 gives poprawka=2.5, o1=92.5 and o1bis=97.5.
        /// </summary>
        private void PoliczRozstaw()
        {
            o1 = Math.Round((SoL - (ilPret - 1) * rozstaw) / 2, 2);
            o1bis = o1;
            // jeżeli zamek z przodu i delikatna korekta co do rozstawu 
            if (RysujZamekBramaDwuskrzydlowa())
            {
                double zaDuzo = 0;
                if(zamek == RodzajZamka.LAKQ)
                {
                    zaDuzo = 107.5;
                }
                else
                {
                    zaDuzo = 97.5;
                }
                if (o1bis < zaDuzo )
                {
                    double poprawka = Math.Round(zaDuzo - o1,2);
                    o1 = Math.Round(o1 - poprawka,2);
                    o1bis = Math.Round(o1bis + poprawka,2);
                }
            }
        }
        /// <summary>
        /// The drive crossbar position wysPD+100+DRamy=340 is recorded before validation, so it is
        /// present on the failure path too. On that path only the individual-design drawing is
        /// added.
        /// </summary>
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemBD = new ElementKonstrukcji();
            if (NapedBramy != RodzajNapeduBramy.Reczna)
            {
                DodajWartoscDoSlownikaZmienneElementy(elemBD, ZmienneElementy.PolozeniePoprzeczkiNapedowej, wysPD + 100 + DRamy);
            }
            if (!SprawdzPoprawnosc(ref elemBD))
            {
                elemBD.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemBD;
            }
            // The left leaf starts after the hinge space, with its outer stile at x1 and its inner
            // stile at x1+DRamy+SoL. The leaf spans x1 to x1+SsL, for example 65 to 2065 when
            // PktWstaw.X=0 and L=4155.
            double x1 = PktWstaw.X + DZawias;
            // The outer stile uses H1 so it stops under an arch, with its bottom fixed at the gate
            // bottom. Its cap is placed at the stile's top, PktWstaw.Y+H-H1.
            ProfilRamy p1 = new ProfilZewSL()
            {
                XWstaw = x1,
                DlugoscProfil = H1,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H,
            };
            elemBD.AddToList(p1);
            ZaslepkaUniwersalny z1 = new ZaslepkaUniwersalny()
            {
                pktWstawienia = new Point(x1 + DRamy / 2, PktWstaw.Y + H - H1),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 5
            };
            elemBD.AddToList(z1);
            // The inner stile is full height, so its cap sits at PktWstaw.Y.
            ProfilRamy p2 = new ProfilWewSL()
            {
                XWstaw = x1 + DRamy + SoL,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H,
            };
            elemBD.AddToList(p2);
            ZaslepkaUniwersalny z2 = new ZaslepkaUniwersalny()
            {
                pktWstawienia = new Point(x1 + DRamy + SoL + DRamy / 2, PktWstaw.Y),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 5
            };
            elemBD.AddToList(z2);
            // Only the extra crossbar goes into this list, which the bars receive as
            // PoprzeczkiKolizyjne. The top and bottom crossbars are already outside the bar
            // length.
            List<Poprzeczka> osPoprzeczki = new List<Poprzeczka>();
            Poprzeczka poprz1 = new PoprzeczkaGorna()
            {
                Dp = SoL,
                Gp = DPoprzeczki,
                X = x1 + DRamy,
                wysokoscMontazu = PktWstaw.Y + odsunYGora,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
            };
            elemBD.AddToList(poprz1);
            // The bottom crossbar's top edge is 40 above the gate bottom, and the bars stand on
            // it.
            Poprzeczka poprz3 = new PoprzeczkaDolna()
            {
                Dp = SoL,
                Gp = DPoprzeczki,
                X = x1 + DRamy,
                wysokoscMontazu = PktWstaw.Y + H - DPoprzeczki - odsunYDol,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = ProfilPoprzeczki
            };
            elemBD.AddToList(poprz3);
            Poprzeczka poprz4 = new PoprzeczkaDodatkowa()
            {
                Dp = SoL,
                Gp = DPoprzeczki,
                X = x1 + DRamy,
                wysokoscMontazu = PktWstaw.Y + H - wysPD2,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
            };
            elemBD.AddToList(poprz4);
            osPoprzeczki.Add(poprz4);
            // The hinge X starts at the outer left end. It moves 20 inward for channel mounting,
            // matching the channel width below, or the full 65 hinge space for 180° hinges.
            double x12 = PktWstaw.X;
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                x12 += 20;
            }
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
            {
                x12 += DZawias;
            }
            // The top hinge is 200 below the top edge and the bottom hinge is 200 above the bottom
            // edge.
            Point pkZawGore1 = new Point(
                x12,
                PktWstaw.Y + wysPG
                );
            Point pkZawDol1 = new Point(
                x12,
                PktWstaw.Y + H - wysPD
                );
            Zawias zaw1L = new Zawias()
            {
                pktWstawienia = pkZawGore1,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = false,
                PrzestrzenNaZawias = DZawias,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                ZawiasWspawany = CzyZawiasWspawany
            };
            elemBD.AddToList(zaw1L);
            // Glued hinges also get an anchor at the same point, with the same side flag.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kot1 = new Kotwa()
                {
                    PktWstawienia = pkZawGore1,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false
                };
                elemBD.AddToList(kot1);
            }
            Zawias zaw2L = new Zawias()
            {
                pktWstawienia = pkZawDol1,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = false,
                PrzestrzenNaZawias = DZawias,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                ZawiasWspawany = CzyZawiasWspawany
            };
            elemBD.AddToList(zaw2L);
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kot2 = new Kotwa()
                {
                    PktWstawienia = pkZawDol1,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false
                };
                elemBD.AddToList(kot2);
            }
            // x2 is the left edge of the right outer stile. Example, L=4155 and PktWstaw.X=0:
            // x2=4050, and the inner stile's left edge x2+DRamy-SsP=2090 leaves the 25 gap after
            // the left leaf's 2065.
            double x2 = PktWstaw.X + L - DZawias - DRamy;
            ProfilRamy p3 = new ProfilZewSP()
            {
                XWstaw = x2,
                DlugoscProfil = H1,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H,
            };
            elemBD.AddToList(p3);
            ZaslepkaUniwersalny z3 = new ZaslepkaUniwersalny()
            {
                pktWstawienia = new Point(x2 + DRamy / 2, PktWstaw.Y + H - H1),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 5
            };
            elemBD.AddToList(z3);
            ProfilRamy p4 = new ProfilWewSP()
            {
                XWstaw = x2 + DRamy - SsP,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H,
            };
            elemBD.AddToList(p4);
            ZaslepkaUniwersalny z4 = new ZaslepkaUniwersalny()
            {
                pktWstawienia = new Point(x2 + DRamy - SsP + DRamy / 2, PktWstaw.Y),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 5
            };
            elemBD.AddToList(z4);
            List<Poprzeczka> osPoprzeczki2 = new List<Poprzeczka>();
            // The right-leaf crossbars span x2-SoP to x2, mirroring the left leaf.
            Poprzeczka poprz5 = new PoprzeczkaGorna()
            {
                Dp = SoP,
                Gp = DPoprzeczki,
                X = x2 - SoP,
                wysokoscMontazu = PktWstaw.Y + odsunYGora,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
            };
            elemBD.AddToList(poprz5);
            Poprzeczka poprz7 = new PoprzeczkaDolna()
            {
                Dp = SoP,
                Gp = DPoprzeczki,
                X = x2 - SoP,
                wysokoscMontazu = PktWstaw.Y + H - DPoprzeczki - odsunYDol,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
            };
            elemBD.AddToList(poprz7);
            Poprzeczka poprz8 = new PoprzeczkaDodatkowa()
            {
                Dp = SoP,
                Gp = DPoprzeczki,
                X = x2 - SoP,
                wysokoscMontazu = PktWstaw.Y + H - wysPD2,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
            };
            elemBD.AddToList(poprz8);
            osPoprzeczki2.Add(poprz8);
            // Hinge X for the right leaf is measured back from the outer right end, mirroring x12.
            double x23 = PktWstaw.X + L;

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                x23 -= 20;
            }
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
            {
                x23 -= DZawias;
            }
            Point pkZawGore3 = new Point(
                x23,
                PktWstaw.Y + wysPG
                );
            Point pkZawDol3 = new Point(
                x23,
                PktWstaw.Y + H - wysPD
                );
            Zawias zaw3P = new Zawias()
            {
                pktWstawienia = pkZawGore3,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = true,
                PrzestrzenNaZawias = DZawias,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                ZawiasWspawany = CzyZawiasWspawany
            };
            elemBD.AddToList(zaw3P);
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kot3 = new Kotwa()
                {
                    PktWstawienia = pkZawGore3,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true
                };
                elemBD.AddToList(kot3);
            }
            Zawias zaw4P = new Zawias()
            {
                pktWstawienia = pkZawDol3,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = true,
                PrzestrzenNaZawias = DZawias,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                ZawiasWspawany = CzyZawiasWspawany
            };
            elemBD.AddToList(zaw4P);
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kot4 = new Kotwa()
                {
                    PktWstawienia = pkZawDol3,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true
                };
                elemBD.AddToList(kot4);
            }
            // Channel mounting adds a 20-wide 60x20 channel of height H1 at each outer end, at
            // PktWstaw.X and PktWstaw.X+L-20.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                CeownikMontazowyZawias czesZawGora = new CeownikMontazowyZawias()
                {
                    XWstaw = PktWstaw.X,
                    DlugoscCeownik = H1,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemBD.AddToList(czesZawGora);
                CeownikMontazowyZawias czesZawDol = new CeownikMontazowyZawias()
                {
                    XWstaw = PktWstaw.X + L - 20,
                    DlugoscCeownik = H1,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemBD.AddToList(czesZawDol);
            }
            // SoL3 is the width between the two outer stiles, for example 4155-130-80=3945.
            // LukWzoru gets an arch height of 0 without an arch and 150 with one.
            double SoL3 = L - DZawias * 2 - 2 * DRamy;
            if (!CzyLuk)
            {
                LukWzoru ob1 = new LukWzoru(0, SoL3, H);
            }
            else
            {
                LukWzoru ob2 = new LukWzoru(150, SoL3, H);
            }
            // Each pass adds one bar per leaf at the same distance from its outer stile. Left bars
            // are measured rightward from x1+DRamy and right bars leftward from x2, so the leaves
            // mirror.
            for (int i = 0; i < ilPret; i++)
            {
                double ww1 = H;//wyznacz wysokosc wypelnien

                // The bar fills the space between the crossbars, with length H-80. Its bottom is
                // at PktWstaw.Y+H-40, so its top lands at PktWstaw.Y+40, the underside of the top
                // crossbar.
                ww1 = H - 2 * DPoprzeczki - odsunYGora - odsunYDol;
                KsztaltownikPionowy pret = new KsztaltownikPionowy()
                {
                    DlugoscKszt = ww1,
                    PoprzeczkiKolizyjne = osPoprzeczki,
                    RysowacWypelnienie = true,
                    SzerokoscKszt = szerProfilWyp,
                    XWstaw = x1 + DRamy + o1 + i * rozstaw,
                    YDolnejKrawedziKszt = PktWstaw.Y + H - DPoprzeczki - odsunYDol,
                    Przekroj = ProfilWypelnienia
                };
                elemBD.AddToList(pret);
                KsztaltownikPionowy pret2 = new KsztaltownikPionowy()
                {
                    DlugoscKszt = ww1,
                    PoprzeczkiKolizyjne = osPoprzeczki2,
                    RysowacWypelnienie = true,
                    SzerokoscKszt = szerProfilWyp,
                    XWstaw = x2 - (o1 + i * rozstaw),
                    YDolnejKrawedziKszt = PktWstaw.Y + H - DPoprzeczki - odsunYDol,
                    Przekroj = ProfilWypelnienia
                };
                elemBD.AddToList(pret2);
            }
            Point pkDomykStR = new Point(0, 0);//point stalrowy do domyku
            Point pkDomykRuch = new Point(0, 0);
            bool zamekLewa = false;
            // The lock point goes into the active leaf's inner stile, 12.5 in from its edge on the
            // infill side. The catch point goes on the other leaf's meeting edge, with the gap
            // centred at L/2. zamekLewa is true for an active left leaf and is passed as
            // zamekPoPrawej.
            if (AktywneSkrzydloBD == SkrzydloAktywne.L)
            {
                pkDomykStR = new Point(PktWstaw.X + L / 2 - SMiedzySkrzydl / 2 - DRamy + 1.25 * 10, PktWstaw.Y + H - Hk);
                pkDomykRuch = new Point(PktWstaw.X + L / 2 + SMiedzySkrzydl / 2, PktWstaw.Y + H - Hk);
                zamekLewa = true;
            }
            else
            {
                pkDomykStR = new Point(PktWstaw.X + L / 2 + SMiedzySkrzydl / 2 + DRamy - 1.25 * 10, PktWstaw.Y + H - Hk);
                pkDomykRuch = new Point(PktWstaw.X + L / 2 - SMiedzySkrzydl / 2, PktWstaw.Y + H - Hk);
                zamekLewa = false;
            }
            // The lock body is drawn only when RysujZamekBramaDwuskrzydlowa allows it, while the
            // catch below is always added.
            if (RysujZamekBramaDwuskrzydlowa())
            {
                Zamek zamek1 = new Zamek()
                {
                    czyElektrozaczep = false,
                    rodzajKlamki = klamka,
                    rodzajZamka = zamek,
                    zamekPoPrawej = zamekLewa,
                    pktWstawienia = pkDomykStR
                };
                elemBD.AddToList(zamek1);
            }
            ChwytakBramyDS chw1 = new ChwytakBramyDS()
            {
                czyElektrozaczep = CzyElektrozaczep,
                rodzajZamka = zamek,
                zamekPoPrawej = zamekLewa,
                pktWstawienia = pkDomykRuch
            };
            elemBD.AddToList(chw1);
            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                // The box top sits just below the top crossbar.
                double ySkrzynki = PktWstaw.Y + DPoprzeczki + odsunYGora;
                double xSkrzynki = 0;
                double xStartSkrzydla = 0;
                double szerokoscSkrzydla = 0;
                // A position name containing "SL" puts the box on the left leaf's opening.
                // Otherwise x2, the right end of the right opening, is passed with SoP.
                if (PolozenieSkrzynki.ToString().Contains("SL"))
                {
                    xStartSkrzydla = x1 + DRamy;
                    szerokoscSkrzydla = SoL;
                }
                else
                {
                    xStartSkrzydla = x2;
                    szerokoscSkrzydla = SoP;
                }
                // The helper gets the start X, the box width and the opening width, and returns
                // the box's X for a vertical pattern.
                xSkrzynki = WyznaczXPolozeniaSkrzynka(xStartSkrzydla, skrzynka.GetSzerokoscSkrzynki, szerokoscSkrzydla, RodzajWzoru.pionowy);
                skrzynka.pktWstawienia = new Point(xSkrzynki, ySkrzynki);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemBD.AddToList(skrzynka);
            }
            return elemBD;

        }
    }
}
