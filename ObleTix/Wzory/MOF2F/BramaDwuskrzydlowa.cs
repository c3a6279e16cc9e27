/*
 * Builds the drawing and parts list of a two-leaf gate from XML parameters. The constructor
 * decodes the parameters. LiczParametry then derives the frame section, leaf and opening widths,
 * handle height, closing angle and field count from H and L. PoliczProfileWypelnienia widens the
 * bottom rail until the lower infill module holds horizontal bars. GetElementKonstrukcji reads
 * these inherited fields to add the left leaf's frame, hinges and modules, mirrors them for the
 * right leaf, and then adds the closing angle, lock, masking channels and letterbox. Y grows
 * downward: PktWstaw.Y is the top edge and PktWstaw.Y + H is the bottom edge.
 */
using System;
using System.Windows;

using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Modulowe;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.Wypelnienie;

namespace ObleTix.Wzory.MOF2F
{
    /// <summary>
    /// Two-leaf gate whose leaves are mirror images. Each leaf is a frame of stiles and rails
    /// holding a top Modul_2 and a lower Modul_F separated by a horizontal rail. When L exceeds
    /// 5000, a vertical mullion splits each leaf into two fields.
    /// </summary>
    class BramaDwuskrzydlowa : MOF2FMain
    {
        /// <summary>
        /// Element assembled by GetElementKonstrukcji; each call replaces it with a new instance.
        /// </summary>
        private ElementKonstrukcji elemBD;
        /// <summary>
        /// Distance of the top and bottom hinges from the gate's top and bottom edges; the optional
        /// third hinge sits 360 below the top one.
        /// </summary>
        private int odsuniecieZawias;

        public BramaDwuskrzydlowa(object xml)
        {
            // Order matters: LiczParametry reads the decoded H, L and drive settings, and
            // PoliczProfileWypelnienia needs the DRamy, szerPola and offsets set by LiczParametry.
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczProfileWypelnienia();
        }

        /// <summary>
        /// Derives all sizes from H and L; PoliczProfileWypelnienia and GetElementKonstrukcji later
        /// read the values set here.
        /// </summary>
        private void LiczParametry()
        {
            // Top modules are inserted 124.2 below PktWstaw.Y, and the frame stops 5 short of the
            // gate's top and bottom edges.
            odlegloscPoYDoWstawieniaModulu = 124.2;
            odsunYDol = 5;
            odsunYGora = 5;

            WyznaczRodzajZawiasowBDWzoryPoziome();

            // && binds tighter than ||. Example: H = 1800, L = 5200 fails both parts and gets the
            // 50 section, while H = 1500, L = 5200 gets 40.
            if (H <= 1690 && L <= 5500 || H > 1690 && L <= 5000)
            {
                DRamy = 40;
                PrzekrojKonstrukcji = "40x40x2.0";
            }
            else
            {
                DRamy = 50;
                PrzekrojKonstrukcji = "50x50x2.0";
            }

            // The bottom rail starts as wide as the frame; PoliczProfileWypelnienia may widen it.
            DRamyDol = DRamy;
            odsuniecieZawias = 185;
            SMiedzySkrzydl = ZwrocWielkoscOdstepuMiedzySkrzydlamiBramy();
            DZawias = GetPrzestrzenNaZawias();
            // Each leaf gets half the width minus half the gap and the hinge space. Example: L =
            // 4000, gap 40 and DZawias 30 give SsL = 2000 - 20 - 30 = 1950; with DRamy 40, SoL =
            // 1950 - 80 = 1870.
            SsL = L/2 - SMiedzySkrzydl/2d - DZawias;
            SsP = SsL;
            // Opening between the two stiles of one leaf.
            SoL = SsL - DRamy*2;
            SoP = SoL;

            // Handle height is measured up from the bottom edge. H = 1000 gives 940 - 210 = 730. H
            // strictly between 1210 and 1690 gives 1020, and H of 1690 or more gives 1110.
            if (H <= 1210)
            {
                Hk = 940 - (1210 - H);
            }
            else if (H > 1210 && H < 1690)
            {
                Hk = 1020;
            }
            else
            {
                Hk = 1110;
            }

            // Powered gates, and drive-ready gates without a lock, get the 30 mm angle. Manual
            // gates and drive-ready gates with a lock get the 50 mm angle, matched to the frame
            // section.
            if (NapedBramy == RodzajNapeduBramy.Naped || NapedBramy == RodzajNapeduBramy.PodNaped && zamek == RodzajZamka.brak)
            {
                LKatownikDomyk = 30;
                ProfilKatownikDomyk = "30x30x3.0";
            }
            else
            {
                LKatownikDomyk = 50;
                ProfilKatownikDomyk = DRamy == 40 ? "50x43x3.0" : "50x53x3.0";
            }

            HkatownikDomyk = H;
            ilePol = 1;
            szerPola = SoL;
            // Above 5000, each leaf opening splits into two fields around a DRamy-wide mullion.
            // Example: SoL = 2300 and DRamy = 50 give szerPola = 1150 - 25 = 1125, and 1125 + 50 +
            // 1125 = 2300.
            if (L > 5000)
            {
                ilePol = 2;
                szerPola = SoL/2d - DRamy/2;
            }

            // Passed to each lower Modul_F built in GetElementKonstrukcji.
            CzyJestPoprzeczkaNapedowa = NapedBramy == RodzajNapeduBramy.Naped ||
                                        NapedBramy == RodzajNapeduBramy.PodNaped;
        }

        /// <summary>
        /// Tries bottom rail widths from DRamyDol up to 80 in steps of 20 (40, 60, 80 or 50, 70).
        /// It keeps the first width for which a trial lower module, one field wide, reports
        /// horizontal bars.
        /// </summary>
        private void PoliczProfileWypelnienia()
        {
            for (double proba = DRamyDol; proba <= 80; proba += 20)
            {
                // Lower infill height: H minus both offsets, the top rail, the 510 upper section,
                // the horizontal rail and the trial bottom rail. Example: H = 1500, DRamy = 40 and
                // proba = 40 give 1500 - 5 - 40 - 510 - 40 - 5 - 40 = 860.
                double h = H - odsunYGora - DRamy - 510 - DRamy - odsunYDol - proba;
                var modul = new Modul_F(new Point(PktWstaw.X, PktWstaw.Y + H - odsunYDol - proba), szerPola, h, TypElementu.BramaDwuskrzydlowa, false);
                ilPret = modul.PoliczIloscProfiliPoziomych();
                // If no width works, DRamyDol keeps its start value and ilPret stays 0 from the
                // last try.
                if (ilPret != 0)
                {
                    DRamyDol = (int) proba;
                    return;
                }
            }
        }

        /// <summary>
        /// Builds the gate as a list of parts, frame first. The left leaf is built from xSL
        /// rightward and the right leaf from right leftward.
        /// </summary>
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemBD = new ElementKonstrukcji();
            // The bar count is stored before validation, so it is present even in the fallback
            // result.
            DodajWartoscDoSlownikaZmienneElementy(elemBD, ZmienneElementy.IlePretow, ilPret);
            // When the parameters fail the check, only the individual-design drawing is returned.
            if (!SprawdzPoprawnosc(ref elemBD))
            {
                elemBD.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemBD;
            }

            // The left leaf starts after the hinge space at the gate's left edge.
            double xSL = PktWstaw.X + DZawias;
            elemBD.AddToList(new ProfilZewSL
            {
                XWstaw = xSL,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            });

            // The inner stile sits at the leaf's right edge minus DRamy, because DRamy + SoL +
            // DRamy equals SsL.
            elemBD.AddToList(new ProfilWewSL
            {
                XWstaw = xSL + DRamy + SoL,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            });

            elemBD.AddToList(new ProfilGornySL
            {
                XWstaw = xSL + DRamy,
                DlugoscProfil = SoL,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy
            });

            // Rail width is DRamyDol, which may exceed DRamy after PoliczProfileWypelnienia; its
            // bottom edge sits odsunYDol above the gate bottom.
            elemBD.AddToList(new ProfilDolnySL
            {
                XWstaw = xSL + DRamy,
                DlugoscProfil = SoL,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamyDol,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol
            });

            if (ilePol > 1)
            {
                // The mullion stands between the top and bottom rails, right after the first
                // field.
                elemBD.AddToList(new ProfilRamyPionowyWzmacniajacySL
                {
                    XWstaw = xSL + DRamy + szerPola,
                    DlugoscProfil = H - odsunYDol - odsunYGora - DRamy - DRamyDol,
                    PrzekrojProfil = PrzekrojKonstrukcji,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy,
                    YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol - DRamyDol
                });
            }

            Point pkt1 = new Point(0, 0), pkt2 = new Point(0, 0), pkt3 = new Point(0, 0);

            double x = PktWstaw.X;

            // The hinge line shifts right by the 20-wide channel added at PktWstaw.X, or by the
            // hinge space for 180-degree hinges.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                x += 20;
            }

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
            {
                x += DZawias;
            }

            // The top hinge sits 185 below the top and the bottom hinge 185 above the bottom; the
            // optional third sits 545 below the top.
            pkt1 = new Point(x, PktWstaw.Y + odsuniecieZawias);
            pkt2 = new Point(x, PktWstaw.Y + H - odsuniecieZawias);
            pkt3 = new Point(x, PktWstaw.Y + odsuniecieZawias + 360);

            elemBD.AddToList(new Zawias
            {
                pktWstawienia = pkt1,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = false,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = CzyZawiasWspawany
            });

            // Each glued hinge gets an anchor at the same point.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                elemBD.AddToList(new Kotwa
                {
                    PktWstawienia = pkt1,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false
                });
            }

            elemBD.AddToList(new Zawias
            {
                pktWstawienia = pkt2,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = false,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = CzyZawiasWspawany
            });

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                elemBD.AddToList(new Kotwa
                {
                    PktWstawienia = pkt2,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false
                });
            }

            // A third hinge is added only for gates over 1690 high and 5500 wide, which by
            // LiczParametry always use the 50 section.
            if (H > 1690 && L > 5500)
            {
                elemBD.AddToList(new Zawias
                {
                    pktWstawienia = pkt3,
                    typMontazu = typMontazuFurtkaBrama,
                    rodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false,
                    KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                    PrzestrzenNaZawias = DZawias,
                    ZawiasWspawany = CzyZawiasWspawany
                });

                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
                {
                    elemBD.AddToList(new Kotwa
                    {
                        PktWstawienia = pkt3,
                        RodzajZawiasu = rodzajZawiasow,
                        ZawiasyPrawe = false
                    });
                }
            }

            // dx walks the left leaf's fields from left to right, skipping the mullion after each
            // field.
            double dx = xSL + DRamy;
            // Holds the last horizontal rail, which is used to place the letterbox; every rail
            // shares one Y.
            ProfilRamy profpoz = null;

            for (int i = 0; i < ilePol; i++)
            {
                elemBD.AddToList(new Modul_2(new Point(dx, PktWstaw.Y + odlegloscPoYDoWstawieniaModulu), szerPola,
                    TypElementu.BramaDwuskrzydlowa, 0, 0, 0));

                // The rail's bottom edge lies below the top rail and the 510 upper section, which
                // matches the height deducted for the lower module.
                profpoz = new ProfilRamyPoziomy
                {
                    XWstaw = dx,
                    DlugoscProfil = szerPola,
                    PrzekrojProfil = "40x40x2.0",
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy,
                    YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy + 510 + DRamy
                };
                elemBD.AddToList(profpoz);

                double h = H - odsunYGora - DRamy - 510 - DRamy - odsunYDol - DRamyDol;
                elemBD.AddToList(new Modul_F(new Point(dx, PktWstaw.Y + H - odsunYDol - DRamyDol), szerPola, h,
                    TypElementu.BramaDwuskrzydlowa, KolorCeownikow, KolorWyrobu, CzyJestPoprzeczkaNapedowa, 0, 0));

                dx += szerPola + DRamy;
            }

            // The right leaf's outer stile mirrors the left one: its x is the gate's right edge
            // minus the hinge space and one stile width.
            double right = PktWstaw.X + L - DZawias - DRamy;
            elemBD.AddToList(new ProfilZewSP
            {
                XWstaw = right,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            });

            // right + DRamy - SsP is the right leaf's left edge, where its inner stile sits.
            elemBD.AddToList(new ProfilWewSP
            {
                XWstaw = right + DRamy - SsP,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            });

            // A negative length draws the rail leftward from right across the opening SoP.
            elemBD.AddToList(new ProfilGornySP
            {
                XWstaw = right,
                DlugoscProfil = -SoP,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy
            });

            elemBD.AddToList(new ProfilDolnySP
            {
                XWstaw = right,
                DlugoscProfil = -SoP,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamyDol,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol
            });

            if (ilePol > 1)
            {
                elemBD.AddToList(new ProfilRamyPionowyWzmacniajacySP
                {
                    XWstaw = right - szerPola - DRamy,
                    DlugoscProfil = H - odsunYDol - odsunYGora - DRamy - DRamyDol,
                    PrzekrojProfil = PrzekrojKonstrukcji,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy,
                    YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol - DRamyDol
                });
            }

            Point pkt4 = new Point(0, 0), pkt5 = new Point(0, 0), pkt6 = new Point(0, 0);

            // Mirrors the left hinge line: it starts at the right edge and moves left by the
            // channel width or the hinge space.
            x = PktWstaw.X + L;
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                x -= 20;
            }
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
            {
                x -= DZawias;
            }

            pkt4 = new Point(x, PktWstaw.Y + odsuniecieZawias);
            pkt5 = new Point(x, PktWstaw.Y + H - odsuniecieZawias);
            pkt6 = new Point(x, PktWstaw.Y + odsuniecieZawias + 360);

            elemBD.AddToList(new Zawias
            {
                pktWstawienia = pkt4,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = true,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = CzyZawiasWspawany
            });
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                elemBD.AddToList(new Kotwa
                {
                    PktWstawienia = pkt4,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true
                });
            }
            elemBD.AddToList(new Zawias
            {
                pktWstawienia = pkt5,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = true,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = CzyZawiasWspawany
            });
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                elemBD.AddToList(new Kotwa
                {
                    PktWstawienia = pkt5,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true
                });
            }
            if (H > 1690 && L > 5500)
            {
                elemBD.AddToList(new Zawias
                {
                    pktWstawienia = pkt6,
                    typMontazu = typMontazuFurtkaBrama,
                    rodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true,
                    KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                    PrzestrzenNaZawias = DZawias,
                    ZawiasWspawany = CzyZawiasWspawany
                });
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
                {
                    elemBD.AddToList(new Kotwa
                    {
                        PktWstawienia = pkt6,
                        RodzajZawiasu = rodzajZawiasow,
                        ZawiasyPrawe = true
                    });
                }
            }

            // tmpright walks the right leaf's fields from right to left; each field is placed at
            // its left end, tmpright - szerPola.
            double tmpright = right;
            for (int i = 0; i < ilePol; i++)
            {
                elemBD.AddToList(new Modul_2(new Point(tmpright - szerPola, PktWstaw.Y + odlegloscPoYDoWstawieniaModulu),
                    szerPola, TypElementu.BramaDwuskrzydlowa, 0, 0, 0));

                profpoz = new ProfilRamyPoziomy
                {
                    XWstaw = tmpright - szerPola,
                    DlugoscProfil = szerPola,
                    PrzekrojProfil = "40x40x2.0",
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy,
                    YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy + 510 + DRamy
                };
                elemBD.AddToList(profpoz);

                double h = H - odsunYGora - DRamy - 510 - DRamy - odsunYDol - DRamyDol;
                elemBD.AddToList(new Modul_F(new Point(tmpright - szerPola, PktWstaw.Y + H - odsunYDol - DRamyDol), szerPola,
                    h, TypElementu.BramaDwuskrzydlowa, KolorCeownikow, KolorWyrobu, CzyJestPoprzeczkaNapedowa, 0, 0));

                tmpright -= szerPola + DRamy;
            }

            // Mounting channels, 20 wide, sit at both outer edges and match the 20 shift of the
            // hinge lines.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                elemBD.AddToList(new CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                });
                elemBD.AddToList(new CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X + L - 20,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                });
            }

            // Same cases as the 50 mm angle branch in LiczParametry. The cut-out angle carries the
            // handle height and sits on the inner edge of the leaf that is not active.
            if (NapedBramy == RodzajNapeduBramy.Reczna || NapedBramy == RodzajNapeduBramy.PodNaped && zamek != RodzajZamka.brak)
            {
                elemBD.AddToList(new KatownikDomykajacyWyciety
                {
                    XWstaw = AktywneSkrzydloBD == SkrzydloAktywne.L
                        ? right + DRamy - SsP
                        : xSL + SsL,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    HKlamki = Hk,
                    DlugoscProfil = H,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = LKatownikDomyk,
                    klamkaNaSkrzydleLewym = AktywneSkrzydloBD == SkrzydloAktywne.L,
                    PrzekrojProfil = ProfilKatownikDomyk
                });
            }
            else
            {
                // The plain angle sits at the inner edge of the inactive leaf. When the left leaf
                // is active, it ends at the right leaf's left edge; otherwise it starts at the
                // left leaf's right edge.
                Point pkt = new Point(0, 0);
                if (AktywneSkrzydloBD == SkrzydloAktywne.L)
                {
                    pkt = new Point(PktWstaw.X + L/2 + SMiedzySkrzydl/2d - LKatownikDomyk, PktWstaw.Y + H);
                }
                else
                {
                    pkt = new Point(PktWstaw.X + L/2 - SMiedzySkrzydl/2d, PktWstaw.Y + H);
                }

                elemBD.AddToList(new KatownikDomykajacy
                {
                    XWstaw = pkt.X,
                    DlugoscProfil = H,
                    PrzekrojProfil = ProfilKatownikDomyk,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = LKatownikDomyk,
                    YDolnejKrawedzi = pkt.Y
                });
            }

            // Lock and handle go 24.54 inside the active leaf from its gap edge and Hk above the
            // bottom edge. zamekPoPrawej is true for the left leaf, whose lock lies at its right
            // side.
            if (NapedBramy == RodzajNapeduBramy.Reczna || NapedBramy == RodzajNapeduBramy.PodNaped && zamek != RodzajZamka.brak)
            {
                Point pkt = new Point(0, 0);
                bool Level = false;
                if (AktywneSkrzydloBD == SkrzydloAktywne.L)
                {
                    pkt = new Point(PktWstaw.X + L/2 - SMiedzySkrzydl/2d - 24.54, PktWstaw.Y + H - Hk);
                    Level = true;
                }
                else
                {
                    pkt = new Point(PktWstaw.X + L/2 + SMiedzySkrzydl/2d + 24.54, PktWstaw.Y + H - Hk);
                    Level = false;
                }

                elemBD.AddToList(new Zamek
                {
                    czyElektrozaczep = false,
                    rodzajKlamki = klamka,
                    rodzajZamka = zamek,
                    zamekPoPrawej = Level,
                    pktWstawienia = pkt
                });

                if (klamka == RodzajKlamki.Antaba)
                {
                    elemBD.AddToList(new Antaba
                    {
                        pktWstawienia = pkt,
                        antabaPoPrawej = (AktywneSkrzydloBD == SkrzydloAktywne.L)
                    });
                }
            }

            // The 80-wide masking channels cover both outer edges: xSL - DZawias equals
            // PktWstaw.X, and right + DRamy + DZawias - 80 equals PktWstaw.X + L - 80.
            if (CzyRysowacKatownikMaskujacyBramaDwuskrzydlowa())
            {
                elemBD.AddToList(new MaskownicaZawiasow
                {
                    XWstaw = xSL - DZawias,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H,
                    PrzekrojCeownik = "80x30x2.0",
                    SzerokoscCeownik = 80,
                    RysowacWypelnienie = true
                });
                elemBD.AddToList(new MaskownicaZawiasow
                {
                    XWstaw = right + DRamy + DZawias - 80,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H,
                    PrzekrojCeownik = "80x30x2.0",
                    SzerokoscCeownik = 80,
                    RysowacWypelnienie = true
                });
            }

            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                // The letterbox starts just below the top rail. For 1500 < H <= 1700 it is lowered
                // so its bottom rests on the horizontal rail's top edge. Above 1700 it sits just
                // below that rail. Math.Max keeps it from rising above the top rail.
                double ySkrzynki = PktWstaw.Y + odsunYGora + DRamy;
                if (H > 1500 && H <= 1700)
                {
                    ySkrzynki = Math.Max(ySkrzynki, profpoz.YDolnejKrawedzi - skrzynka.GetWysokoscSkrzynki - profpoz.SzerokoscProfil);
                }
                else if (H > 1700)
                {
                    ySkrzynki = Math.Max(ySkrzynki, profpoz.YDolnejKrawedzi);
                }

                double xPola, szerokoscPola;
                // The position value's name picks the leaf: names containing SL use the left
                // leaf's opening.
                if (PolozenieSkrzynki.ToString().Contains("SL"))
                {
                    xPola = xSL + DRamy;
                    szerokoscPola = SoL;
                }
                else
                {
                    xPola = right;
                    szerokoscPola = SoP;
                }

                double xSkrzynki = WyznaczXPolozeniaSkrzynka(xPola, skrzynka.GetSzerokoscSkrzynki,
                    szerokoscPola, RodzajWzoru.poziomy, 0);

                skrzynka.pktWstawienia = new Point(xSkrzynki, ySkrzynki);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemBD.AddToList(skrzynka);
            }

            return elemBD;
        }

        /// <summary>
        /// Builds a vertical infill channel whose drawn and real lengths both equal Dlugosc, with
        /// YWstaw as its bottom edge.
        /// </summary>
        private CeownikWypelnieniaPionowy RysujCeownikWypelnienia(double XWstaw, double YWstaw, double Dlugosc, double szerokosc, string przekroj)
        {
            return new CeownikWypelnieniaPionowy
            {
                XWstaw = XWstaw,
                YDolnejKrawedzi = YWstaw,
                DlugoscRys = Dlugosc,
                DlugoscRzeczywista = Dlugosc,
                RysowacWypelnienie = true,
                Przekroj = przekroj,
                SzerokoscRys = szerokosc
            };
        }
    }
}
