/*
 * Builds the drawing model of a two-leaf Onyks gate from decoded XML parameters. The constructor
 * fills shared fields inherited from OnyksMain in a fixed order. LiczParametry derives frame
 * sizes, PoliczParyPretow sizes bar pairs from SoL and rozstawMaly, and PoliczPrety then sets
 * ilPret, rozstaw, o1 and o1bis from RozmieszczeniePretow. GetElementKonstrukcji reads only those
 * fields and assembles, into one ElementKonstrukcji, the posts, crossbars, hinges, anchors,
 * strips, closing angle, mirrored infill bars, lock, hinge covers and mailbox. The left leaf is
 * laid out from PktWstaw.X + DZawias and the right leaf mirrored from PktWstaw.X + L; Y grows
 * downward, so bottom edges sit at PktWstaw.Y + H.
 */
using netDxf.Entities;
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Poprzeczki;
using ObleTix.Konstrukcje.Rama;
using System;
using System.Collections.Generic;
using System.Windows;

namespace ObleTix.Wzory.Onyks
{
    class BramaDwuskrzydlowa : OnyksMain
    {
        #region Zmienne     
        /// <summary>
        /// Edge-bar count reported by RozmieszczeniePretow. It may hold a half value;
        /// GetElementKonstrukcji rounds .5 up and then uses 2 or 3 to decide where the extra 46
        /// gaps between bar groups fall.
        /// </summary>
        float ileSkrajnymPretowOnyks;
        /// <summary>
        /// Rebuilt on every GetElementKonstrukcji call, so repeated calls do not accumulate
        /// primitives from earlier drawings.
        /// </summary>
        private ElementKonstrukcji elemBD;

        /// <summary>
        /// Lets PoliczRozstaw change the pair count only once. A second attempt sets iloscParPretow
        /// to 0 and stops the recursion. Nothing resets it, so it holds for the object's lifetime.
        /// </summary>
        private bool juzZmienianoIloscPretow = false;
        #endregion
        
        #region Konstruktory
        /// <summary>
        /// The order is required: parameters must be decoded before LiczParametry reads H, L and
        /// the enums, and SoL must exist before either bar calculation runs.
        /// </summary>
        public BramaDwuskrzydlowa(Object xml)
        {
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczParyPretow();
            PoliczPrety();
        }
        #endregion

        /// <summary>
        /// Lays out the infill bars of one leaf over its clear width SoL and copies the count,
        /// spacing and first and last bar offsets into the shared fields that the drawing loop
        /// reads.
        /// </summary>
        private void PoliczPrety()
        {
            // Gap kept between the handle and the nearest bar axis: 107.5 for LAKQ, 97.5 for LAKY,
            // and 0 for any other lock, including none.
            double odl = 0;
            if (zamek == RodzajZamka.LAKQ) odl = 107.5;
            else if (zamek == RodzajZamka.LAKY) odl = 97.5;

            // Spacing rules for the bar layout. The regular pair spacing is 62, allowed to vary
            // between 59 and 65, the second spacing is 108, and the first-bar offset is kept
            // within 50 to 102.4. Bars are 15 wide and reinforcing bars 40.
            RozmieszczeniePretow rozmieszczeniePretow = new RozmieszczeniePretow()
            {
                So = SoL,
                szerokoscPreta = szerProfilWyp,
                szerokoscPretaWzmocnieniowego = 40,

                o1_ZakresMin = 50,
                o1_ZakresMax = 102.4,

                rozstawKsiazkowy = 62,
                ileSzywnoRazyRozstawKsiazkowy = 2,

                rozstawKsiazkowyMax = 65,
                rozstawKsiazkowyMin = 59,

                rozstawKsiazkowy2 = 108,
                ilePol = 1,
                ileSkrajnychPretowOnyks = 2,
                odlegloscDoOsiPretaOdKlamki = odl,
                typElementu = RozmieszczeniePretow.TypElementu.bramaDS
            };

            rozmieszczeniePretow.PoliczOnyks();
            ilPret = rozmieszczeniePretow.iloscPretow;
            rozstaw = rozmieszczeniePretow.rozstaw;
            o1 = rozmieszczeniePretow.odlegloscDoOsiPierszegoPreta;
            o1bis = rozmieszczeniePretow.odlegloscDoOsiOstatniegoPreta;
            // The float can receive a non-whole count such as 2.5, which is normalised later when
            // the bars are drawn.
            ileSkrajnymPretowOnyks = rozmieszczeniePretow.ileSkrajnychPretowOnyks;
        }

        /// <summary>
        /// Derives every dimension the drawing needs from H, L, the arch flag, lock, drive and bar
        /// ending. It must run before PoliczParyPretow, because that method reads SoL and
        /// rozstawMaly set here.
        /// </summary>
        private void LiczParametry()
        {
            // profile wypełnienia
            szerProfilWyp = 15;
            // The wall thickness depends on the bar ending: P0 uses 1.0 and every other ending
            // uses 1.2.
            ProfilWypelnienia = ZakonczeniePretow == Grot.P0 ? "15x15x1.0" : "15x15x1.2";

            // wzory pionowe
            WyznaczRodzajZawiasowBDWzoryPionowe();
            rozstawMaly = 62;
            rozstawDuzy = 108;
            // Starting spacing from the small and large pair distances. PoliczRozstaw may later
            // nudge both by 1 and recompute it.
            rozstaw = PoliczRozstawMiedzyParami(rozstawMaly, rozstawDuzy);     

            // Section choice. A 40 frame is used up to L 5500 for gates at most 1700 high, but
            // only up to L 5000 for taller ones. For example, H 1800 with L 5200 gets the
            // 50x50x2.0 frame.
            if ((H <= 1700 && L <= 5500) || (H > 1700 && L <= 5000))
            {
                DRamy = 40;
                PrzekrojKonstrukcji = "40x40x2.0";
            }
            else
            {
                DRamy = 50;
                PrzekrojKonstrukcji = "50x50x2.0";
            }


            // ramy
            SMiedzySkrzydl = ZwrocWielkoscOdstepuMiedzySkrzydlamiBramy();
            // Each leaf gets half the opening minus half the centre gap and one hinge space. For
            // example, L 4000, gap 30 and DZawias 60 give SsL 1925, and with DRamy 40, SoL 1845
            // between the posts.
            DZawias = GetPrzestrzenNaZawias();
            SsL = L / 2 - SMiedzySkrzydl / 2 - DZawias;
            SsP = SsL;
            SoL = SsL - 2 * DRamy;
            SoP = SoL;
            // H1 is the height of the outer posts. Under an arch they are shorter by the arch
            // height, while the inner posts keep the full H.
            if (CzyLuk) H1 = H - wysLuku;
            else H1 = H;

            // poprzeczki
            wysPG = 150;
            // The bottom crossbar offset includes the frame depth, so it scales with the 40 or 50
            // section.
            wysPD = 100 + DRamy;
            wysPG2 = 235;

            // katownik domykający
            if (H1 < 1290) Hk = 1030 - (1290 - H1);
            else Hk = 1030;            
            // Hk, the lock height above the bottom, drops one for one when H1 is below 1290; for
            // example, H1 1200 gives 940. The 30x30 closing angle is used with a drive, or with
            // pre-drive preparation and no lock; every other case gets 60x41.
            if (NapedBramy == RodzajNapeduBramy.Naped
                || (NapedBramy == RodzajNapeduBramy.PodNaped && zamek == RodzajZamka.brak))
            {
                LKatownikDomyk = 30;
                ProfilKatownikDomyk = "30x30";
            }
            else
            {
                LKatownikDomyk = 60;
                ProfilKatownikDomyk = "60x41";
            }
            // The closing angle always spans the full gate height, even with an arch.
            HkatownikDomyk = H;
        }
                
        /// <summary>
        /// First estimate of bar pairs. The whole number of spacings that fit in SoL, truncated by
        /// the int cast, gives the pair count, and PoliczRozstaw then adjusts spacing or count so
        /// that the edge offset o1 stays within range.
        /// </summary>
        private void PoliczParyPretow()
        {
            // The lower limit keeps 42.5 clear beyond half the small spacing; with rozstawMaly 62
            // it is 73.5.
            o1_ZakresMin = 42.5 + rozstawMaly / 2;
            o1_ZakresMax = 144.2;
            iloscParPretow = (int)(SoL / rozstaw);
            PoliczRozstaw();
            // Each pair contributes two bars. A count zeroed by PoliczRozstaw yields no bars.
            if (iloscParPretow > 0) ilPret = iloscParPretow * 2;
            else ilPret = 0;
        }
        /// <summary>
        /// Recursive search that centres the pairs in SoL and then corrects an out-of-range margin
        /// o1. It changes rozstawMaly and rozstawDuzy by 1 per call, or, once only, changes the
        /// pair count and resets rozstaw to 170.
        /// </summary>
        private void PoliczRozstaw()
        {
            // Margin left after the pairs are centred. For example, SoL 1845, 10 pairs and rozstaw
            // 170 give (1845 - 9*170)/2 = 157.5, above the 144.2 maximum.
            o1 = Math.Round((SoL - (iloscParPretow - 1) * rozstaw) / 2, 2);
            o1bis = o1;
            // With a lock, the lock-side margin must be at least the handle clearance plus half
            // the small spacing. Unlike PoliczPrety, every lock other than LAKQ is treated as 97.5
            // here.
            if (RysujZamekBramaDwuskrzydlowa())
            {
                double odl = 0;
                if (zamek == RodzajZamka.LAKQ) odl = 107.5;
                else odl = 97.5;
                odl += rozstawMaly / 2;
                // The whole pattern shifts away from the lock by the shortfall. For example, o1 90
                // against a required 138.5 moves o1 to 41.5 and o1bis to 138.5.
                if (o1bis < odl)
                {
                    double rl = Math.Round(odl - o1, 2);
                    o1 = Math.Round(o1 - rl, 2);
                    o1bis = Math.Round(o1bis + rl, 2);
                }
            }

            // Margin too wide. Below 174 the pair distances grow by 1 and the spacing is
            // recomputed. At 174 or above, one pair is added at spacing 170, or the count is
            // zeroed if it was already changed once.
            if (o1 > o1_ZakresMax)
            {
                if (rozstaw >= 174)
                {
                    if (juzZmienianoIloscPretow)
                    {
                        iloscParPretow = 0;
                        return;
                    }
                    else
                    {
                        iloscParPretow += 1;
                        rozstaw = 170;
                        juzZmienianoIloscPretow = true;
                    }
                }
                else
                {
                    rozstawMaly += 1;
                    rozstawDuzy += 1;
                    rozstaw = PoliczRozstawMiedzyParami(rozstawMaly, rozstawDuzy);
                }

                // After this call returns, the check below sees the o1 left by the deeper call.
                PoliczRozstaw();
            }
            // Margin too narrow, handled as the mirror of the case above. Above 166 the pair
            // distances shrink by 1; at 166 or below, one pair is removed at spacing 170, once
            // only.
            if (o1 < o1_ZakresMin)
            {
                if (rozstaw <= 166)
                {
                    if (juzZmienianoIloscPretow)
                    {
                        iloscParPretow = 0;
                        return;
                    }
                    else
                    {
                        iloscParPretow -= 1;
                        rozstaw = 170;
                        juzZmienianoIloscPretow = true;
                    }
                }
                else
                {
                    rozstawMaly -= 1;
                    rozstawDuzy -= 1;
                    rozstaw = PoliczRozstawMiedzyParami(rozstawMaly, rozstawDuzy);
                }
                PoliczRozstaw();
            }
        }

        /// <summary>
        /// Assembles the full gate drawing from the fields set by the constructor. Invalid
        /// parameters short-circuit to a single placeholder drawing.
        /// </summary>
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            #region WyliczenieWartosciPoczatkowych
            elemBD = new ElementKonstrukcji();
            // The drive crossbar position is stored as a distance from the bottom, wysPD + 100 +
            // DRamy, which matches the drive crossbar drawn further down.
            if (NapedBramy != RodzajNapeduBramy.Reczna)
            {
                DodajWartoscDoSlownikaZmienneElementy(elemBD, ZmienneElementy.PolozeniePoprzeczkiNapedowej, (wysPD + 100 + DRamy));
            }

            // On failure, the element holds only the individual-design drawing plus anything
            // SprawdzPoprawnosc added through the ref.
            if (!SprawdzPoprawnosc(ref elemBD))
            {
                elemBD.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemBD;
            }
            #endregion
            #region RysowanieRam
            // The left leaf starts after the hinge space. Its outer post is H1 long, capped at the
            // arch-lowered top, while the inner post is full height and capped at PktWstaw.Y.
            double wstawienieX = PktWstaw.X + DZawias;
            ProfilRamy profilZewSL = new ProfilZewSL()
            {
                XWstaw = wstawienieX,
                DlugoscProfil = H1,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };
            elemBD.AddToList(profilZewSL);
            ElementKonstrukcji zamkniecieProfiluSL = new ZakonczenieKsztaltownikowNOFPionowe()
            {
                pktWstawienia = new Point(wstawienieX + DRamy / 2, PktWstaw.Y + H - H1),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 10,
            };
            elemBD.AddToList(zamkniecieProfiluSL);
            // The inner post sits after the outer post and the clear width SoL, so the leaf spans
            // DRamy + SoL + DRamy = SsL.
            ElementKonstrukcji profilWewSL = new ProfilWewSL()
            {
                XWstaw = wstawienieX + DRamy + SoL,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };
            elemBD.AddToList(profilWewSL);
            ElementKonstrukcji zamkniecieProfiluPL = new ZakonczenieKsztaltownikowNOFPionowe()
            {
                pktWstawienia = new Point(wstawienieX + DRamy + SoL + DRamy / 2, PktWstaw.Y),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 10,
            };
            elemBD.AddToList(zamkniecieProfiluPL);
            #endregion
            #region RysowaniePoprzeczek            
            // Collects this leaf's crossbars, which are passed to RysujPretWypelnienia for every
            // bar of the leaf starting at wstawienieX.
            List<Poprzeczka> listaPoprzeczekPrawy = new List<Poprzeczka>();
            // The top crossbar sits wysPG below the top, and also below the arch height when there
            // is an arch.
            ElementKonstrukcji poprzeczkaGorna = new PoprzeczkaGorna()
            {
                Dp = SoL,
                Gp = DRamy,
                X = wstawienieX + DRamy,
                wysokoscMontazu = CzyLuk ? PktWstaw.Y + wysLuku + wysPG : PktWstaw.Y + wysPG,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
            };
            elemBD.AddToList(poprzeczkaGorna);
            listaPoprzeczekPrawy.Add((Poprzeczka)poprzeczkaGorna);

            ElementKonstrukcji poprzeczkaDolna = new PoprzeczkaDolna()
            {
                Dp = SoL,
                Gp = DRamy,
                X = wstawienieX + DRamy,
                wysokoscMontazu = PktWstaw.Y + H - wysPD,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
            };
            elemBD.AddToList(poprzeczkaDolna);
            listaPoprzeczekPrawy.Add((Poprzeczka)poprzeczkaDolna);

            // The extra crossbar lies wysPG2 (235) below the top crossbar. The middle hinges
            // further down use the same height.
            if (H > 1700) //jeżeli wysokośc jest zwiększona o 200 to dodajemy jeszcze jedną poprzeczkę (dodatkową)
            {
                ElementKonstrukcji poprzeczkaDodatkowa = new PoprzeczkaDodatkowa()
                {
                    Dp = SoL,
                    Gp = DRamy,
                    X = wstawienieX + DRamy,
                    wysokoscMontazu = CzyLuk ? PktWstaw.Y + wysLuku + wysPG + wysPG2 : PktWstaw.Y + wysPG + wysPG2,
                    RysowacWypelnienie = true,
                    PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
                };
                elemBD.AddToList(poprzeczkaDodatkowa);
                listaPoprzeczekPrawy.Add((Poprzeczka)poprzeczkaDodatkowa);
            }
            // Drive crossbar placed 100 + DRamy above the bottom crossbar, matching the value
            // stored at the start.
            if (NapedBramy != RodzajNapeduBramy.Reczna)
            {
                ElementKonstrukcji poprzeczkaDodatkowa = new PoprzeczkaDodatkowa()
                {
                    Dp = SoL,
                    Gp = DRamy,
                    X = wstawienieX + DRamy,
                    wysokoscMontazu = PktWstaw.Y + H - wysPD - 100 - DRamy,
                    RysowacWypelnienie = true,
                    PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
                };
                elemBD.AddToList(poprzeczkaDodatkowa);
                listaPoprzeczekPrawy.Add((Poprzeczka)poprzeczkaDodatkowa);
            }
            #endregion
            #region RysowanieMontazowSL
            Point pktZawiasSLgorny = new Point(0, 0);
            Point pktZawiasSLdolny = new Point(0, 0);
            Point pktZawiasSLsrodkowy = new Point(0, 0);
            // Hinge X starts at the gate's left edge and moves right by the 20-wide strip for
            // channel strips, or by the hinge space for 180-degree hinges.
            double X = PktWstaw.X;
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe) X += 20;
            if(typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180) X += DZawias;
            // Hinges are centred on their crossbars (DRamy / 2 below each crossbar's position).
            // The top and middle ones also move down by the arch height.
            pktZawiasSLgorny = new Point(X, CzyLuk ? PktWstaw.Y + wysLuku + wysPG + DRamy / 2 : PktWstaw.Y + wysPG + DRamy / 2);
            pktZawiasSLdolny = new Point(X, PktWstaw.Y + H - wysPD + DRamy / 2);
            pktZawiasSLsrodkowy = new Point(X, CzyLuk ? PktWstaw.Y + wysLuku + wysPG + wysPG2 + DRamy / 2 : PktWstaw.Y + wysPG + wysPG2 + DRamy / 2);

            Zawias zawiasSLgorny = new Zawias()
            {
                pktWstawienia = pktZawiasSLgorny,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = false,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = CzyZawiasWspawany
            };
            elemBD.AddToList(zawiasSLgorny);
            // Anchors are added only for glued hinges, one per hinge at the same point.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kotwaSLgorny = new Kotwa()
                {
                    PktWstawienia = pktZawiasSLgorny,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false
                };
                elemBD.AddToList(kotwaSLgorny);
            }

            Zawias zawiasSLdolny = new Zawias()
            {
                pktWstawienia = pktZawiasSLdolny,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = false,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = CzyZawiasWspawany
            };
            elemBD.AddToList(zawiasSLdolny);
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kotwaSLdolny = new Kotwa()
                {
                    PktWstawienia = pktZawiasSLdolny,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false
                };
                elemBD.AddToList(kotwaSLdolny);
            }

            // A third hinge is added only for gates both taller than 1700 and wider than 5500. It
            // aligns with the extra crossbar, which exists whenever H > 1700.
            if (H > 1700 && L > 5500)
            {
                Zawias zawiasSLsrodkowy = new Zawias()
                {
                    pktWstawienia = pktZawiasSLsrodkowy,
                    typMontazu = typMontazuFurtkaBrama,
                    rodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false,
                    KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                    PrzestrzenNaZawias = DZawias,
                    ZawiasWspawany = CzyZawiasWspawany
                };
                elemBD.AddToList(zawiasSLsrodkowy);
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
                {
                    Kotwa kotwaSLsrodkowy = new Kotwa()
                    {
                        PktWstawienia = pktZawiasSLsrodkowy,
                        RodzajZawiasu = rodzajZawiasow,
                        ZawiasyPrawe = false
                    };
                    elemBD.AddToList(kotwaSLsrodkowy);
                }
            }
            #endregion
            #region RysowanieMontazowSP
            // The right leaf mirrors the left: its outer post ends DZawias from the right edge of
            // the opening.
            double wstawienieXP = PktWstaw.X + L - DZawias - DRamy;
            ElementKonstrukcji profilZewSP = new ProfilZewSP()
            {
                XWstaw = wstawienieXP,
                DlugoscProfil = H1,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };
            elemBD.AddToList(profilZewSP);
            ElementKonstrukcji zamkniecieProfiluSP = new ZakonczenieKsztaltownikowNOFPionowe()
            {
                pktWstawienia = new Point(wstawienieXP + DRamy / 2, PktWstaw.Y + H - H1),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 10,
            };
            elemBD.AddToList(zamkniecieProfiluSP);
            // The inner post starts at the leaf's inner edge, L/2 + SMiedzySkrzydl/2 from the
            // gate's left edge, so the centre gap stays between the two inner posts.
            ElementKonstrukcji profilWewSP = new ProfilWewSP()
            {
                XWstaw = wstawienieXP + DRamy - SsP,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };
            elemBD.AddToList(profilWewSP);
            ElementKonstrukcji zamkniecieProfiluLP = new ZakonczenieKsztaltownikowNOFPionowe()
            {
                pktWstawienia = new Point(wstawienieXP + DRamy - SsP + DRamy / 2, PktWstaw.Y),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 10,
            };
            elemBD.AddToList(zamkniecieProfiluLP);
            #endregion
            #region RysowaniePoprzeczek
            // This leaf's crossbars span the SoP between its inner and outer posts, ending at
            // wstawienieXP, and are passed to the bars of this leaf.
            List<Poprzeczka> listaPoprzeczekLewy = new List<Poprzeczka>();
            ElementKonstrukcji poprzeczkaGornaSP = new PoprzeczkaGorna()
            {
                Dp = SoP,
                Gp = DRamy,
                X = wstawienieXP - SoP,
                wysokoscMontazu = CzyLuk ? PktWstaw.Y + wysLuku + wysPG : PktWstaw.Y + wysPG,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
            };
            elemBD.AddToList(poprzeczkaGornaSP);
            listaPoprzeczekLewy.Add((Poprzeczka)poprzeczkaGornaSP);

            ElementKonstrukcji poprzeczkaDolnaSP = new PoprzeczkaDolna()
            {
                Dp = SoP,
                Gp = DRamy,
                X = wstawienieXP - SoP,
                wysokoscMontazu = PktWstaw.Y + H - wysPD,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
            };
            elemBD.AddToList(poprzeczkaDolnaSP);
            listaPoprzeczekLewy.Add((Poprzeczka)poprzeczkaDolnaSP);

            if (H > 1700) //jeżeli wysokośc jest zwiększona o 200 to dodajemy jeszcze jedną poprzeczkę (dodatkową)
            {
                ElementKonstrukcji poprzeczkaDodatkowaSP = new PoprzeczkaDodatkowa()
                {
                    Dp = SoP,
                    Gp = DRamy,
                    X = wstawienieXP - SoP,
                    wysokoscMontazu = CzyLuk ? PktWstaw.Y + wysLuku + wysPG + wysPG2 : PktWstaw.Y + wysPG + wysPG2,
                    RysowacWypelnienie = true,
                    PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
                };
                elemBD.AddToList(poprzeczkaDodatkowaSP);
                listaPoprzeczekLewy.Add((Poprzeczka)poprzeczkaDodatkowaSP);
            }
            if (NapedBramy != RodzajNapeduBramy.Reczna)
            {
                ElementKonstrukcji poprzeczkaDodatkowaSP = new PoprzeczkaDodatkowa()
                {
                    Dp = SoP,
                    Gp = DRamy,
                    X = wstawienieXP - SoP,
                    wysokoscMontazu = PktWstaw.Y + H - wysPD - 100 - DRamy,
                    RysowacWypelnienie = true,
                    PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
                };
                elemBD.AddToList(poprzeczkaDodatkowaSP);
                listaPoprzeczekLewy.Add((Poprzeczka)poprzeczkaDodatkowaSP);
            }
            #endregion
            #region RysowanieMontazowSP
            Point pktZawiasSPgorny = new Point(0, 0);
            Point pktZawiasSPdolny = new Point(0, 0);
            Point pktZawiasSPsrodkowy = new Point(0, 0);
            // Right hinges mirror the left ones, measured inward from the right edge by the strip
            // or the hinge space.
            X = PktWstaw.X + L;
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe) X -= 20;
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180) X -= DZawias;
            pktZawiasSPgorny = new Point(X, CzyLuk ? PktWstaw.Y + wysLuku + wysPG + DRamy / 2 : PktWstaw.Y + wysPG + DRamy / 2);
            pktZawiasSPdolny = new Point(X, PktWstaw.Y + H - wysPD + DRamy / 2);
            pktZawiasSPsrodkowy = new Point(X, CzyLuk ? PktWstaw.Y + wysLuku + wysPG + wysPG2 + DRamy / 2 : PktWstaw.Y + wysPG + wysPG2 + DRamy / 2);

            Zawias zawiasSPgorny = new Zawias()
            {
                pktWstawienia = pktZawiasSPgorny,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = true,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = CzyZawiasWspawany
            };
            elemBD.AddToList(zawiasSPgorny);
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kotwaSPgorny = new Kotwa()
                {
                    PktWstawienia = pktZawiasSPgorny,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true
                };
                elemBD.AddToList(kotwaSPgorny);
            }

            Zawias zawiasSPdolny = new Zawias()
            {
                pktWstawienia = pktZawiasSPdolny,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = true,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = CzyZawiasWspawany
            };
            elemBD.AddToList(zawiasSPdolny);
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kotwaSPdolny = new Kotwa()
                {
                    PktWstawienia = pktZawiasSPdolny,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true
                };
                elemBD.AddToList(kotwaSPdolny);
            }

            if (H > 1700 && L > 5500)
            {
                Zawias zawiasSPsrodkowy = new Zawias()
                {
                    pktWstawienia = pktZawiasSPsrodkowy,
                    typMontazu = typMontazuFurtkaBrama,
                    rodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true,
                    KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                    PrzestrzenNaZawias = DZawias,
                    ZawiasWspawany = CzyZawiasWspawany
                };
                elemBD.AddToList(zawiasSPsrodkowy);
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
                {
                    Kotwa kotwaSPsrodkowy = new Kotwa()
                    {
                        PktWstawienia = pktZawiasSPsrodkowy,
                        RodzajZawiasu = rodzajZawiasow,
                        ZawiasyPrawe = true
                    };
                    elemBD.AddToList(kotwaSPsrodkowy);
                }
            }
            #endregion
            #region Listwy
            // For channel strips, one 20-wide strip of height H1 is placed flush with each edge of
            // the opening, which is why the hinges move 20 inward.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                ElementKonstrukcji listwaLewa = new CeownikMontazowyZawias()
                {
                    XWstaw = PktWstaw.X,
                    DlugoscCeownik = H1,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemBD.AddToList(listwaLewa);
                ElementKonstrukcji listwaPrawa = new CeownikMontazowyZawias()
                {
                    XWstaw = PktWstaw.X + L - 20,
                    DlugoscCeownik = H1,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemBD.AddToList(listwaPrawa);
            }            
            #endregion

            #region RysowanieKatownika domykajacego
            Point pktDomyk = new Point(0, 0);
            // With the left leaf active, the angle's right edge meets the right leaf's inner edge
            // (L/2 + gap/2). Otherwise its left edge meets the left leaf's inner edge (L/2 -
            // gap/2).
            if (AktywneSkrzydloBD == SkrzydloAktywne.L)
                pktDomyk = new Point(PktWstaw.X + L / 2 + SMiedzySkrzydl / 2 - LKatownikDomyk, PktWstaw.Y + H);
            else pktDomyk = new Point(PktWstaw.X + L / 2 - SMiedzySkrzydl / 2, PktWstaw.Y + H);
            ElementKonstrukcji domykajacy = new KatownikDomykajacy()
            {
                XWstaw = pktDomyk.X,
                DlugoscProfil = H,
                PrzekrojProfil = ProfilKatownikDomyk,
                RysowacWypelnienie = true,
                SzerokoscProfil = LKatownikDomyk,
                YDolnejKrawedzi = pktDomyk.Y                
            };
            elemBD.AddToList(domykajacy);
            #endregion

            // Width between the two outer posts, including the gap and the inner posts. An arch is
            // modelled as a 150 rise across this width.
            double szerRamyLacznie = L - 2 * DZawias - 2 * DRamy;
            LukWzoru lukWzoru;
            if (CzyLuk) lukWzoru = new LukWzoru(150, szerRamyLacznie, H);
            else lukWzoru = new LukWzoru(0, szerRamyLacznie, H);
            double dlProfilu = H;
            double ros = 0;
            // Rounds a half count up, for example 2.5 to 3. The checks below match only 2 or 3
            // exactly.
            if (ileSkrajnymPretowOnyks % 1 == 0.5f) ileSkrajnymPretowOnyks = ileSkrajnymPretowOnyks + 0.5f;
            double przyblizenieWspolnePreta = 0;
            // Each pass draws a mirrored bar in both leaves, offset from each outer post's inner
            // face. ros measures from the centre of szerRamyLacznie toward the bar, less half a
            // bar width, and LukWzoru turns it into the bar length under the arch.
            for (int i = 0; i < ilPret; i++)
            {
                ros = szerRamyLacznie / 2 - o1 - przyblizenieWspolnePreta - szerProfilWyp / 2;
                dlProfilu = lukWzoru.LiczDlugoscProfiluWPozycji(ros);

                elemBD.AddToList(RysujPretWypelnienia(wstawienieX + DRamy + o1 + przyblizenieWspolnePreta, PktWstaw.Y + H, dlProfilu, listaPoprzeczekPrawy));
                elemBD.AddToList(RysujPretWypelnienia(wstawienieXP - (o1 + przyblizenieWspolnePreta), PktWstaw.Y + H, dlProfilu, listaPoprzeczekLewy));
                // Every bar adds rozstaw, and selected bars add another 46. With 2 edge bars and 8
                // bars, the offsets are 0, r, 2r+46, 3r+46, 4r+92, 5r+92, 6r+138 and 7r+138, so
                // bars form pairs. With 3 edge bars, the offsets are 0, r, 2r, 3r+46 and so on, so
                // a group of three starts at the edge.
                przyblizenieWspolnePreta += rozstaw;
                if (i != ilPret - 2)
                {
                    if (i > 1 && i < ilPret - 2 && i % 2 == 0 && ileSkrajnymPretowOnyks == 3f) przyblizenieWspolnePreta += 46;
                    else if (i > 0 && i < ilPret - 1 && i % 2 == 1 && ileSkrajnymPretowOnyks == 2f) przyblizenieWspolnePreta += 46;
                }
            }
                        
            #region Rysowanie Zamka
            // The lock sits on the active leaf's inner post, Hk above the bottom. With the left
            // leaf active, it goes on that leaf's right side.
            if(RysujZamekBramaDwuskrzydlowa())
            {
                Point pktZamka = new Point(0, 0);
                bool zamekPoPrawej = false;
                if (AktywneSkrzydloBD == SkrzydloAktywne.L)
                {
                    pktZamka = new Point(PktWstaw.X + L / 2 - SMiedzySkrzydl / 2 - DRamy, PktWstaw.Y + H - Hk);
                    zamekPoPrawej = true;
                }
                else
                {
                    pktZamka = new Point(PktWstaw.X + L / 2 + SMiedzySkrzydl / 2 + DRamy, PktWstaw.Y + H - Hk);
                    zamekPoPrawej = false;
                }
                ElementKonstrukcji zamekBD = new Zamek()
                {
                    czyElektrozaczep = false,
                    rodzajKlamki = klamka,
                    rodzajZamka = zamek,
                    zamekPoPrawej = zamekPoPrawej,
                    pktWstawienia = pktZamka
                };
                elemBD.AddToList(zamekBD);
            }
            #endregion

            #region Rysowanie Katownika Maskujacego Zawiasy
            // The two 80-wide covers sit flush with the outer edges of the opening: the left one
            // starts at PktWstaw.X and the right one ends at PktWstaw.X + L.
            if (CzyRysowacKatownikMaskujacyBramaDwuskrzydlowa())
            {
                ElementKonstrukcji katownikMaskujacyLewy = new MaskownicaZawiasow()
                {
                    XWstaw = wstawienieX - DZawias,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H1,
                    PrzekrojCeownik = "80x30x2.0",
                    SzerokoscCeownik = 80,
                    RysowacWypelnienie = true
                };
                elemBD.AddToList(katownikMaskujacyLewy);
                ElementKonstrukcji katownikMaskujacyPrawy = new MaskownicaZawiasow()
                {
                    XWstaw = wstawienieXP + DRamy + DZawias - 80,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H1,
                    PrzekrojCeownik = "80x30x2.0",
                    SzerokoscCeownik = 80,
                    RysowacWypelnienie = true
                };
                elemBD.AddToList(katownikMaskujacyPrawy);
            }
            #endregion            

            #region RysowaniePojemniczkaNaListy
            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                // The mailbox sits just below the top crossbar, shifted by the arch height like the crossbar.
                double Y = CzyLuk ? PktWstaw.Y + wysLuku + wysPG + DRamy : PktWstaw.Y + wysPG + DRamy;
                double xSkrzynki = 0;
                double pozyc = 0;
                double szer = 0;
                // The leaf is chosen by whether the position enum's name contains SL. For SL, the
                // reference is the left end of the left leaf's clear span; otherwise it is
                // wstawienieXP, the right end of the right leaf's clear span.
                if (PolozenieSkrzynki.ToString().Contains("SL"))
                {
                    pozyc = wstawienieX + DRamy;
                    szer = SoL;
                }
                else
                {
                    pozyc = wstawienieXP;
                    szer = SoP;
                }

                // WyznaczXPolozeniaSkrzynka turns the reference, box width and span into the box's
                // X for a vertical pattern.
                xSkrzynki = WyznaczXPolozeniaSkrzynka(pozyc, skrzynka.GetSzerokoscSkrzynki, szer, RodzajWzoru.pionowy);

                skrzynka.pktWstawienia = new Point(xSkrzynki, Y);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemBD.AddToList(skrzynka);
            }
            #endregion


            // The caller receives the element assembled above; the same object also stays in
            // elemBD.
            return elemBD;
        }
    }
}
