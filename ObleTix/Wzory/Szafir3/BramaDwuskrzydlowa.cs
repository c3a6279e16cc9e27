/*
 * Builds the drawing of a two-leaf swing gate filled with vertical bars grouped around decorative
 * four-bar sets. The constructor runs its steps in a fixed order: it decodes the XML parameters,
 * derives frame sizes and leaf widths, lets RozmieszczeniePretow place the bars, and then splits
 * the bar count around the ornaments. Those results are kept in inherited fields.
 * GetElementKonstrukcji later reads them to emit primitives for both leaves. Stiles, rails, hinges
 * and bars are computed once for the left leaf and mirrored onto the right, followed by the
 * closing angle, lock, masking angles and mailbox.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Poprzeczki;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace ObleTix.Wzory.Szafir3
{
    /// <summary>
    /// Both leaves have the same width (SsP is copied from SsL), so one bar layout computed for SoL
    /// serves the left leaf and, mirrored, the right one.
    /// </summary>
    class BramaDwuskrzydlowa : Szafir3Main
    {
        /// <summary>
        /// Created anew at the start of each GetElementKonstrukcji call, so calling it again never
        /// adds primitives to an earlier result.
        /// </summary>
        ElementKonstrukcji elemBD;
        bool juzZmienianoIloscPretow = false;

        /// <summary>
        /// The order matters. LiczParametry needs the decoded H, L and options. PoliczPrety needs
        /// SoL, szerProfilWyp and ileOzdobnych from LiczParametry. PoliczElementOzdobny needs the
        /// ilPret that PoliczPrety sets.
        /// </summary>
        public BramaDwuskrzydlowa(object xml)
        {
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczPrety();
            PoliczElementOzdobny();
        }

        /// <summary>
        /// Fills ilPret, rozstaw, o1 and o1bis for one leaf opening of width SoL. The spacing may
        /// range from 108.2 to 114.2 around a nominal 112.2, and the first-bar distance from 42.5
        /// to 114.2.
        /// </summary>
        void PoliczPrety()
        {
            // The handle clearance depends on the lock type plus half a bar width. With the 20 mm
            // bar this gives 100 + 10 = 110 for LAKQ, 90 + 10 = 100 for LAKY, and 0 for any other
            // lock.
            RozmieszczeniePretow rp = new RozmieszczeniePretow
            {
                So = SoL,
                szerokoscPreta = szerProfilWyp,
                szerokoscPretaWzmocnieniowego = szerProfilWyp,
                o1_ZakresMin = 42.5,
                o1_ZakresMax = 114.2,
                rozstawKsiazkowy = 112.2,
                ileSzywnoRazyRozstawKsiazkowy = 3,
                rozstawKsiazkowyMax = 114.2,
                rozstawKsiazkowyMin = 108.2,
                dopuszczamySzerszyRozstawNaSrodkowymPrecie = false,
                ilePol = 1,
                ileElementowOzdobnych = ileOzdobnych,
                odlegloscDoOsiPretaOdKlamki = zamek == RodzajZamka.LAKQ ? 100d + szerProfilWyp / 2d : zamek == RodzajZamka.LAKY ? 90d + szerProfilWyp / 2d : 0,
                typElementu = RozmieszczeniePretow.TypElementu.bramaDS
            };
            rp.Policz();

            // These results replace the rozstaw of 112.2 set in LiczParametry. The bar loop in
            // GetElementKonstrukcji reads them as the count per leaf, the gap between bar axes and
            // the offset of the first bar from the inner face of the outer stile.
            ilPret = rp.iloscPretow;
            rozstaw = rp.rozstaw;
            o1 = rp.odlegloscDoOsiPierszegoPreta;
            o1bis = rp.odlegloscDoOsiOstatniegoPreta;
        }

        void PoliczRozstaw()
        {
            double So_bez_elOzd = SoL - ileOzdobnych * 336.6; //pręty
            int ileP = ilPret - ileOzdobnych * 3;
            o1 = (So_bez_elOzd - (ileP - 1) * rozstaw) / 2d;
            o1bis = o1;

            if (RysujZamekBramaDwuskrzydlowa()) //zamek musi być wycentrowany
            {
                double o1bis_min = 0d;
                if (zamek == RodzajZamka.LAKQ)
                {
                    o1bis_min = 107.5;
                }
                else
                {
                    o1bis_min = 97.5;
                }

                if (o1bis < o1bis_min)
                {
                    double roznica = Math.Round(o1bis_min - o1, 2);
                    o1 = Math.Round(o1 - roznica, 2);
                    o1bis = Math.Round(o1bis + roznica, 2);
                }
            }

            if (o1 > o1_ZakresMax)
            {
                if (rozstaw >= 114.2)
                {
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

            if (o1 < o1_ZakresMin)
            {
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
                {
                    rozstaw--;
                }
                PoliczRozstaw();
            }
        }

        /// <summary>
        /// Derives every dimension that PoliczPrety and GetElementKonstrukcji depend on. It must
        /// run before either of them, since they read SoL, DRamy, H1, Hk and ileOzdobnych set here.
        /// </summary>
        private void LiczParametry()
        {
            odsunYDol = 5;
            szerProfilWyp = 20d;
            ProfilWypelnienia = "20x20x1.5";
            rozstaw = 112.2;

            WyznaczRodzajZawiasowBDWzoryPionowe();

            // The 30 mm frame is kept for lower gates up to L 5500 and for taller gates up to L
            // 5000. For example, H 1800 with L 5200 fails both tests and gets the 50 mm frame,
            // while H 1500 with L 5200 keeps 30 mm.
            if ((H <= 1700 && L <= 5500) || (H > 1700 && L <= 5000))
            {
                DRamy = 30;
                PrzekrojKonstrukcji = "50x30x2.0";
            }
            else
            {
                DRamy = 50;
                PrzekrojKonstrukcji = "50x50x2.0";
            }

            SMiedzySkrzydl = ZwrocWielkoscOdstepuMiedzySkrzydlamiBramy();
            DZawias = GetPrzestrzenNaZawias();
            // Each leaf takes half the width minus half the gap between leaves and the hinge
            // space. The opening is that minus two stiles. For example, L 4000, gap 20, DZawias 30
            // and DRamy 30 give SsL = 2000 − 10 − 30 = 1960 and SoL = 1960 − 60 = 1900.
            SsL = L / 2 - SMiedzySkrzydl / 2d - DZawias;
            SsP = SsL;
            SoL = SsL - DRamy * 2;
            SoP = SoL;

            // H1 is the height of the outer stiles and hinge-side channels. With an arch they are
            // shorter by wysLuku, and the inner stiles keep the full H.
            if (CzyLuk)
                H1 = H - wysLuku;
            else
                H1 = H;

            // wysPG and wysPG2 are measured down from the top edge: the top rail sits 150 below it
            // and the extra rail a further 250. wysPD is measured up from the bottom edge and
            // becomes 35 or 55 depending on DRamy.
            wysPG = 150;
            wysPD = odsunYDol + DRamy;
            wysPG2 = 250;

            // Hk is the lock height above the bottom edge. It is 1030 unless H1 is under 1290, in
            // which case it drops by the shortfall. For example, H1 1200 gives 1030 − 90 = 940.
            if (H1 < 1290)
                Hk = 1030 - (1290 - H1);
            else
                Hk = 1030d;

            // A 40 mm closing angle, 40x20 or 40x40 to match the frame, is used for driven gates
            // and for drive-ready gates without a lock. Every other case gets the 60 mm angle.
            if (NapedBramy == RodzajNapeduBramy.Naped || (NapedBramy == RodzajNapeduBramy.PodNaped && zamek == RodzajZamka.brak))
            {
                LKatownikDomyk = 40;
                ProfilKatownikDomyk = DRamy == 30 ? "40x20" : "40x40";
            }
            else
            {
                LKatownikDomyk = 60;
                ProfilKatownikDomyk = "60x51x3.0";
            }
            HkatownikDomyk = H;

            LiczPolozenieElementuOzdobnego();

            // Gates 5000 wide or wider get two ornament groups per leaf, narrower ones get one.
            // PoliczElementOzdobny and the bar loop both branch on this value.
            ileOzdobnych = L >= 5000 ? 2 : 1;

        }

        /// <summary>
        /// Each ornament takes four bars from ilPret. This method splits the remaining bars into
        /// those before the first ornament (ilePretowZewnetrznych) and, with two ornaments, those
        /// between them (ilePretowPomiedzy). The bar loop uses both values as the indices where
        /// ornament groups start.
        /// </summary>
        void PoliczElementOzdobny()
        {
            // The free bars are split evenly around one ornament, rounding up on the side of index
            // 0, next to the hinge stile. For example, ilPret 9 leaves 5, so 3 bars come before
            // the ornament and 2 after it.
            if (ileOzdobnych == 1)
            {
                ilePretowZewnetrznych = (ilPret - 4) / 2;
                if (ilePretowZewnetrznych * 2 != ilPret - 4)
                    ilePretowZewnetrznych++;

                ilePretowPomiedzy = 0;
            }
            else
            {
                // The free bars are split over three gaps. Outer gaps take the extra bar for
                // remainder 2, and the middle gap takes it for remainder 1. For example, ilPret 15
                // leaves 7 (3 × 2 + 1), so the first pass gives 2 outer bars and 3 between.
                ilePretowPomiedzy = (ilPret - 8) / 3;
                int reszta = (ilPret - 8) % 3;

                if (reszta == 0)
                {
                    ilePretowZewnetrznych = ilePretowPomiedzy;
                }
                else if (reszta == 1)
                {
                    ilePretowZewnetrznych = ilePretowPomiedzy;
                    ilePretowPomiedzy++;
                }
                else if (reszta == 2)
                {
                    ilePretowZewnetrznych = ilePretowPomiedzy + 1;
                }

                // A middle gap larger than the outer ones is shifted outward, one bar to each
                // outer gap, so the total is unchanged. Continuing the example, 2/3/2 becomes
                // 3/1/3, which places the second ornament at index 3 + 4 + 1 = 8.
                if (ilePretowPomiedzy > ilePretowZewnetrznych)
                {
                    ilePretowZewnetrznych++;
                    ilePretowPomiedzy -= 2;
                }
            }
        }

        /// <summary>
        /// Zwraca element konstrukcji w formie prymitywów na podstawie parametrów wejściowych WejscieBram
        /// </summary>
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemBD = new ElementKonstrukcji();

            // The drive rail position is recorded before the validity check, so it is present even
            // when only the individual-design placeholder is returned.
            if (NapedBramy != RodzajNapeduBramy.Reczna)
            {
                DodajWartoscDoSlownikaZmienneElementy(elemBD, ZmienneElementy.PolozeniePoprzeczkiNapedowej, wysPD + 100 + DRamy);
            }

            // When the parameters fail validation, the element holds only the placeholder drawing
            // and nothing below runs.
            if (!SprawdzPoprawnosc(ref elemBD))
            {
                elemBD.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemBD;
            }

            // xAS is the left edge of the left leaf's outer stile, just past the hinge space.
            // Every left-leaf X below is an offset from it.
            double xAS = PktWstaw.X + DZawias;

            // The hinge-side stile is H1 long and ends at the bottom edge, so under an arch it
            // starts lower than the inner stile.
            ProfilRamy rSL = new ProfilZewSL
            {
                XWstaw = xAS,
                DlugoscProfil = H1,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };
            elemBD.AddToList(rSL);

            // The cap sits on the top of the outer stile at Y + H − H1, which matches where the
            // shortened stile ends.
            ZakonczenieKsztaltownikowNOFPionowe zakR1 = new ZakonczenieKsztaltownikowNOFPionowe()
            {
                pktWstawienia = new Point(xAS + DRamy / 2, PktWstaw.Y + H - H1),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 10
            };
            elemBD.AddToList(zakR1);

            // The inner stile starts right after the opening SoL and has the full height H.
            ProfilRamy rSP = new ProfilWewSL
            {
                XWstaw = xAS + DRamy + SoL,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };
            elemBD.AddToList(rSP);

            ZakonczenieKsztaltownikowNOFPionowe zakR2 = new ZakonczenieKsztaltownikowNOFPionowe()
            {
                pktWstawienia = new Point(xAS + DRamy + SoL + DRamy / 2, PktWstaw.Y),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 10
            };
            elemBD.AddToList(zakR2);

            // The rails of each leaf are collected so that each bar receives them as
            // PoprzeczkiKolizyjne.
            List<Poprzeczka> listaPoprzeczekLewych = new List<Poprzeczka>();
            // With an arch, the top rail moves down by wysLuku so that it stays below the lowered
            // outer stile.
            Poprzeczka pg = new PoprzeczkaGorna()
            {
                Dp = SoL,
                Gp = DRamy,
                X = xAS + DRamy,
                wysokoscMontazu = CzyLuk ? PktWstaw.Y + wysLuku + wysPG : PktWstaw.Y + wysPG,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
            };
            elemBD.AddToList(pg);
            listaPoprzeczekLewych.Add(pg);

            Poprzeczka pd = new PoprzeczkaDolna()
            {
                Dp = SoL,
                Gp = DRamy,
                X = xAS + DRamy,
                wysokoscMontazu = PktWstaw.Y + H - wysPD,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
            };
            elemBD.AddToList(pd);
            listaPoprzeczekLewych.Add(pd);

            // Only gates taller than 1700 get the extra rail, 400 below the top (plus wysLuku with
            // an arch). The third hinge uses the same height.
            if (H > 1700)
            {
                Poprzeczka dod_pg = new PoprzeczkaDodatkowa()
                {
                    Dp = SoL,
                    Gp = DRamy,
                    X = xAS + DRamy,
                    wysokoscMontazu = CzyLuk ? PktWstaw.Y + wysLuku + wysPG + wysPG2 : PktWstaw.Y + wysPG + wysPG2,
                    RysowacWypelnienie = true,
                    PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
                };
                elemBD.AddToList(dod_pg);
                listaPoprzeczekLewych.Add(dod_pg);
            }

            // The drive rail sits 115 plus one frame width above the bottom rail.
            if (NapedBramy != RodzajNapeduBramy.Reczna)
            {
                Poprzeczka dod_pg2 = new PoprzeczkaDodatkowa()
                {
                    Dp = SoL,
                    Gp = DRamy,
                    X = xAS + DRamy,
                    wysokoscMontazu = PktWstaw.Y + H - wysPD - 115 - DRamy,
                    RysowacWypelnienie = true,
                    PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
                };
                elemBD.AddToList(dod_pg2);
                listaPoprzeczekLewych.Add(dod_pg2);
            }

            Point zawias1 = new Point(0, 0);
            Point zawias2 = new Point(0, 0);
            Point zawias3 = new Point(0, 0);
            // The hinge axis starts at the gate edge. It moves in by 20 for the 20 mm mounting
            // channels and by the whole hinge space for zawiasy180.
            double xDoZawiasu = PktWstaw.X;
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                xDoZawiasu += 20;
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                xDoZawiasu += DZawias;

            // Each hinge Y is a rail's mounting Y plus half a frame width, which puts the hinge on
            // that rail's centre line.
            zawias1 = new Point(xDoZawiasu, CzyLuk ? PktWstaw.Y + wysLuku + wysPG + DRamy / 2 : PktWstaw.Y + wysPG + DRamy / 2);
            // Manual gates place the lower hinge at a fixed 165 or 175 above the bottom edge.
            // Driven gates put it on the drive rail's centre line.
            if (NapedBramy == RodzajNapeduBramy.Reczna)
                zawias2 = new Point(xDoZawiasu, DRamy == 30 ? PktWstaw.Y + H - 165 : PktWstaw.Y + H - 175);
            else
                zawias2 = new Point(xDoZawiasu, PktWstaw.Y + H - odsunYDol - DRamy - 115 - DRamy / 2);
            // This position is always computed but used only when the third hinge is drawn.
            zawias3 = new Point(xDoZawiasu, CzyLuk ? PktWstaw.Y + wysLuku + wysPG + wysPG2 + DRamy / 2 : PktWstaw.Y + wysPG + wysPG2 + DRamy / 2);

            Zawias zawias11 = new Zawias()
            {
                pktWstawienia = zawias1,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = false,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = CzyZawiasWspawany
            };
            elemBD.AddToList(zawias11);
            // Anchors are added only for glued-in hinges, one at each hinge point.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kotwa11 = new Kotwa()
                {
                    PktWstawienia = zawias1,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false
                };
                elemBD.AddToList(kotwa11);
            }
            Zawias zawias12 = new Zawias()
            {
                pktWstawienia = zawias2,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = false,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = CzyZawiasWspawany
            };
            elemBD.AddToList(zawias12);
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kotwa12 = new Kotwa()
                {
                    PktWstawienia = zawias2,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false
                };
                elemBD.AddToList(kotwa12);
            }
            // The third hinge needs both conditions, so a gate taller than 1700 but at most 5500
            // wide has the extra rail without a hinge on it.
            if (H > 1700 && L > 5500)
            {
                Zawias zawias13 = new Zawias()
                {
                    pktWstawienia = zawias3,
                    typMontazu = typMontazuFurtkaBrama,
                    rodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false,
                    KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                    PrzestrzenNaZawias = DZawias,
                    ZawiasWspawany = CzyZawiasWspawany
                };
                elemBD.AddToList(zawias13);
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
                {
                    Kotwa kotwa13 = new Kotwa()
                    {
                        PktWstawienia = zawias3,
                        RodzajZawiasu = rodzajZawiasow,
                        ZawiasyPrawe = false
                    };
                    elemBD.AddToList(kotwa13);
                }
            }

            // xAP is the left edge of the right leaf's outer stile. Right-leaf positions are
            // measured leftward from it, mirroring the offsets from xAS.
            double xAP = PktWstaw.X + L - DZawias - DRamy;

            ProfilRamy rSL2 = new ProfilZewSP
            {
                XWstaw = xAP,
                DlugoscProfil = H1,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };
            elemBD.AddToList(rSL2);

            ZakonczenieKsztaltownikowNOFPionowe zakR12 = new ZakonczenieKsztaltownikowNOFPionowe()
            {
                pktWstawienia = new Point(xAP + DRamy / 2, PktWstaw.Y + H - H1),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 10
            };
            elemBD.AddToList(zakR12);

            // Subtracting the leaf width SsP from the leaf's outer edge (xAP + DRamy) gives the
            // left edge of the right inner stile.
            ProfilRamy rSP2 = new ProfilWewSP
            {
                XWstaw = xAP + DRamy - SsP,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };
            elemBD.AddToList(rSP2);

            ZakonczenieKsztaltownikowNOFPionowe zakR22 = new ZakonczenieKsztaltownikowNOFPionowe()
            {
                pktWstawienia = new Point(xAP + DRamy - SsP + DRamy / 2, PktWstaw.Y),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 10
            };
            elemBD.AddToList(zakR22);

            List<Poprzeczka> listaPoprzeczekPrawych = new List<Poprzeczka>();
            // The right rails span the opening that ends at xAP, so they start SoP to its left.
            Poprzeczka pg2 = new PoprzeczkaGorna()
            {
                Dp = SoP,
                Gp = DRamy,
                X = xAP - SoP,
                wysokoscMontazu = CzyLuk ? PktWstaw.Y + wysLuku + wysPG : PktWstaw.Y + wysPG,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
            };
            elemBD.AddToList(pg2);
            listaPoprzeczekPrawych.Add(pg2);

            Poprzeczka pd2 = new PoprzeczkaDolna()
            {
                Dp = SoP,
                Gp = DRamy,
                X = xAP - SoP,
                wysokoscMontazu = PktWstaw.Y + H - wysPD,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
            };
            elemBD.AddToList(pd2);
            listaPoprzeczekPrawych.Add(pd2);

            if (H > 1700)
            {
                Poprzeczka dod_pg2 = new PoprzeczkaDodatkowa()
                {
                    Dp = SoP,
                    Gp = DRamy,
                    X = xAP - SoP,
                    wysokoscMontazu = CzyLuk ? PktWstaw.Y + wysLuku + wysPG + wysPG2 : PktWstaw.Y + wysPG + wysPG2,
                    RysowacWypelnienie = true,
                    PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
                };
                elemBD.AddToList(dod_pg2);
                listaPoprzeczekPrawych.Add(dod_pg2);
            }

            if (NapedBramy != RodzajNapeduBramy.Reczna)
            {
                Poprzeczka dod_pg2 = new PoprzeczkaDodatkowa()
                {
                    Dp = SoP,
                    Gp = DRamy,
                    X = xAP - SoP,
                    wysokoscMontazu = PktWstaw.Y + H - wysPD - 115 - DRamy,
                    RysowacWypelnienie = true,
                    PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
                };
                elemBD.AddToList(dod_pg2);
                listaPoprzeczekPrawych.Add(dod_pg2);
            }

            Point zawias14 = new Point(0, 0);
            Point zawias15 = new Point(0, 0);
            Point zawias16 = new Point(0, 0);

            // The mirrored hinge axis starts at the right gate edge and moves inward by the same
            // amounts as on the left.
            xDoZawiasu = PktWstaw.X + L;
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                xDoZawiasu -= 20;
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                xDoZawiasu -= DZawias;

            zawias14 = new Point(xDoZawiasu, CzyLuk ? PktWstaw.Y + wysLuku + wysPG + DRamy / 2 : PktWstaw.Y + wysPG + DRamy / 2);
            if (NapedBramy == RodzajNapeduBramy.Reczna)
                zawias15 = new Point(xDoZawiasu, DRamy == 30 ? PktWstaw.Y + H - 165 : PktWstaw.Y + H - 175);
            else
                zawias15 = new Point(xDoZawiasu, PktWstaw.Y + H - odsunYDol - DRamy - 115 - DRamy / 2);
            zawias16 = new Point(xDoZawiasu, CzyLuk ? PktWstaw.Y + wysLuku + wysPG + wysPG2 + DRamy / 2 : PktWstaw.Y + wysPG + wysPG2 + DRamy / 2);

            Zawias zawias14_p = new Zawias()
            {
                pktWstawienia = zawias14,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = true,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = CzyZawiasWspawany
            };
            elemBD.AddToList(zawias14_p);
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kotwa14 = new Kotwa()
                {
                    PktWstawienia = zawias14,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true
                };
                elemBD.AddToList(kotwa14);
            }
            Zawias zawias15_p = new Zawias()
            {
                pktWstawienia = zawias15,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = true,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = CzyZawiasWspawany
            };
            elemBD.AddToList(zawias15_p);
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kotwa15 = new Kotwa()
                {
                    PktWstawienia = zawias15,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true
                };
                elemBD.AddToList(kotwa15);
            }
            if (H > 1700 && L > 5500)
            {
                Zawias zawias16_p = new Zawias()
                {
                    pktWstawienia = zawias16,
                    typMontazu = typMontazuFurtkaBrama,
                    rodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true,
                    KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                    PrzestrzenNaZawias = DZawias,
                    ZawiasWspawany = CzyZawiasWspawany
                };
                elemBD.AddToList(zawias16_p);
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
                {
                    Kotwa kotwa16 = new Kotwa()
                    {
                        PktWstawienia = zawias16,
                        RodzajZawiasu = rodzajZawiasow,
                        ZawiasyPrawe = true
                    };
                    elemBD.AddToList(kotwa16);
                }
            }

            // The 20-wide channels sit flush with both outer gate edges, which matches the 20 that
            // the hinge axes were moved by.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                CeownikMontazowyZawias cmzLewy = new CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X,
                    DlugoscCeownik = H1,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemBD.AddToList(cmzLewy);

                CeownikMontazowyZawias cmzPrawy = new CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X + L - 20,
                    DlugoscCeownik = H1,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemBD.AddToList(cmzPrawy);
            }

            // With the left leaf active, the angle ends at the right leaf's inner edge and reaches
            // LKatownikDomyk to the left. Otherwise it starts at the left leaf's inner edge and
            // reaches right.
            Point PktWstawieniaKatownikaDomykajacego = new Point(0, 0);
            if (AktywneSkrzydloBD == SkrzydloAktywne.L)
            {
                PktWstawieniaKatownikaDomykajacego = new Point(PktWstaw.X + L / 2 + SMiedzySkrzydl / 2d - LKatownikDomyk, PktWstaw.Y + H);
            }
            else
            {
                PktWstawieniaKatownikaDomykajacego = new Point(PktWstaw.X + L / 2 - SMiedzySkrzydl / 2d, PktWstaw.Y + H);
            }

            ProfilRamy ktnkDomykajacy = new KatownikDomykajacy
            {
                XWstaw = PktWstawieniaKatownikaDomykajacego.X,
                DlugoscProfil = H,
                PrzekrojProfil = ProfilKatownikDomyk,
                RysowacWypelnienie = true,
                SzerokoscProfil = LKatownikDomyk,
                YDolnejKrawedzi = PktWstawieniaKatownikaDomykajacego.Y
            };
            elemBD.AddToList(ktnkDomykajacy);

            // dlPrety is the span between the two outer stiles across both leaves, so half of it
            // is the distance from the gate's centre line to each outer stile.
            double dlPrety = L - 2 * DZawias - 2 * DRamy;
            LukWzoru lukWzoru;
            // The arched shape receives 150 as its first argument only when CzyLuk is set,
            // otherwise 0. Each bar height is then read from it by horizontal position.
            if (CzyLuk)
                lukWzoru = new LukWzoru(150, dlPrety, H);
            else
                lukWzoru = new LukWzoru(0, dlPrety, H);

            // odleglosc_o1 is the distance from the first bar to the current one. It grows by
            // rozstaw per ordinary bar and by a whole ornament span per group.
            double odleglosc_o1 = 0;
            for (int i = 0; i < ilPret; i++)
            {
                double hPretaI = H;
                double xPoczPretaIodSrodkaWzoru = 0;
                // This converts the bar's distance from the outer stile into a distance from the
                // gate's centre line. Mirrored bars have the same distance, so one height serves
                // both leaves.
                xPoczPretaIodSrodkaWzoru = dlPrety / 2 - o1 - odleglosc_o1 - szerProfilWyp / 2;
                hPretaI = lukWzoru.LiczDlugoscProfiluWPozycji(xPoczPretaIodSrodkaWzoru);

                // Ornament groups start where PoliczElementOzdobny put them. For the 3/1/3 example
                // with ilPret 15 this is indices 3 and 8.
                if (i == ilePretowZewnetrznych || (ileOzdobnych == 2 && i == ilePretowZewnetrznych + 4 + ilePretowPomiedzy))//narysuj vertemy
                {
                    List<Tuple<double, double>> ls1 = new List<Tuple<double, double>>();
                    List<Tuple<double, double>> ls2 = new List<Tuple<double, double>>();

                    // The four ornament bars are spaced at a fixed 112.2 regardless of rozstaw.
                    // Each one gets its own arched height and tip on both leaves.
                    for (int c = 0; c < 4; c++)//1szy pret graniczny - lewe skrzydło
                    {
                        double xWst = dlPrety / 2 - o1 - odleglosc_o1 - c * 112.2 - szerProfilWyp / 2;
                        double h1 = lukWzoru.LiczDlugoscProfiluWPozycji(xWst);

                        Konstrukcje.Pozostale.ZakonczeniePreta zppS1 = new Konstrukcje.Pozostale.ZakonczeniePreta(new Point(xAS + DRamy + o1 + odleglosc_o1 + c * 112.2, PktWstaw.Y + H - h1))
                        {
                            grot = ZakonczeniePretow
                        };
                        zppS1 = zppS1.WybierzZakonczeniePreta();
                        elemBD.AddToList(zppS1);
                        // Each entry pairs the bar length left after its tip with its X. The
                        // ornament primitive takes this list to draw bars of differing arched
                        // lengths.
                        ls1.Add(new Tuple<double, double>(h1 - zppS1.SkrocPretODlugosc(), xAS + DRamy + o1 + odleglosc_o1 + c * 112.2));//ostatni wymiar to xPoczSlup

                        Konstrukcje.Pozostale.ZakonczeniePreta zppS2 = new Konstrukcje.Pozostale.ZakonczeniePreta(new Point(xAP - o1 - odleglosc_o1 - c * 112.2, PktWstaw.Y + H - h1))
                        {
                            grot = ZakonczeniePretow
                        };
                        zppS2 = zppS2.WybierzZakonczeniePreta();
                        elemBD.AddToList(zppS2);
                        ls2.Add(new Tuple<double, double>(h1 - zppS2.SkrocPretODlugosc(), xAP - o1 - odleglosc_o1 - c * 112.2));//ostatni wymiar to xPoczSlup
                    }

                    // 168.3 is half of the 336.6 span of three 112.2 gaps, so XWstaw is the
                    // group's centre. DlugoscKszt is the longest of the four trimmed lengths.
                    Szafir3PretyElOzd pret1 = new Szafir3PretyElOzd()
                    {
                        PoprzeczkiKolizyjne = listaPoprzeczekLewych,
                        XWstaw = xAS + DRamy + o1 + odleglosc_o1 + 168.3,
                        DlugoscKszt = ls1.OrderByDescending(c => c.Item1).ElementAt(0).Item1,
                        YDolnejKrawedziKszt = PktWstaw.Y + H,
                        SzerokoscKszt = szerProfilWyp,
                        RysowacWypelnienie = true,
                        Przekroj = ProfilWypelnienia,
                        DlugoscPretowWynikajacaZLuku = ls1,
                        WystajePozaPoprzeczkeDolna = false,
                        YPolozenieOzdobnego = YPolozeniaElementuOzdobnego
                    };
                    elemBD.AddToList(pret1);

                    Szafir3PretyElOzd pret2 = new Szafir3PretyElOzd()
                    {
                        PoprzeczkiKolizyjne = listaPoprzeczekLewych,
                        XWstaw = xAP - (o1 + odleglosc_o1 + 168.3),
                        DlugoscKszt = ls2.OrderByDescending(c => c.Item1).ElementAt(0).Item1,
                        YDolnejKrawedziKszt = PktWstaw.Y + H,
                        SzerokoscKszt = szerProfilWyp,
                        RysowacWypelnienie = true,
                        Przekroj = ProfilWypelnienia,
                        DlugoscPretowWynikajacaZLuku = ls2,
                        WystajePozaPoprzeczkeDolna = false,
                        YPolozenieOzdobnego = YPolozeniaElementuOzdobnego
                    };
                    elemBD.AddToList(pret2);

                    // Together with the loop's own increment, this consumes the four indices of
                    // the group.
                    i += 3;
                    // The next bar lies past the ornament's 336.6 span plus one ordinary gap.
                    odleglosc_o1 += 336.6 + rozstaw;
                }
                else
                {
                    double hPreta = hPretaI;
                    // The tip is anchored at the arched top of the bar. WybierzZakonczeniePreta
                    // returns the concrete tip used both for drawing and for the shortening.
                    Konstrukcje.Pozostale.ZakonczeniePreta zpp = new Konstrukcje.Pozostale.ZakonczeniePreta(new Point(xAS + DRamy + o1 + odleglosc_o1, PktWstaw.Y + H - hPreta))
                    {
                        grot = ZakonczeniePretow
                    };
                    zpp = zpp.WybierzZakonczeniePreta();

                    // The bar is shortened by the tip's reported length, so bar and tip together
                    // reach the arched height.
                    KsztaltownikPionowy slup1 = new KsztaltownikPionowy
                    {
                        DlugoscKszt = hPreta - zpp.SkrocPretODlugosc(),
                        PoprzeczkiKolizyjne = listaPoprzeczekLewych,
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp,
                        XWstaw = xAS + DRamy + o1 + odleglosc_o1,
                        YDolnejKrawedziKszt = PktWstaw.Y + H,
                        Przekroj = ProfilWypelnienia,
                        WystajePozaPoprzeczkeDolna = false
                    };
                    elemBD.AddToList(slup1);
                    elemBD.AddToList(zpp);

                    // The right-leaf bar mirrors the left one at the same distance inward from
                    // xAP, with the same height.
                    Konstrukcje.Pozostale.ZakonczeniePreta zpp2 = new Konstrukcje.Pozostale.ZakonczeniePreta(new Point(xAP - (o1 + odleglosc_o1), PktWstaw.Y + H - hPreta))
                    {
                        grot = ZakonczeniePretow
                    };
                    zpp2 = zpp2.WybierzZakonczeniePreta();

                    KsztaltownikPionowy slup2 = new KsztaltownikPionowy
                    {
                        DlugoscKszt = hPreta - zpp2.SkrocPretODlugosc(),
                        PoprzeczkiKolizyjne = listaPoprzeczekPrawych,
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp,
                        XWstaw = xAP - (o1 + odleglosc_o1),
                        YDolnejKrawedziKszt = PktWstaw.Y + H,
                        Przekroj = ProfilWypelnienia,
                        WystajePozaPoprzeczkeDolna = false
                    };
                    elemBD.AddToList(slup2);
                    elemBD.AddToList(zpp2);

                    odleglosc_o1 += rozstaw;
                }
            }

            // The lock goes on the active leaf's inner stile at Hk above the bottom edge.
            if (RysujZamekBramaDwuskrzydlowa())
            {
                Point PktWstawieniaZamka = new Point(0, 0);
                bool zamkiemWPrawo = false;

                if (AktywneSkrzydloBD == SkrzydloAktywne.L)
                {
                    // With the left leaf active, the X is the left edge of its inner stile and the
                    // lock is flagged as facing right. Otherwise the X is the right edge of the
                    // right inner stile.
                    PktWstawieniaZamka = new Point(PktWstaw.X + L / 2 - SMiedzySkrzydl / 2d - DRamy, PktWstaw.Y + H - Hk);
                    zamkiemWPrawo = true;
                }
                else
                {
                    PktWstawieniaZamka = new Point(PktWstaw.X + L / 2 + SMiedzySkrzydl / 2d + DRamy, PktWstaw.Y + H - Hk);
                    zamkiemWPrawo = false;
                }

                Zamek zm = new Zamek
                {
                    czyElektrozaczep = false,//do dzisiaj false
                    rodzajKlamki = klamka,
                    rodzajZamka = zamek,
                    zamekPoPrawej = zamkiemWPrawo,
                    pktWstawienia = PktWstawieniaZamka
                };
                elemBD.AddToList(zm);
            }

            // The 80-wide masking angles are flush with both outer gate edges (xAS − DZawias is
            // PktWstaw.X), so they cover the hinge space and part of each outer stile.
            if (CzyRysowacKatownikMaskujacyBramaDwuskrzydlowa()) //narysuj katowniki maskujące zawias
            {
                MaskownicaZawiasow mz1 = new MaskownicaZawiasow
                {
                    XWstaw = xAS - DZawias,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H1,
                    PrzekrojCeownik = "80x30x2.0",
                    SzerokoscCeownik = 80,
                    RysowacWypelnienie = true
                };
                elemBD.AddToList(mz1);

                MaskownicaZawiasow mz2 = new MaskownicaZawiasow
                {
                    XWstaw = xAP + DRamy + DZawias - 80,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H1,
                    PrzekrojCeownik = "80x30x2.0",
                    SzerokoscCeownik = 80,
                    RysowacWypelnienie = true
                };
                elemBD.AddToList(mz2);
            }

            // The mailbox hangs just below the top rail, lowered by wysLuku under an arch.
            if (SkrzynkaPocztowa != SkrzynkaListy.brak) //dodaj skrzynkę na listy
            {
                SkrzynkaNaListy skr = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);

                double yWstawienia = CzyLuk ? PktWstaw.Y + wysLuku + wysPG + DRamy : PktWstaw.Y + wysPG + DRamy;
                double xWstawienia = 0;
                double pocz_SoX = 0;
                double So_skrz = 0;
                // The leaf is chosen by whether the name of the PolozenieSkrzynki value contains
                // "SL". Any other value selects the right leaf and passes xAP with SoP.
                if (PolozenieSkrzynki.ToString().Contains("SL"))
                {
                    pocz_SoX = xAS + DRamy;
                    So_skrz = SoL;
                }
                else
                {
                    pocz_SoX = xAP;
                    So_skrz = SoP;
                }

                // The X is computed from the chosen leaf's reference position, the box width and
                // that leaf's opening width.
                xWstawienia = WyznaczXPolozeniaSkrzynka(pocz_SoX, skr.GetSzerokoscSkrzynki, So_skrz, RodzajWzoru.pionowy, 0);
                skr.pktWstawienia = new Point(xWstawienia, yWstawienia);
                skr.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;

                elemBD.AddToList(skr);
            }

            return elemBD;
        }
    }
}
