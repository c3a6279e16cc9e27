/*
 * Builds the drawing model of a two-leaf gate from XML-decoded parameters. The constructor's calls
 * must run in order. Decoding supplies the dimensions. LiczParametry derives frame depth, leaf and
 * field widths, handle height and closing-angle profile into inherited fields.
 * PoliczProfileWypelnienia then settles the bottom-rail depth and bar count from those values.
 * GetElementKonstrukcji reads this shared state to lay out the left leaf from the left hinge edge
 * and mirror the right leaf from the right edge. It then adds hinges, anchors, mounting channels,
 * closing angle, lock, hinge covers and mailbox to a fresh ElementKonstrukcji.
 */
using System;
using System.Windows;
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Modulowe;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;

namespace ObleTix.Wzory.MOF1G
{
    class BramaDwuskrzydlowa : MOF1GMain
    {
        /// <summary>
        /// Result container, replaced by a new instance on every GetElementKonstrukcji call so that
        /// repeated calls don't accumulate elements.
        /// </summary>
        ElementKonstrukcji elemBD;

        /// <summary>
        /// Distance of the upper and lower hinge points from the top and bottom edges. The optional
        /// third hinge sits 360 below the upper point.
        /// </summary>
        int odsuniecieZawias;

        /// <summary>
        /// Order matters: LiczParametry needs the decoded H and L, and PoliczProfileWypelnienia
        /// needs DRamy, DRamyDol and szerPola from LiczParametry.
        /// </summary>
        public BramaDwuskrzydlowa(object xml)
        {
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczProfileWypelnienia();
        }

        /// <summary>
        /// Fills inherited dimension fields from H, L and the drive and lock options; nothing here
        /// is drawn.
        /// </summary>
        private void LiczParametry()
        {
            odsunYDol = 5;
            odsunYGora = 5;
            szerProfilWyp = 80;
            rozstaw = 40;
            WyznaczRodzajZawiasowBDWzoryPoziome();

            // Frame depth depends on both height and width, e.g. H=1500, L=5200 gives 40, while
            // H=1800, L=5200 gives 50 because taller gates keep 40 only up to L=5000.
            if (H <= 1690 && L <= 5500 || (H > 1690 && L <= 5000))//40
            {
                DRamy = 40;
                PrzekrojKonstrukcji = "40x40x2.0";
            }
            else//50
            {
                DRamy = 50;
                PrzekrojKonstrukcji = "50x50x2.0";
            }

            // Starts equal to DRamy, and PoliczProfileWypelnienia may later raise it in steps of
            // 20.
            DRamyDol = DRamy;
            odsuniecieZawias = 185;

            SMiedzySkrzydl = ZwrocWielkoscOdstepuMiedzySkrzydlamiBramy();

            DZawias = GetPrzestrzenNaZawias();

            // Each leaf gets half the opening minus half the gap and its hinge space. For example,
            // L=4000, gap 20 and DZawias 30 give SsL=1960 and, with DRamy=40, an inner width
            // SoL=1880.
            SsL = L / 2 - (SMiedzySkrzydl / 2) - (DZawias);
            SsP = SsL;
            SoL = SsL - (DRamy * 2);
            SoP = SoL;

            // Hk is the handle height measured up from the bottom edge, since the lock is placed
            // at PktWstaw.Y + H - Hk. Below 1210 it shrinks with H, e.g. H=1010 gives 940-200=740;
            // H=1690 already falls in the 1110 branch.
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

            // The same condition later chooses between the plain and cut closing angle and decides
            // whether a lock is drawn. With a drive, or a drive-ready gate without a lock, the
            // lighter 30 profile is used.
            if (NapedBramy == RodzajNapeduBramy.Naped || (NapedBramy == RodzajNapeduBramy.PodNaped && zamek == RodzajZamka.brak))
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

            // Wide gates split each leaf into two fields with a DRamy-wide upright between them,
            // e.g. SoL=2300, DRamy=50 gives 1125 per field, and 2*1125+50=2300.
            if (L > 5000)
            {
                ilePol = 2;
                szerPola = SoL / 2 - (DRamy / 2);
            }

            CzyJestPoprzeczkaNapedowa = NapedBramy == RodzajNapeduBramy.Naped || NapedBramy == RodzajNapeduBramy.PodNaped;
        }

        /// <summary>
        /// Tries bottom-rail depths from the current DRamyDol up to 80 in steps of 20 (40, 60, 80
        /// or 50, 70). It keeps the first one for which a probe Modul_G of the resulting lower zone
        /// reports a non-zero horizontal bar count. If none does, DRamyDol keeps its start value
        /// and ilPret stays 0.
        /// </summary>
        void PoliczProfileWypelnienia()
        {
            for (double i = DRamyDol; i <= 80; i += 20)
            {
                // The lower zone lies between the horizontal profile (top offset, top rail, 510
                // band, profile) and the bottom rail; e.g. H=1500, DRamy=40, i=40 gives
                // 1500-5-40-510-40-5-40=860.
                double wysokosc = H - odsunYGora - DRamy - 510 - DRamy - odsunYDol - i;
                Modul_G mod_g = new (new Point(PktWstaw.X, PktWstaw.Y + H - odsunYDol - i), szerPola, wysokosc, TypElementu.BramaDwuskrzydlowa, false);
                ilPret = mod_g.PoliczIloscProfiliPoziomych();

                if (ilPret != 0)
                {
                    DRamyDol = (int)i;
                    break;
                }
            }
        }

        /// <summary>
        /// Rebuilds the whole gate on every call from the state set in the constructor. Left-leaf
        /// parts are placed rightward from X; right-leaf parts are placed leftward from XP so the
        /// two leaves mirror each other across the centre gap.
        /// </summary>
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemBD = new ElementKonstrukcji();

            // The bar count is recorded before validation, so it is present even when the gate is
            // sent for individual elaboration.
            DodajWartoscDoSlownikaZmienneElementy(elemBD, ZmienneElementy.IlePretow, ilPret);

            // On invalid parameters only the individual-elaboration drawing is added and no gate
            // parts are produced.
            if (!SprawdzPoprawnosc(ref elemBD))
            {
                elemBD.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemBD;
            }

            //lewe skrzydło
            double X = PktWstaw.X + DZawias;

            // The left leaf spans X to X+SsL: outer upright at X, inner upright at X+DRamy+SoL,
            // which equals X+SsL-DRamy.
            ProfilRamy pel = new ProfilZewSL()
            {
                XWstaw = X,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };

            elemBD.AddToList(pel);

            ProfilRamy pwl = new ProfilWewSL()
            {
                XWstaw = X + DRamy + SoL,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };

            elemBD.AddToList(pwl);

            // Top and bottom rails fill the SoL gap between the uprights. The top rail's bottom
            // edge lies DRamy below the top offset, and the bottom rail is DRamyDol deep, as
            // chosen by PoliczProfileWypelnienia.
            ProfilRamy pgl = new ProfilGornySL()
            {
                XWstaw = X + DRamy,
                DlugoscProfil = SoL,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy
            };

            elemBD.AddToList(pgl);

            ProfilRamy pdl = new ProfilDolnySL()
            {
                XWstaw = X + DRamy,
                DlugoscProfil = SoL,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamyDol,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol
            };

            elemBD.AddToList(pdl);

            // With two fields a reinforcing upright sits right after the first field and runs only
            // between the top and bottom rails.
            if (ilePol > 1)
            {
                ProfilRamyPionowy srl = new ProfilRamyPionowyWzmacniajacySL
                {
                    XWstaw = X + DRamy + szerPola,
                    DlugoscProfil = H - odsunYDol - odsunYGora - DRamy - DRamyDol,
                    PrzekrojProfil = PrzekrojKonstrukcji,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy,
                    YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol - DRamyDol
                };

                elemBD.AddToList(srl);
            }

            Point PktWstawZl = new Point(0, 0);
            Point PktWstawSl = new Point(0, 0);
            Point PktWstawJl = new Point(0, 0);
            double X12 = PktWstaw.X;

            // Hinge X shifts 20 to clear the 20-wide mounting channel drawn at the gate edge, or
            // DZawias for 180-degree hinges; other mounting types stay at the gate edge.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                X12 += 20;
            }

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
            {
                X12 += DZawias;
            }
            
            // Upper and lower hinges sit odsuniecieZawias from the top and bottom; the third point
            // is 360 below the upper one.
            PktWstawZl = new Point(X12, PktWstaw.Y + odsuniecieZawias);
            PktWstawSl = new Point(X12, PktWstaw.Y + H - odsuniecieZawias);
            PktWstawJl = new Point(X12, PktWstaw.Y + odsuniecieZawias + 360);

            var zz = new Zawias()
            {
                pktWstawienia = PktWstawZl,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = false,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = CzyZawiasWspawany
            };
            elemBD.AddToList(zz);

            // Glued hinges get an anchor at the same point as each hinge.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                var ee = new Kotwa()
                {
                    PktWstawienia = PktWstawZl,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false
                };

                elemBD.AddToList(ee);
            }

            var zz1 = new Zawias()
            {
                pktWstawienia = PktWstawSl,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = false,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = CzyZawiasWspawany
            };

            elemBD.AddToList(zz1);

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                var ee1 = new Kotwa()
                {
                    PktWstawienia = PktWstawSl,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false
                };

                elemBD.AddToList(ee1);
            }

            // A third hinge is added only for gates both taller than 1700 and wider than 5500.
            if (H > 1700 && L > 5500)
            {
                var zz2 = new Zawias()
                {
                    pktWstawienia = PktWstawJl,
                    typMontazu = typMontazuFurtkaBrama,
                    rodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false,
                    KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                    PrzestrzenNaZawias = DZawias,
                    ZawiasWspawany = CzyZawiasWspawany
                };
                elemBD.AddToList(zz2);

                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
                {
                    var ee2 = new Kotwa()
                    {
                        PktWstawienia = PktWstawJl,
                        RodzajZawiasu = rodzajZawiasow,
                        ZawiasyPrawe = false
                    };

                    elemBD.AddToList(ee2);
                }
            }

            // Fields are filled left to right starting at the inner edge of the outer upright; ph
            // keeps the last horizontal profile for the mailbox placement below, and since ilePol
            // is 1 or 2 it is never left null.
            double poz = X + DRamy;
            ProfilRamy ph = null;

            for (int i = 0; i < ilePol; i++)
            {
                Modul_1 md = new (new Point(poz, PktWstaw.Y + odlegloscPoYDoWstawieniaModulu), szerPola, TypElementu.BramaDwuskrzydlowa);
                elemBD.AddToList(md);
                ph = new ProfilRamyPoziomy()
                {
                    XWstaw = poz,
                    DlugoscProfil = szerPola,
                    PrzekrojProfil = "40x40x2.0",
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy,
                    YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy + 510 + DRamy
                };

                elemBD.AddToList(ph);

                // Uses the final DRamyDol, so this is the height that PoliczProfileWypelnienia
                // found to hold at least one bar when a non-zero count was found.
                double wysokosc = H - odsunYGora - DRamy - 510 - DRamy - odsunYDol - DRamyDol;
                Modul_G mod_g = new (new Point(poz, PktWstaw.Y + H - odsunYDol - DRamyDol), szerPola, wysokosc, TypElementu.BramaDwuskrzydlowa, KolorCeownikow, KolorWyrobu, CzyJestPoprzeczkaNapedowa);
                elemBD.AddToList(mod_g);
                // Advances past the field and the reinforcing upright that follows it.
                poz += szerPola + DRamy;
            }

            //prawe skrzydło
            double XP = PktWstaw.X + L - DZawias - DRamy;

            // XP is the left edge of the right outer upright, since X + L - DZawias - DRamy
            // mirrors the left leaf's X.
            ProfilRamy php = new ProfilZewSP()
            {
                XWstaw = XP,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };

            elemBD.AddToList(php);

            // The right leaf's inner upright starts at XP+DRamy-SsP, which is PktWstaw.X + L/2 +
            // gap/2, the right leaf's meeting edge.
            ProfilRamy pwp = new ProfilWewSP()
            {
                XWstaw = XP + DRamy - SsP,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };

            elemBD.AddToList(pwp);

            // With SoP = SsP - 2*DRamy, XP - SoP equals the right edge of the inner upright, so
            // the negated length measured from XP covers exactly the gap between the right leaf's
            // uprights.
            ProfilRamy pgp = new ProfilGornySP()
            {
                XWstaw = XP,
                DlugoscProfil = -SoP,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy
            };

            elemBD.AddToList(pgp);

            ProfilRamy pdp = new ProfilDolnySP()
            {
                XWstaw = XP,
                DlugoscProfil = -SoP,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamyDol,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol
            };

            elemBD.AddToList(pdp);

            if (ilePol > 1)
            {
                // Mirrors the left reinforcing upright: it sits one field width plus DRamy to the
                // left of XP.
                ProfilRamyPionowy sp = new ProfilRamyPionowyWzmacniajacySP
                {
                    XWstaw = XP - szerPola - DRamy,
                    DlugoscProfil = H - odsunYDol - odsunYGora - DRamy - DRamyDol,
                    PrzekrojProfil = PrzekrojKonstrukcji,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy,
                    YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol - DRamyDol
                };

                elemBD.AddToList(sp);
            }

            Point PktWstawZP = new Point(0, 0);
            Point PktWstawSP = new Point(0, 0);
            Point PktWstawJP = new Point(0, 0);

            // Right hinges mirror the left ones from the right gate edge, with the same channel or
            // 180-degree shifts subtracted.
            X12 = PktWstaw.X + L;

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                X12 -= 20;
            }

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
            {
                X12 -= DZawias;
            }

            PktWstawZP = new Point(X12, PktWstaw.Y + odsuniecieZawias);
            PktWstawSP = new Point(X12, PktWstaw.Y + H - odsuniecieZawias);
            PktWstawJP = new Point(X12, PktWstaw.Y + odsuniecieZawias + 360);

            var yy = new Zawias()
            {
                pktWstawienia = PktWstawZP,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = true,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = CzyZawiasWspawany
            };

            elemBD.AddToList(yy);

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                var ee = new Kotwa()
                {
                    PktWstawienia = PktWstawZP,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true
                };

                elemBD.AddToList(ee);
            }

            var yy1 = new Zawias()
            {
                pktWstawienia = PktWstawSP,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = true,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = CzyZawiasWspawany
            };

            elemBD.AddToList(yy1);

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                var ee1 = new Kotwa()
                {
                    PktWstawienia = PktWstawSP,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true
                };

                elemBD.AddToList(ee1);
            }

            if (H > 1700 && L > 5500)
            {
                var yy2 = new Zawias()
                {
                    pktWstawienia = PktWstawJP,
                    typMontazu = typMontazuFurtkaBrama,
                    rodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true,
                    KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                    PrzestrzenNaZawias = DZawias,
                    ZawiasWspawany = CzyZawiasWspawany
                };
                elemBD.AddToList(yy2);

                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
                {
                    var ee2 = new Kotwa()
                    {
                        PktWstawienia = PktWstawJP,
                        RodzajZawiasu = rodzajZawiasow,
                        ZawiasyPrawe = true
                    };

                    elemBD.AddToList(ee2);
                }
            }

            // Right fields are placed leftward from XP, each ending where the previous one began
            // less a reinforcing upright.
            double pozp = XP;

            for (int i = 0; i < ilePol; i++)
            {
                Modul_1 md = new (new Point(pozp - szerPola, PktWstaw.Y + odlegloscPoYDoWstawieniaModulu), szerPola, TypElementu.BramaDwuskrzydlowa);
                elemBD.AddToList(md);

                ProfilRamy phPrawe = new ProfilRamyPoziomy()
                {
                    XWstaw = pozp - szerPola,
                    DlugoscProfil = szerPola,
                    PrzekrojProfil = "40x40x2.0",
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy,
                    YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy + 510 + DRamy
                };

                elemBD.AddToList(phPrawe);

                double wysokosc = H - odsunYGora - DRamy - 510 - DRamy - odsunYDol - DRamyDol;
                Modul_G mod_g = new (new Point(pozp - szerPola, PktWstaw.Y + H - odsunYDol - DRamyDol), szerPola, wysokosc, TypElementu.BramaDwuskrzydlowa, KolorCeownikow, KolorWyrobu, CzyJestPoprzeczkaNapedowa);
                elemBD.AddToList(mod_g);
                pozp -= szerPola + DRamy;
            }

            // The 20-wide channels at both gate edges are the reason hinge X was shifted by 20 for
            // this mounting type.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                var ce1 = new CeownikMontazowyZawias()
                {
                    XWstaw = PktWstaw.X,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };

                elemBD.AddToList(ce1);

                var ce2 = new CeownikMontazowyZawias()
                {
                    XWstaw = PktWstaw.X + L - 20,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };

                elemBD.AddToList(ce2);
            }

            // Without a drive-style setup, the cut closing angle goes on the passive leaf's
            // meeting edge: the right leaf's when the left leaf is active, otherwise the left
            // leaf's edge at X+SsL.
            if (!(NapedBramy == RodzajNapeduBramy.Naped || (NapedBramy == RodzajNapeduBramy.PodNaped && zamek == RodzajZamka.brak)))
            {
                var kd = new KatownikDomykajacyWyciety()
                {
                    XWstaw = AktywneSkrzydloBD == SkrzydloAktywne.L ? XP + DRamy - SsP : X + SsL,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    HKlamki = Hk,
                    DlugoscProfil = H,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = LKatownikDomyk,
                    klamkaNaSkrzydleLewym = AktywneSkrzydloBD == SkrzydloAktywne.L,
                    PrzekrojProfil = ProfilKatownikDomyk
                };

                elemBD.AddToList(kd);
            }
            else
            {
                Point PktWstaw1 = new Point(0, 0);

                if (AktywneSkrzydloBD == SkrzydloAktywne.L)
                {
                    // The plain angle covers the gap from the passive leaf's side, e.g. L=4000,
                    // gap 20, width 30 gives X offset 2010-30=1980 when the left leaf is active.
                    PktWstaw1 = new Point(PktWstaw.X + L / 2 + (SMiedzySkrzydl / 2) - LKatownikDomyk, PktWstaw.Y + H);
                }
                else
                {
                    PktWstaw1 = new Point(PktWstaw.X + L / 2 - (SMiedzySkrzydl / 2), PktWstaw.Y + H);                  
                }

                ProfilRamy kd = new KatownikDomykajacy()
                {
                    XWstaw = PktWstaw1.X,
                    DlugoscProfil = H,
                    PrzekrojProfil = ProfilKatownikDomyk,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = LKatownikDomyk,
                    YDolnejKrawedzi = PktWstaw1.Y
                };

                elemBD.AddToList(kd);
            }

            // The lock is drawn only for the non-drive case, matching the closing-angle choice
            // above.
            if (NapedBramy == RodzajNapeduBramy.Naped || (NapedBramy == RodzajNapeduBramy.PodNaped && zamek == RodzajZamka.brak))
            {

            }
            else
            {
                Point PktWstaw1 = new Point(0, 0);
                bool czyP1 = false;

                if (AktywneSkrzydloBD == SkrzydloAktywne.L)
                {
                    // The lock point sits 24.54 inside the active leaf from its meeting edge at
                    // handle height Hk above the bottom; zamekPoPrawej marks that it is on the
                    // right side of the left leaf.
                    PktWstaw1 = new Point(PktWstaw.X + L / 2 - (SMiedzySkrzydl / 2) - 24.54, PktWstaw.Y + H - Hk);
                    czyP1 = true;
                }
                else
                {
                    PktWstaw1 = new Point(PktWstaw.X + L / 2 + (SMiedzySkrzydl / 2) + 24.54, PktWstaw.Y + H - Hk);
                    czyP1 = false;
                }

                var zmk = new Zamek()
                {
                    czyElektrozaczep = false,
                    rodzajKlamki = klamka,
                    rodzajZamka = zamek,
                    zamekPoPrawej = czyP1,
                    pktWstawienia = PktWstaw1
                };
                elemBD.AddToList(zmk);

                // An antaba is added at the lock point when that handle type is chosen, with the
                // same side flag as the lock.
                if (klamka == RodzajKlamki.Antaba)
                {
                    var ant = new Antaba()
                    {
                        pktWstawienia = PktWstaw1,
                        antabaPoPrawej = AktywneSkrzydloBD == SkrzydloAktywne.L
                    };

                    elemBD.AddToList(ant);
                }
            }

            if (CzyRysowacKatownikMaskujacyBramaDwuskrzydlowa())
            {
                // The covers take the outer 80 of each end: X - DZawias is PktWstaw.X, and XP +
                // DRamy + DZawias - 80 is PktWstaw.X + L - 80.
                var mz1 = new MaskownicaZawiasow()
                {
                    XWstaw = X - DZawias,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H,
                    PrzekrojCeownik = "80x30x2.0",
                    SzerokoscCeownik = 80,
                    RysowacWypelnienie = true
                };

                elemBD.AddToList(mz1);

                var mz2 = new MaskownicaZawiasow()
                {
                    XWstaw = XP + DRamy + DZawias - 80,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H,
                    PrzekrojCeownik = "80x30x2.0",
                    SzerokoscCeownik = 80,
                    RysowacWypelnienie = true
                };

                elemBD.AddToList(mz2);
            }

            //Skrzynki pocztowe
            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                var skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                // The box defaults to the top rail's inner edge. For H in (1500, 1700] it moves up
                // against the horizontal profile, and above 1700 it moves below it; Math.Max keeps
                // it from rising above the top rail.
                double ySkrzynki = PktWstaw.Y + odsunYGora + DRamy;

                if (H > 1500 && H <= 1700)
                {
                    // E.g. H=1600, DRamy=40: ph's bottom edge is Y+595, so a box 300 high gives
                    // Y+595-300-40=Y+255, which beats Y+45.
                    ySkrzynki = Math.Max(ySkrzynki, ph.YDolnejKrawedzi - skrzynka.GetWysokoscSkrzynki - ph.SzerokoscProfil);
                }
                else if (H > 1700)
                {
                    ySkrzynki = Math.Max(ySkrzynki, ph.YDolnejKrawedzi);
                }

                double xSkrzynki, xPola, szerokoscPola;

                // Any position name containing "SL" puts the box in the left leaf; every other
                // value uses the right leaf's XP and SoP.
                if (PolozenieSkrzynki.ToString().Contains("SL"))
                {
                    xPola = X + DRamy;
                    szerokoscPola = SoL;
                }
                else
                {
                    xPola = XP;
                    szerokoscPola = SoP;
                }

                xSkrzynki = WyznaczXPolozeniaSkrzynka(xPola, skrzynka.GetSzerokoscSkrzynki, szerokoscPola, RodzajWzoru.poziomy);

                skrzynka.pktWstawienia = new Point(xSkrzynki, ySkrzynki);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemBD.AddToList(skrzynka);
            }

            return elemBD;
        }

        /// <summary>
        /// Builds a vertical filling channel whose drawn and real lengths are both Dlugosc, with
        /// YWstaw taken as its bottom edge.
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
