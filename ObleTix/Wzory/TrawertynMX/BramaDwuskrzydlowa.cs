/*
 * Builds the drawing model of a two-leaf gate with horizontal strip filling from decoded XML
 * parameters. The constructor runs three steps in a fixed order: decode the XML, derive frame
 * sizes and field layout in LiczParametry, then count the fill strips in PoliczTasmyWypelnienia,
 * which reads DRamy and the offsets set by the step before it. GetElementKonstrukcji reads only
 * those stored fields and adds every part to one ElementKonstrukcji. It draws the left leaf left
 * to right, then mirrors the right leaf from the right edge using negative lengths. Hinges,
 * anchors, the closing angle, the lock, hinge covers and the mailbox are added after both leaves.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using netDxf;
using System.Xml.Linq;
using Rectangle = System.Windows.Shapes.Rectangle;
using ObleTix.Konstrukcje;
using Pozostale = ObleTix.Konstrukcje.Pozostale;
using PozostaleKonstrukcja = ObleTix.Konstrukcje.PozostaleKonstrukcja;
using Rama = ObleTix.Konstrukcje.Rama;
using Wypelnienie = ObleTix.Konstrukcje.Wypelnienie;

namespace ObleTix.Wzory.TrawertynMX
{
    /// <summary>
    /// Y grows downward throughout: the gate's top edge is at PktWstaw.Y and its bottom edge at
    /// PktWstaw.Y + H, so "up" in the drawing means subtracting from Y.
    /// </summary>
    class BramaDwuskrzydlowa : TrawertynMXMain
    {
        /// <summary>
        /// Replaced by a new instance on each GetElementKonstrukcji call and returned from it, so
        /// results of earlier calls are not reused.
        /// </summary>
        private ElementKonstrukcji elemBD;
        /// <summary>
        /// Count of pattern profiles in the middle band: 3 when the gate is tall enough, otherwise
        /// 0. It is written to the element's variable dictionary under IlePretow.
        /// </summary>
        private int ilProfili;
        /// <summary>
        /// Set once in PoliczTasmyWypelnienia whenever the remainder is not exactly 200. The
        /// drawing loops then resize the first strip and shift the others.
        /// </summary>
        private bool niestandardowaWysokosc;
        /// <summary>
        /// Remainder of the strip division. It is declared dynamic, so the comparisons and
        /// arithmetic on it are bound at run time using whatever numeric type the expression
        /// produced.
        /// </summary>
        private dynamic modulo;
        /// <summary>
        /// Height threshold: at or above 630 the pattern profiles are drawn and one strip is
        /// removed to make room for them.
        /// </summary>
        private readonly int MinimalnaWysokoscBramyZProfilamiWeWzorze = 630;
        /// <summary>
        /// Distance of each hinge from the top edge, and of the lower hinge from the bottom edge.
        /// </summary>
        private int odsuniecieZawias;
        private int DPoprzeczkiPodNaped;
        private string ProfilPoprzeczkiPodNaped;
        public BramaDwuskrzydlowa(object xml)
        {
            // Order matters: LiczParametry needs the decoded H, L, drive and lock, and
            // PoliczTasmyWypelnienia needs DRamy and the offsets set by LiczParametry. The strip
            // count it returns is not used here; it is kept through the ilPret field.
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczTasmyWypelnienia();
        }

        

        /// <summary>
        /// Derives every size that the drawing reads from the decoded H, L, drive type and lock,
        /// and stores them in fields. It returns nothing.
        /// </summary>
        private void LiczParametry()
        {
            szerCeownik = 35;//wysokosc bez kola
            odsunYDol = 5;
            odsunYGora = 5;

            szerProfilWyp = 200;
            rozstaw = 10;

            // Called before the DZawias lookup below, which may depend on the hinge kind chosen
            // here.
            WyznaczRodzajZawiasowBDWzoryPoziome();

            // Frame profile size. Manual gates use 40 unless they are large: for example H=1600
            // and L=5200 exceeds the 5000 limit for tall gates and gives 50. Any powered variant
            // keeps DRamy at 40 but uses the 60x40 section.
            if (NapedBramy == RodzajNapeduBramy.Reczna)
            {
                if ((H <= 1570 && L <= 5500) || (H > 1570 && L <= 5000))
                {
                    DRamy = 40;
                    PrzekrojKonstrukcji = "40x40x2.0";
                }
                else
                {
                    DRamy = 50;
                    PrzekrojKonstrukcji = "50x50x2.0";
                }
            }
            else
            {
                DRamy = 40;
                PrzekrojKonstrukcji = "60x40x2.0";
            }

            wsuniecieProfliWyp = 30;
            odsuniecieZawias = 185;

            // The leaf gap and the hinge allowance must be known before the leaf widths are
            // derived from them.
            SMiedzySkrzydl = ZwrocWielkoscOdstepuMiedzySkrzydlamiBramy();

            DZawias = GetPrzestrzenNaZawias();

            // With L=4000, a gap of 20 and DZawias of 30, each leaf is 2000-10-30=1960 wide. This
            // places the leaves exactly SMiedzySkrzydl apart in GetElementKonstrukcji.
            SsL = (L / 2) - (SMiedzySkrzydl / 2)-DZawias; //szerokość skrzydła lewego po przyłożeniu na szablonie
            SsP = SsL; //szerokość skrzydła prawego po przyłożeniu na szablonie
            // The clear opening is the leaf width minus two side profiles: 1960-2*40=1880 with
            // DRamy 40.
            SoL = SsL - (DRamy * 2); //szerokość otworu wolnego skrzydła lewego
            SoP = SoL; //szerokość otworu wolnego skrzydła prawego
            // Handle height Hk, measured up from the bottom edge. For example H=1000 gives
            // 940-150=790, heights from 1151 to 1569 give 1020, and H=1570 or more gives 1110. The
            // boundary here differs from the DRamy rule above, where 1570 still counts as low.
            if (H <= 1150)
            {
                Hk = 940 - (1150 - H);
            }
            else if (H > 1150 && H < 1570)
            {
                Hk = 1020;
            }
            else
            {
                Hk = 1110;
            }
                // The narrow 30 angle is used for a powered gate, or for a pre-drive gate without
                // a lock. Every other case gets the 50 angle, whose section follows the frame
                // size.
                if (NapedBramy == RodzajNapeduBramy.Naped ||
                        (NapedBramy == RodzajNapeduBramy.PodNaped && zamek == RodzajZamka.brak))
                {
                    LKatownikDomyk = 30;
                    ProfilKatownikDomyk = "30x30x3.0";
                }
                else
                {
                    LKatownikDomyk = 50;
                    ProfilKatownikDomyk = DRamy == 40 ? "50x43x3.0" : "50x53x3.0";
                }             
            
            // The angle runs the full gate height.
            HkatownikDomyk = H;
            DPoprzeczkiPodNaped = 40;
            ProfilPoprzeczkiPodNaped = "40x20x2.0";
            // Height of the drive crossbar above the bottom edge.
            wysPD = 385;

            // One filling field per leaf, or two above L=5000. With two fields, a reinforcing
            // vertical of width DRamy sits between them. For example SoL=2300 and DRamy=50 give
            // (2300/2)-25=1125, and 2*1125+50=2300 fills the opening exactly.
            ilePol = 1;
            szerPola = SoL;
            if (L > 5000)
            {
                ilePol = 2;
                szerPola = (SoL / 2) - (DRamy / 2);
            }

            // This value must stay in step with the fixed loop of three pattern profiles in
            // GetElementKonstrukcji and with the threshold test in PoliczTasmyWypelnienia.
            if (H >= MinimalnaWysokoscBramyZProfilamiWeWzorze)
            {
                //brama.xml/p:ilość_profili/i:ilosc_profili
                ilProfili = 3;
            }
            else
            {
                ilProfili = 0;
            }

        }

        /// <summary>
        /// Counts the 200-high fill strips that fit between the rails, with a 10 gap and a 10
        /// margin o1 at the bottom. It also records the remainder in modulo and whether it is
        /// non-standard, for use by the drawing loops.
        /// </summary>
        private int PoliczTasmyWypelnienia()
        {
            // Clear height between the top and bottom rails. For example H=1500 and DRamy=40 give
            // 1500-5-5-80=1410.
            Hprofile = H - odsunYGora - odsunYDol - (2 * DRamy);
            o1 = 10;

            // Each strip takes 200 plus a 10 gap. With 1410, (1410-20)/210 gives 6 full strips
            // with remainder 130.
            ilPret = (int)((Hprofile - 2 * o1) / (rozstaw + szerProfilWyp));
            modulo = (Hprofile - 2 * o1) % (rozstaw + szerProfilWyp);
            // A remainder of exactly 200 is a full strip without its gap, so one strip is added
            // and the height counts as standard. Any other remainder, including 0, marks the
            // height non-standard.
            if (modulo == 200)
                ilPret++;
            else
                niestandardowaWysokosc = true;
            // A remainder above 90 gets one more strip that is later cut down to fit. For 130 the
            // count goes from 6 to 7.
            if (modulo > 90 && modulo != 200)
                ilPret++;
            // Tall gates lose one strip to the pattern band, so the example ends with 6. A count
            // of 0 is left as is, so it never goes negative.
            if (H >= MinimalnaWysokoscBramyZProfilamiWeWzorze && ilPret != 0)
            {
                ilPret--; //wpływ wpustu wzoru poziomego na ilość taśm wypełnienia
            }
            return ilPret;
        }

        /// <summary>
        /// Validates the parameters, then adds every part of both leaves and their fittings to a
        /// fresh element. It uses only fields set in the constructor, so calling it repeatedly
        /// gives the same parts.
        /// </summary>
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemBD = new ElementKonstrukcji();
            // Written before the validation, so the count is present even when the early return
            // below is taken.
            DodajWartoscDoSlownikaZmienneElementy(elemBD, ZmienneElementy.IlePretow, ilProfili);

            // When validation fails, only the placeholder primitive for individual design is added
            // and no parts are drawn.
            if (!SprawdzPoprawnosc(ref elemBD))
            {
                elemBD.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemBD;
            }

            // Both values keep their last loop value after the strip loop, and yTasm_obciecie
            // feeds the pattern-profile position. They stay 0 when the height is standard.
            double yTasm_obciecie = 0;
            double obc_taseml = 0;

            // The left leaf starts after the hinge allowance. Its outer vertical spans DRamy, then
            // the opening SoL, then the inner vertical, so the leaf covers XpocSL to XpocSL+SsL.
            double XpocSL = PktWstaw.X + DZawias;
            Rama.ProfilRamy profilZewSL_BD = new Rama.ProfilZewSL
            {
                XWstaw = XpocSL,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };
            elemBD.AddToList(profilZewSL_BD);

            Rama.ProfilRamy profilWewSL_BD = new Rama.ProfilWewSL()
            {
                XWstaw = XpocSL + DRamy + SoL,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };
            elemBD.AddToList(profilWewSL_BD);

            // The top and bottom rails fill only the opening between the verticals. Their Y is the
            // rail's lower edge: odsunYGora+DRamy below the top, and odsunYDol above the bottom.
            Rama.ProfilRamy profilGornySL_BD = new Rama.ProfilGornySL
            {
                XWstaw = XpocSL + DRamy,
                DlugoscProfil = SoL,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy
            };
            elemBD.AddToList(profilGornySL_BD);
            Rama.ProfilRamy profilDolnySL_BD = new Rama.ProfilDolnySL
            {
                XWstaw = XpocSL + DRamy,
                DlugoscProfil = SoL,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol
            };
            elemBD.AddToList(profilDolnySL_BD);

            // A second field needs a reinforcing vertical between the fields, as tall as the clear
            // height and placed right after the first field.
            if (ilePol > 1)
            {
                Rama.ProfilRamyPionowy profilPionowyWzmacniajaceSL = new Rama.ProfilRamyPionowyWzmacniajacySL
                {
                    XWstaw = XpocSL + DRamy + szerPola,
                    DlugoscProfil = Hprofile,
                    PrzekrojProfil = PrzekrojKonstrukcji,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy,
                    YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol - DRamy
                };
                elemBD.AddToList(profilPionowyWzmacniajaceSL);
            }

            //Wypełnienie lewego skrzydła

            double xProfPion = XpocSL + DRamy;
            // xProfPion is the left edge of the current field. It advances by one field plus one
            // reinforcing profile per pass.
            for (int i = 0; i < ilePol; i++)
            {
                // Each field gets a channel on its left edge and one ending at its right edge. The
                // strips run between them: for a 1880 field the drawn length is 1880-70=1810, and
                // the real length adds 2*30 for insertion, giving 1870.
                Wypelnienie.CeownikWypelnieniaPionowy elemCeownikSL_wypLewe = RysujCeownikWypelnienia(xProfPion, PktWstaw.Y + H - odsunYDol - DRamy, Hprofile, szerCeownik, "Ceownik 35x35 + Ceownik 25x20");

                elemBD.AddToList(elemCeownikSL_wypLewe);

                Wypelnienie.CeownikWypelnieniaPionowy elemCeownikSL_wypPrawy = RysujCeownikWypelnienia(xProfPion + szerPola - szerCeownik, PktWstaw.Y + H - odsunYDol - DRamy, Hprofile, szerCeownik, "Ceownik 35x35 + Ceownik 25x20");

                elemBD.AddToList(elemCeownikSL_wypPrawy);

                double yProfPoz = 0;

                // Strips stack upward from the bottom rail, starting o1 above it, with each next
                // strip 210 higher.
                for (int aIlPretSL = 0; aIlPretSL < ilPret; aIlPretSL++)
                {
                    if (aIlPretSL == 0) yProfPoz = PktWstaw.Y + H - odsunYDol - DRamy - o1;
                    else yProfPoz = yProfPoz - (rozstaw + szerProfilWyp);
                    // On tall gates the last strip is lifted further by przestrzenNaProfileWzoru
                    // minus the gap it already has, which leaves the band for the three pattern
                    // profiles below it.
                    if (H >= MinimalnaWysokoscBramyZProfilamiWeWzorze && ilPret > 1 && aIlPretSL == ilPret - 1)
                        yProfPoz -= przestrzenNaProfileWzoru - rozstaw;

                    // For a non-standard height the first strip absorbs the remainder and the rest
                    // shift to match. With modulo 50 the correction is 60: the first strip becomes
                    // 260 high and the others move up 60.
                    if (niestandardowaWysokosc)
                    {
                        yTasm_obciecie = 10 + modulo;
                        obc_taseml = 0;
                        if (modulo > 90)
                        {
                            // With modulo 130 the correction is -70: the first strip is cut to 130
                            // high and the others move down 70, because subtracting a negative
                            // value increases Y.
                            yTasm_obciecie = -(szerProfilWyp - modulo);
                        }

                        // Only the first strip changes height; the later strips get the correction
                        // as a position shift instead. obc_taseml is reset to 0 on each pass
                        // before this check.
                        if (aIlPretSL == 0)
                        {
                            obc_taseml = yTasm_obciecie;
                            yTasm_obciecie = 0;
                        }
                    }

                    Wypelnienie.Tasma elemTasmaSL;

                    elemTasmaSL = new Wypelnienie.Tasma
                    {
                        XWstaw = xProfPion + szerCeownik,
                        YDolnejKrawedzi = yProfPoz - yTasm_obciecie,
                        DlugoscKszt = szerPola - 2 * szerCeownik,
                        DlugoscRzeczywista = szerPola - 2 * szerCeownik + 2 * wsuniecieProfliWyp,
                        Przekroj = "taśma h=200",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp + obc_taseml
                    };

                    elemBD.AddToList(elemTasmaSL);
                }

                // The pattern band starts just above the strip below it, offset by the spacing
                // rozstawProfilWzor. It also subtracts the last correction so that it follows the
                // shifted strips.
                if (H >= MinimalnaWysokoscBramyZProfilamiWeWzorze && ilPret != 0)
                {
                    //liczenie położenia profilu wzoru 40x20 w konstrukcji
                    double yProfilWzoru = PktWstaw.Y + H - odsunYDol - DRamy -
                                    o1 -
                                    ((ilPret - 1) * szerProfilWyp) -
                                    ((ilPret - 2) * rozstaw) - rozstawProfilWzor - yTasm_obciecie;

                    // Always exactly three profiles, stacked upward by one profile width plus one
                    // spacing each. This matches ilProfili.
                    for (int aIlPretSL = 0; aIlPretSL < 3; aIlPretSL++)
                    {
                        Wypelnienie.KsztaltownikPoziomy elemKsztaltownik = new Wypelnienie.KsztaltownikPoziomy();
                        // The profiles keep the default colour when the channel colour matches the
                        // product colour or is "brak" in any letter case. Otherwise they are drawn
                        // in dark grey.
                        if (KolorCeownikow == KolorWyrobu || KolorCeownikow.ToLower() == "brak")
                        {
                            elemKsztaltownik = new Wypelnienie.KsztaltownikPoziomy
                            {
                                XWstaw = xProfPion + szerCeownik,
                                YDolnejKrawedzi = yProfilWzoru,
                                DlugoscKszt = szerPola - 2 * szerCeownik,
                                DlugoscRzeczywista = szerPola - 2 * szerCeownik + 2 * wsuniecieProfliWyp,
                                Przekroj = "40x20x1.5",
                                RysowacWypelnienie = true,
                                SzerokoscKszt = szerProfilWzor
                            };
                        }
                        else
                        {
                            elemKsztaltownik = new Wypelnienie.KsztaltownikPoziomy
                            {
                                XWstaw = xProfPion + szerCeownik,
                                YDolnejKrawedzi = yProfilWzoru,
                                DlugoscKszt = szerPola - 2 * szerCeownik,
                                DlugoscRzeczywista = szerPola - 2 * szerCeownik + 2 * wsuniecieProfliWyp,
                                Przekroj = "40x20x1.5",
                                RysowacWypelnienie = true,
                                SzerokoscKszt = szerProfilWzor,
                                Kolor = System.Windows.Media.Brushes.DarkGray
                            };
                        }
                        yProfilWzoru -= rozstawProfilWzor + szerProfilWzor;
                        elemBD.AddToList(elemKsztaltownik);
                    }
                }

                // This skips past the reinforcing vertical to the next field's left edge.
                xProfPion += szerPola + DRamy;

            }
            // Any drive variant other than manual gets one crossbar per field. Its top is wysPD
            // above the bottom edge, and its last argument is the space below it: 385-40-5-40=300
            // with DRamy 40.
            if (NapedBramy != RodzajNapeduBramy.Reczna)
            {
                xProfPion = XpocSL + DRamy;
                for (int i = 0; i < ilePol; i++)
                {
                    elemBD.AddToList(RysujPoprzeczkeNapedowaTrawertyn(szerPola, DPoprzeczkiPodNaped, ProfilPoprzeczkiPodNaped, xProfPion, PktWstaw.Y + H - wysPD,
                        PktWstaw.Y + H - odsunYDol - DRamy, wysPD - DPoprzeczkiPodNaped - odsunYDol - DRamy));
                    xProfPion += szerPola + DRamy;
                }
            }

            Point ptZawiasSL1 = new Point(0, 0);
            Point ptZawiasSL3 = new Point(0, 0);
            // The hinge X follows the mounting type. The mounting-channel type moves it 20 in,
            // onto the 20-wide channel drawn at the gate edge further down, and zawiasy180 moves
            // it in by the hinge allowance.
            double offsetX = PktWstaw.X;
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                offsetX += 20;

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                offsetX += DZawias;

            // Upper and lower hinges sit 185 from the top and bottom edges respectively.
            ptZawiasSL1 = new Point(offsetX, PktWstaw.Y + odsuniecieZawias);
            ptZawiasSL3 = new Point(offsetX, PktWstaw.Y + H - odsuniecieZawias);

            PozostaleKonstrukcja.Zawias Zawias1 = new PozostaleKonstrukcja.Zawias
            {
                pktWstawienia = ptZawiasSL1,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = false,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias
            };

            elemBD.AddToList(Zawias1);

            // Anchors are added only for glued hinges, one at each hinge point.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                PozostaleKonstrukcja.Kotwa kotwa = new PozostaleKonstrukcja.Kotwa
                {
                    PktWstawienia = ptZawiasSL1,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false
                };
                elemBD.AddToList(kotwa);
            }


            PozostaleKonstrukcja.Zawias Zawias3 = new PozostaleKonstrukcja.Zawias
            {
                pktWstawienia = ptZawiasSL3,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = false,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias
            };

            elemBD.AddToList(Zawias3);

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                PozostaleKonstrukcja.Kotwa kotwa = new PozostaleKonstrukcja.Kotwa
                {
                    PktWstawienia = ptZawiasSL3,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false
                };
                elemBD.AddToList(kotwa);
            }

            // Skrzydło prawe

            double XpocSP = PktWstaw.X + L - DZawias - DRamy;

            // XpocSP is the left edge of the right leaf's outer vertical, so that leaf ends
            // DZawias short of the right gate edge. Its parts are laid out leftward from here.
            Rama.ProfilRamy profilZewSP = new Rama.ProfilZewSP
            {
                XWstaw = XpocSP,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };
            elemBD.AddToList(profilZewSP);

            // The inner vertical lands at L-DZawias-SsP. With SsP equal to SsL, the space between
            // this profile and the left leaf's inner edge is exactly SMiedzySkrzydl.
            Rama.ProfilRamy profilWewSP = new Rama.ProfilWewSP
            {
                XWstaw = XpocSP + DRamy - SsP,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };
            elemBD.AddToList(profilWewSP);

            // A negative length draws the rail leftward from XpocSP across the opening SoP,
            // mirroring the left leaf.
            Rama.ProfilRamy profilGornySP = new Rama.ProfilGornySP
            {
                XWstaw = XpocSP,
                DlugoscProfil = -SoP,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy
            };
            elemBD.AddToList(profilGornySP);
            Rama.ProfilRamy profilDolnySP = new Rama.ProfilDolnySP
            {
                XWstaw = XpocSP,
                DlugoscProfil = -SoP,

                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol
            };
            elemBD.AddToList(profilDolnySP);

            if (ilePol > 1)
            {
                // Mirrors the left reinforcement: one field plus one profile to the left of the
                // right opening's edge.
                Rama.ProfilRamyPionowy profilPionowyWzmacniajaceSP = new Rama.ProfilRamyPionowyWzmacniajacySP
                {
                    XWstaw = XpocSP - szerPola - DRamy,
                    DlugoscProfil = Hprofile,
                    PrzekrojProfil = PrzekrojKonstrukcji,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy,
                    YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol - DRamy
                };
                elemBD.AddToList(profilPionowyWzmacniajaceSP);
            }

            // Wypełnienie prawego skrzydła

            xProfPion = XpocSP;
            // xProfPion is now the right edge of the current field and decreases per pass.
            // Channels are placed at xProfPion-szerCeownik and xProfPion-szerPola.
            for (int i = 0; i < ilePol; i++)
            {
                Wypelnienie.CeownikWypelnieniaPionowy elemCeownikSP_wywLewe = RysujCeownikWypelnienia(xProfPion - szerCeownik, PktWstaw.Y + H - odsunYDol - DRamy, Hprofile, szerCeownik, "Ceownik 35x35 + Ceownik 25x20");

                elemBD.AddToList(elemCeownikSP_wywLewe);

                Wypelnienie.CeownikWypelnieniaPionowy elemCeownikSP_wypPrawy = RysujCeownikWypelnienia(xProfPion - szerPola, PktWstaw.Y + H - odsunYDol - DRamy, Hprofile, szerCeownik, "Ceownik 35x35 + Ceownik 25x20");

                elemBD.AddToList(elemCeownikSP_wypPrawy);

                double yProfPoz = 0;

                // The stacking and non-standard height correction repeat the left leaf's logic
                // unchanged, so both leaves get identical strip heights and positions.
                for (int aIlPretSP = 0; aIlPretSP < ilPret; aIlPretSP++)
                {
                    if (aIlPretSP == 0) yProfPoz = PktWstaw.Y + H - odsunYDol - DRamy - o1;
                    else yProfPoz = yProfPoz - (rozstaw + szerProfilWyp);
                    if (H >= MinimalnaWysokoscBramyZProfilamiWeWzorze && ilPret > 1 && aIlPretSP == ilPret - 1)
                        yProfPoz -= przestrzenNaProfileWzoru - rozstaw;

                    if (niestandardowaWysokosc)
                    {
                        yTasm_obciecie = 10 + modulo;
                        obc_taseml = 0;
                        if (modulo > 90)
                        {
                            yTasm_obciecie = -(szerProfilWyp - modulo);
                        }

                        if (aIlPretSP == 0)
                        {
                            obc_taseml = yTasm_obciecie;
                            yTasm_obciecie = 0;
                        }
                    }

                    // Strips start at the inner face of the right-hand channel and extend leftward
                    // via a negative drawn length. The real length stays positive, the same as on
                    // the left leaf.
                    Wypelnienie.Tasma elemTasmaSP = new Wypelnienie.Tasma
                    {
                        XWstaw = xProfPion - szerCeownik,
                        YDolnejKrawedzi = yProfPoz - yTasm_obciecie,
                        DlugoscKszt = -(szerPola - 2 * szerCeownik),
                        DlugoscRzeczywista = szerPola - 2 * szerCeownik + 2 * wsuniecieProfliWyp,
                        Przekroj = "taśma h=200",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp + obc_taseml
                    };
                    elemBD.AddToList(elemTasmaSP);
                }

                if (H >= MinimalnaWysokoscBramyZProfilamiWeWzorze && ilPret != 0)
                {
                    // Same band position formula as on the left leaf. yTasm_obciecie here holds
                    // the correction from this leaf's own strip loop.
                    double yProfilWzoru = PktWstaw.Y + H - odsunYDol - DRamy -
                                     o1 -
                                     ((ilPret - 1) * szerProfilWyp) -
                                     ((ilPret - 2) * rozstaw) - rozstawProfilWzor - yTasm_obciecie;
                    
                    for (int aIlPretSP = 0; aIlPretSP < 3; aIlPretSP++)
                    {
                        Wypelnienie.KsztaltownikPoziomy elemKsztaltownik = new Wypelnienie.KsztaltownikPoziomy();
                        if (KolorCeownikow == KolorWyrobu || KolorCeownikow.ToLower() == "brak")
                        {
                            elemKsztaltownik = new Wypelnienie.KsztaltownikPoziomy
                            {
                                XWstaw = xProfPion - szerCeownik,
                                YDolnejKrawedzi = yProfilWzoru,
                                DlugoscKszt = -(szerPola - 2 * szerCeownik),
                                DlugoscRzeczywista = szerPola - 2 * szerCeownik + 2 * wsuniecieProfliWyp,
                                Przekroj = "40x20x1.5",
                                RysowacWypelnienie = true,
                                SzerokoscKszt = szerProfilWzor
                            };
                        }
                        else
                        {
                            elemKsztaltownik = new Wypelnienie.KsztaltownikPoziomy
                            {
                                XWstaw = xProfPion - szerCeownik,
                                YDolnejKrawedzi = yProfilWzoru,
                                DlugoscKszt = -(szerPola - 2 * szerCeownik),
                                DlugoscRzeczywista = szerPola - 2 * szerCeownik + 2 * wsuniecieProfliWyp,
                                Przekroj = "40x20x1.5",
                                RysowacWypelnienie = true,
                                SzerokoscKszt = szerProfilWzor,
                                Kolor = System.Windows.Media.Brushes.DarkGray
                            };
                        }
                        yProfilWzoru -= rozstawProfilWzor + szerProfilWzor;
                        elemBD.AddToList(elemKsztaltownik);
                    }
                }

                // This moves left past the reinforcing vertical to the next field's right edge.
                xProfPion -= szerPola + DRamy;
            }
            if (NapedBramy != RodzajNapeduBramy.Reczna)
            {
                xProfPion = XpocSP;
                for (int i = 0; i < ilePol; i++)
                {
                    // The crossbars mirror the left leaf's, and the extra true argument is the
                    // only difference in the call.
                    elemBD.AddToList(RysujPoprzeczkeNapedowaTrawertyn(szerPola, DPoprzeczkiPodNaped, ProfilPoprzeczkiPodNaped, xProfPion, PktWstaw.Y + H - wysPD,
                        PktWstaw.Y + H - odsunYDol - DRamy, wysPD - DPoprzeczkiPodNaped - odsunYDol - DRamy, true));
                    xProfPion -= szerPola + DRamy;
                }
            } 
            Point Zawias2 = new Point(0, 0);
            Point Zawias4 = new Point(0, 0);
            // Mirrors the left hinge offsets inward from the right gate edge, and the right-side
            // hinge flag is set to true.
            offsetX = PktWstaw.X + L;
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                offsetX -= 20;

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                offsetX -= DZawias;

            Zawias2 = new Point(offsetX, PktWstaw.Y + odsuniecieZawias);
            Zawias4 = new Point(offsetX, PktWstaw.Y + H - odsuniecieZawias);

            PozostaleKonstrukcja.Zawias Zawias2Wz = new PozostaleKonstrukcja.Zawias
            {
                pktWstawienia = Zawias2,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = true,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias
            };
            elemBD.AddToList(Zawias2Wz);

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                PozostaleKonstrukcja.Kotwa kotwa = new PozostaleKonstrukcja.Kotwa
                {
                    PktWstawienia = Zawias2,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true
                };
                elemBD.AddToList(kotwa);
            }

            PozostaleKonstrukcja.Zawias Zawias4Wz = new PozostaleKonstrukcja.Zawias
            {
                pktWstawienia = Zawias4,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = true,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias
            };
            elemBD.AddToList(Zawias4Wz);

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                PozostaleKonstrukcja.Kotwa kotwa = new PozostaleKonstrukcja.Kotwa
                {
                    PktWstawienia = Zawias4,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true
                };
                elemBD.AddToList(kotwa);
            }

            // The two 20-wide mounting channels sit flush with the left and right gate edges,
            // where the hinge offset of 20 above places the hinges.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                PozostaleKonstrukcja.CeownikMontazowyZawias ceownikMontZawiasLewy = new PozostaleKonstrukcja.CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X,
                    DlugoscCeownik = this.H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true

                };
                elemBD.AddToList(ceownikMontZawiasLewy);
                PozostaleKonstrukcja.CeownikMontazowyZawias ceownikMontZawiasPrawy = new PozostaleKonstrukcja.CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X + L - 20,
                    DlugoscCeownik = this.H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemBD.AddToList(ceownikMontZawiasPrawy);
            }

            // && binds tighter than ||, so this means a manual gate, or a pre-drive gate that has
            // a lock. These are exactly the cases where LiczParametry chose the 50-wide angle, and
            // the cut angle takes the handle height.
            if (NapedBramy == RodzajNapeduBramy.Reczna || NapedBramy == RodzajNapeduBramy.PodNaped && zamek != RodzajZamka.brak)
            {
                // The angle goes on the inner edge of the leaf opposite the active one: the right
                // leaf's inner edge when the left leaf is active, otherwise the left leaf's inner
                // edge.
                Rama.KatownikDomykajacyWyciety katownikDomykajacyWyciety = new Rama.KatownikDomykajacyWyciety
                {
                    XWstaw = AktywneSkrzydloBD == SkrzydloAktywne.L ? XpocSP + DRamy - SsP : XpocSL + SsL,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    HKlamki = Hk,
                    DlugoscProfil = H,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = LKatownikDomyk,
                    klamkaNaSkrzydleLewym = AktywneSkrzydloBD == SkrzydloAktywne.L,
                    PrzekrojProfil = ProfilKatownikDomyk
                };
                elemBD.AddToList(katownikDomykajacyWyciety);
            }
            else
            {
                // Powered gates, and pre-drive gates without a lock, get a plain angle. Its X is
                // either the right leaf's inner edge minus the angle width, or the left leaf's
                // inner edge.
                Point ptDomykajacaBr = new Point(0, 0);
                if (AktywneSkrzydloBD == SkrzydloAktywne.L)
                {
                    ptDomykajacaBr = new Point(PktWstaw.X + (L / 2) + (SMiedzySkrzydl / 2) - LKatownikDomyk, PktWstaw.Y + H);
                }
                else
                {
                    ptDomykajacaBr = new Point(PktWstaw.X + (L / 2) - (SMiedzySkrzydl / 2), PktWstaw.Y + H);
                }
                Rama.ProfilRamy katownikDomykajacy = new Rama.KatownikDomykajacy
                {
                    XWstaw = ptDomykajacaBr.X,
                    DlugoscProfil = H,
                    PrzekrojProfil = ProfilKatownikDomyk,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = LKatownikDomyk,
                    YDolnejKrawedzi = ptDomykajacaBr.Y
                };
                elemBD.AddToList(katownikDomykajacy);
            }

            // Same condition as the cut angle, so a lock is drawn only alongside that angle.
            if (NapedBramy == RodzajNapeduBramy.Reczna || NapedBramy == RodzajNapeduBramy.PodNaped && zamek != RodzajZamka.brak)
            {
                Point PunktWstawieniaZamka;
                bool zamekPoPrawej = false;
                if (AktywneSkrzydloBD == SkrzydloAktywne.L)
                {
                    // The lock sits Hk above the bottom edge, just outside the gap on the active
                    // leaf's side. The right-side flag is true when the lock is on the left leaf.
                    PunktWstawieniaZamka = new Point(PktWstaw.X + (L / 2) - (SMiedzySkrzydl / 2) - 24.54, PktWstaw.Y + H - Hk);
                    zamekPoPrawej = true;
                }
                else
                {
                    PunktWstawieniaZamka = new Point(PktWstaw.X + (L / 2) + (SMiedzySkrzydl / 2) + 24.54, PktWstaw.Y + H - Hk);
                    zamekPoPrawej = false;
                }
                PozostaleKonstrukcja.Zamek Zamek = new PozostaleKonstrukcja.Zamek
                {
                    czyElektrozaczep = false,
                    rodzajKlamki = klamka,
                    rodzajZamka = zamek,
                    zamekPoPrawej = zamekPoPrawej,
                    pktWstawienia = PunktWstawieniaZamka
                };
                elemBD.AddToList(Zamek);
                // The antaba shares the lock's insertion point, and its side flag follows the
                // active leaf.
                if (klamka == RodzajKlamki.Antaba)
                {
                    PozostaleKonstrukcja.Antaba antaba = new PozostaleKonstrukcja.Antaba
                    {
                        pktWstawienia = PunktWstawieniaZamka,
                        antabaPoPrawej = AktywneSkrzydloBD == SkrzydloAktywne.L
                    };
                    elemBD.AddToList(antaba);
                }
                
            }

            // Both covers come out flush with the outer gate edges. XpocSL-DZawias equals
            // PktWstaw.X, and XpocSP+DRamy+DZawias-80 equals PktWstaw.X+L-80.
            if (CzyRysowacKatownikMaskujacyBramaDwuskrzydlowa())
            {
                PozostaleKonstrukcja.MaskownicaZawiasow maskownicaZawiasow1 = new PozostaleKonstrukcja.MaskownicaZawiasow
                {
                    XWstaw = XpocSL - DZawias,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H,
                    PrzekrojCeownik = "80x30x2.0",
                    SzerokoscCeownik = 80,
                    RysowacWypelnienie = true
                  
                };
                elemBD.AddToList(maskownicaZawiasow1);
                PozostaleKonstrukcja.MaskownicaZawiasow maskownicaZawiasow4 = new PozostaleKonstrukcja.MaskownicaZawiasow
                {
                    XWstaw = XpocSP + DRamy + DZawias - 80,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H,
                    PrzekrojCeownik = "80x30x2.0",
                    SzerokoscCeownik = 80,
                    RysowacWypelnienie = true
                  
                };
                
                elemBD.AddToList(maskownicaZawiasow4);
            }

            // Up to H=1570, the mailbox is placed right under the top rail. Taller gates place it
            // at 1135 plus the box height above the bottom edge.
            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                Pozostale.SkrzynkaNaListy SkrzynkaPocztowaNaListy = new Pozostale.SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                
                double yPktSkrzynkiPocztowej;
                if (H <= 1570)
                {
                    yPktSkrzynkiPocztowej = PktWstaw.Y + odsunYGora + DRamy;
                }
                else
                {
                    yPktSkrzynkiPocztowej = PktWstaw.Y + H - 1135 - SkrzynkaPocztowaNaListy.GetWysokoscSkrzynki;
                }
                double xPktSkrzynkiPocztowej = 0;
                double xStartSkrzydla = 0;
                double szerokoscSkrzydla = 0;

                // The leaf is chosen by whether the position's text contains "SL". For the right
                // leaf the start passed is XpocSP, the right-hand edge of its opening, since that
                // leaf is laid out leftward.
                if (PolozenieSkrzynki.ToString().Contains("SL"))
                {
                    xStartSkrzydla = XpocSL + DRamy;
                    szerokoscSkrzydla = SoL;
                }
                else
                {
                    xStartSkrzydla = XpocSP;
                    szerokoscSkrzydla = SoP;
                }

                xPktSkrzynkiPocztowej = WyznaczXPolozeniaSkrzynka(xStartSkrzydla, SkrzynkaPocztowaNaListy.GetSzerokoscSkrzynki,
                                                            szerokoscSkrzydla, RodzajWzoru.poziomy);

                SkrzynkaPocztowaNaListy.pktWstawienia = new Point(xPktSkrzynkiPocztowej, yPktSkrzynkiPocztowej);
                SkrzynkaPocztowaNaListy.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemBD.AddToList(SkrzynkaPocztowaNaListy);
            }

            // When validation passed, the element holds both leaves, their fittings and any
            // optional parts chosen above.
            return elemBD;
        }
        /// <summary>
        /// Helper for the vertical fill channels: the drawn and real lengths are both set to the
        /// given length, so no insertion allowance is added, unlike the strips.
        /// </summary>
        private Wypelnienie.CeownikWypelnieniaPionowy RysujCeownikWypelnienia(double XWstaw, double YWstaw, double Dlugosc, double szerokosc, string przekroj)
        {
            return new Wypelnienie.CeownikWypelnieniaPionowy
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
