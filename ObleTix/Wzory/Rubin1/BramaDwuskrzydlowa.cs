/*
 * Builds the two-leaf Rubin1 gate: reads the XML parameters, derives leaf, frame and crossbar
 * sizes, spaces the vertical bars, then emits every drawing primitive as one ElementKonstrukcji.
 * The constructor fixes the call order, because the bar spacing needs the opening width SoL, which
 * LiczParametry sets first. GetElementKonstrukcji then reads those shared fields to place both
 * leaves as mirror images about the gate's centre. Y grows downward here: PktWstaw.Y is the top
 * edge and PktWstaw.Y + H is the bottom edge. Lengths such as wysPG and wysPD are measured from
 * the top and from the bottom.
 */
using System;
using System.Xml.Linq;
using netDxf;
using System.Collections.Generic;
using ObleTix.Konstrukcje;
using System.Windows;
using ObleTix;
using ObleTix.Konstrukcje.Poprzeczki;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using ObleTix.Konstrukcje.Pozostale;
using System.Linq;

namespace ObleTix.Wzory.Rubin1
{
    /// <summary>
    /// Two-leaf gate pattern. Most sizes and flags it uses are inherited from Rubin1Main and filled
    /// in by the constructor.
    /// </summary>
    class BramaDwuskrzydlowa : Rubin1Main
    {
        /// <summary>
        /// The element being assembled. GetElementKonstrukcji replaces it on every call.
        /// </summary>
        ElementKonstrukcji elemBD;
        /// <summary>
        /// Set once the recursive spacing search in PoliczRozstaw has changed the bar count. It is
        /// never cleared, so a second count change on the same object ends the search with ilPret =
        /// 0.
        /// </summary>
        bool juzZmienianoIloscPretow;

        /// <summary>
        /// Decoding must run first, because LiczParametry reads H, L, the lock and the drive from
        /// it. PoliczPrety must run last, because it needs SoL.
        /// </summary>
        public BramaDwuskrzydlowa(Object xml)
        {
			DekodujParametryXML(xml);
			LiczParametry();
			PoliczPrety();
        }

        /// <summary>
        /// Hands the left leaf's clear opening SoL to RozmieszczeniePretow and copies back the bar
        /// count, the spacing and the edge distances of the first and last bar. The right leaf is
        /// drawn as a mirror, so it reuses these numbers.
        /// </summary>
        private void PoliczPrety()
        {
            // 15 mm bars, an edge distance of 42.5 to 114.2, and a 112.2 spacing allowed between
            // 108.2 and 114.2, with one field and one ornament. For LAKQ or LAKY locks, the
            // distance from the handle to the nearest bar axis is passed (107.5 or 97.5). Any
            // other lock passes 0.
            var roz = new RozmieszczeniePretow
            {
                So = SoL,
                szerokoscPreta = szerProfilWyp,
                szerokoscPretaWzmocnieniowego = 40d,
                o1_ZakresMin = 42.5,
                o1_ZakresMax = 114.2,
                rozstawKsiazkowy = 112.2,
                ileSzywnoRazyRozstawKsiazkowy = 2,
                rozstawKsiazkowyMax = 114.2,
                rozstawKsiazkowyMin = 108.2,
                dopuszczamySzerszyRozstawNaSrodkowymPrecie = false,
                ilePol = 1,
                ileElementowOzdobnych = 1,
                odlegloscDoOsiPretaOdKlamki = zamek == RodzajZamka.LAKQ ? 107.5 : zamek == RodzajZamka.LAKY ? 97.5 : 0d
            };
            // Policz must run before the results below are read.
            roz.Policz();
            ilPret = roz.iloscPretow;
            rozstaw = roz.rozstaw;
            o1 = roz.odlegloscDoOsiPierszegoPreta;
            o1bis = roz.odlegloscDoOsiOstatniegoPreta;
        }

        /// <summary>
        /// A recursive search for a spacing that keeps o1 inside o1_ZakresMin..o1_ZakresMax. It
        /// changes rozstaw in 1 mm steps and may add or remove one bar, resetting rozstaw to 112.2.
        /// A second change to the bar count sets ilPret to 0 and stops.
        /// </summary>
        private void PoliczRozstaw()
        {
            // The bars are centred in SoL. For SoL 1000, 9 bars and a spacing of 112.2: (1000 -
            // 8·112.2)/2 = 51.2.
            o1 = Math.Round((SoL - ((ilPret - 1) * rozstaw)) / 2, 2);
            o1bis = o1;
            // When a lock is drawn, the last bar must sit at least the lock clearance from the
            // edge (107.5 for LAKQ, 97.5 otherwise).
            if (RysujZamekBramaDwuskrzydlowa())
            {
                var _o1Zamek = 0d;
                if (zamek == RodzajZamka.LAKQ)
                {
                    _o1Zamek = 107.5d;
                }
                else
                {
                    _o1Zamek = 97.5d;
                }

                // The shortfall moves to the other side. With o1 = 51.2 and LAKQ, the shift is
                // 56.3, so o1bis becomes 107.5 and o1 becomes -5.1, which then triggers the
                // lower-range branch below.
                if (o1bis < _o1Zamek)
                {
                    var _o1Przesuniecie = Math.Round(_o1Zamek - o1, 2);
                    o1 = Math.Round((o1 - _o1Przesuniecie), 2);
                    o1bis = Math.Round(o1bis + _o1Przesuniecie, 2);
                }
            }

            // Edge too wide: widen the spacing 1 mm at a time. Once it reaches 114.2, add a bar
            // instead. If the range is 42.5..114.2 and SoL is 1200 with 9 bars: 151.2, 147.2,
            // 143.2, then 10 bars at 112.2 give 95.1.
            if (o1 > o1_ZakresMax)
            {
                if (rozstaw >= 114.2d)
                {
                    // The bar count was already changed once, so a second change gives up. ilPret
                    // = 0 means the loop in GetElementKonstrukcji draws no bars.
                    if (juzZmienianoIloscPretow)
                    {
                        ilPret = 0;
                        return;
                    }
                    ilPret = ilPret + 1;
                    rozstaw = 112.2d;
                    juzZmienianoIloscPretow = true;
                }
                else
                    rozstaw = rozstaw + 1;

                // The recursion recomputes o1 from scratch with the new spacing or count.
                PoliczRozstaw();
            }
            // Edge too narrow: shrink the spacing 1 mm at a time. Once it reaches 108.2, drop one
            // bar and restart from 112.2.
            if (o1 < o1_ZakresMin)
            {
                if (rozstaw <= 108.2d)
                {
                    if (juzZmienianoIloscPretow)
                    {
                        ilPret = 0;
                        return;
                    }
                    ilPret = ilPret - 1;
                    rozstaw = 112.2d;
                    juzZmienianoIloscPretow = true;
                }
                else
                    rozstaw = rozstaw - 1;

                PoliczRozstaw();
            }
        }

        /// <summary>
        /// Fills in every size used later. It must run before PoliczPrety and before any drawing.
        /// </summary>
        private void LiczParametry()
        {
            szerProfilWyp = 15d;
            ProfilWypelnienia = "15x15";
            rozstaw = 112.2d;
            WyznaczRodzajZawiasowBDWzoryPionowe();
            // A 40 mm frame is used for H ≤ 1700 with L ≤ 5500, or for H > 1700 with L ≤ 5000.
            // Anything larger gets a 50 mm frame. So H 1800 with L 5200 gives 50.
            if ((this.H <= 1700 && this.L <= 5500) || (this.H > 1700 && this.L <= 5000)) { DRamy = 40; PrzekrojKonstrukcji = "40x40x2.0"; } else { DRamy = 50; PrzekrojKonstrukcji = "50x50x2.0"; }
            SMiedzySkrzydl = ZwrocWielkoscOdstepuMiedzySkrzydlamiBramy();
            DZawias = GetPrzestrzenNaZawias();
            
            // Each leaf gets half the width, minus half the central gap and one hinge space. For L
            // 4000, a gap of 20 and DZawias 30: SsL = 2000 - 10 - 30 = 1960.
            SsL = this.L / 2 - SMiedzySkrzydl / 2d - DZawias;
            SsP = SsL;
            // Clear opening between the two stiles of a leaf. Continuing the example: 1960 - 2·40
            // = 1880.
            SoL = SsL - DRamy * 2;
            SoP = SoL;
            // With an arch, H1 is the height of the outer stile, shortened by the arch rise. The
            // inner stiles still use the full H.
            if (CzyLuk)
            {
                H1 = this.H - wysLuku;
            }
            else
            {
                H1 = this.H;
            }
            // The top crossbar is 150 below the top edge. The bottom crossbar's top is 100 + DRamy
            // above the bottom. The extra crossbar is 235 below the top crossbar.
            wysPG = 150;
            wysPD = 100 + DRamy;
            wysPG2 = 235;
            // For low gates the lock height drops by the shortfall below 1290: H1 1200 gives Hk
            // 940.
            if (H1 < 1290)
            {
                Hk = 1030d - (1290 - H1);
            }
            else
            {
                Hk = 1030d;
            }
            // The narrow 30x30 closing angle is used for a driven gate, or for one prepared for a
            // drive when it has an LAKQ lock. Every other case uses 60x41.
            if (NapedBramy== RodzajNapeduBramy.Naped || (NapedBramy == RodzajNapeduBramy.PodNaped && zamek == RodzajZamka.LAKQ))
            {
                LKatownikDomyk = 30;
                ProfilKatownikDomyk = "30x30";
            }
            else
            {
                LKatownikDomyk = 60;
                ProfilKatownikDomyk = "60x41";
            }
            // The closing angle always runs the full gate height, not H1.
            HkatownikDomyk = this.H;
            // Called after all heights and widths above are set.
            LiczPolozenieElementuOzdobnego();
        }

        /// <summary>
        /// Emits the whole gate: the left leaf, its hinges, the right leaf mirrored from L, then
        /// the mounting channels, closing angle, bars, lock, masking channels and mailbox, in that
        /// order.
        /// </summary>
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            // A fresh element on each call, so repeated calls never add primitives twice.
            elemBD = new ElementKonstrukcji();

            // The stored value is the drive crossbar's height above the bottom edge, matching the
            // crossbar placed at H - wysPD - 100 - DRamy below. It is added before the validity
            // check, so it is recorded even for an invalid gate.
            if (NapedBramy != RodzajNapeduBramy.Reczna)
                DodajWartoscDoSlownikaZmienneElementy(elemBD,ZmienneElementy.PolozeniePoprzeczkiNapedowej, this.wysPD + 100d + DRamy);

            // If the parameters fail the check, only the individual-design drawing is returned and
            // nothing else is drawn.
            if (!SprawdzPoprawnosc(ref elemBD))
            {
                elemBD.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemBD;
            }

            // x is the outer edge of the left leaf: the gate's left edge plus the hinge space.
            double x = PktWstaw.X + DZawias;
            // The outer stile rises from the bottom edge by H1, so with an arch it stops lower
            // than the inner stile.
            var ramaL1 = new ProfilZewSL
            {
                XWstaw = x,
                DlugoscProfil = this.H1,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };
            elemBD.AddToList(ramaL1);

            // The end cap sits on top of the outer stile, at H - H1 below the top edge.
            var zakonczenieNOFRamyLewejDol = new ZakonczenieKsztaltownikowNOFPionowe
            {
                pktWstawienia = new Point(x + DRamy / 2d, PktWstaw.Y + H - this.H1),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 10
            };
            elemBD.AddToList(zakonczenieNOFRamyLewejDol);

            // The inner stile sits after the outer stile and the opening (x + DRamy + SoL) and is
            // full height. Its cap is at the top edge.
            var ramaP1 = new ProfilWewSL
            {
                XWstaw = x + DRamy + SoL,
                DlugoscProfil = this.H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };
            elemBD.AddToList(ramaP1);

            var zakonczenieNOFRamyPrawejDol = new ZakonczenieKsztaltownikowNOFPionowe
            {
                pktWstawienia = new Point(x + DRamy + SoL + DRamy / 2, PktWstaw.Y),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 10
            };
            elemBD.AddToList(zakonczenieNOFRamyPrawejDol);

            // Collects this leaf's crossbars so its bars know where they cross them.
            var poprzeczki = new List<Poprzeczka>();

            // Crossbars span only the clear opening SoL, starting at the outer stile's inner face.
            Poprzeczka poprGorna = new PoprzeczkaGorna
            {
                Dp = SoL,
                Gp = DRamy,
                X = x + DRamy,
                wysokoscMontazu = CzyLuk ? PktWstaw.Y + wysLuku + wysPG : PktWstaw.Y + wysPG,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
            };
            elemBD.AddToList(poprGorna);
            poprzeczki.Add(poprGorna);
            Poprzeczka poprDolna = new PoprzeczkaDolna
            {
                Dp = SoL,
                Gp = DRamy,
                X = x + DRamy,
                wysokoscMontazu = PktWstaw.Y + H - wysPD,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
            };
            elemBD.AddToList(poprDolna);
            poprzeczki.Add(poprDolna);
            // The extra crossbar is added for every gate taller than 1700, whatever its width.
            if (H > 1700)
            {
                var poprNad = new PoprzeczkaDodatkowa
                {
                    Dp = SoL,
                    Gp = DRamy,
                    X = x + DRamy,
                    wysokoscMontazu = CzyLuk ? PktWstaw.Y + wysLuku + wysPG + wysPG2 : PktWstaw.Y + wysPG + wysPG2,
                    RysowacWypelnienie = true,
                    PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
                };
                elemBD.AddToList(poprNad);
                poprzeczki.Add(poprNad);
            }
            // The drive crossbar sits 100 + DRamy above the bottom crossbar.
            if (NapedBramy != RodzajNapeduBramy.Reczna)
            {
                var poprNad = new PoprzeczkaDodatkowa
                {
                    Dp = SoL,
                    Gp = DRamy,
                    X = x + DRamy,
                    wysokoscMontazu = PktWstaw.Y + H - wysPD - 100d - DRamy,
                    RysowacWypelnienie = true,
                    PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
                };
                elemBD.AddToList(poprNad);
                poprzeczki.Add(poprNad);
            }

            Point ZawiasGoreLewo, ZawiasDolLewo, ZawiasDodatkowyLewo;
            ZawiasGoreLewo = new Point(0, 0);
            ZawiasDolLewo = new Point(0, 0);
            ZawiasDodatkowyLewo = new Point(0, 0);
            // The hinge x starts at the gate edge. It is pushed in by the 20 mm channel for
            // channel mounting, or by the hinge space for 180° hinges.
            double x1 = PktWstaw.X;
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe) { x1 = x1 + 20; }
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180) { x1 = x1 + DZawias; }
            // The hinges are centred on the top, bottom and extra crossbars (crossbar + DRamy/2),
            // so they follow the arch offset the same way.
            ZawiasGoreLewo = new Point(x1, CzyLuk ? PktWstaw.Y + wysLuku + wysPG + DRamy / 2 : PktWstaw.Y + wysPG + DRamy / 2);
            ZawiasDolLewo = new Point(x1, PktWstaw.Y + H - wysPD + DRamy / 2);
            ZawiasDodatkowyLewo = new Point(x1, CzyLuk ? PktWstaw.Y + wysLuku + wysPG + wysPG2 + DRamy / 2 : PktWstaw.Y + wysPG + wysPG2 + DRamy / 2);

            var zawG = new Zawias
            {
                pktWstawienia = ZawiasGoreLewo,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = false,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = CzyZawiasWspawany
            };
            elemBD.AddToList(zawG);
            // Bonded hinges also get an anchor at the same point.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                var kotwa = new Kotwa { PktWstawienia = ZawiasGoreLewo, RodzajZawiasu = rodzajZawiasow, ZawiasyPrawe = false };
                elemBD.AddToList(kotwa);
            }

            var zawD = new Zawias
            {
                pktWstawienia = ZawiasDolLewo,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = false,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = CzyZawiasWspawany
            };
            elemBD.AddToList(zawD);
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                var kotwa = new Kotwa { PktWstawienia = ZawiasDolLewo, RodzajZawiasu = rodzajZawiasow, ZawiasyPrawe = false };
                elemBD.AddToList(kotwa);
            }

            // The third hinge is added only when the gate is both taller than 1700 and wider than
            // 5500. The extra crossbar always exists in that case.
            if (H > 1700 && L > 5500)
            {
                var zawDodatkowy = new Zawias
                {
                    pktWstawienia = ZawiasDodatkowyLewo,
                    typMontazu = typMontazuFurtkaBrama,
                    rodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false,
                    KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                    PrzestrzenNaZawias = DZawias,
                    ZawiasWspawany = CzyZawiasWspawany
                };
                elemBD.AddToList(zawDodatkowy);
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
                {
                    var kotwa = new Kotwa { PktWstawienia = ZawiasDodatkowyLewo, RodzajZawiasu = rodzajZawiasow, ZawiasyPrawe = false };
                    elemBD.AddToList(kotwa);
                }
            }

            // xx is the left face of the right outer stile. The right leaf's bars and crossbars
            // are measured leftward from it.
            double xx = PktWstaw.X + L - DZawias - DRamy;

            var ramaLewa2 = new ProfilZewSP
            {
                XWstaw = xx,
                DlugoscProfil = this.H1,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };
            elemBD.AddToList(ramaLewa2);

            var zakonczenieNOFRamyLewejDol2 = new ZakonczenieKsztaltownikowNOFPionowe
            {
                pktWstawienia = new Point(xx + DRamy / 2d, PktWstaw.Y + H - this.H1),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 10
            };
            elemBD.AddToList(zakonczenieNOFRamyLewejDol2);

            // xx + DRamy - SsP equals PktWstaw.X + L/2 + gap/2, the inner edge of the right leaf.
            var ramaPrawa2 = new ProfilWewSP
            {
                XWstaw = xx + DRamy - SsP,
                DlugoscProfil = this.H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };
            elemBD.AddToList(ramaPrawa2);

            var zakonczenieNOFRamyPrawejDol2 = new ZakonczenieKsztaltownikowNOFPionowe
            {
                pktWstawienia = new Point(xx + DRamy - SsP + DRamy / 2, PktWstaw.Y),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 10
            };
            elemBD.AddToList(zakonczenieNOFRamyPrawejDol2);

            var poprzeczki2 = new List<Poprzeczka>();

            // xx - SoP is the inner face of the right inner stile, so the crossbar fills the right
            // opening.
            Poprzeczka poprGorna2 = new PoprzeczkaGorna
            {
                Dp = SoP,
                Gp = DRamy,
                X = xx - SoP,
                wysokoscMontazu = CzyLuk ? PktWstaw.Y + wysLuku + wysPG : PktWstaw.Y + wysPG,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
            };
            elemBD.AddToList(poprGorna2);
            poprzeczki2.Add(poprGorna2);
            Poprzeczka poprDolna2 = new PoprzeczkaDolna
            {
                Dp = SoP,
                Gp = DRamy,
                X = xx - SoP,
                wysokoscMontazu = PktWstaw.Y + H - wysPD,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
            };
            elemBD.AddToList(poprDolna2);
            poprzeczki2.Add(poprDolna2);
            if (H > 1700)
            {
                var poprNad = new PoprzeczkaDodatkowa
                {
                    Dp = SoP,
                    Gp = DRamy,
                    X = xx - SoP,
                    wysokoscMontazu = CzyLuk ? PktWstaw.Y + wysLuku + wysPG + wysPG2 : PktWstaw.Y + wysPG + wysPG2,
                    RysowacWypelnienie = true,
                    PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
                };
                elemBD.AddToList(poprNad);
                poprzeczki2.Add(poprNad);
            }
            if (NapedBramy != RodzajNapeduBramy.Reczna)
            {
                var poprNad = new PoprzeczkaDodatkowa
                {
                    Dp = SoP,
                    Gp = DRamy,
                    X = xx - SoP,
                    wysokoscMontazu = PktWstaw.Y + H - wysPD - 100d - DRamy,
                    RysowacWypelnienie = true,
                    PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
                };
                elemBD.AddToList(poprNad);
                poprzeczki2.Add(poprNad);
            }

            Point ZawiasGoreLewo2, ZawiasDolLewo2, ZawiasDodatkowyLewo2;
            ZawiasGoreLewo2 = new Point(0, 0);
            ZawiasDolLewo2 = new Point(0, 0);
            ZawiasDodatkowyLewo2 = new Point(0, 0);
            // The right hinges mirror the left ones, measured inward from the gate's right edge.
            x1 = PktWstaw.X + L;
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe) { x1 = x1 - 20; }
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180) { x1 = x1 - DZawias; }
            ZawiasGoreLewo2 = new Point(x1, CzyLuk ? PktWstaw.Y + wysLuku + wysPG + DRamy / 2 : PktWstaw.Y + wysPG + DRamy / 2);
            ZawiasDolLewo2 = new Point(x1, PktWstaw.Y + H - wysPD + DRamy / 2);
            ZawiasDodatkowyLewo2 = new Point(x1, CzyLuk ? PktWstaw.Y + wysLuku + wysPG + wysPG2 + DRamy / 2 : PktWstaw.Y + wysPG + wysPG2 + DRamy / 2);

            var zawG2 = new Zawias
            {
                pktWstawienia = ZawiasGoreLewo2,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = true,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = CzyZawiasWspawany
            };
            elemBD.AddToList(zawG2);
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                var kotwa = new Kotwa { PktWstawienia = ZawiasGoreLewo2, RodzajZawiasu = rodzajZawiasow, ZawiasyPrawe = true };
                elemBD.AddToList(kotwa);
            }

            var zawD2 = new Zawias
            {
                pktWstawienia = ZawiasDolLewo2,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = true,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = CzyZawiasWspawany
            };
            elemBD.AddToList(zawD2);
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                var kotwa = new Kotwa { PktWstawienia = ZawiasDolLewo2, RodzajZawiasu = rodzajZawiasow, ZawiasyPrawe = true };
                elemBD.AddToList(kotwa);
            }

            if (H > 1700 && L > 5500)
            {
                var zawDodatkowy2 = new Zawias
                {
                    pktWstawienia = ZawiasDodatkowyLewo2,
                    typMontazu = typMontazuFurtkaBrama,
                    rodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true,
                    KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                    PrzestrzenNaZawias = DZawias,
                    ZawiasWspawany = CzyZawiasWspawany
                };
                elemBD.AddToList(zawDodatkowy2);
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
                {
                    var kotwa = new Kotwa { PktWstawienia = ZawiasDodatkowyLewo2, RodzajZawiasu = rodzajZawiasow, ZawiasyPrawe = true };
                    elemBD.AddToList(kotwa);
                }
            }

            // A 20 mm mounting channel goes at each outer edge. This matches the 20 mm hinge
            // offset used above.
            if(typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                var ceownikMontazowy = new CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X,
                    DlugoscCeownik = this.H1,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemBD.AddToList(ceownikMontazowy);

                var ceownikMontazowy2 = new CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X + L - 20,
                    DlugoscCeownik = this.H1,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemBD.AddToList(ceownikMontazowy2);
            }

            // The closing angle spans the gap. For an active left leaf it ends at the right leaf's
            // edge. With L 4000, a gap of 20 and a 60 angle, it covers X+1950..X+2010. Otherwise
            // it starts at the left leaf's edge.
            Point katownikDomykajacy = new Point(0, 0);
            if (AktywneSkrzydloBD == SkrzydloAktywne.L)
            {
                katownikDomykajacy = new Point(PktWstaw.X + L / 2 + SMiedzySkrzydl / 2d - LKatownikDomyk, PktWstaw.Y + H);
            }
            else
            {
                katownikDomykajacy = new Point(PktWstaw.X + L / 2 - SMiedzySkrzydl / 2d, PktWstaw.Y + H);
            }

            var katDomykajacy = new KatownikDomykajacy
            {
                XWstaw = katownikDomykajacy.X,
                DlugoscProfil = H,
                PrzekrojProfil = ProfilKatownikDomyk,
                RysowacWypelnienie = true,
                SzerokoscProfil = LKatownikDomyk,
                YDolnejKrawedzi = katownikDomykajacy.Y
            };
            elemBD.AddToList(katDomykajacy);

            // _So is the width between the outer stiles across both leaves and the gap. The arch
            // profile is defined over this span and drops 150 when an arch is present.
            var _So = L - 2 * DZawias - 2 * DRamy;
            
            var luk = CzyLuk ? new LukWzoru(150, _So, H) : new LukWzoru(0, _So, H);
            double rozstawLewy = 0d;
            #region Pętla słupków pionowych
            // Each pass places one bar per leaf, mirrored. k counts bar positions on one leaf.
            for (int k = 0; k < ilPret; k++)
            {
                double dlKsztLewy = H;
                double o = 0d;
                // The bar's distance from the middle of the whole span. Mirrored bars have equal
                // distances, so they get the same length under the arch.
                o = _So / 2d - this.o1 - rozstawLewy - (szerProfilWyp / 2d);
                dlKsztLewy = luk.LiczDlugoscProfiluWPozycji(o);
                // The ornament replaces three bars starting at ilPret/2 - 1, using integer
                // division. For 9 bars, positions 0 to 2 are plain, 3 to 5 form the ornament, and
                // 6 to 8 are plain. With 0 or 1 bar it never triggers.
                if (k == ilPret / 2 - 1)
                {
                    var dlk1 = new List<Tuple<double, double>>();
                    var dlk2 = new List<Tuple<double, double>>();
                    // The ornament's three bars use a fixed 112.2 pitch, not rozstaw. Each records
                    // its trimmed length and x for the ornament.
                    for (int i = 0; i < 3; i++)
                    {
                        var rozstawLewy1_ = _So / 2d - this.o1 - rozstawLewy - i * 112.2d - (szerProfilWyp / 2d);
                        var DLKszt1 = luk.LiczDlugoscProfiluWPozycji(rozstawLewy1_);
                        var pret1 = new ZakonczeniePreta(new Point(x + DRamy + o1 + rozstawLewy + i * 112.2d, PktWstaw.Y + H - DLKszt1))
                        { grot = ZakonczeniePretow };
                        pret1 = pret1.WybierzZakonczeniePreta();
                        elemBD.AddToList(pret1);
                        // The length is cut by what the chosen bar tip needs, so tip plus bar
                        // equal the arch height.
                        dlk1.Add(new Tuple<double, double>(DLKszt1 - pret1.SkrocPretODlugosc(), x + DRamy + o1 + rozstawLewy + i * 112.2d));
                        var pret2 = new ZakonczeniePreta(new Point(xx - (o1 + rozstawLewy + i * 112.2d), PktWstaw.Y + H - DLKszt1))
                        { grot = ZakonczeniePretow };
                        pret2 = pret2.WybierzZakonczeniePreta();
                        elemBD.AddToList(pret2);
                        dlk2.Add(new Tuple<double, double>(DLKszt1 - pret2.SkrocPretODlugosc(), xx - (o1 + rozstawLewy + i * 112.2d)));
                    }

                    // Placed at the middle bar of the three. Its length is the longest of the
                    // three trimmed lengths.
                    var elOzd = new RubinPretyElOzd
                    {
                        PoprzeczkiKolizyjne = poprzeczki,
                        XWstaw = x + DRamy + o1 + rozstawLewy + 112.2d,
                        DlugoscKszt = dlk1.OrderByDescending(c => c.Item1).ElementAt(0).Item1,
                        YDolnejKrawedziKszt = PktWstaw.Y + this.H,
                        SzerokoscKszt = szerProfilWyp,
                        RysowacWypelnienie = true,
                        Przekroj = ProfilWypelnienia,
                        DlugoscPretowWynikajacaZLuku = dlk1,
                        YPolozenieOzdobnego = YPolozeniaElementuOzdobnego
                    };
                    elemBD.AddToList(elOzd);
                    var elOzd2 = new RubinPretyElOzd
                    {
                        PoprzeczkiKolizyjne = poprzeczki,
                        XWstaw = xx - (o1 + rozstawLewy + 112.2d),
                        DlugoscKszt = dlk2.OrderByDescending(c => c.Item1).ElementAt(0).Item1,
                        YDolnejKrawedziKszt = PktWstaw.Y + H,
                        SzerokoscKszt = szerProfilWyp,
                        RysowacWypelnienie = true,
                        Przekroj = ProfilWypelnienia,
                        DlugoscPretowWynikajacaZLuku =dlk2,
                        YPolozenieOzdobnego = YPolozeniaElementuOzdobnego
                    };
                    elemBD.AddToList(elOzd2);
                    // Together with the loop's k++, this skips the two further positions the
                    // ornament used.
                    k = k + 2;
                    // Moves past the ornament (2·112.2) plus one normal spacing to the next plain
                    // bar.
                    rozstawLewy = rozstawLewy + 224.4d + rozstaw;
                }
                else
                {
                    // The left bar is measured from the left outer stile's inner face. Its tip
                    // sits at the top of the bar's length.
                    var pretLewy = new ZakonczeniePreta(new Point(x + DRamy + o1 + rozstawLewy, PktWstaw.Y + H - dlKsztLewy))
                    { grot = ZakonczeniePretow };
                    pretLewy = pretLewy.WybierzZakonczeniePreta();
                    var ksztLewy = new KsztaltownikPionowy
                    {
                        DlugoscKszt = dlKsztLewy - pretLewy.SkrocPretODlugosc(),
                        PoprzeczkiKolizyjne = poprzeczki,
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp,
                        XWstaw = x + DRamy + o1 + rozstawLewy,
                        YDolnejKrawedziKszt = PktWstaw.Y + H,
                        Przekroj = ProfilWypelnienia
                    };
                    elemBD.AddToList(ksztLewy);
                    elemBD.AddToList(pretLewy);
                    // The right bar mirrors the left one from xx and collides with the right
                    // leaf's crossbars.
                    var pretPrawy = new ZakonczeniePreta(new Point(xx - (o1 + rozstawLewy), PktWstaw.Y + H - dlKsztLewy))
                    { grot = ZakonczeniePretow };
                    pretPrawy = pretPrawy.WybierzZakonczeniePreta();
                    var ksztPrawy = new KsztaltownikPionowy
                    {
                        DlugoscKszt = dlKsztLewy - pretPrawy.SkrocPretODlugosc(),
                        PoprzeczkiKolizyjne = poprzeczki2,
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp,
                        XWstaw = xx - (o1 + rozstawLewy),
                        YDolnejKrawedziKszt = PktWstaw.Y + H,
                        Przekroj = ProfilWypelnienia
                    };
                    elemBD.AddToList(ksztPrawy);
                    elemBD.AddToList(pretPrawy);
                    rozstawLewy = rozstawLewy + rozstaw;
                }
            }
            #endregion
            // The lock is placed at height Hk above the bottom edge, on the inner stile of the
            // active leaf.
            if (RysujZamekBramaDwuskrzydlowa())
            {
                Point pktWstaw = new Point(0d, 0d);
                bool zamPrawy = false;
                // For an active left leaf, the point is the left leaf's inner stile and the lock
                // faces right. Otherwise it is the right leaf's inner stile, facing left.
                if (AktywneSkrzydloBD == SkrzydloAktywne.L)
                {
                    pktWstaw = new Point(PktWstaw.X + L / 2 - SMiedzySkrzydl / 2d - DRamy, PktWstaw.Y + H - Hk);
                    zamPrawy = true;
                }
                else
                {
                    pktWstaw = new Point(PktWstaw.X + L / 2 + SMiedzySkrzydl / 2d + DRamy, PktWstaw.Y + H - Hk);
                    zamPrawy = false;
                }
                var zamekBramy = new Zamek
                {
                    czyElektrozaczep = false,
                    rodzajKlamki = klamka,
                    rodzajZamka = zamek,
                    zamekPoPrawej = zamPrawy,
                    pktWstawienia = pktWstaw,
                };
                elemBD.AddToList(zamekBramy);
            }

            // The 80 mm masking channels sit flush with the gate's outer edges (PktWstaw.X and
            // PktWstaw.X + L - 80), covering the hinge space.
            if (CzyRysowacKatownikMaskujacyBramaDwuskrzydlowa())
            {
                var cMaskujacyLewy = new MaskownicaZawiasow
                {
                    XWstaw = x - DZawias,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H1,
                    PrzekrojCeownik = "80x30x2.0",
                    SzerokoscCeownik = 80,
                    RysowacWypelnienie = true
                };
                elemBD.AddToList(cMaskujacyLewy);

                var cMaskujacyPrawy = new MaskownicaZawiasow
                {
                    XWstaw = xx + DRamy + DZawias - 80d,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H1,
                    PrzekrojCeownik = "80x30x2.0",
                    SzerokoscCeownik = 80,
                    RysowacWypelnienie = true
                };
                elemBD.AddToList(cMaskujacyPrawy);
            }

            if(SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                var skrzynka= new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                // The mailbox sits just below the top crossbar. With an arch, wysLuku is added,
                // so it follows the crossbar downward.
                var yy = CzyLuk ? PktWstaw.Y + wysLuku + wysPG + DRamy : PktWstaw.Y + wysPG  + DRamy;
                var xOD_DO = 0d;
                var xSkrzynki = 0d;
                var sp = 0d;
                // An enum name containing "SL" selects the left leaf. Any other value uses the
                // right leaf, with xx as its x.
                if (this.PolozenieSkrzynki.ToString().Contains("SL"))
                {
                    xOD_DO = x + DRamy;
                    sp = SoL;
                }
                else
                {
                    xOD_DO = xx;
                    sp = SoP;
                }
                // Horizontal position within the chosen opening, for a vertical-bar pattern.
                xSkrzynki = WyznaczXPolozeniaSkrzynka(xOD_DO, skrzynka.GetSzerokoscSkrzynki, sp, RodzajWzoru.pionowy, 0);
                skrzynka.pktWstawienia = new Point(xSkrzynki, yy);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemBD.AddToList(skrzynka);
            }

            // Returns the element holding every primitive added above.
            return elemBD;
        }
    }
}
