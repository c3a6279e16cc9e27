/*
 * Builds the drawing of a two-leaf swinging gate with vertical infill bars. The constructor runs
 * three steps in a fixed order. First the input is decoded. Then LiczParametry derives the frame
 * size, the leaf widths, the rail heights, the lock height and the closing-angle size. Last,
 * PoliczPrety fits a bar count and spacing into the infill width SoL. GetElementKonstrukcji reads
 * those shared fields and adds stiles, rails, hinges, bars, tips, ornaments, lock, covers and
 * mailbox to one ElementKonstrukcji, laying the right leaf out as a mirror of the left, measured
 * back from its outer stile.
 */
using netDxf;
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Poprzeczki;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using System;
using System.Collections.Generic;
using System.Windows;

namespace ObleTix.Wzory.Jantar
{
    /// <summary>
    /// Declares only the two fields below; every other dimension it sets or reads comes from
    /// JantarMain, so the values computed in the constructor stay on the instance for
    /// GetElementKonstrukcji.
    /// </summary>
    class BramaDwuskrzydlowa : JantarMain
    {
        /// <summary>
        /// Replaced by a new instance at the start of each GetElementKonstrukcji call, so parts
        /// from an earlier call are not carried over.
        /// </summary>
        ElementKonstrukcji elemBD;

        /// <summary>
        /// Lets PoliczRozstaw change ilPret at most once; if the spacing limits are hit again after
        /// that, ilPret becomes 0 and no bars are drawn. Nothing in this class resets it.
        /// </summary>
        bool juzZmienianoIloscPretow = false;

        public BramaDwuskrzydlowa(object xml)
        {
            // LiczParametry reads H, L, CzyLuk, NapedBramy, zamek and other inputs that this class
            // never assigns, so decoding must come first; PoliczPrety in turn needs SoL from
            // LiczParametry.
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczPrety();
        }

        private void LiczParametry()
        {
            // The bar wall thickness depends only on the tip type: 1.0 for Grot.P0, 1.2 for any
            // other tip. DRamy and PrzekrojKonstrukcji set here are overwritten by the size check
            // below.
            szerProfilWyp = 15;
            ProfilWypelnienia = ZakonczeniePretow == Grot.P0 ? "15x15x1.0" : "15x15x1.2";
            ProfilPoprzeczki = "40x40x2.0";
            PrzekrojKonstrukcji = "40x40x2.0";
            DRamy = 40;
            ProfilPoprzeczkaDodatkowa = "25x25x1.5";
            DPoprzeczkaDodatkowa = 25;

            // Starting bar spacing; PoliczRozstaw moves it in 1 mm steps between 108.2 and 114.2
            // and sets it back to this value whenever it changes the bar count.
            rozstaw = 112.2;

            WyznaczRodzajZawiasowBDWzoryPionowe();

            #region ustawienia wysokości konstrukcji i ramy
            // Smaller gates keep a 40 mm frame, larger ones take 50 mm. The width limit is 5500 up
            // to H 1700 and 5000 above it: H 1800 with L 5200 gives 50, H 1600 with L 5200 gives
            // 40.
            if (H <= 1700 && L <= 5500 || H > 1700 && L <= 5000)
            {
                DRamy = 40;
                PrzekrojKonstrukcji = "40x40x2.0";
            }
            else
            {
                DRamy = 50;
                PrzekrojKonstrukcji = "50x50x2.0";
            }

            SMiedzySkrzydl = ZwrocWielkoscOdstepuMiedzySkrzydlamiBramy();
            DZawias = GetPrzestrzenNaZawias();

            // Each leaf is half the opening minus half the gap minus the hinge space, and SoL then
            // removes the two stiles. For L 4000, gap 20, DZawias 30 and DRamy 40: SsL = 2000 - 10
            // - 30 = 1960 and SoL = 1960 - 80 = 1880.
            SsL = (L / 2) - (SMiedzySkrzydl / 2d) - DZawias; // odległość między dolnymi ramami w rzucie z góry!
            SsP = SsL; // odległość między dolnymi ramami w rzucie z góry!
            SoL = SsL - (DRamy * 2); // odległość między poręczami do montażu wzorów  w rzucie z góry!
            SoP = SoL; // odległość między poręczami do montażu wzorów  w rzucie z góry!

            // With an arch only the outer stiles and the channel and cover strips are shortened to
            // H1; the inner stiles and the closing angle keep the full H.
            if (CzyLuk)
            {
                H1 = H - wysLuku;
            }
            else
            {
                H1 = H;
            }

            // Rail positions are offsets down from the top. The middle rail sits DRamy + 97 below
            // the top rail, leaving a 97 mm band under the top rail for the ornaments. The bottom
            // rail sits 100 + DRamy above the bottom edge.
            wysPG = 150; //pow górnej poręczy
            wysPD = 100 + DRamy;  //pow dolnej poręczy 
            wysPG2 = DRamy + 97; //wyokość górnej poreczki pośredniej

            #region Ustawienia dla Wzorów Bram
            // For low gates the lock drops by the shortfall of H1 below 1410: H1 = 1200 gives
            // Hk = 1030 - 210 = 820.
            if (H1 < 1410)
            {
                Hk = 1030 - (1410 - H1); //pow zamka od gory konstrukcji
            }
            else
            {
                Hk = 1030;
            }

            // A driven gate, or a drive-ready gate with no lock, takes the narrow 30 mm
            // angle. Every other case takes the 60 mm cover.
            if (NapedBramy == RodzajNapeduBramy.Naped || (NapedBramy == RodzajNapeduBramy.PodNaped && zamek == RodzajZamka.brak))
            {
                LKatownikDomyk = 30;
                ProfilKatownikDomyk = "30x30";
            }
            else
            {
                LKatownikDomyk = 60; // szerokość maskownicy w rzucie z góry!
                ProfilKatownikDomyk = "60x41";
            }
            HkatownikDomyk = H;
            #endregion
            #endregion
        }

        private void PoliczPrety()
        {
            // o1 is the offset from the outer stile's inner face to the first bar's insertion x;
            // the fit must end with it inside these limits.
            o1_ZakresMin = 42.5;
            o1_ZakresMax = 144.2;

            // The cast truncates: for SoL 1880, 1880 / 112.2 = 16.76 gives 16 bars. PoliczRozstaw
            // then adjusts spacing or count if the margin falls out of range.
            ilPret = (int)(SoL / rozstaw);
            PoliczRozstaw();
        }

        private void PoliczRozstaw()
        {
            // The width left after ilPret - 1 spacings is split evenly between both ends: (1880 -
            // 15 * 112.2) / 2 = 98.5.
            o1 = Math.Round((SoL - ((ilPret - 1) * rozstaw)) / 2, 2);
            o1bis = o1;

            // When a lock is drawn, o1bis must reach v, which is 107.5 for LAKQ and 97.5
            // otherwise. The shortfall is taken from o1, so o1 + o1bis is unchanged. With LAKQ and
            // 98.5, delta is 9, giving o1 = 89.5 and o1bis = 107.5.
            if (RysujZamekBramaDwuskrzydlowa())
            {
                double v = 0;

                if (zamek == RodzajZamka.LAKQ)
                {
                    v = 107.5;
                }
                else
                {
                    v = 97.5;
                }

                if (o1bis < v)
                {
                    double delta = Math.Round(v - o1, 2);

                    o1 = Math.Round(o1 - delta, 2);
                    o1bis = Math.Round(o1bis + delta, 2);
                }
            }

            // A margin that is too wide is narrowed first by widening the spacing 1 mm at a time
            // up to 114.2; each millimetre takes (ilPret - 1) / 2 off o1. Once the spacing is at
            // 114.2, one bar is added and the spacing returns to 112.2. Each change re-enters this
            // method to recompute o1 from scratch.
            if (o1 > o1_ZakresMax)
            {
                if (rozstaw >= 114.2)
                {
                    // A second count change would be needed, so the fit is abandoned with ilPret =
                    // 0; the bar and ornament loops in GetElementKonstrukcji then run zero times.
                    if (juzZmienianoIloscPretow)
                    {
                        ilPret = 0;

                        return;
                    }

                    ilPret += 1;
                    rozstaw = 112.2;

                    juzZmienianoIloscPretow = true;
                }
                else
                {
                    rozstaw += 1;
                }

                PoliczRozstaw();
            }


            // Mirrors the wide case: the spacing shrinks by 1 mm down to 108.2, then one bar is
            // removed. When the block above has just recursed, this check still runs afterwards on
            // the updated o1.
            if (o1 < o1_ZakresMin)
            {
                if (rozstaw <= 108.2)
                {
                    if (juzZmienianoIloscPretow)
                    {
                        ilPret = 0;

                        return;
                    }

                    ilPret -= 1;
                    rozstaw = 112.2;

                    juzZmienianoIloscPretow = true;
                }
                else
                {
                    rozstaw -= 1;
                }

                PoliczRozstaw();
            }
        }

        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemBD = new ElementKonstrukcji();

            // For a non-manual gate the drive rail's distance from the bottom edge, wysPD + 100 +
            // DRamy, is recorded. This happens before the validity check, so the value is stored
            // even when only the placeholder drawing is produced.
            if (NapedBramy != RodzajNapeduBramy.Reczna)
            {
                DodajWartoscDoSlownikaZmienneElementy(elemBD, ZmienneElementy.PolozeniePoprzeczkiNapedowej, wysPD + 100 + DRamy);
            }

            // On a failed check the element holds only the individual-design drawing and no gate
            // parts.
            if (!SprawdzPoprawnosc(ref elemBD))
            {
                elemBD.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());

                return elemBD;
            }

            #region Rysowanie ramy dolnej lewej skrzydła
            // Y grows downward here: the vertical parts have their lower edge at PktWstaw.Y + H,
            // so PktWstaw.Y is the gate top. The left leaf starts after the hinge space, and its
            // outer stile's cap sits at that stile's top, H - H1 below the gate top.
            double xWstaw = PktWstaw.X + DZawias;

            elemBD.AddToList(new ProfilZewSL()
            {
                XWstaw = xWstaw,
                DlugoscProfil = H1,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            });

            elemBD.AddToList(new ZakonczenieKsztaltownikowNOFPionowe()
            {
                pktWstawienia = new Point(xWstaw + (DRamy / 2), PktWstaw.Y + H - H1),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 10
            });
            #endregion

            #region Rysowanie ramy dolnej prawej skrzydła 
            // The inner stile stands DRamy + SoL right of the outer stile, so the left leaf ends
            // at PktWstaw.X + L/2 - SMiedzySkrzydl/2. It runs the full height, with its cap at the
            // gate top.
            elemBD.AddToList(new ProfilWewSL()
            {
                XWstaw = xWstaw + DRamy + SoL,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            });

            elemBD.AddToList(new ZakonczenieKsztaltownikowNOFPionowe()
            {
                pktWstawienia = new Point(xWstaw + DRamy + SoL + (DRamy / 2), PktWstaw.Y),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 10
            });
            #endregion

            #region Rysowanie poręczy górnej, środk i dolnej oraz zakończeń - lewa
            // This leaf's rails are also collected into a list that every bar of the leaf receives
            // as its collision rails.
            List<Poprzeczka> poprzeczkiLewe = new List<Poprzeczka>();

            Poprzeczka poprzeczkaGL = new PoprzeczkaGorna()
            {
                Dp = SoL,
                Gp = DRamy,
                X = xWstaw + DRamy,
                wysokoscMontazu = CzyLuk ? PktWstaw.Y + wysLuku + wysPG : PktWstaw.Y + wysPG,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji,
            };
            elemBD.AddToList(poprzeczkaGL);
            poprzeczkiLewe.Add(poprzeczkaGL);

            // The middle rail uses the lighter 25 mm profile and sits wysPG2 below the top rail,
            // moved down with it under an arch.
            Poprzeczka poprzeczkaSL = new PoprzeczkaSrodkowa()
            {
                Dp = SoL,
                Gp = DPoprzeczkaDodatkowa,
                X = xWstaw + DRamy,
                wysokoscMontazu = CzyLuk ? PktWstaw.Y + wysLuku + wysPG + wysPG2 : PktWstaw.Y + wysPG + wysPG2,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = ProfilPoprzeczkaDodatkowa,
            };
            elemBD.AddToList(poprzeczkaSL);
            poprzeczkiLewe.Add(poprzeczkaSL);

            Poprzeczka poprzeczkaDL = new PoprzeczkaDolna()
            {
                Dp = SoL,
                Gp = DRamy,
                X = xWstaw + DRamy,
                wysokoscMontazu = PktWstaw.Y + H - wysPD,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji,
            };
            elemBD.AddToList(poprzeczkaDL);
            poprzeczkiLewe.Add(poprzeczkaDL);

            // A driven gate gets a fourth rail 100 + DRamy above the bottom rail, at the height
            // recorded in the dictionary earlier.
            if (NapedBramy != RodzajNapeduBramy.Reczna)
            {
                Poprzeczka poprzeczkaDoNapDolnego = new PoprzeczkaDodatkowa()
                {
                    Dp = SoL,
                    Gp = DRamy,
                    X = xWstaw + DRamy,
                    wysokoscMontazu = PktWstaw.Y + H - wysPD - 100 - DRamy,
                    RysowacWypelnienie = true,
                    PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji,
                };
                elemBD.AddToList(poprzeczkaDoNapDolnego);
                poprzeczkiLewe.Add(poprzeczkaDoNapDolnego);
            }
            #endregion

            #region Rysowanie zawiasów - lewe skrzydło
            Point pktZawiasGL = new Point(0, 0);
            Point pktZawiasDL = new Point(0, 0);
            Point pktZawiasSL = new Point(0, 0);

            // The hinge x depends on the mounting: channel strips shift it by their 20 mm width
            // and 180-degree hinges by the whole hinge space; any other type leaves it at the
            // opening edge.
            double x = PktWstaw.X;
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                x += 20;
            }
            else if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
            {
                x += DZawias;
            }

            // Hinges are set half a frame depth below each rail's position, and they move down
            // with the rails when there is an arch.
            pktZawiasGL = new Point(x, CzyLuk ? PktWstaw.Y + wysLuku + wysPG + (DRamy / 2) : PktWstaw.Y + wysPG + (DRamy / 2));
            pktZawiasDL = new Point(x, PktWstaw.Y + H - wysPD + (DRamy / 2));
            pktZawiasSL = new Point(x, CzyLuk ? PktWstaw.Y + wysLuku + wysPG + wysPG2 + (DRamy / 2) : PktWstaw.Y + wysPG + wysPG2 + (DRamy / 2));

            Zawias zawiasGL = new Zawias()
            {
                pktWstawienia = pktZawiasGL,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = false,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = CzyZawiasWspawany
            };
            elemBD.AddToList(zawiasGL);
            // Glued hinges get an anchor at the same point; this pattern repeats for every hinge
            // below.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kp = new Kotwa()
                {
                    PktWstawienia = pktZawiasGL,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false
                };
                elemBD.AddToList(kp);
            }

            Zawias zawiasDL = new Zawias()
            {
                pktWstawienia = pktZawiasDL,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = false,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = CzyZawiasWspawany
            };
            elemBD.AddToList(zawiasDL);
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kp = new Kotwa()
                {
                    PktWstawienia = pktZawiasDL,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false
                };
                elemBD.AddToList(kp);
            }
            #endregion

            #region Rysowanie ramy dolnej lewej skrzydła - zawias środkowy
            // The middle hinge is added only when H is over 1700 and L over 5500, and such gates
            // always have the 50 mm frame from LiczParametry.
            if (H > 1700 && L > 5500)
            {
                Zawias zawiasSL = new Zawias()
                {
                    pktWstawienia = pktZawiasSL,
                    typMontazu = typMontazuFurtkaBrama,
                    rodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false,
                    KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                    PrzestrzenNaZawias = DZawias,
                    ZawiasWspawany = CzyZawiasWspawany
                };
                elemBD.AddToList(zawiasSL);
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
                {
                    Kotwa kp = new Kotwa()
                    {
                        PktWstawienia = pktZawiasSL,
                        RodzajZawiasu = rodzajZawiasow,
                        ZawiasyPrawe = false
                    };
                    elemBD.AddToList(kp);
                }
            }
            #endregion

            #region Rysowanie ramy dolnej prawej skrzydła
            // The right leaf is measured from its outer stile, which ends DZawias before the right
            // opening edge; xWstawSkrzydlo is that stile's left edge.
            double xWstawSkrzydlo = PktWstaw.X + L - DZawias - DRamy;

            elemBD.AddToList(new ProfilZewSP()
            {
                XWstaw = xWstawSkrzydlo,
                DlugoscProfil = H1,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            });

            elemBD.AddToList(new ZakonczenieKsztaltownikowNOFPionowe()
            {
                pktWstawienia = new Point(xWstawSkrzydlo + (DRamy / 2), PktWstaw.Y + H - H1),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 10
            });
            #endregion

            #region Rysowanie ramy dolnej lewej skrzydła
            // Going back SsP from the right outer stile's right face puts this inner stile at
            // PktWstaw.X + L/2 + SMiedzySkrzydl/2, the mirror of the left inner stile across the
            // gap.
            elemBD.AddToList(new ProfilWewSP()
            {
                XWstaw = xWstawSkrzydlo + DRamy - SsP,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            });

            elemBD.AddToList(new ZakonczenieKsztaltownikowNOFPionowe()
            {
                pktWstawienia = new Point(xWstawSkrzydlo + DRamy - SsP + (DRamy / 2), PktWstaw.Y),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 10
            });
            #endregion

            #region Rysowanie poręczy górnej, środk i dolnej oraz zakończeń - prawe
            List<Poprzeczka> poprzeczkiPrawe = new List<Poprzeczka>();

            // xWstawSkrzydlo - SoP is the right inner stile's right face, so the right rails span
            // the same infill width as the left ones.
            Poprzeczka poprzeczkaGP = new PoprzeczkaGorna()
            {
                Dp = SoP,
                Gp = DRamy,
                X = xWstawSkrzydlo - SoP,
                wysokoscMontazu = CzyLuk ? PktWstaw.Y + wysLuku + wysPG : PktWstaw.Y + wysPG,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji,
            };
            elemBD.AddToList(poprzeczkaGP);
            poprzeczkiPrawe.Add(poprzeczkaGP);

            Poprzeczka poprzeczkaSP = new PoprzeczkaSrodkowa()
            {
                Dp = SoP,
                Gp = DPoprzeczkaDodatkowa,
                X = xWstawSkrzydlo - SoP,
                wysokoscMontazu = CzyLuk ? PktWstaw.Y + wysLuku + wysPG + wysPG2 : PktWstaw.Y + wysPG + wysPG2,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = ProfilPoprzeczkaDodatkowa,
            };
            elemBD.AddToList(poprzeczkaSP);
            poprzeczkiPrawe.Add(poprzeczkaSP);

            Poprzeczka poprzeczkaDP = new PoprzeczkaDolna()
            {
                Dp = SoP,
                Gp = DRamy,
                X = xWstawSkrzydlo - SoP,
                wysokoscMontazu = PktWstaw.Y + H - wysPD,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji,
            };
            elemBD.AddToList(poprzeczkaDP);
            poprzeczkiPrawe.Add(poprzeczkaDP);

            if (NapedBramy != RodzajNapeduBramy.Reczna)
            {
                Poprzeczka poprzeczkaDoNapDolnego = new PoprzeczkaDodatkowa()
                {
                    Dp = SoP,
                    Gp = DRamy,
                    X = xWstawSkrzydlo - SoP,
                    wysokoscMontazu = PktWstaw.Y + H - wysPD - 100 - DRamy,
                    RysowacWypelnienie = true,
                    PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji,
                };
                elemBD.AddToList(poprzeczkaDoNapDolnego);
                poprzeczkiPrawe.Add(poprzeczkaDoNapDolnego);
            }
            #endregion

            #region Rysowanie zawiasów - prawe skrzydło
            Point pktZawiasGP = new Point(0, 0);
            Point pktZawiasDP = new Point(0, 0);
            Point pktZawiasSP = new Point(0, 0);

            // Mirrors the left hinge offsets, now measured inward from the right opening edge.
            x = PktWstaw.X + L;
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                x -= 20;
            }
            else if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
            {
                x -= DZawias;
            }

            pktZawiasGP = new Point(x, CzyLuk ? PktWstaw.Y + wysLuku + wysPG + (DRamy / 2) : PktWstaw.Y + wysPG + (DRamy / 2));
            pktZawiasDP = new Point(x, PktWstaw.Y + H - wysPD + (DRamy / 2));
            pktZawiasSP = new Point(x, CzyLuk ? PktWstaw.Y + wysLuku + wysPG + wysPG2 + (DRamy / 2) : PktWstaw.Y + wysPG + wysPG2 + (DRamy / 2));

            Zawias zawiasGP = new Zawias()
            {
                pktWstawienia = pktZawiasGP,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = true,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = CzyZawiasWspawany
            };
            elemBD.AddToList(zawiasGP);
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kp = new Kotwa()
                {
                    PktWstawienia = pktZawiasGP,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true
                };
                elemBD.AddToList(kp);
            }

            Zawias zawiasDP = new Zawias()
            {
                pktWstawienia = pktZawiasDP,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = true,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = CzyZawiasWspawany
            };
            elemBD.AddToList(zawiasDP);
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kp = new Kotwa()
                {
                    PktWstawienia = pktZawiasDP,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true
                };
                elemBD.AddToList(kp);
            }
            #endregion

            #region Rysowanie ramy dolnej lewej skrzydła - zawias środkowy
            // Uses the same size rule as the left middle hinge, so the two leaves always get the
            // same number of hinges.
            if (H > 1700 && L > 5500)
            {
                Zawias zawiasSP = new Zawias()
                {
                    pktWstawienia = pktZawiasSP,
                    typMontazu = typMontazuFurtkaBrama,
                    rodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true,
                    KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                    PrzestrzenNaZawias = DZawias,
                    ZawiasWspawany = CzyZawiasWspawany
                };
                elemBD.AddToList(zawiasSP);
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
                {
                    Kotwa kp = new Kotwa()
                    {
                        PktWstawienia = pktZawiasSP,
                        RodzajZawiasu = rodzajZawiasow,
                        ZawiasyPrawe = true
                    };
                    elemBD.AddToList(kp);
                }
            }
            #endregion

            #region Rysowanie ceowników montażowych - listwy
            // The channel strips take the 20 mm hinge offsets at both opening edges and match the
            // outer stiles' height H1.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                CeownikMontazowyZawias cm_L = new CeownikMontazowyZawias()
                {
                    XWstaw = PktWstaw.X,
                    DlugoscCeownik = H1,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemBD.AddToList(cm_L);

                CeownikMontazowyZawias cm_P = new CeownikMontazowyZawias()
                {
                    XWstaw = PktWstaw.X + L - 20,
                    DlugoscCeownik = H1,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemBD.AddToList(cm_P);
            }
            #endregion

            #region Rysowanie katownika górnego
            Point pktKatownikDomyk = new Point(0, 0);
            // The closing angle lies on the passive leaf's side of the gap. With the left leaf
            // active it ends at the gap's right edge, so it reaches LKatownikDomyk into the gap.
            if (AktywneSkrzydloBD == SkrzydloAktywne.L)
            {
                pktKatownikDomyk = new Point(PktWstaw.X + (L / 2) + (SMiedzySkrzydl / 2d) - LKatownikDomyk, PktWstaw.Y + H);
            }
            else
            {
                // With the right leaf active, the angle starts at the gap's left edge and reaches
                // LKatownikDomyk to the right.
                pktKatownikDomyk = new Point(PktWstaw.X + (L / 2) - (SMiedzySkrzydl / 2d), PktWstaw.Y + H);
            }
            KatownikDomykajacy katDom = new KatownikDomykajacy()
            {
                XWstaw = pktKatownikDomyk.X,
                DlugoscProfil = H,
                PrzekrojProfil = ProfilKatownikDomyk,
                RysowacWypelnienie = true,
                SzerokoscProfil = LKatownikDomyk,
                YDolnejKrawedzi = pktKatownikDomyk.Y
            };
            elemBD.AddToList(katDom);
            #endregion

            #region Rysowanie prętów wypełnienia
            // szerPust runs between the two outer stiles, so it includes both inner stiles and the
            // gap. One arch curve is built over that whole width, with a fixed 150 rise when
            // CzyLuk is set. For L 4000, DZawias 30 and DRamy 40 it is 3860.
            double szerPust = L - (2 * DZawias) - (2 * DRamy); //szerokosc konstrukcji w ramach, czyli szerokość pustaka

            LukWzoru lukWzoru = CzyLuk ? new LukWzoru(150, szerPust, H) : new LukWzoru(0, szerPust, H);

            for (int i = 0; i < ilPret; i++)
            {
                double h = H;

                // This is the left bar's centre measured from the gate's centre line: o1 + i *
                // rozstaw to the bar's edge, plus half of its 15 mm width. Bar 0 with o1 98.5
                // gives 1930 - 98.5 - 7.5 = 1824. The right bar i is the mirror image, so it uses
                // the same height h.
                double odlOdSrodka = szerPust / 2 - o1 - i * rozstaw - szerProfilWyp / 2;
                h = lukWzoru.LiczDlugoscProfiluWPozycji(odlOdSrodka);

                // The tip sits at the bar's top, h above the bottom edge, and the bar is shortened
                // by the length that the chosen tip takes up.
                ZakonczeniePreta zakP_L = new ZakonczeniePreta(new Point(xWstaw + DRamy + o1 + (i * rozstaw), PktWstaw.Y + H - h))
                {
                    grot = ZakonczeniePretow
                };
                zakP_L = zakP_L.WybierzZakonczeniePreta();

                KsztaltownikPionowy prL = new KsztaltownikPionowy()
                {
                    DlugoscKszt = h - zakP_L.SkrocPretODlugosc(),
                    PoprzeczkiKolizyjne = poprzeczkiLewe,
                    RysowacWypelnienie = true,
                    SzerokoscKszt = szerProfilWyp,
                    XWstaw = xWstaw + DRamy + o1 + (i * rozstaw),
                    YDolnejKrawedziKszt = PktWstaw.Y + H,
                    Przekroj = ProfilWypelnienia
                };
                elemBD.AddToList(prL);
                elemBD.AddToList(zakP_L);

                // The right bar is placed o1 + i * rozstaw back from the right outer stile's left
                // edge, mirroring the left bar.
                ZakonczeniePreta zakP_P = new ZakonczeniePreta(new Point(xWstawSkrzydlo - (o1 + (i * rozstaw)), PktWstaw.Y + H - h))
                {
                    grot = ZakonczeniePretow
                };
                zakP_P = zakP_P.WybierzZakonczeniePreta();

                KsztaltownikPionowy prP = new KsztaltownikPionowy()
                {
                    DlugoscKszt = h - zakP_P.SkrocPretODlugosc(),
                    PoprzeczkiKolizyjne = poprzeczkiPrawe,
                    RysowacWypelnienie = true,
                    SzerokoscKszt = szerProfilWyp,
                    XWstaw = xWstawSkrzydlo - (o1 + (i * rozstaw)),
                    YDolnejKrawedziKszt = PktWstaw.Y + H,
                    Przekroj = ProfilWypelnienia
                };
                elemBD.AddToList(prP);
                elemBD.AddToList(zakP_P);
            }
            #endregion

            #region Rysowanie elementów ozdobnych
            // This is the clear space between two neighbouring bars, e.g. 112.2 - 15 = 97.2, and
            // every ornament is that wide.
            double szerPusta = rozstaw - szerProfilWyp; // oblicza szerokosc pręta
            // up and utraciezP are the clear widths at the two ends of the left infill. With SoL
            // 1880, o1 98.5 and 16 bars at 112.2: up = 98.5 - 7.5 = 91 and utraciezP = 1880 -
            // (98.5 + 1683 + 7.5) = 91.
            double up = o1 - (szerProfilWyp / 2); //up - utraciezL - odleglosc od krawedzi profilu do środka pustego wypełnienia 1
            double utraciezP = SoL - (o1 + ((ilPret - 1) * rozstaw) + (szerProfilWyp / 2)); //rp - utraciezP - odleglosc od krawedzi profilu do środka pustego wypełnienia 2

            // Ornaments are placed per bar, each paired with a mirrored copy on the right leaf.
            // Their insertion y is DRamy + 48 below the top rail's position, which puts them in
            // the 97 mm band above the middle rail.
            for (int i = 0; i < ilPret; i++)
            {
                // An end space of at least 70 gets an extra ornament before the first bar. It is
                // cut on its outer side by the part of szerPusta that does not fit: up 91 with
                // szerPusta 97.2 cuts 6.2. This is a separate if, so bar 0 still gets its own
                // ornament from the branches below.
                if (i == 0 && up >= 70)
                {
                    ElementOzdobnyX elOzd = new ElementOzdobnyX()
                    {
                        pktWstawienia = new Point(xWstaw + DRamy + o1 + (szerProfilWyp / 2) + (szerPusta / 2) - rozstaw,
                            CzyLuk ? PktWstaw.Y + wysLuku + wysPG + DRamy + 48 : PktWstaw.Y + wysPG + DRamy + 48),
                        szerX = szerPusta,
                        wysX = 97,
                        profil = "",
                        ucieciezLewej = szerPusta - up > 0 ? szerPusta - up : 0
                    };
                    elemBD.AddToList(elOzd);

                    ElementOzdobnyX elOzdP = new ElementOzdobnyX()
                    {
                        pktWstawienia = new Point(xWstawSkrzydlo - 1 * (o1 + (szerProfilWyp / 2) + (szerPusta / 2) - rozstaw),
                            CzyLuk ? PktWstaw.Y + wysLuku + wysPG + DRamy + 48 : PktWstaw.Y + wysPG + DRamy + 48),
                        szerX = szerPusta,
                        wysX = 97,
                        profil = "",
                        ucieciezPrawej = szerPusta - up > 0 ? szerPusta - up : 0
                    };
                    elemBD.AddToList(elOzdP);
                }

                // For the last bar the ornament goes into the end space instead of the space
                // before the next bar. Over 70 it is cut on its outer side like the first one; at
                // exactly 70 it falls to the next branch uncut; under 70 no ornament is drawn.
                if (i == ilPret - 1 && utraciezP > 70)
                {
                    ElementOzdobnyX elOzd = new ElementOzdobnyX()
                    {
                        pktWstawienia = new Point(xWstaw + DRamy + o1 + (szerProfilWyp / 2) + (szerPusta / 2) + i * rozstaw,
                            CzyLuk ? PktWstaw.Y + wysLuku + wysPG + DRamy + 48 : PktWstaw.Y + wysPG + DRamy + 48),
                        szerX = szerPusta,
                        wysX = 97,
                        profil = "",
                        ucieciezPrawej = szerPusta - utraciezP > 0 ? szerPusta - utraciezP : 0
                    };
                    elemBD.AddToList(elOzd);

                    ElementOzdobnyX elOzdP = new ElementOzdobnyX()
                    {
                        pktWstawienia = new Point(xWstawSkrzydlo - 1 * (o1 + (szerProfilWyp / 2) + (szerPusta / 2) + i * rozstaw),
                            CzyLuk ? PktWstaw.Y + wysLuku + wysPG + DRamy + 48 : PktWstaw.Y + wysPG + DRamy + 48),
                        szerX = szerPusta,
                        wysX = 97,
                        profil = "",
                        ucieciezLewej = szerPusta - utraciezP > 0 ? szerPusta - utraciezP : 0
                    };
                    elemBD.AddToList(elOzdP);
                }
                else if (i != ilPret - 1 || !(utraciezP < 70))
                {
                    // Reached for every bar but the last, and for the last only when utraciezP is
                    // exactly 70. This ornament is never cut.
                    ElementOzdobnyX elOzd = new ElementOzdobnyX()
                    {
                        pktWstawienia = new Point(xWstaw + DRamy + o1 + (szerProfilWyp / 2) + (szerPusta / 2) + i * rozstaw,
                            CzyLuk ? PktWstaw.Y + wysLuku + wysPG + DRamy + 48 : PktWstaw.Y + wysPG + DRamy + 48),
                        szerX = szerPusta,
                        wysX = 97,
                        profil = ""
                    };
                    elemBD.AddToList(elOzd);

                    ElementOzdobnyX elOzdP = new ElementOzdobnyX()
                    {
                        pktWstawienia = new Point(xWstawSkrzydlo - 1 * (o1 + (szerProfilWyp / 2) + (szerPusta / 2) + i * rozstaw),
                            CzyLuk ? PktWstaw.Y + wysLuku + wysPG + DRamy + 48 : PktWstaw.Y + wysPG + DRamy + 48),
                        szerX = szerPusta,
                        wysX = 97,
                        profil = ""
                    };
                    elemBD.AddToList(elOzdP);
                }
            }
            #endregion

            //zamek po prawej = true
            #region Rysowanie zamka
            if (RysujZamekBramaDwuskrzydlowa())
            {
                // The lock's y is PktWstaw.Y + H - Hk, which puts it Hk above the bottom edge in
                // this downward-growing system.
                Point ptZamek = new Point(0, 0);
                bool zamekPoPrawej = false;

                if (AktywneSkrzydloBD == SkrzydloAktywne.L)
                {
                    // The lock goes on the active leaf's stile beside the gap, offset one frame
                    // depth and Hk below the top.
                    ptZamek = new Point(PktWstaw.X + (L / 2) - (SMiedzySkrzydl / 2d) - DRamy, PktWstaw.Y + H - Hk);
                    zamekPoPrawej = true;
                }
                else
                {
                    // With the right leaf active, the point is the right inner stile's right face
                    // and the lock is flagged as not on the right.
                    ptZamek = new Point(PktWstaw.X + (L / 2) + (SMiedzySkrzydl / 2d) + DRamy, PktWstaw.Y + H - Hk);
                    zamekPoPrawej = false;
                }

                Zamek zamek = new Zamek()
                {
                    czyElektrozaczep = false,
                    rodzajKlamki = klamka,
                    rodzajZamka = this.zamek,
                    zamekPoPrawej = zamekPoPrawej,
                    pktWstawienia = ptZamek
                };
                elemBD.AddToList(zamek);
            }
            #endregion

            #region katownik maskujący zawiasy
            // The 80 mm masking angles, H1 long, cover the opening edges: the left one starts at
            // PktWstaw.X and the right one ends at PktWstaw.X + L.
            if (CzyRysowacKatownikMaskujacyBramaDwuskrzydlowa())
            {
                //rysowanie po lewej 
                MaskownicaZawiasow mz_L = new MaskownicaZawiasow()
                {
                    XWstaw = xWstaw - DZawias,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H1,
                    PrzekrojCeownik = "80x30x2.0",
                    SzerokoscCeownik = 80,
                    RysowacWypelnienie = true,
                };
                elemBD.AddToList(mz_L);

                //rysowanie po prawej
                MaskownicaZawiasow mz_P = new MaskownicaZawiasow()
                {
                    XWstaw = xWstawSkrzydlo + DRamy + DZawias - 80,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H1,
                    PrzekrojCeownik = "80x30x2.0",
                    SzerokoscCeownik = 80,
                    RysowacWypelnienie = true,
                };
                elemBD.AddToList(mz_P);
            }
            #endregion

            #region rysowanie skrzynki pocztowej
            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);

                // The box's y is the top rail's lower edge, shifted down by the arch height when
                // there is an arch.
                double ySkrzynki = CzyLuk ? PktWstaw.Y + wysLuku + wysPG + DRamy : PktWstaw.Y + wysPG + DRamy;
                double xSkrzynki = 0;
                double xPola = 0;
                double szerokoscPola = 0;
                // The leaf is chosen by the enum value's name: a name containing "SL" places the
                // box in the left infill. Any other places it in the right infill, given by
                // xWstawSkrzydlo and SoP.
                if (PolozenieSkrzynki.ToString().Contains("SL"))
                {
                    xPola = xWstaw + DRamy;
                    szerokoscPola = SoL;
                }
                else
                {
                    xPola = xWstawSkrzydlo;
                    szerokoscPola = SoP;
                }

                xSkrzynki = WyznaczXPolozeniaSkrzynka(xPola, skrzynka.GetSzerokoscSkrzynki, szerokoscPola, RodzajWzoru.pionowy, 0);
                skrzynka.pktWstawienia = new Point(xSkrzynki, ySkrzynki);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemBD.AddToList(skrzynka); //skrzynkę należy narysować jako ostatnią w dxf
            }
            #endregion

            return elemBD;
        }
    }
}
