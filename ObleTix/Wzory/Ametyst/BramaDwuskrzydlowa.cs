/*
 * Builds the drawing of a two-leaf gate with vertical bars from parameters decoded from XML. The
 * constructor decodes the parameters first. LiczParametry then derives the sizes from L and H:
 * frame section, leaf widths, crossbar heights, lock height and closing-angle size. PoliczPrety
 * turns the leaf clear width into a bar count, spacing and first-bar offset. All of these are kept
 * in inherited fields that GetElementKonstrukcji reads to add frames, crossbars, hinges, bars and
 * the optional lock, masking channels and mailbox to a new ElementKonstrukcji. The right leaf is
 * laid out as a mirror of the left about the gate centre.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Poprzeczki;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;

namespace ObleTix.Wzory.Ametyst
{
    /// <summary>
    /// Two-leaf variant of the Ametyst pattern; it fills the inherited dimension fields and turns
    /// them into drawing primitives.
    /// </summary>
    class BramaDwuskrzydlowa : AmetystMain
    {
        /// <summary>
        /// Reassigned at the start of every GetElementKonstrukcji call, so each call builds a fresh
        /// element, which is also passed by ref to SprawdzPoprawnosc.
        /// </summary>
        ElementKonstrukcji elemBD;

        /// <summary>
        /// konstruktor - przypisanie wartosci parametrow
        /// </summary>
        /// <param name="xml">xml - dane</param>
        public BramaDwuskrzydlowa(object xml)
        {
            // The order is required: LiczParametry reads H, L, CzyLuk and the other decoded
            // values, and PoliczPrety needs SoL and szerProfilWyp, which LiczParametry sets.
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczPrety();
        }

        /// <summary>
        /// metoda licząca wszystkie parametry
        /// </summary>
        void LiczParametry()
        {
            // Bar width, handed to the bar layout as szerokoscPreta and used again when each long
            // bar's position under the outline is computed.
            szerProfilWyp = 15;

            // profile wypełnienia warunkowo
            if (!CzyLuk) DlugoscPretowKrotkichBezGrota = H / 2;
            else DlugoscPretowKrotkichBezGrota = (H - wysLuku) / 2;

            // The filling section depends only on whether the top bar end type is Grot.P0.
            ProfilWypelnienia = ZakonczeniePretow == Grot.P0 ? "15x15x1.0" : "15x15x1.2";
            ProfilPoprzeczki = "40x40x2.0";
            PrzekrojKonstrukcji = "40x40x2.0";
            DRamy = 40;
            // DPoprzeczkaDodatkowa copies DRamy here, before the size rule below runs, so the
            // middle crossbar stays 40 deep with the 40x40x2.0 profile even when the frame becomes
            // 50.
            ProfilPoprzeczkaDodatkowa = ProfilPoprzeczki;
            DPoprzeczkaDodatkowa = DRamy;

            // Preset values; PoliczPrety overwrites rozstaw with the spacing it actually computes.
            rozstaw = 75;
            o1_ZakresMin = 50;
            o1_ZakresMax = 75;

            WyznaczRodzajZawiasowBDWzoryPionowe();

            // warunkowo dla skrzydeł
            if ((H <= 1700 && L <= 5500) || (H > 1700 && L <= 5000))
            {
                // The frame stays 40 when H is at most 1700 and L at most 5500, or when H is over
                // 1700 and L at most 5000.
                DRamy = 40;
                PrzekrojKonstrukcji = "40x40x2.0";
            }
            else
            {
                // Every other size takes the 50 section, e.g. H 1800 with L 5200, or H 1500 with L
                // 6000.
                DRamy = 50;
                PrzekrojKonstrukcji = "50x50x2.0";
            }

            // Gap and hinge space come from base-class methods; each leaf gets half of L minus
            // half the gap minus the hinge space.
            SMiedzySkrzydl = ZwrocWielkoscOdstepuMiedzySkrzydlamiBramy();
            DZawias = GetPrzestrzenNaZawias();

            // Example: with L 4000, gap 20 and DZawias 30, SsL = 2000 − 10 − 30 = 1960, and with
            // DRamy 40, SoL = 1960 − 80 = 1880, the clear width between a leaf's two upright
            // profiles. Both leaves are equal.
            SsL = L / 2 - SMiedzySkrzydl / 2 - DZawias;
            SsP = SsL;
            SoL = SsL - DRamy * 2;
            SoP = SoL;

            // H1 is the height of the outer frame profiles, channels and masking strips; with an
            // arch it is H less wysLuku.
            if (CzyLuk)
            {
                H1 = H - wysLuku;
            }
            else
            {
                H1 = H;
            }
            // wysPG is measured down from the top (or from the arch's base), wysPD up from the
            // bottom edge; with DRamy 40 the bottom crossbar sits 140 above the bottom.
            wysPG = 150;
            wysPD = 100 + DRamy;
            // wysPSr is the middle crossbar's height above the bottom. Without a decorative
            // reference height it comes from half the height: H 1500 with no arch gives
            // DlugoscPretowKrotkichBezGrota 750 and wysPSr 600, and the short bars later get
            // length wysPSr + 150 = 750 again.
            wysPSr = wysPrzesloOdniesieniaElementOzdobny == 0 ? DlugoscPretowKrotkichBezGrota - 150 : H1 - LiczPolozeniePoprzeczki();

            // Hk is the lock's height above the bottom edge: 1030 from H1 1290 up, reduced one for
            // one below that, so H1 1200 gives 940.
            if (H1 < 1290)
            {
                Hk = 1030 - (1290 - H1);
            }
            else
            {
                Hk = 1030;
            }

            // The 30x30 closing angle is for driven gates, and for gates prepared for a drive that
            // have no lock; every other case, manual gates included, uses 60x41.
            if (NapedBramy == RodzajNapeduBramy.Naped || (NapedBramy == RodzajNapeduBramy.PodNaped && zamek == RodzajZamka.brak))
            {
                LKatownikDomyk = 30;
                ProfilKatownikDomyk = "30x30";
            }
            else
            {
                LKatownikDomyk = 60;
                ProfilKatownikDomyk = "60x41";
            }

            // The closing angle runs the full H, unlike the outer frames, which use H1.
            HkatownikDomyk = H;
        }

        /// <summary>
        /// metoda liczy i rozkłada pręty pionowe
        /// </summary>
        void PoliczPrety()
        {
            // The layout is computed only for SoL; SoP equals it, so the right leaf reuses the
            // same count, spacing and offsets, mirrored.
            RozmieszczeniePretow policzone = new RozmieszczeniePretow();
            policzone.So = SoL;
            policzone.szerokoscPreta = szerProfilWyp;
            policzone.o1_ZakresMin = 50;
            policzone.o1_ZakresMax = 75;
            policzone.rozstawKsiazkowy = 75;
            policzone.rozstawKsiazkowyMax = 77;
            policzone.rozstawKsiazkowyMin = 73;
            policzone.ilePol = 1;
            policzone.ileElementowOzdobnych = 0;
            policzone.typElementu = RozmieszczeniePretow.TypElementu.bramaDS;

            // Policz fills the count, spacing and first and last axis offsets, keeping the spacing
            // between 73 and 77 and the first offset between 50 and 75.
            policzone.Policz();

            ilPret = policzone.iloscPretow;
            rozstaw = policzone.rozstaw;
            o1 = policzone.odlegloscDoOsiPierszegoPreta;
            o1bis = policzone.odlegloscDoOsiOstatniegoPreta;
        }

        /// <summary>
        /// Builds the whole drawing from the fields set in the constructor. Coordinates grow
        /// downward from PktWstaw, so bottom-aligned parts use PktWstaw.Y + H.
        /// </summary>
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemBD = new ElementKonstrukcji();

            //dodanie wartości do zmienne elementy - reszta w implementacji odpowiedniej kontrolki - tylko do opisu!
            if (NapedBramy != RodzajNapeduBramy.Reczna)
            {
                // The drive crossbar position is recorded for any non-manual drive, before
                // validation, so an element that fails validation still carries it.
                DodajWartoscDoSlownikaZmienneElementy(elemBD, ZmienneElementy.PolozeniePoprzeczkiNapedowej, wysPD + 100 + DRamy);
            }

            // If validation fails, only the individual-design drawing is added and the element is
            // returned; none of the parts below are drawn.
            if (!SprawdzPoprawnosc(ref elemBD))
            {
                elemBD.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemBD;
            }

            // --- rama 

            // odległość od początku pręta do osi ramy
            double ost = PktWstaw.X + DZawias;

            // ramy lewe
            ProfilRamy ramaM = new ProfilZewSL()
            {
                XWstaw = ost,
                DlugoscProfil = H1,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };
            // The left outer profile starts at ost = PktWstaw.X + DZawias and is only H1 long,
            // bottom-aligned, so with an arch it stops wysLuku below the top.
            elemBD.AddToList(ramaM);

            //Początek poprawy 2024-01-23 - wypełnienie końcówek profili pionowym profilem NOF 

            ZakonczenieKsztaltownikowNOFPionowe nofdolnyZ1 = new ZakonczenieKsztaltownikowNOFPionowe()
            {
                pktWstawienia = new Point(ost + DRamy / 2, PktWstaw.Y + H - H1),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 10
            };
            // Each NOF cap is DRamy wide and 10 high, centred on its profile's axis at that
            // profile's top, here PktWstaw.Y + H − H1 for the H1-long outer profile.
            elemBD.AddToList(nofdolnyZ1);

            // ramy lewe
            ramaM = new ProfilWewSL()
            {
                XWstaw = ost + DRamy + SoL,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };
            // The left inner profile follows the clear width at ost + DRamy + SoL and runs the
            // full H. Its right edge is PktWstaw.X + L/2 − SMiedzySkrzydl/2, the left leaf's
            // meeting edge.
            elemBD.AddToList(ramaM);

            ZakonczenieKsztaltownikowNOFPionowe nofdolnyZ2 = new ZakonczenieKsztaltownikowNOFPionowe()
            {
                pktWstawienia = new Point(ost + DRamy + SoL + DRamy / 2, PktWstaw.Y),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 10
            };
            // The full-height inner profile's top is PktWstaw.Y, so its cap goes there.
            elemBD.AddToList(nofdolnyZ2);
            //Koniec poprawy 2024-01-23 - wypełnienie końcówek profili pionowym profilem NOF 

            // --- poprzeczki skrzydła lewego

            List<Poprzeczka> poprzeczkiML = new List<Poprzeczka>();

            // górna
            Poprzeczka poprzG = new PoprzeczkaGorna()
            {
                Dp = SoL,
                Gp = DRamy,
                X = ost + DRamy,
                wysokoscMontazu = CzyLuk ? PktWstaw.Y + wysLuku + wysPG : PktWstaw.Y + wysPG,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
            };
            // All three crossbars span SoL and start just inside the outer profile; the top one
            // sits wysPG below the top, moved down by wysLuku when there is an arch.
            elemBD.AddToList(poprzG);
            // The list order top, middle, bottom matters: GetRange(1, 2) later picks the middle
            // and bottom crossbars for short bars.
            poprzeczkiML.Add(poprzG);

            // środkowa
            Poprzeczka poprzS = new PoprzeczkaSrodkowa()
            {
                Dp = SoL,
                Gp = DPoprzeczkaDodatkowa,
                X = ost + DRamy,
                wysokoscMontazu = PktWstaw.Y + H - wysPSr,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = ProfilPoprzeczkaDodatkowa
            };
            // The middle crossbar uses the additional-crossbar depth and section, not the frame's.
            elemBD.AddToList(poprzS);
            poprzeczkiML.Add(poprzS);

            // dolna
            Poprzeczka poprzD = new PoprzeczkaDolna()
            {
                Dp = SoL,
                Gp = DRamy,
                X = ost + DRamy,
                wysokoscMontazu = PktWstaw.Y + H - wysPD,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
            };
            // The bottom crossbar is placed wysPD above the bottom edge.
            elemBD.AddToList(poprzD);
            poprzeczkiML.Add(poprzD);

            // --- zawiasy skrzydła lewego

            Point wsp1 = new Point(0, 0);
            Point wsp2 = new Point(0, 0);
            Point wsp3 = new Point(0, 0);

            // Hinge X starts at the gate's left edge.
            double ost2 = PktWstaw.X;

            // The 20 shift clears the 20-wide mounting channel drawn further down; zawiasy180
            // shifts by the hinge space instead, and other types stay at PktWstaw.X.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe) ost2 += 20;
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180) ost2 += DZawias;

            // Hinge points sit on the vertical centre of the top crossbar (wsp1) and the bottom
            // crossbar (wsp2); wsp3 is wysPG2 below the top one.
            wsp1 = new Point(ost2, CzyLuk ? PktWstaw.Y + wysLuku + wysPG + DRamy / 2 : PktWstaw.Y + wysPG + DRamy / 2);
            wsp2 = new Point(ost2, PktWstaw.Y + H - wysPD + DRamy / 2);
            wsp3 = new Point(ost2, CzyLuk ? PktWstaw.Y + wysLuku + wysPG + wysPG2 + DRamy / 2 : PktWstaw.Y + wysPG + wysPG2 + DRamy / 2);

            // z1 - górny
            Zawias z1 = new Zawias()
            {
                pktWstawienia = wsp1,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = false,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = CzyZawiasWspawany
            };
            // Left-leaf hinges use ZawiasyPrawe false; all hinges share one opening direction from
            // the base class.
            elemBD.AddToList(z1);

            // Anchors are added only for glued hinges, at the same points as the hinges.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kotwaGorna = new Kotwa()
                {
                    PktWstawienia = wsp1,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false
                };
                elemBD.AddToList(kotwaGorna);
            }

            // z2 - dolny
            Zawias z2 = new Zawias()
            {
                pktWstawienia = wsp2,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = false,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = CzyZawiasWspawany
            };
            elemBD.AddToList(z2);

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kotwaDolna = new Kotwa()
                {
                    PktWstawienia = wsp2,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false
                };
                elemBD.AddToList(kotwaDolna);
            }

            // The third hinge is added only when H exceeds 1700 and L exceeds 5500; such gates
            // always fall into the 50 frame branch too.
            if (H > 1700 && L > 5500)
            {
                Zawias z3 = new Zawias() // z3 - srodkowy
                {
                    pktWstawienia = wsp3,
                    typMontazu = typMontazuFurtkaBrama,
                    rodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false,
                    KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                    PrzestrzenNaZawias = DZawias,
                    ZawiasWspawany = CzyZawiasWspawany
                };
                elemBD.AddToList(z3);

                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
                {
                    Kotwa kotwaSrodkowa = new Kotwa()
                    {
                        PktWstawienia = wsp3,
                        RodzajZawiasu = rodzajZawiasow,
                        ZawiasyPrawe = false
                    };
                    elemBD.AddToList(kotwaSrodkowa);
                }
            }

            // --- rama prawa
            double ost3 = PktWstaw.X + L - DZawias - DRamy;

            // ramy prawe
            ProfilRamy ramaMp = new ProfilZewSP()
            {
                XWstaw = ost3,
                DlugoscProfil = H1,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };
            // ost3 = PktWstaw.X + L − DZawias − DRamy is the right outer profile's left edge, the
            // mirror of ost.
            elemBD.AddToList(ramaMp);

            //Początek poprawy 2024-01-23 - wypełnienie końcówek profili pionowym profilem NOF
            ZakonczenieKsztaltownikowNOFPionowe nofdolnyZ3 = new ZakonczenieKsztaltownikowNOFPionowe()
            {
                pktWstawienia = new Point(ost3 + DRamy / 2, PktWstaw.Y + H - H1),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 10
            };
            elemBD.AddToList(nofdolnyZ3);
            //Koniec poprawy 2024-01-23 - wypełnienie końcówek profili pionowym profilem NOF
            
            // ramy prawe
            ProfilRamy ramaMpr = new ProfilWewSP()
            {
                XWstaw = ost3 + DRamy - SsP,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };
            // The right inner profile's left edge, ost3 + DRamy − SsP, works out to PktWstaw.X +
            // L/2 + SMiedzySkrzydl/2, so the two inner profiles are exactly the gap apart.
            elemBD.AddToList(ramaMpr);

            //Początek poprawy 2024-01-23 - wypełnienie końcówek profili pionowym profilem NOF
            ZakonczenieKsztaltownikowNOFPionowe nofdolnyZ4 = new ZakonczenieKsztaltownikowNOFPionowe()
            {
                pktWstawienia = new Point(ost3 + DRamy - SsP + DRamy / 2, PktWstaw.Y),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 10
            };
            elemBD.AddToList(nofdolnyZ4);
            //Koniec poprawy 2024-01-23 - wypełnienie końcówek profili pionowym profilem NOF

            // --- poprzeczki skrzydła prawego

            List<Poprzeczka> poprzeczkiMP = new List<Poprzeczka>();

            // górna
            Poprzeczka poprzGp = new PoprzeczkaGorna()
            {
                Dp = SoP,
                Gp = DRamy,
                X = ost3 - SoP,
                wysokoscMontazu = CzyLuk ? PktWstaw.Y + wysLuku + wysPG : PktWstaw.Y + wysPG,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
            };
            // Right crossbars start at ost3 − SoP, the right inner profile's right edge, and end
            // at ost3.
            elemBD.AddToList(poprzGp);
            poprzeczkiMP.Add(poprzGp);

            // środkowa
            Poprzeczka poprzSp = new PoprzeczkaSrodkowa()
            {
                Dp = SoP,
                Gp = DPoprzeczkaDodatkowa,
                X = ost3 - SoP,
                wysokoscMontazu = PktWstaw.Y + H - wysPSr,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = ProfilPoprzeczkaDodatkowa
            };
            elemBD.AddToList(poprzSp);
            poprzeczkiMP.Add(poprzSp);

            // dolna
            Poprzeczka poprzDp = new PoprzeczkaDolna()
            {
                Dp = SoP,
                Gp = DRamy,
                X = ost3 - SoP,
                wysokoscMontazu = PktWstaw.Y + H - wysPD,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
            };
            elemBD.AddToList(poprzDp);
            poprzeczkiMP.Add(poprzDp);

            // --- zawiasy skrzydła prawego

            Point wsp11 = new Point(0, 0);
            Point wsp22 = new Point(0, 0);
            Point wsp33 = new Point(0, 0);
            // Right hinge X is mirrored from the gate's right edge, with the same channel and
            // zawiasy180 shifts subtracted.
            double ost4 = PktWstaw.X + L;

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe) ost4 -= 20;
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180) ost4 -= DZawias;

            wsp11 = new Point(ost4, CzyLuk ? PktWstaw.Y + wysLuku + wysPG + DRamy / 2 : PktWstaw.Y + wysPG + DRamy / 2);
            wsp22 = new Point(ost4, PktWstaw.Y + H - wysPD + DRamy / 2);
            wsp33 = new Point(ost4, CzyLuk ? PktWstaw.Y + wysLuku + wysPG + wysPG2 + DRamy / 2 : PktWstaw.Y + wysPG + wysPG2 + DRamy / 2);

            // z1 - górny
            Zawias z11 = new Zawias()
            {
                pktWstawienia = wsp11,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = true,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = CzyZawiasWspawany
            };
            // Right-leaf hinges and anchors use ZawiasyPrawe true; heights match the left leaf.
            elemBD.AddToList(z11);

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kotwaGorna = new Kotwa()
                {
                    PktWstawienia = wsp11,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true
                };
                elemBD.AddToList(kotwaGorna);
            }

            // z2 - dolny
            Zawias z22 = new Zawias()
            {
                pktWstawienia = wsp22,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = true,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = CzyZawiasWspawany
            };
            elemBD.AddToList(z22);

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kotwaDolna = new Kotwa()
                {
                    PktWstawienia = wsp22,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true
                };
                elemBD.AddToList(kotwaDolna);
            }

            if (H > 1700 && L > 5500)
            {
                Zawias z33 = new Zawias() // z3 - srodkowy
                {
                    pktWstawienia = wsp33,
                    typMontazu = typMontazuFurtkaBrama,
                    rodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true,
                    KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                    PrzestrzenNaZawias = DZawias,
                    ZawiasWspawany = CzyZawiasWspawany
                };
                elemBD.AddToList(z33);

                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
                {
                    Kotwa kotwaSrodkowa = new Kotwa()
                    {
                        PktWstawienia = wsp33,
                        RodzajZawiasu = rodzajZawiasow,
                        ZawiasyPrawe = true
                    };
                    elemBD.AddToList(kotwaSrodkowa);
                }
            }

            // Channels 20 wide at both gate edges, H1 long; their width matches the 20 shift
            // applied to hinge X.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                CeownikMontazowyZawias lezaca1 = new CeownikMontazowyZawias()
                {
                    XWstaw = PktWstaw.X,
                    DlugoscCeownik = H1,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemBD.AddToList(lezaca1);

                CeownikMontazowyZawias lezaca2 = new CeownikMontazowyZawias()
                {
                    XWstaw = PktWstaw.X + L - 20,
                    DlugoscCeownik = H1,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemBD.AddToList(lezaca2);
            }

            Point katownikDomyk = new Point(0, 0);

            // The closing angle goes on the leaf that is not active: with the left leaf active its
            // X is chosen so it ends at the right leaf's meeting edge; otherwise it starts at the
            // left leaf's meeting edge.
            if (AktywneSkrzydloBD == SkrzydloAktywne.L)
            {
                katownikDomyk = new Point(PktWstaw.X + L / 2 + SMiedzySkrzydl / 2 - LKatownikDomyk, PktWstaw.Y + H); // prawy słupek
            }
            else
            {
                katownikDomyk = new Point(PktWstaw.X + L / 2 - SMiedzySkrzydl / 2, PktWstaw.Y + H); // lewy słupek
            }

            ProfilRamy KatownikDomykajacy = new KatownikDomykajacy
            {
                XWstaw = katownikDomyk.X,
                DlugoscProfil = H,
                PrzekrojProfil = ProfilKatownikDomyk,
                RysowacWypelnienie = true,
                SzerokoscProfil = LKatownikDomyk,
                YDolnejKrawedzi = katownikDomyk.Y
            };
            elemBD.AddToList(KatownikDomykajacy);

            //// --- wypełnienie

            // odległość w której są wstawiane pręty
            double sl = L - 2 * DZawias - 2 * DRamy;

            // wyliczni górny obrys wypełnienia
            LukWzoru lw;
            // sl equals 2·SoL + 2·DRamy + SMiedzySkrzydl, the span between the outer profiles'
            // inner faces. The outline gets 150 as its first argument with an arch and 0 without.
            if (CzyLuk)
            {
                lw = new LukWzoru(150, sl, H);
            }
            else
            {
                lw = new LukWzoru(0, sl, H);
            }

            ZwrocWysokoscGrota();

            bool przelozonyStart = false;

            // Bars alternate long and short. With an even count the even indices are long; with an
            // odd count the odd ones are, so e.g. 5 bars give long bars at i = 1 and 3 and short
            // bars at both ends.
            if (ilPret % 2 == 0) przelozonyStart = true;
            else przelozonyStart = false;

            // Each pass draws one bar per leaf at the same distance o1 + i·rozstaw from its outer
            // profile, so the leaves mirror each other about the centre.
            for (int i = 0; i < ilPret; i++)
            {
                // --- specyficzne elementy w skrząydle lewym

                double pretWysokosc = H;
                double zakresY = 0; // zakres odkładny w osi Y do stawiania prętów

                // przesunięcie w hOrizontalu
                bool pretPrzesuniety = false;
                if ((!przelozonyStart && i % 2 != 0) || (przelozonyStart && i % 2 == 0)) pretPrzesuniety = true;
                else pretPrzesuniety = false;

                // górne zakończenie pręta srodkowego
                if (pretPrzesuniety)
                {
                    // The value is the horizontal distance from the gate centre to the bar, less
                    // half a bar width. Example: L 4000, DZawias 30, DRamy 40 give sl 3880; with
                    // o1 60, rozstaw 75 and i = 1 it is 1940 − 60 − 75 − 7.5 = 1797.5. The outline
                    // turns it into the bar's height.
                    zakresY = sl / 2 - o1 - i * rozstaw - szerProfilWyp / 2;
                    pretWysokosc = lw.LiczDlugoscProfiluWPozycji(zakresY);
                }
                else
                {
                    // Short bars reach 150 above the middle crossbar.
                    pretWysokosc = wysPSr + 150;
                }

                // wysokość grota dla góry
                double wysokoscPretGora = 0;
                if (pretPrzesuniety)
                {
                    // Long bars use the top end type ZakonczeniePretow, short ones
                    // ZakonczeniePretowDolnych; the end's height feeds the bar length below.
                    wysokoscPretGora = ZwrocWymiarWysokosciZakonczeniaPreta(ZakonczeniePretow);
                }
                else
                {
                    wysokoscPretGora = ZwrocWymiarWysokosciZakonczeniaPreta(ZakonczeniePretowDolnych);
                }


                // górne zakończenie pręta
                ZakonczeniePreta zakonczeniePrzydlugiegoPretaGora = new ZakonczeniePreta();
                double ls = 0;
                if (pretPrzesuniety)
                {
                    // For a long bar the end's height is taken off the bar, so bar and end
                    // together fill the outline height, and the end's point is at that full
                    // height.
                    ls = pretWysokosc - wysokoscPretGora;
                    zakonczeniePrzydlugiegoPretaGora = new ZakonczeniePreta(new Point(ost + DRamy + o1 + i * rozstaw, PktWstaw.Y + H - pretWysokosc))
                    {
                        grot = ZakonczeniePretow
                    };
                }
                else
                {
                    // A short bar keeps its full length, and its end's point is raised by the
                    // end's height above the bar's top.
                    ls = pretWysokosc;
                    zakonczeniePrzydlugiegoPretaGora = new ZakonczeniePreta(new Point(ost + DRamy + o1 + i * rozstaw, PktWstaw.Y + H - pretWysokosc - wysokoscPretGora))
                    {
                        grot = ZakonczeniePretowDolnych
                    };
                }
                // The object returned by WybierzZakonczeniePreta replaces the one built above and
                // is what gets added.
                zakonczeniePrzydlugiegoPretaGora = zakonczeniePrzydlugiegoPretaGora.WybierzZakonczeniePreta();

                // skrzydło lewe - profile pionowe - od góry do dołu
                KsztaltownikPionowy profilLp = new KsztaltownikPionowy()
                {
                    DlugoscKszt = ls,
                    PoprzeczkiKolizyjne = pretPrzesuniety ? poprzeczkiML : poprzeczkiML.GetRange(1, 2),
                    RysowacWypelnienie = true,
                    SzerokoscKszt = szerProfilWyp,
                    XWstaw = ost + DRamy + o1 + i * rozstaw,
                    YDolnejKrawedziKszt = PktWstaw.Y + H,
                    Przekroj = ProfilWypelnienia
                };
                // Long bars collide with all three crossbars; short bars, which stop above the
                // middle crossbar, get only the middle and bottom ones.
                elemBD.AddToList(profilLp);
                elemBD.AddToList(zakonczeniePrzydlugiegoPretaGora);



                // --- specyficzne elementy w skrząydle prawym

                // górne zakończenie pręta srodkowego
                ZakonczeniePreta zakonczeniePrzydlugiegoPretaDol = new ZakonczeniePreta();
                double ls2 = 0;
                if (pretPrzesuniety)
                {
                    ls2 = pretWysokosc - wysokoscPretGora;
                    // The right leaf repeats the same lengths and end types at X = ost3 − (o1 +
                    // i·rozstaw).
                    zakonczeniePrzydlugiegoPretaDol = new ZakonczeniePreta(new Point(ost3 - (o1 + i * rozstaw), PktWstaw.Y + H - pretWysokosc))
                    {
                        grot = ZakonczeniePretow
                    };
                }
                else
                {
                    ls2 = pretWysokosc;
                    zakonczeniePrzydlugiegoPretaDol = new ZakonczeniePreta(new Point(ost3 - (o1 + i * rozstaw), PktWstaw.Y + H - pretWysokosc - wysokoscPretGora))
                    {
                        grot = ZakonczeniePretowDolnych
                    };
                }
                zakonczeniePrzydlugiegoPretaDol = zakonczeniePrzydlugiegoPretaDol.WybierzZakonczeniePreta();

                // skrzydło prawe - profile pionowe - od góry do dołu
                KsztaltownikPionowy profilLpr = new KsztaltownikPionowy()
                {
                    DlugoscKszt = ls2,
                    PoprzeczkiKolizyjne = pretPrzesuniety ? poprzeczkiMP : poprzeczkiMP.GetRange(1, 2),
                    RysowacWypelnienie = true,
                    SzerokoscKszt = szerProfilWyp,
                    XWstaw = ost3 - (o1 + i * rozstaw),
                    YDolnejKrawedziKszt = PktWstaw.Y + H,
                    Przekroj = ProfilWypelnienia
                };
                elemBD.AddToList(profilLpr);
                elemBD.AddToList(zakonczeniePrzydlugiegoPretaDol);


            }

            //// --- rysowanie zamka

            if (RysujZamekBramaDwuskrzydlowa())
            {
                Point wspZamek = new Point(0, 0);
                bool zapoPraw = false;

                // The lock goes on the active leaf's meeting profile at Hk above the bottom: with
                // the left leaf active, at the left inner profile's left edge with zamekPoPrawej
                // true; otherwise at the right inner profile's right edge.
                if (AktywneSkrzydloBD == SkrzydloAktywne.L)
                {
                    wspZamek = new Point(PktWstaw.X + L / 2 - SMiedzySkrzydl / 2 - DRamy, PktWstaw.Y + H - Hk);
                    zapoPraw = true;
                }
                else
                {
                    wspZamek = new Point(PktWstaw.X + L / 2 + SMiedzySkrzydl / 2 + DRamy, PktWstaw.Y + H - Hk);
                    zapoPraw = false;
                }

                Zamek z = new Zamek()
                {
                    czyElektrozaczep = false,
                    rodzajKlamki = klamka,
                    rodzajZamka = zamek,
                    zamekPoPrawej = zapoPraw,
                    pktWstawienia = wspZamek
                };

                elemBD.AddToList(z);
            }

            //// --- katownik maskujący

            if (CzyRysowacKatownikMaskujacyBramaDwuskrzydlowa())
            {
                // The first 80-wide masking channel starts at PktWstaw.X; the second, at ost3 +
                // DRamy + DZawias − 80, ends at PktWstaw.X + L. Both are H1 long.
                MaskownicaZawiasow katownikMaskujacyPierwszy = new MaskownicaZawiasow()
                {
                    XWstaw = ost - DZawias,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H1,
                    PrzekrojCeownik = "80x30x2.0",
                    SzerokoscCeownik = 80,
                    RysowacWypelnienie = true
                };
                elemBD.AddToList(katownikMaskujacyPierwszy);

                MaskownicaZawiasow katownikMaskujacyDrugi = new MaskownicaZawiasow()
                {
                    XWstaw = ost3 + DRamy+DZawias-80,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H1,
                    PrzekrojCeownik = "80x30x2.0",
                    SzerokoscCeownik = 80,
                    RysowacWypelnienie = true
                };
                elemBD.AddToList(katownikMaskujacyDrugi);
            }

            //// --- rysowanie skrzynki

            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);

                // The mailbox top sits DRamy below the top crossbar's position, also moved down by
                // wysLuku with an arch.
                double ySkrzynki = CzyLuk ? PktWstaw.Y + wysLuku + wysPG + DRamy : PktWstaw.Y + wysPG + DRamy;
                double xSkrzynki = 0;
                double xPola = 0;
                double szerokoscPola = 0;

                // The leaf is chosen by whether the position enum's name contains "SL"; any other
                // value puts the mailbox on the right leaf.
                if (PolozenieSkrzynki.ToString().Contains("SL"))
                {
                    xPola = ost + DRamy;
                    szerokoscPola = SoL;
                }
                else
                {
                    // For the right leaf, xPola is the right end of the leaf's clear width, ost3, not
                    // its left end.
                    xPola = ost3;
                    szerokoscPola = SoP;
                }

                // The X position comes from the leaf's reference X, the box width, the leaf clear
                // width, the vertical pattern kind and 0.
                xSkrzynki = WyznaczXPolozeniaSkrzynka(xPola, skrzynka.GetSzerokoscSkrzynki, szerokoscPola, RodzajWzoru.pionowy, 0);
                skrzynka.pktWstawienia = new Point(xSkrzynki, ySkrzynki);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemBD.AddToList(skrzynka);
            }

            return elemBD;

        }
    }
}
