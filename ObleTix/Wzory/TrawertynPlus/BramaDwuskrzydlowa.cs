/*
 * Builds the drawing model of a two-leaf gate filled with horizontal strips. The constructor
 * decodes the XML parameters, then LiczParametry derives frame sizes, leaf and field widths and
 * handle height, and PoliczTasmyWypelnienia derives the strip row count and offsets. All of these
 * are kept in fields shared with the base class. GetElementKonstrukcji reads those fields to add,
 * leaf by leaf, frame profiles, optional reinforcing posts, side channels, strips, channels
 * between strips, drive crossbars, hinges and anchors. It then adds the closing angle, lock, hinge
 * masks and mailbox. The right leaf mirrors the left by measuring from the gate's right end. Y
 * grows downward, so bottom edges sit at PktWstaw.Y + H and moving up subtracts.
 */
using System;
using System.Windows;
using System.Windows.Media;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using Rama = ObleTix.Konstrukcje.Rama;
using Wypelnienie = ObleTix.Konstrukcje.Wypelnienie;
using Pozostale = ObleTix.Konstrukcje.Pozostale;

namespace ObleTix.Wzory.TrawertynPlus
{
    class BramaDwuskrzydlowa : TrawertynPlusMain
    {
        /// <summary>
        /// Element assembled by GetElementKonstrukcji; a new instance is created on every call, so
        /// nothing from an earlier call carries over.
        /// </summary>
        ObleTix.Konstrukcje.ElementKonstrukcji elemBD;

        /// <summary>
        /// Distance of each hinge from the top and from the bottom of the gate, set to 185 in
        /// LiczParametry.
        /// </summary>
        int odsuniecieZawias;
        /// <summary>
        /// Width of the drive crossbar profile (40); it is also subtracted when working out the
        /// height left below the crossbar.
        /// </summary>
        int DPoprzeczkiPodNaped;
        string ProfilPoprzeczkiPodNaped;

        /// <summary>
        /// The calls run in a fixed order: LiczParametry sets DRamy, odsunYGora and odsunYDol, and
        /// PoliczTasmyWypelnienia needs them for Hprofile. Swapping the two calls would compute the
        /// filling height from values not yet set here.
        /// </summary>
        public BramaDwuskrzydlowa(object xml)
        {
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczTasmyWypelnienia();
        }

        /// <summary>
        /// Derives all frame, leaf and field dimensions from H, L, the drive type and the lock.
        /// SMiedzySkrzydl and DZawias are fetched before the leaf widths because SsL is built from
        /// them.
        /// </summary>
        private void LiczParametry()
        {
            // Channel width; GetElementKonstrukcji copies it into szerK for the two side channels
            // of every field.
            szerCeownik = 35;

            odsunYDol = 5;
            odsunYGora = 5;
            szerProfilWyp = 30;
            rozstaw = 1;
            // Strips are 200 tall, of which 190 is drawn as visible, with 22 between strips;
            // rozstaw adds a clearance of 1 on each side of the channels between strips.
            szerTasmy = 200;
            szerTasmyRys = 190;
            rozstawMiedzyTasmami200 = 22;


            WyznaczRodzajZawiasowBDWzoryPoziome();

            // Manual gates pick the frame by size. Up to H 1630 the 40 frame is used up to L 5500,
            // taller gates only up to L 5000, and anything larger gets 50. For example, H=1500,
            // L=5200 gives 40, while H=1800, L=5200 gives 50. Driven and drive-ready gates always
            // use DRamy 40 with the 60x40 section.
            if (NapedBramy == RodzajNapeduBramy.Reczna)
            {
                if (H <= 1630 && L <= 5500 || H > 1630 && L <= 5000)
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

            // Strips and channels between strips are cut this much longer than drawn at each end,
            // 60 in total.
            wsuniecieProfliWyp = 30;
            odsuniecieZawias = 185;
            // The gap between the leaves and the hinge space at each end are taken out of L before
            // the leaf widths are computed.
            SMiedzySkrzydl = ZwrocWielkoscOdstepuMiedzySkrzydlamiBramy();
            DZawias = GetPrzestrzenNaZawias();

            // Each leaf gets half of L minus half the gap and one hinge space. For example, L=4000
            // with a 30 gap and 50 hinge space gives 2000-15-50=1935. Both leaves are equal.
            SsL = L / 2 - SMiedzySkrzydl / 2d - DZawias;
            SsP = SsL;

            // The opening between a leaf's two stiles, which is also the length of its rails; in
            // the example, 1935-2*40=1855.
            SoL = SsL - DRamy * 2;
            SoP = SoL;

            // Handle height above the gate bottom. Up to H 1210 it drops one for one with H, so
            // H=1010 gives 940-200=740. Between 1210 and 1630 (exclusive) it is 1020, and from
            // 1630 up it is 1110.
            if (H <= 1210)
            {
                Hk = 940 - (1210 - H);
            }
            else if (H > 1210 && H < 1630)
            {
                Hk = 1020;
            }
            else
            {
                Hk = 1110;
            }

            // A driven gate, or a gate prepared for a drive without a lock, gets the plain
            // 30x30 closing angle. Every other case gets the 50 cut angle, whose second leg
            // matches the frame width (43 for 40, 53 for 50).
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

            // The closing angle runs the full gate height.
            HkatownikDomyk = H;

            DPoprzeczkiPodNaped = 40;
            ProfilPoprzeczkiPodNaped = "40x20x2.0";
            // The drive crossbar is placed 385 above the gate bottom.
            wysPD = 385;

            // Gates wider than 5000 split each leaf opening into two fields with a DRamy-wide post
            // between them. szerPola = SoL/2 - DRamy/2 keeps 2*szerPola + DRamy equal to SoL; for
            // example, SoL=2300 and DRamy=50 give 1125 per field.
            ilePol = 1;

            szerPola = SoL;

            if (L > 5000)
            {
                ilePol = 2;
                szerPola = SoL / 2d - DRamy / 2;
            }
        }

        /// <summary>
        /// Computes the filling height between the rails, the gap o1 above the bottom rail and the
        /// number of strip rows ilPret, and returns ilPret.
        /// </summary>
        private int PoliczTasmyWypelnienia()
        {
            // Stiles are H long, but the rails sit 5 in from the top and bottom, so anything
            // between the rails is H - 10 - 2*DRamy tall; for example, H=1500 and DRamy=40 give
            // 1410.
            Hprofile = H - odsunYGora - odsunYDol - 2 * DRamy;


            // o1 is the gap between the top of the bottom rail and the first strip. It falls by
            // one for every 220 of height, from 10 for H up to 310 down to 3 above 1630.
            if (H <= 310)
            {
                o1 = 10;
            }
            else if (H <= 530)
            {
                o1 = 9;
            }
            else if (H <= 750)
            {
                o1 = 8;
            }
            else if (H <= 970)
            {
                o1 = 7;
            }
            else if (H <= 1190)
            {
                o1 = 6;
            }
            else if (H <= 1410)
            {
                o1 = 5;
            }
            else if (H <= 1630)
            {
                o1 = 4;
            }
            else if (H <= 1850)
            {
                o1 = 3;
            }
            else
            {
                o1 = 3;
            }

            // One row per 220 of height after 80 is taken off, using Math.Round, which rounds
            // halves to even. H=1500 gives 1420/220≈6.45, so 6 rows. H up to 190 gives 0, and then
            // no strips or channels between strips are drawn.
            ilPret = (int)Math.Round((H - 80) / 220d);

            return ilPret;
        }

        #region GetElementKonstrukcji
        /// <summary>
        /// When SprawdzPoprawnosc rejects the parameters, returns the element holding only the
        /// individual-design drawing. Otherwise it adds every part of both leaves in turn and
        /// returns the same element.
        /// </summary>
        public override ObleTix.Konstrukcje.ElementKonstrukcji GetElementKonstrukcji()
        {
            elemBD = new ObleTix.Konstrukcje.ElementKonstrukcji();

            // On failure, only the individual-design drawing is added and none of the geometry
            // below is built.
            if (!SprawdzPoprawnosc(ref elemBD))
            {
                elemBD.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemBD;
            }

            double YWypelnienia = 0;
            double Hslupka = 0;
            double szerK = 0;
            double odsuniecie_tasm = 0;

            //Rama ogólna
            //Skrzydło lewe

            double XWstaw = PktWstaw.X + DZawias;

            // The left leaf starts after the hinge space. Its outer stile is the full height H,
            // with its bottom edge at the gate bottom.
            Rama.ProfilRamy prL = new ProfilZewSL
            {
                XWstaw = XWstaw,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };
            elemBD.AddToList(prL);

            // The inner stile sits past the outer stile and the opening, so the leaf spans DRamy +
            // SoL + DRamy = SsL.
            Rama.ProfilRamy pwL = new ProfilWewSL
            {
                XWstaw = XWstaw + DRamy + SoL,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };
            elemBD.AddToList(pwL);

            // Rails fit between the stiles with length SoL and sit odsunYGora and odsunYDol in
            // from the gate ends. Their section text is fixed at 40x40x2.0, while their drawn
            // width follows DRamy.
            Rama.ProfilRamy ppoL = new ProfilGornySL
            {
                XWstaw = XWstaw + DRamy,
                DlugoscProfil = SoL,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy
            };
            elemBD.AddToList(ppoL);

            Rama.ProfilRamy pdoL = new ProfilDolnySL
            {
                XWstaw = XWstaw + DRamy,
                DlugoscProfil = SoL,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol
            };
            elemBD.AddToList(pdoL);

            //z lewej
            if (ilePol > 1)
            {
                // The post between the two fields starts one field width after the outer stile. It
                // spans only Hprofile, with its bottom edge on the top of the bottom rail.
                Rama.ProfilRamy pPWlwzL = new Rama.ProfilRamyPionowyWzmacniajacySL
                {
                    XWstaw = XWstaw + DRamy + szerPola,
                    DlugoscProfil = Hprofile,
                    PrzekrojProfil = PrzekrojKonstrukcji,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy,
                    YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol - DRamy
                };
                elemBD.AddToList(pPWlwzL);
            }

            //ceowniki pionowe
            //od lewej
            szerK = szerCeownik;

            // Fields start at the inner face of the left outer stile. Each loop pass draws one
            // field and then jumps over that field and the post.
            XWstaw = PktWstaw.X + DZawias + DRamy;

            for (int k = 0; k < ilePol; k++)
            {
                // Each field gets a channel against each side, both Hprofile tall. The right one
                // is placed szerK in from the field's right edge, so the strips span the space
                // between them.
                Wypelnienie.CeownikWypelnieniaPionowy p1ptlewL = RysujCeownikWypelnienia(XWstaw, PktWstaw.Y + H - odsunYDol - DRamy, Hprofile, szerK, "Ceownik 35x35 + Ceownik 25x20");
                elemBD.AddToList(p1ptlewL);

                Wypelnienie.CeownikWypelnieniaPionowy p2ptlewL = RysujCeownikWypelnienia(XWstaw + szerPola - szerK, PktWstaw.Y + H - odsunYDol - DRamy, Hprofile, szerK, "Ceownik 35x35 + Ceownik 25x20");
                elemBD.AddToList(p2ptlewL);

                //tasma poziomo
                Hslupka = 0;
                odsuniecie_tasm = 0;

                // Strips are stacked upward from the bottom rail: the first lower edge is o1 above
                // it, and each next one is 22+200=222 higher.
                for (int i = 0; i < ilPret; i++)
                {
                    if (i == 0)
                    {
                        YWypelnienia = PktWstaw.Y + H - odsunYDol - DRamy - o1;
                    }
                    else
                    {
                        YWypelnienia = YWypelnienia - rozstawMiedzyTasmami200 - szerTasmy;
                    }

                    Hslupka = 0;
                    // Leftover height after ilPret rows of 220 plus 90. The first strip takes it
                    // into its height (Hslupka) and keeps its base position, while all higher
                    // strips shift up by the same amount. With H=1500 and 6 rows, 1500-1410=90
                    // gives a 290 first strip and the others 90 higher. H=1380 gives -30, a 170
                    // first strip and the others 30 lower.
                    odsuniecie_tasm = H - (90 + 220 * ilPret);

                    if (odsuniecie_tasm > 100)
                    {
                        odsuniecie_tasm = -(90 + 220 * ilPret - H);
                    }

                    if (i == 0)
                    {
                        Hslupka = odsuniecie_tasm;
                        odsuniecie_tasm = 0;
                    }

                    // The drawn length is the space between the two channels, and the real cut
                    // length adds wsuniecieProfliWyp at both ends; a 1855 field gives 1785 drawn
                    // and 1845 real. Every strip but the first gets a dashed bottom line and 10
                    // (200-190) marked as hidden height.
                    Wypelnienie.Tasma p3tpwlL = new Wypelnienie.Tasma
                    {
                        XWstaw = XWstaw + szerK,
                        YDolnejKrawedzi = YWypelnienia - odsuniecie_tasm,
                        DlugoscKszt = szerPola - 2 * szerK,
                        DlugoscRzeczywista = szerPola - 2 * szerK + 2 * wsuniecieProfliWyp,
                        Przekroj = $"Taśma h={szerTasmy + Hslupka}",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerTasmy + Hslupka,
                        DolnaLiniaPrzerywana = i != 0,
                        PrzeslonietaNaWysokosc = i == 0 ? 0 : (int)(szerTasmy - szerTasmyRys),
                    };
                    elemBD.AddToList(p3tpwlL);
                }

                //wypełnienie
                for (int i = 0; i < ilPret; i++)
                {
                    // The first channel's lower edge is 200 + 1 above the first strip's base, and
                    // the pitch 30 + 190 + 2 = 222 equals the strip pitch. Each channel therefore
                    // keeps the same place relative to the strips around it.
                    if (i == 0)
                    {
                        YWypelnienia = PktWstaw.Y + H - odsunYDol - DRamy - o1 - szerTasmy - rozstaw;
                    }
                    else
                    {
                        YWypelnienia = YWypelnienia - szerProfilWyp - szerTasmyRys - 2 * rozstaw;
                    }

                    // Only ilPret - 1 channels are drawn, one between each pair of adjacent
                    // strips. odsuniecie_tasm still holds the leftover from the last strip pass,
                    // so the channels shift together with the strips above the first.
                    if (i < ilPret - 1)
                    {
                        // The two branches differ only in colour: the RAL9006POLYSK code draws the
                        // channels dark grey, and any other value leaves Kolor unset.
                        if (KolorCeownikow == "RAL9006POLYSK")
                        {
                            Wypelnienie.KsztaltownikPoziomy p4ktwlL = new Wypelnienie.KsztaltownikPoziomy
                            {
                                XWstaw = XWstaw + szerK,
                                YDolnejKrawedzi = YWypelnienia - odsuniecie_tasm,
                                DlugoscKszt = szerPola - 2 * szerK,
                                DlugoscRzeczywista = szerPola - 2 * szerK + 2 * wsuniecieProfliWyp,
                                Przekroj = "Ceownik 30x18",
                                RysowacWypelnienie = true,
                                SzerokoscKszt = szerProfilWyp,
                                Kolor = Brushes.DarkGray
                            };
                            elemBD.AddToList(p4ktwlL);
                        }
                        else
                        {
                            Wypelnienie.KsztaltownikPoziomy p4ktwlL = new Wypelnienie.KsztaltownikPoziomy
                            {
                                XWstaw = XWstaw + szerK,
                                YDolnejKrawedzi = YWypelnienia - odsuniecie_tasm,
                                DlugoscKszt = szerPola - 2 * szerK,
                                DlugoscRzeczywista = szerPola - 2 * szerK + 2 * wsuniecieProfliWyp,
                                Przekroj = "Ceownik 30x18",
                                RysowacWypelnienie = true,
                                SzerokoscKszt = szerProfilWyp
                            };
                            elemBD.AddToList(p4ktwlL);
                        }
                    }
                }

                // Steps over the finished field and the reinforcing post to the next field's left
                // edge.
                XWstaw = XWstaw + szerPola + DRamy;
            }


            //poprzeczka podnapędu
            if (NapedBramy != RodzajNapeduBramy.Reczna)
            {
                // Only for gates that are not manual: one crossbar per field, placed wysPD above
                // the gate bottom. The height left below it is 385 - 40 - 5 - DRamy, which is 300
                // for DRamy 40. The last argument is false here and true for the mirrored right
                // leaf.
                XWstaw = PktWstaw.X + DZawias + DRamy;

                for (int k = 0; k < ilePol; k++)
                {

                    elemBD.AddToList(RysujPoprzeczkeNapedowaTrawertyn(szerPola, DPoprzeczkiPodNaped,
                        ProfilPoprzeczkiPodNaped, XWstaw, PktWstaw.Y + H - wysPD, PktWstaw.Y + H - odsunYDol - DRamy, wysPD - DPoprzeczkiPodNaped - odsunYDol - DRamy, false));

                    XWstaw = XWstaw + szerPola + DRamy;
                }
            }


            //zawiasy - lewe L
            System.Windows.Point pktWstawienia = new System.Windows.Point(0, 0);
            System.Windows.Point pktWstawienia2 = new System.Windows.Point(0, 0);

            // Left hinges are measured from the gate's left end. They move in by the 20-wide
            // mounting channel for listwyCeownikowe, or by the whole hinge space for zawiasy180;
            // other mount types stay at the end.
            XWstaw = PktWstaw.X;

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                XWstaw = XWstaw + 20;
            }

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
            {
                XWstaw = XWstaw + DZawias;
            }

            // Two hinges per leaf, each odsuniecieZawias from the top or the bottom; for H=1500
            // they sit 185 and 1315 below the top.
            pktWstawienia = new System.Windows.Point(XWstaw, PktWstaw.Y + odsuniecieZawias);
            pktWstawienia2 = new System.Windows.Point(XWstaw, PktWstaw.Y + H - odsuniecieZawias);


            Zawias Zawias1LewyL = new Zawias
            {
                pktWstawienia = pktWstawienia,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = false,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias
            };

            elemBD.AddToList(Zawias1LewyL);

            // With glued hinges, each hinge also gets an anchor at the same point.
            if(typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kotwaLewyL = new Kotwa
                {
                    PktWstawienia = pktWstawienia,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false
                };

                elemBD.AddToList(kotwaLewyL);
            }

            Zawias Zawias2LewyL = new Zawias
            {
                pktWstawienia = pktWstawienia2,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = false,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias
            };

            elemBD.AddToList(Zawias2LewyL);

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kotwaLewyL2 = new Kotwa
                {
                    PktWstawienia = pktWstawienia2,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false
                };

                elemBD.AddToList(kotwaLewyL2);
            }

            //----------SKRZYDŁO PRAWE----------

            //rama

            XWstaw = PktWstaw.X + L - DZawias - DRamy;

            // The right leaf is measured from the gate's right end. XWstaw becomes the left face
            // of the right outer stile, L - DZawias - DRamy from the left end. It is not changed
            // again, and the closing angle, mask and mailbox below reuse it.
            Rama.ProfilRamy prP = new ProfilZewSP
            {
                XWstaw = XWstaw,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };
            elemBD.AddToList(prP);

            // The inner stile's left face lies SsP left of the outer stile's right face, so it
            // marks the leaf's inner edge, mirroring the left leaf.
            Rama.ProfilRamy pwP = new ProfilWewSP
            {
                XWstaw = XWstaw + DRamy - SsP,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };
            elemBD.AddToList(pwP);

            // The rails start at the outer stile's left face with length -SoP. The opening lies to
            // the left of that face, so the sign mirrors the left leaf's +SoL.
            Rama.ProfilRamy ppoP = new ProfilGornySP
            {
                XWstaw = XWstaw,
                DlugoscProfil = -SoP,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy
            };
            elemBD.AddToList(ppoP);

            Rama.ProfilRamy pdoP = new ProfilDolnySP
            {
                XWstaw = XWstaw,
                DlugoscProfil = -SoP,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol
            };
            elemBD.AddToList(pdoP);

            //z lewej
            if (ilePol > 1)
            {
                // The post sits one field width left of the outer stile, with its left face at
                // XWstaw - szerPola - DRamy.
                Rama.ProfilRamy pPWwzP = new Rama.ProfilRamyPionowyWzmacniajacySP
                {
                    XWstaw = XWstaw - szerPola - DRamy,
                    DlugoscProfil = Hprofile,
                    PrzekrojProfil = PrzekrojKonstrukcji,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy,
                    YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol - DRamy
                };
                elemBD.AddToList(pPWwzP);
            }

            //ceowniki pionowe
            //od prawej
            double XWypelnienia = 0;
            double YWypelnienie = 0;

            szerK = szerCeownik;

            // Fields are walked right to left. XWypelnienia is each field's right edge, and each
            // pass steps left over the field and the post.
            XWypelnienia = XWstaw;

            for (int k = 0; k < ilePol; k++)
            {
                // The outer channel sits szerK left of the field's right edge, and the other one
                // starts at the field's left edge.
                Wypelnienie.CeownikWypelnieniaPionowy p1ptP = RysujCeownikWypelnienia(XWypelnienia - szerK, PktWstaw.Y + H - odsunYDol - DRamy, Hprofile, szerK, "Ceownik 35x35 + Ceownik 25x20");
                elemBD.AddToList(p1ptP);

                Wypelnienie.CeownikWypelnieniaPionowy p2ptP = RysujCeownikWypelnienia(XWypelnienia - szerPola, PktWstaw.Y + H - odsunYDol - DRamy, Hprofile, szerK, "Ceownik 35x35 + Ceownik 25x20");
                elemBD.AddToList(p2ptP);

                //tasma poziomo
                Hslupka = 0;
                odsuniecie_tasm = 0;

                for (int i = 0; i < ilPret; i++)
                {
                    if (i == 0)
                    {
                        YWypelnienie = PktWstaw.Y + H - odsunYDol - DRamy - o1;
                    }
                    else
                    {
                        YWypelnienie = YWypelnienie - rozstawMiedzyTasmami200 - szerTasmy;
                    }

                    Hslupka = 0;
                    // This is the same leftover rule and the same base Y as the left leaf, so the
                    // strips of both leaves line up at equal heights.
                    odsuniecie_tasm = H - (90 + 220 * ilPret);

                    if (odsuniecie_tasm > 100)
                    {
                        odsuniecie_tasm = -(90 + 220 * ilPret - H);
                    }

                    if (i == 0)
                    {
                        Hslupka = odsuniecie_tasm;
                        odsuniecie_tasm = 0;
                    }

                    // The strip starts at the inner face of the right-hand channel with a negative
                    // drawn length. Its real length is positive and equals the left leaf's.
                    Wypelnienie.Tasma p3tpP = new Wypelnienie.Tasma
                    {
                        XWstaw = XWypelnienia - szerK,
                        YDolnejKrawedzi = YWypelnienie - odsuniecie_tasm,
                        DlugoscKszt = -(szerPola - 2 * szerK),
                        DlugoscRzeczywista = szerPola - 2 * szerK + 2 * wsuniecieProfliWyp,
                        Przekroj = $"Taśma h={szerTasmy + Hslupka}",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerTasmy + Hslupka,
                        DolnaLiniaPrzerywana = i != 0,
                        PrzeslonietaNaWysokosc = i == 0 ? 0 : (int)(szerTasmy - szerTasmyRys)
                    };
                    elemBD.AddToList(p3tpP);
                }

                //wypełnienie
                for (int i = 0; i < ilPret; i++)
                {
                    if (i == 0)
                    {
                        YWypelnienie = PktWstaw.Y + H - odsunYDol - DRamy - o1 - szerTasmy - rozstaw;
                    }
                    else
                    {
                        YWypelnienie = YWypelnienie - szerProfilWyp - szerTasmyRys - 2 * rozstaw;
                    }

                    if (i < ilPret - 1)
                    {
                        if (KolorCeownikow == "RAL9006POLYSK")
                        {
                            Wypelnienie.KsztaltownikPoziomy p4ktwP = new Wypelnienie.KsztaltownikPoziomy
                            {
                                XWstaw = XWypelnienia - szerK,
                                YDolnejKrawedzi = YWypelnienie - odsuniecie_tasm,
                                DlugoscKszt = -(szerPola - 2 * szerK),
                                DlugoscRzeczywista = szerPola - 2 * szerK + 2 * wsuniecieProfliWyp,
                                Przekroj = "Ceownik 30x18",
                                RysowacWypelnienie = true,
                                SzerokoscKszt = szerProfilWyp,
                                Kolor = Brushes.DarkGray
                            };
                            elemBD.AddToList(p4ktwP);
                        }
                        else
                        {
                            Wypelnienie.KsztaltownikPoziomy p4ktwP = new Wypelnienie.KsztaltownikPoziomy
                            {
                                XWstaw = XWypelnienia - szerK,
                                YDolnejKrawedzi = YWypelnienie - odsuniecie_tasm,
                                DlugoscKszt = -(szerPola - 2 * szerK),
                                DlugoscRzeczywista = szerPola - 2 * szerK + 2 * wsuniecieProfliWyp,
                                Przekroj = "Ceownik 30x18",
                                RysowacWypelnienie = true,
                                SzerokoscKszt = szerProfilWyp
                            };
                            elemBD.AddToList(p4ktwP);
                        }
                    }
                }

                // Moves to the next field to the left, past the reinforcing post.
                XWypelnienia = XWypelnienia - szerPola - DRamy;
            }


            //poprzeczka podnapędu
            if (NapedBramy != RodzajNapeduBramy.Reczna)
            {
                // Right-leaf crossbars start at the outer stile's left face and step leftward like
                // the fields.
                XWypelnienia = XWstaw;

                for (int k = 0; k < ilePol; k++)
                {
                    elemBD.AddToList(RysujPoprzeczkeNapedowaTrawertyn(szerPola, DPoprzeczkiPodNaped,
                        ProfilPoprzeczkiPodNaped, XWypelnienia, PktWstaw.Y + H - wysPD, PktWstaw.Y + H - odsunYDol - DRamy, wysPD - DPoprzeczkiPodNaped - odsunYDol - DRamy, true));

                    XWypelnienia = XWypelnienia - szerPola - DRamy;
                }
            }


            //zawiasy - prawe P
            double XWstawZawiasu = PktWstaw.X + L;

            // Right hinges mirror the left ones, measured back from the gate's right end by 20 or
            // by DZawias.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                XWstawZawiasu = XWstawZawiasu - 20;
            }

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
            {
                XWstawZawiasu = XWstawZawiasu - DZawias;
            }

            pktWstawienia = new System.Windows.Point(XWstawZawiasu, PktWstaw.Y + odsuniecieZawias);
            pktWstawienia2 = new System.Windows.Point(XWstawZawiasu, PktWstaw.Y + H - odsuniecieZawias);


            Zawias Zawias1PrawyP = new Zawias
            {
                pktWstawienia = pktWstawienia,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = true,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias
            };

            elemBD.AddToList(Zawias1PrawyP);

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kotwaPrawyP = new Kotwa
                {
                    PktWstawienia = pktWstawienia,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true
                };

                elemBD.AddToList(kotwaPrawyP);
            }



            Zawias Zawias2PrawyP = new Zawias
            {
                pktWstawienia = pktWstawienia2,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = true,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias
            };

            elemBD.AddToList(Zawias2PrawyP);


            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kotwaPrawyP2 = new Kotwa
                {
                    PktWstawienia = pktWstawienia2,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true
                };

                elemBD.AddToList(kotwaPrawyP2);
            }





            // Mounting channels are 20 wide and flush with both gate ends, matching the 20 offset
            // applied to the hinges for this mount type.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                CeownikMontazowyZawias cmzLewy = new CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true,
                };

                elemBD.AddToList(cmzLewy);

                CeownikMontazowyZawias cmzPrawy = new CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X + L - 20,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true,
                };

                elemBD.AddToList(cmzPrawy);
            }

            // Manual gates, and drive-ready gates with a lock, get the cut closing angle. In
            // exactly these cases LiczParametry set LKatownikDomyk to 50 with a cut profile.
            if (NapedBramy == RodzajNapeduBramy.Reczna || (NapedBramy == RodzajNapeduBramy.PodNaped && zamek != RodzajZamka.brak))
            {
                // Anchored at the inner edge of the leaf that is not AktywneSkrzydloBD. That is
                // the right leaf's left face when the left leaf is active, otherwise the left
                // leaf's right face (PktWstaw.X + DZawias + SsL).
                Rama.KatownikDomykajacyWyciety kdL = new Rama.KatownikDomykajacyWyciety
                {
                    XWstaw = AktywneSkrzydloBD == SkrzydloAktywne.L ? XWstaw + DRamy - SsP : PktWstaw.X + DZawias + SsL,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    HKlamki = Hk,
                    DlugoscProfil = H,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = LKatownikDomyk,
                    klamkaNaSkrzydleLewym = AktywneSkrzydloBD == SkrzydloAktywne.L ? true : false,
                    PrzekrojProfil = ProfilKatownikDomyk
                };
                elemBD.AddToList(kdL);
            }
            else
            {
                System.Windows.Point pktWstK = new System.Windows.Point(0, 0);

                // The plain angle sits in the gap against the other leaf's inner edge. With the
                // left leaf active, it ends at the right leaf's edge (L/2 + gap/2) and reaches
                // LKatownikDomyk to its left. Otherwise it starts at the left leaf's edge (L/2 -
                // gap/2).
                if (AktywneSkrzydloBD == SkrzydloAktywne.L)
                {
                    pktWstK = new System.Windows.Point(PktWstaw.X + L / 2 + SMiedzySkrzydl / 2d - LKatownikDomyk, PktWstaw.Y + H);
                }
                else
                {
                    pktWstK = new System.Windows.Point(PktWstaw.X + L / 2 - SMiedzySkrzydl / 2d, PktWstaw.Y + H);
                }

                Rama.ProfilRamy kdd = new Rama.KatownikDomykajacy
                {
                    XWstaw = pktWstK.X,
                    DlugoscProfil = H,
                    PrzekrojProfil = ProfilKatownikDomyk,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = LKatownikDomyk,
                    YDolnejKrawedzi = pktWstK.Y,
                };
                elemBD.AddToList(kdd);
            }

            // The lock is added only in the same cases as the cut angle. It goes on the active
            // leaf, 24.54 in from that leaf's inner edge and Hk above the gate bottom.
            // zamekPoPrawej is true when the left leaf is active.
            if (NapedBramy == RodzajNapeduBramy.Reczna || (NapedBramy == RodzajNapeduBramy.PodNaped && zamek != RodzajZamka.brak))
            {
                System.Windows.Point pktWstZ = new System.Windows.Point(0, 0);
                bool czyPrawe;

                if (AktywneSkrzydloBD == SkrzydloAktywne.L)
                {
                    pktWstZ = new System.Windows.Point(PktWstaw.X + L / 2 - SMiedzySkrzydl / 2d - 24.54, PktWstaw.Y + H - Hk);
                    czyPrawe = true;
                }
                else
                {
                    pktWstZ = new System.Windows.Point(PktWstaw.X + L / 2 + SMiedzySkrzydl / 2d + 24.54, PktWstaw.Y + H - Hk);
                    czyPrawe = false;
                }

                Zamek zamekBD = new Zamek
                {
                    czyElektrozaczep = false,
                    rodzajKlamki = klamka,
                    rodzajZamka = zamek,
                    zamekPoPrawej = czyPrawe,
                    pktWstawienia = pktWstZ
                };
                elemBD.AddToList(zamekBD);


                // A pull-handle (antaba) fitting uses the lock's point and the same side flag as
                // the lock.
                if (klamka == RodzajKlamki.Antaba)
                {
                    Antaba antabaBD = new Antaba
                    {
                        pktWstawienia = pktWstZ,
                        antabaPoPrawej = AktywneSkrzydloBD == SkrzydloAktywne.L ? true : false
                    };
                    elemBD.AddToList(antabaBD);
                }
            }

            // Hinge masks are 80 wide and flush with both gate ends. XWstaw + DRamy + DZawias
            // equals PktWstaw.X + L, so the right mask starts 80 before that point.
            if (CzyRysowacKatownikMaskujacyBramaDwuskrzydlowa())
            {
                MaskownicaZawiasow mzL = new MaskownicaZawiasow
                {
                    XWstaw = PktWstaw.X,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H,
                    PrzekrojCeownik = "80x30x2.0",
                    SzerokoscCeownik = 80,
                    RysowacWypelnienie = true,
                };
                elemBD.AddToList(mzL);

                MaskownicaZawiasow mzP = new MaskownicaZawiasow
                {
                    XWstaw = XWstaw + DRamy + DZawias - 80,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H,
                    PrzekrojCeownik = "80x30x2.0",
                    SzerokoscCeownik = 80,
                    RysowacWypelnienie = true,
                };
                elemBD.AddToList(mzP);
            }

            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                Pozostale.SkrzynkaNaListy skrzynkaNaListyBD = new Pozostale.SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);

                double yWstawSkrzyna;
                // Gates up to 1600 high get the box at the lower edge of the top rail. Taller ones
                // place it 1135 plus the box height above the gate bottom; for example, H=1800
                // with a 300 box gives PktWstaw.Y + 365.
                yWstawSkrzyna = H <= 1600 ? PktWstaw.Y + odsunYGora + DRamy : PktWstaw.Y + H - 1135 - skrzynkaNaListyBD.GetWysokoscSkrzynki;

                double xWstawSkrzynka;
                double xWstawPola = 0;
                double xSzerPola = 0;

                // Any position whose name contains SL uses the left leaf's opening, from the inner
                // face of its outer stile with width SoL. All others use the right leaf, from the
                // left face of its outer stile with width SoP.
                if (PolozenieSkrzynki.ToString().Contains("SL"))
                {
                    xWstawPola = PktWstaw.X + DZawias + DRamy;
                    xSzerPola = SoL;
                }
                else
                {
                    xWstawPola = XWstaw;
                    xSzerPola = SoP;
                }

                // The box's X comes from the field start, box width and field width, passed with
                // the horizontal pattern kind and a zero final argument.
                xWstawSkrzynka = WyznaczXPolozeniaSkrzynka(xWstawPola, skrzynkaNaListyBD.GetSzerokoscSkrzynki,
                        xSzerPola,
                        RodzajWzoru.poziomy,
                        0);

                skrzynkaNaListyBD.pktWstawienia = new Point(xWstawSkrzynka, yWstawSkrzyna);
                skrzynkaNaListyBD.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;

                elemBD.AddToList(skrzynkaNaListyBD);
            }

            return elemBD;
        }
        #endregion GetElementKonstrukcji

        /// <summary>
        /// Builds one vertical filling channel whose drawn and real lengths are both Dlugosc, with
        /// YWstaw as its bottom edge. It only creates the object; the caller adds it to elemBD.
        /// </summary>
        Wypelnienie.CeownikWypelnieniaPionowy RysujCeownikWypelnienia(double XWstaw, double YWstaw, double Dlugosc, double szerokosc, string przekroj)
        {
            Wypelnienie.CeownikWypelnieniaPionowy ceownikBD = new Wypelnienie.CeownikWypelnieniaPionowy
            {
                XWstaw = XWstaw,
                YDolnejKrawedzi = YWstaw,
                DlugoscRys = Dlugosc,
                DlugoscRzeczywista = Dlugosc,
                RysowacWypelnienie = true,
                Przekroj = przekroj,
                SzerokoscRys = szerokosc
            };

            return ceownikBD;
        }
    }
}
