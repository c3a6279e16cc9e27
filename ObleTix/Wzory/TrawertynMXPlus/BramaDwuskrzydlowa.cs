/*
 * Builds the drawing of a two-leaf swing gate from parameters decoded from an XML object. The
 * constructor decodes the parameters, then LiczParametry derives frame sizes, leaf widths, handle
 * height and field layout, and PoliczTasmyWypelnienia counts the horizontal fill strips from the
 * height; each step reads fields set by the one before, so the order matters.
 * GetElementKonstrukcji uses those shared fields to add to one ElementKonstrukcji the left leaf
 * and its hinges, then the right leaf mirrored from the opposite edge with its hinges, then the
 * optional mounting channels, closing angle, lock, hinge covers and mailbox. Y grows downward:
 * PktWstaw.Y is the top edge and PktWstaw.Y + H the bottom, so every YDolnejKrawedzi is the lower
 * edge of a part and moving up means subtracting. The right leaf is drawn from its outer post
 * toward the center, so its horizontal parts get negative drawn lengths while their real cut
 * lengths stay positive.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using System;
using System.Windows;
using System.Windows.Media;

namespace ObleTix.Wzory.TrawertynMXPlus
{
    /// <summary>
    /// Relies on base-class fields such as H, L, PktWstaw, DRamy and SoL, which DekodujParametryXML
    /// and the two layout methods fill before any drawing is requested.
    /// </summary>
    class BramaDwuskrzydlowa : TrawertynMXPlusMain
    {
        /// <summary>
        /// Replaced by a new element on each GetElementKonstrukcji call, so repeated calls don't
        /// pile up parts from earlier drawings.
        /// </summary>
        ElementKonstrukcji elemBD;

        /// <summary>
        /// Gates at least this tall give up one fill strip and get three pattern profiles in its
        /// place, both in the strip count and in the drawing loops.
        /// </summary>
        private readonly int MinimalnaWysokoscBramyZProfilamiWeWzorze = 730;
        /// <summary>
        /// Stays false only when the strip remainder is exactly 180; any other remainder makes the
        /// drawing loops resize the bottom strip and shift all the others by an offset derived from
        /// the remainder.
        /// </summary>
        bool niestandardowaWysokosc = false;
        /// <summary>
        /// Remainder of the usable fill height after whole 220 strip-plus-gap steps; read both when
        /// counting strips and when offsetting them in the drawing.
        /// </summary>
        dynamic modulo;

        /// <summary>
        /// Distance of the upper hinge from the top edge and of the lower hinge from the bottom
        /// edge.
        /// </summary>
        int odsuniecieZawias = 185;
        /// <summary>
        /// Height and section of the drive crossbar; they only affect the drawing when the gate is
        /// not operated by hand.
        /// </summary>
        int DPoprzeczkiPodNaped = 0;
        string ProfilPoprzeczkiPodNaped = "";

        /// <summary>
        /// The calls must stay in this order: the layout reads the decoded dimensions, and the
        /// strip count reads the frame size and offsets that LiczParametry sets.
        /// </summary>
        public BramaDwuskrzydlowa(Object xml)
        {
            DekodujParametryXML(xml);
            LiczParametry();
            // The returned count isn't used here; what matters are the fields ilPret, modulo,
            // Hprofile and niestandardowaWysokosc that the method sets.
            PoliczTasmyWypelnienia();
        }

        /// <summary>
        /// Derives all size parameters from the decoded H, L, drive type and lock; it must run
        /// after DekodujParametryXML and before PoliczTasmyWypelnienia and GetElementKonstrukcji.
        /// </summary>
        private void LiczParametry()
        {
            // Fixed widths: fill channel 35, top and bottom clearance 5 each, slat channel 30,
            // fill strip 200 and gap 20, so one strip with its gap is the 220 step used both to
            // count and to place strips.
            szerCeownik = 35;
            odsunYDol = 5;
            odsunYGora = 5;
            szerTasmy = 30;
            szerProfilWyp = 200;
            rozstaw = 20;

            WyznaczRodzajZawiasowBDWzoryPoziome();
            // A hand-operated gate gets a 40 or 50 frame depending on its size; any other drive
            // type gets a 40 frame face in the 60x40x2.0 section.
            if (NapedBramy == RodzajNapeduBramy.Reczna)
            {
                // The 40 frame serves widths up to 5500 for heights up to 1570 and widths up to
                // 5000 above that; e.g. H=1500, L=5200 keeps 40, while H=1600, L=5200 moves to 50.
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

            // Length of each strip or slat end set into a channel, added twice to the real cut
            // length.
            wsuniecieProfliWyp = 30;
            odsuniecieZawias = 185;

            // The leaf gap and the hinge space must be known before the leaf widths below can be
            // worked out.
            SMiedzySkrzydl = ZwrocWielkoscOdstepuMiedzySkrzydlamiBramy();

            DZawias = GetPrzestrzenNaZawias();

            // Each leaf takes half the width less half the gap and the hinge space, and its
            // opening between posts is that less two frame widths; e.g. with L=4000, a gap of 20
            // and DZawias 50, SsL = 2000 - 10 - 50 = 1940, and with DRamy 40, SoL = 1860. Both
            // leaves get the same sizes.
            SsL = L / 2 - SMiedzySkrzydl / 2 - DZawias;
            SsP = SsL;
            SoL = SsL - DRamy * 2;
            SoP = SoL;

            // Handle height above the bottom: up to 1150 it drops one for one with H (H=1000 gives
            // 940 - 150 = 790, H=1150 gives 940), between 1150 and 1570 it is 1020, and from 1570
            // up it is 1110.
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

            // A driven gate, or a drive-ready gate without a lock, gets the slim 30 angle; every
            // other case gets the 50 angle, with its section matched to the 40 or 50 frame face.
            if (NapedBramy == RodzajNapeduBramy.Naped || (NapedBramy == RodzajNapeduBramy.PodNaped && zamek == RodzajZamka.brak))
            {
                LKatownikDomyk = 30;
                ProfilKatownikDomyk = "30x30x3.0";
            }
            else
            {
                LKatownikDomyk = 50;
                if (DRamy == 40) ProfilKatownikDomyk = "50x43x3.0";
                else ProfilKatownikDomyk = "50x53x3.0";
            }

            // The closing angle runs the full gate height.
            HkatownikDomyk = H;

            // Crossbar values are set for every gate but only drawn when NapedBramy isn't Reczna;
            // wysPD is the crossbar's distance above the bottom edge.
            DPoprzeczkiPodNaped = 40;
            ProfilPoprzeczkiPodNaped = "40x20x2.0";
            wysPD = 385;

            // Gates wider than 5000 split each leaf opening into two fields around a reinforcing
            // post of width DRamy; szerPola is chosen so two fields plus the post fill SoL
            // exactly, e.g. SoL=2400 with DRamy 50 gives fields of 1200 - 25 = 1175.
            ilePol = 1;
            szerPola = SoL;
            if (L > 5000)
            {
                ilePol = 2;
                szerPola = (SoL / 2) - DRamy / 2;
            }
        }

        /// <summary>
        /// Counts the horizontal strips that fit the fill height between the rails and keeps the
        /// leftover for the drawing loops; it needs DRamy and the offsets set by LiczParametry.
        /// </summary>
        private int PoliczTasmyWypelnienia()
        {
            // Fill height between the rails; o1 is a clearance taken off at both ends before
            // strips are counted.
            Hprofile = H - odsunYGora - odsunYDol - 2 * DRamy;
            o1 = 10;
            // Each strip takes 200 plus a 20 gap; e.g. H=1000 with DRamy 40 gives Hprofile 910,
            // and (910 - 20) / 220 gives 4 strips with remainder 10.
            ilPret = (int)((Hprofile - 2 * o1) / (rozstaw + szerProfilWyp));
            modulo = ((Hprofile - 2 * o1) % (rozstaw + szerProfilWyp));
            // A remainder of exactly 180 fits one more full strip with no adjustment (Hprofile
            // 1080 gives 1060 = 4*220 + 180, so 5 strips at standard height); every other
            // remainder marks the height nonstandard.
            if (modulo == 180) ilPret = ilPret + 1;
            else niestandardowaWysokosc = true;
            // Remainders over 60 also earn an extra strip, which the drawing then narrows at the
            // bottom; remainders up to 60 widen the bottom strip instead, so the remainder 10 in
            // the H=1000 case adds nothing.
            if (modulo > 60 && modulo != 180) ilPret = ilPret + 1;

            // At 730 and above one strip is dropped to leave room for the pattern profiles, so
            // H=1000 ends with 3 strips; the zero check keeps the count from going below zero.
            if (H >= MinimalnaWysokoscBramyZProfilamiWeWzorze && ilPret != 0)
            {
                ilPret--;
            }

            return ilPret;
        }

        /// <summary>
        /// Returns a new element on each call; if SprawdzPoprawnosc rejects the parameters only the
        /// drawing for individual handling is returned, otherwise the parts are added left leaf
        /// first, then its hinges, the right leaf, its hinges and the accessories.
        /// </summary>
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemBD = new ElementKonstrukcji();

            if (!SprawdzPoprawnosc(ref elemBD))
            {
                elemBD.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemBD;
            }

            // heightTasma is the vertical shift applied to strips and slats on nonstandard heights
            // and stays 0 otherwise; fillSizeAdjust enlarges or shrinks only the bottom strip.
            // Both live across fields and leaves and are recomputed where they are needed.
            double heightTasma = 0;
            double fillSizeAdjust = 0;
            double x = 0, y = 0;

            // Left edge of the left leaf's outer post, one hinge space in from the opening's left
            // edge.
            double XWstawL = PktWstaw.X + DZawias;

            // Both posts run the full gate height, while the rails fit between them.
            ProfilRamy ramaZewL = new ProfilZewSL()
            {
                XWstaw = XWstawL,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H,
            };
            elemBD.AddToList(ramaZewL);

            // The inner post sits after the outer post and the opening SoL, so the leaf ends at
            // XWstawL + SsL.
            ProfilRamy ramaWewL = new ProfilWewSL()
            {
                XWstaw = XWstawL + DRamy + SoL,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };
            elemBD.AddToList(ramaWewL);

            // The top rail spans the opening between the posts with its lower edge odsunYGora +
            // DRamy below the gate top; both horizontal rails use the 40x40x2.0 section whatever
            // PrzekrojKonstrukcji holds.
            ProfilRamy ramaGornyL = new ProfilGornySL()
            {
                XWstaw = XWstawL + DRamy,
                DlugoscProfil = SoL,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy
            };
            elemBD.AddToList(ramaGornyL);

            // The bottom rail's lower edge sits odsunYDol above the gate bottom; the fill
            // channels, the reinforcing post and the strips all start from its top edge,
            // PktWstaw.Y + H - odsunYDol - DRamy.
            ProfilRamy ramaDolnyL = new ProfilDolnySL()
            {
                XWstaw = XWstawL + DRamy,
                DlugoscProfil = SoL,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol,
            };
            elemBD.AddToList(ramaDolnyL);

            // Only gates split into two fields get the reinforcing post, placed right after the
            // first field and as tall as the fill height so it stands between the rails.
            if (ilePol > 1)
            {
                ProfilRamyPionowy ramaWzm = new ProfilRamyPionowyWzmacniajacySL()
                {
                    XWstaw = XWstawL + DRamy + szerPola,
                    DlugoscProfil = Hprofile,
                    PrzekrojProfil = PrzekrojKonstrukcji,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy,
                    YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol - DRamy
                };
                elemBD.AddToList(ramaWzm);
            }            

            // x walks left to right over the fields, starting at the inner face of the outer post.
            x = XWstawL + DRamy;
            for (int j = 0; j < ilePol; j++)
            {
                // Each field is edged by two vertical channels of width szerCeownik, one flush
                // left and one flush right; strips and slats run between them.
                CeownikWypelnieniaPionowy wypL = RysujCeownikWypelnienia(x, PktWstaw.Y + H - odsunYDol - DRamy, Hprofile, szerCeownik,"Ceownik 35x35 + Ceownik 25x20");
                elemBD.AddToList(wypL);

                CeownikWypelnieniaPionowy wypL2 = RysujCeownikWypelnienia(x + szerPola - szerCeownik, PktWstaw.Y + H - odsunYDol - DRamy, Hprofile, szerCeownik, "Ceownik 35x35 + Ceownik 25x20");
                elemBD.AddToList(wypL2);

                y = 0;

                // Strips are placed from the bottom up: the first sits o1 above the bottom rail
                // and each next one 220 higher.
                for (int i = 0; i < ilPret; i++)
                {
                    if (i == 0) y = PktWstaw.Y + H - odsunYDol - DRamy - o1;
                    else
                        y = y - (rozstaw + szerProfilWyp);

                    // With pattern profiles the topmost strip is raised by the pattern space less
                    // one gap, which leaves room for the three profiles between it and the strip
                    // below; this needs at least two strips.
                    if (H >= MinimalnaWysokoscBramyZProfilamiWeWzorze && ilPret > 1 && i == ilPret - 1)
                    {
                        y = y - przestrzenNaProfileWzoru + rozstaw;
                    }

                    // On nonstandard heights the bottom strip absorbs the remainder and every
                    // other strip shifts by the same amount, so the 20 gaps stay intact. Remainder
                    // 10 gives heightTasma 50: the bottom strip becomes 250 tall and the rest move
                    // up 50. Remainder 100 gives -(200 - 100 - 20) = -80: the bottom strip becomes
                    // 120 tall and the rest move down 80.
                    if (niestandardowaWysokosc)
                    {
                        heightTasma = 40 + modulo;
                        fillSizeAdjust = 0;
                        if (modulo > 60)
                        {
                            heightTasma = -(szerProfilWyp - modulo - 20);
                        }
                        if (i == 0)
                        {
                            fillSizeAdjust = heightTasma;
                            heightTasma = 0;
                        }
                    }

                    // The drawn length is the clear width between the channels, and the real
                    // length adds wsuniecieProfliWyp at each end; e.g. a field of 1860 gives 1790
                    // drawn and 1850 real.
                    Tasma wypL3 = new Tasma()
                    {
                        XWstaw = x + szerCeownik,
                        YDolnejKrawedzi = y - heightTasma,
                        DlugoscKszt = szerPola - 2 * szerCeownik,
                        DlugoscRzeczywista = szerPola - 2 * szerCeownik + (2 * wsuniecieProfliWyp),
                        Przekroj = "taśma h=200",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp + fillSizeAdjust

                    };
                    elemBD.AddToList(wypL3);

                }

                // Recomputes the shift without the bottom-strip case so the slats below line up
                // with the shifted strips; the slats don't use fillSizeAdjust.
                if (niestandardowaWysokosc)
                {
                    heightTasma = 40 + modulo;
                    fillSizeAdjust = 0;
                    if (modulo > 60)
                    {
                        heightTasma = -(szerProfilWyp - modulo - 20);
                    }
                }

                // Slats start at the top of the unadjusted bottom strip, in the gap above it, and
                // repeat every 220; only the first ilPret - 2 gaps get one, so the gap just below
                // the top strip has none, and with two strips or fewer no slats are drawn.
                for (int i = 0; i < ilPret; i++)
                {
                    if (i == 0) y = PktWstaw.Y + H - odsunYDol - DRamy - szerProfilWyp - 10;
                    else
                        y = y - (rozstaw + szerProfilWyp);

                    if (i < ilPret - 2)
                    {
                        // RAL9006POLYSK channels are drawn dark gray and any other color value
                        // keeps the part's default; the two branches differ only in Kolor.
                        if (KolorCeownikow == "RAL9006POLYSK")
                        {
                            KsztaltownikPoziomy kb1 = new KsztaltownikPoziomy()
                            {
                                XWstaw = x + szerCeownik,
                                YDolnejKrawedzi = y - heightTasma,
                                DlugoscKszt = szerPola - 2 * szerCeownik,
                                DlugoscRzeczywista = szerPola - 2 * szerCeownik + (2 * wsuniecieProfliWyp),
                                Przekroj = "Ceownik 30x18",
                                RysowacWypelnienie = true,
                                SzerokoscKszt = szerTasmy,
                                Kolor = Brushes.DarkGray
                            };
                            elemBD.AddToList(kb1);
                        }
                        else
                        {
                            KsztaltownikPoziomy kb1 = new KsztaltownikPoziomy()
                            {
                                XWstaw = x + szerCeownik,
                                YDolnejKrawedzi = y - heightTasma,
                                DlugoscKszt = szerPola - 2 * szerCeownik,
                                DlugoscRzeczywista = szerPola - 2 * szerCeownik + (2 * wsuniecieProfliWyp),
                                Przekroj = "Ceownik 30x18",
                                RysowacWypelnienie = true,
                                SzerokoscKszt = szerTasmy,
                            };
                            elemBD.AddToList(kb1);
                        }
                    }
                }

                // The three pattern profiles go above the second-highest strip: the start is that
                // strip's top edge (bottom rail top less o1, ilPret - 1 strips and ilPret - 2
                // gaps) plus rozstawProfilWzor, and each further profile sits szerProfilWzor +
                // rozstawProfilWzor higher, all shifted by heightTasma like the strips.
                if (H >= MinimalnaWysokoscBramyZProfilamiWeWzorze && ilPret != 0)
                {
                    if (KolorCeownikow == "RAL9006POLYSK")
                    {
                        for (int d = 0; d < 3; d++)
                        {
                            KsztaltownikPoziomy kb2 = new KsztaltownikPoziomy()
                            {
                                XWstaw = x + szerCeownik,
                                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol - DRamy - o1 - (ilPret - 1) * szerProfilWyp - (ilPret - 2) * rozstaw - rozstawProfilWzor - (szerProfilWzor + rozstawProfilWzor) * d - heightTasma,
                                DlugoscKszt = szerPola - 2 * szerCeownik,
                                DlugoscRzeczywista = szerPola - 2 * szerCeownik + (2 * wsuniecieProfliWyp),
                                Przekroj = "40x20x1.5",
                                RysowacWypelnienie = true,
                                SzerokoscKszt = szerProfilWzor,
                                Kolor = Brushes.DarkGray
                            };

                            elemBD.AddToList(kb2);
                        }
                    }
                    else
                    {
                        for (int d = 0; d < 3; d++)
                        {
                            KsztaltownikPoziomy kb2 = new KsztaltownikPoziomy()
                            {
                                XWstaw = x + szerCeownik,
                                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol - DRamy - o1 - (ilPret - 1) * szerProfilWyp - (ilPret - 2) * rozstaw - rozstawProfilWzor - (szerProfilWzor + rozstawProfilWzor) * d - heightTasma,
                                DlugoscKszt = szerPola - 2 * szerCeownik,
                                DlugoscRzeczywista = szerPola - 2 * szerCeownik + (2 * wsuniecieProfliWyp),
                                Przekroj = "40x20x1.5",
                                RysowacWypelnienie = true,
                                SzerokoscKszt = szerProfilWzor,
                            };

                            elemBD.AddToList(kb2);
                        }
                    }
                }

                // Moves past this field and the reinforcing post to reach the next field's left
                // channel.
                x = x + szerPola + DRamy;

            }            

            // Any gate not operated by hand gets a drive crossbar in each field, wysPD above the
            // bottom; the final false marks the left leaf, while the right leaf passes true.
            if (NapedBramy != RodzajNapeduBramy.Reczna)
            {
                x = XWstawL + DRamy;
                for (int j = 0; j < ilePol; j++)
                {
                    elemBD.AddToList(RysujPoprzeczkeNapedowaTrawertyn(szerPola, DPoprzeczkiPodNaped, ProfilPoprzeczkiPodNaped, x, PktWstaw.Y + H - wysPD,
                        PktWstaw.Y + H - odsunYDol - DRamy, wysPD - DPoprzeczkiPodNaped - odsunYDol - DRamy, false));
                    x = x + szerPola + DRamy;
                }
            }

            Point PktWst_Z_ach_bram_skrzydl = new Point(0, 0);
            Point PktWst_Z_ach_bram_skrzydl2 = new Point(0, 0);
            // Hinge centers start at the opening's left edge; mounting channels move them 20 to
            // the right onto the 20-wide channel drawn further on, and 180-degree hinges move them
            // by the whole hinge space onto the outer post's outer face.
            double PktCetrZaw = PktWstaw.X; //Punkt środka zawias górny i dolny

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe) //ceownik montazowy
            {
                PktCetrZaw += 20;
            }

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180) //gdy zaciskowe
            {
                PktCetrZaw = PktCetrZaw + DZawias;
            }

            // The upper hinge sits odsuniecieZawias below the top and the lower one the same
            // distance above the bottom.
            PktWst_Z_ach_bram_skrzydl = new Point(PktCetrZaw, PktWstaw.Y + odsuniecieZawias);
            PktWst_Z_ach_bram_skrzydl2 = new Point(PktCetrZaw, PktWstaw.Y + H - odsuniecieZawias);

            // Left hinges use ZawiasyPrawe false, and glued hinges also get an anchor at the same
            // point.
            Zawias zaw = new Zawias()
            {
                pktWstawienia = PktWst_Z_ach_bram_skrzydl,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = false,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias
            };
            elemBD.AddToList(zaw);
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa k1 = new Kotwa()
                {
                    PktWstawienia = PktWst_Z_ach_bram_skrzydl,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false
                };
                elemBD.AddToList(k1);
            }

            Zawias zaw2 = new Zawias()
            {
                pktWstawienia = PktWst_Z_ach_bram_skrzydl2,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = false,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias
            };
            elemBD.AddToList(zaw2);
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa k2 = new Kotwa()
                {
                    PktWstawienia = PktWst_Z_ach_bram_skrzydl2,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false
                };
                elemBD.AddToList(k2);
            }

            // The right leaf is drawn from its outer post inward: XWstawP is that post's left
            // edge, DZawias + DRamy in from the opening's right edge.
            double XWstawP = PktWstaw.X + L - DZawias - DRamy;

            ProfilRamy ramaZewP = new ProfilZewSP()
            {
                XWstaw = XWstawP,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H,
            };
            elemBD.AddToList(ramaZewP);

            // XWstawP + DRamy - SsP works out to PktWstaw.X + L/2 + SMiedzySkrzydl/2, so the right
            // leaf's inner edge mirrors the left one across the gap.
            ProfilRamy ramaWewP = new ProfilWewSP()
            {
                XWstaw = XWstawP + DRamy - SsP,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H,
            };
            elemBD.AddToList(ramaWewP);

            // A negative drawn length makes the rail reach left from the outer post across the
            // opening SoP.
            ProfilRamy ramaGornyP = new ProfilGornySP()
            {
                XWstaw = XWstawP,
                DlugoscProfil = -SoP,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy
            };
            elemBD.AddToList(ramaGornyP);

            ProfilRamy ramaDolnyP = new ProfilDolnySP()
            {
                XWstaw = XWstawP,
                DlugoscProfil = -SoP,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol,
            };
            elemBD.AddToList(ramaDolnyP);

            if (ilePol > 1)
            {
                ProfilRamyPionowy ramaWzm = new ProfilRamyPionowyWzmacniajacySP()
                {
                    XWstaw = XWstawP - szerPola - DRamy,
                    DlugoscProfil = Hprofile,
                    PrzekrojProfil = PrzekrojKonstrukcji,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy,
                    YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol - DRamy
                };
                elemBD.AddToList(ramaWzm);
            }

            // x2 walks right to left over the right leaf's fields, starting at the outer post's
            // inner face.
            double x2 = XWstawP;

            for (int j = 0; j < ilePol; j++)
            {

                // One channel lies just left of the outer post's inner face and the other at the
                // far, left end of the field.
                CeownikWypelnieniaPionowy wypL = RysujCeownikWypelnienia(x2 - szerCeownik, PktWstaw.Y + H - odsunYDol - DRamy, Hprofile, szerCeownik, "Ceownik 35x35 + Ceownik 25x20");
                elemBD.AddToList(wypL);

                CeownikWypelnieniaPionowy wypL2 = RysujCeownikWypelnienia(x2 - szerPola, PktWstaw.Y + H - odsunYDol - DRamy, Hprofile, szerCeownik, "Ceownik 35x35 + Ceownik 25x20");
                elemBD.AddToList(wypL2);

                y = 0;

                // Strip placement and nonstandard-height handling repeat the left leaf's loop;
                // both loops have to change together or the leaves stop matching.
                for (int i = 0; i < ilPret; i++)
                {
                    if (i == 0) y = PktWstaw.Y + H - odsunYDol - DRamy - o1;
                    else
                        y = y - (rozstaw + szerProfilWyp);

                    if (H >= MinimalnaWysokoscBramyZProfilamiWeWzorze && ilPret > 1 && i == ilPret - 1)
                    {
                        y = y - przestrzenNaProfileWzoru + rozstaw;
                    }

                    if (niestandardowaWysokosc)
                    {
                        heightTasma = 40 + modulo;
                        fillSizeAdjust = 0;
                        if (modulo > 60)
                        {
                            heightTasma = -(szerProfilWyp - modulo - 20);
                        }
                        if (i == 0)
                        {
                            fillSizeAdjust = heightTasma;
                            heightTasma = 0;
                        }
                    }

                    // The strip is anchored at the right-hand channel's inner face and drawn
                    // leftward by the clear width, while its real length stays positive.
                    Tasma wypL3 = new Tasma()
                    {
                        XWstaw = x2 - szerCeownik,
                        YDolnejKrawedzi = y - heightTasma,
                        DlugoscKszt = -(szerPola - 2 * szerCeownik),
                        DlugoscRzeczywista = szerPola - 2 * szerCeownik + (2 * wsuniecieProfliWyp),
                        Przekroj = "taśma h=200",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp + fillSizeAdjust
                    };
                    elemBD.AddToList(wypL3);
                }

                if (niestandardowaWysokosc)
                {
                    heightTasma = 40 + modulo;
                    fillSizeAdjust = 0;
                    if (modulo > 60)
                    {
                        heightTasma = -(szerProfilWyp - modulo - 20);
                    }
                }

                // Slats and pattern profiles follow the left leaf's rules, anchored at x2 -
                // szerCeownik and reaching left.
                for (int i = 0; i < ilPret; i++)
                {
                    if (i == 0) y = PktWstaw.Y + H - odsunYDol - DRamy - szerProfilWyp - 10;
                    else
                        y = y - (rozstaw + szerProfilWyp);

                    if (i < ilPret - 2)
                    {
                        if (KolorCeownikow == "RAL9006POLYSK")
                        {
                            KsztaltownikPoziomy kb1 = new KsztaltownikPoziomy()
                            {
                                XWstaw = x2 - szerCeownik,
                                YDolnejKrawedzi = y - heightTasma,
                                DlugoscKszt = -(szerPola - 2 * szerCeownik),
                                DlugoscRzeczywista = szerPola - 2 * szerCeownik + (2 * wsuniecieProfliWyp),
                                Przekroj = "Ceownik 30x18",
                                RysowacWypelnienie = true,
                                SzerokoscKszt = szerTasmy,
                                Kolor = Brushes.DarkGray
                            };
                            elemBD.AddToList(kb1);
                        }
                        else
                        {
                            KsztaltownikPoziomy kb1 = new KsztaltownikPoziomy()
                            {
                                XWstaw = x2 - szerCeownik,
                                YDolnejKrawedzi = y - heightTasma,
                                DlugoscKszt = -(szerPola - 2 * szerCeownik),
                                DlugoscRzeczywista = szerPola - 2 * szerCeownik + (2 * wsuniecieProfliWyp),
                                Przekroj = "Ceownik 30x18",
                                RysowacWypelnienie = true,
                                SzerokoscKszt = szerTasmy,
                            };
                            elemBD.AddToList(kb1);
                        }
                    }
                }

                if (H >= MinimalnaWysokoscBramyZProfilamiWeWzorze && ilPret != 0)
                {
                    if (KolorCeownikow == "RAL9006POLYSK")
                    {
                        for (int d = 0; d < 3; d++)
                        {
                            KsztaltownikPoziomy kb2 = new KsztaltownikPoziomy()
                            {
                                XWstaw = x2 - szerCeownik,
                                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol - DRamy - o1 - (ilPret - 1) * szerProfilWyp - (ilPret - 2) * rozstaw - rozstawProfilWzor - (szerProfilWzor + rozstawProfilWzor) * d - heightTasma,
                                DlugoscKszt = -(szerPola - 2 * szerCeownik),
                                DlugoscRzeczywista = szerPola - 2 * szerCeownik + (2 * wsuniecieProfliWyp),
                                Przekroj = "40x20x1.5",
                                RysowacWypelnienie = true,
                                SzerokoscKszt = szerProfilWzor,
                                Kolor = Brushes.DarkGray
                            };
                            elemBD.AddToList(kb2);
                        }
                    }
                    else
                    {
                        for (int d = 0; d < 3; d++)
                        {
                            KsztaltownikPoziomy kb2 = new KsztaltownikPoziomy()
                            {
                                XWstaw = x2 - szerCeownik,
                                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol - DRamy - o1 - (ilPret - 1) * szerProfilWyp - (ilPret - 2) * rozstaw - rozstawProfilWzor - (szerProfilWzor + rozstawProfilWzor) * d - heightTasma,
                                DlugoscKszt = -(szerPola - 2 * szerCeownik),
                                DlugoscRzeczywista = szerPola - 2 * szerCeownik + (2 * wsuniecieProfliWyp),
                                Przekroj = "40x20x1.5",
                                RysowacWypelnienie = true,
                                SzerokoscKszt = szerProfilWzor,
                            };
                            elemBD.AddToList(kb2);
                        }
                    }
                }

                // Moves left past this field and the reinforcing post.
                x2 = x2 - szerPola - DRamy;

            }

            // Drive crossbars for the right leaf, with true marking the mirrored side.
            if (NapedBramy != RodzajNapeduBramy.Reczna)
            {
                x2 = XWstawP;
                for (int j = 0; j < ilePol; j++)
                {
                    elemBD.AddToList(RysujPoprzeczkeNapedowaTrawertyn(szerPola, DPoprzeczkiPodNaped, ProfilPoprzeczkiPodNaped, x2, PktWstaw.Y + H - wysPD,
                        PktWstaw.Y + H - odsunYDol - DRamy, wysPD - DPoprzeczkiPodNaped - odsunYDol - DRamy, true));
                    x2 = x2 - szerPola - DRamy;
                }
            }

            Point PktWst_Z_ach_bram_skrzydl3 = new Point(0, 0);
            Point PktWst_Z_ach_bram_skrzydl4 = new Point(0, 0);
            // Right hinge centers mirror the left ones from the opening's right edge, moving left
            // by 20 or by DZawias.
            double PktCetrZaw2 = PktWstaw.X + L; //Punkt środka zawias górny i dolny

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe) //ceownik montazowy
            {
                PktCetrZaw2 = PktCetrZaw2 - 20;
            }

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180) //gdy zaciskowe
            {
                PktCetrZaw2 = PktCetrZaw2 - DZawias;
            }

            PktWst_Z_ach_bram_skrzydl3 = new Point(PktCetrZaw2, PktWstaw.Y + odsuniecieZawias);
            PktWst_Z_ach_bram_skrzydl4 = new Point(PktCetrZaw2, PktWstaw.Y + H - odsuniecieZawias);

            // Right hinges use ZawiasyPrawe true, and glued hinges again get matching anchors.
            Zawias zaw3 = new Zawias()
            {
                pktWstawienia = PktWst_Z_ach_bram_skrzydl3,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = true,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias
            };
            elemBD.AddToList(zaw3);
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa k1 = new Kotwa()
                {
                    PktWstawienia = PktWst_Z_ach_bram_skrzydl3,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true
                };
                elemBD.AddToList(k1);
            }

            Zawias zaw4 = new Zawias()
            {
                pktWstawienia = PktWst_Z_ach_bram_skrzydl4,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = true,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias
            };
            elemBD.AddToList(zaw4);
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa k4 = new Kotwa()
                {
                    PktWstawienia = PktWst_Z_ach_bram_skrzydl4,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true
                };
                elemBD.AddToList(k4);
            }


            // Mounting channels are 20 wide and full gate height, flush with both edges of the
            // opening; the 20 shift applied to the hinge centers puts the hinges on these
            // channels.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                CeownikMontazowyZawias cm = new CeownikMontazowyZawias()
                {
                    XWstaw = PktWstaw.X,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true,
                };
                elemBD.AddToList(cm);

                CeownikMontazowyZawias cm2 = new CeownikMontazowyZawias()
                {
                    XWstaw = PktWstaw.X + L - 20,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true,
                };
                elemBD.AddToList(cm2);
            }

            // Hand-operated gates and drive-ready gates with a lock get the cut-out closing angle
            // and the lock below; these are cases that got the 50 angle in LiczParametry.
            if (NapedBramy == RodzajNapeduBramy.Reczna || (NapedBramy == RodzajNapeduBramy.PodNaped && zamek != RodzajZamka.brak))
            {
                // With the left leaf active the angle is placed at the right leaf's inner edge,
                // otherwise at XWstawL + SsL, the left leaf's inner edge.
                KatownikDomykajacyWyciety kd = new KatownikDomykajacyWyciety()
                {
                    XWstaw = AktywneSkrzydloBD == SkrzydloAktywne.L ? (XWstawP + DRamy - SsP) : (XWstawL + SsL),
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
                Point TmpPktZ = new Point(0, 0);

                // Plain angle: with the left leaf active it ends at the right leaf's inner edge
                // and reaches into the gap by its own width; otherwise it starts at the left
                // leaf's inner edge.
                if (AktywneSkrzydloBD == SkrzydloAktywne.L)
                {
                    TmpPktZ = new Point(PktWstaw.X + L / 2 + SMiedzySkrzydl / 2 - LKatownikDomyk, PktWstaw.Y + H);
                }
                else
                {
                    TmpPktZ = new Point(PktWstaw.X + L / 2 - SMiedzySkrzydl / 2, PktWstaw.Y + H);
                }

                ProfilRamy dom = new KatownikDomykajacy()
                {
                    XWstaw = TmpPktZ.X,
                    DlugoscProfil = H,
                    PrzekrojProfil = ProfilKatownikDomyk,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = LKatownikDomyk,
                    YDolnejKrawedzi = TmpPktZ.Y
                };
                elemBD.AddToList(dom);
            }

            if (NapedBramy == RodzajNapeduBramy.Reczna || (NapedBramy == RodzajNapeduBramy.PodNaped && zamek != RodzajZamka.brak))
            {
                Point PktWstawZamka = new Point(0, 0);
                // zamekPrawej and antabaPoPrawej are both true exactly when the left leaf is
                // active, so the lock and the pull fitting face the same way.
                bool zamekPrawej = false;
                if (AktywneSkrzydloBD == SkrzydloAktywne.L)
                {
                    // The lock goes on the active leaf beside the gap, 24.54 from the gap edge, at
                    // the handle height measured from the bottom.
                    PktWstawZamka = new Point((PktWstaw.X + L / 2 - SMiedzySkrzydl / 2) - 24.54, PktWstaw.Y + H - Hk);
                    zamekPrawej = true;
                }
                else
                {
                    // Mirror of the left case: 24.54 to the right of the right leaf's inner edge.
                    PktWstawZamka = new Point(PktWstaw.X + L / 2 + SMiedzySkrzydl / 2 + 24.54, PktWstaw.Y + H - Hk);
                    zamekPrawej = false;
                }

                Zamek zam = new Zamek()
                {
                    czyElektrozaczep = false,
                    rodzajKlamki = klamka,
                    rodzajZamka = zamek,
                    zamekPoPrawej = zamekPrawej,
                    pktWstawienia = PktWstawZamka
                };
                elemBD.AddToList(zam);

                // A pull fitting is drawn at the lock point only for the Antaba handle type.
                if (klamka == RodzajKlamki.Antaba)
                {
                    Antaba ant = new Antaba()
                    {
                        pktWstawienia = PktWstawZamka,
                        antabaPoPrawej = AktywneSkrzydloBD == SkrzydloAktywne.L
                    };
                    elemBD.AddToList(ant);
                }
            }

            // Hinge covers are 80 wide and full height: the left one starts at XWstawL - DZawias =
            // PktWstaw.X and the right one ends at PktWstaw.X + L, so both sit flush with the
            // opening's edges over the hinge space.
            if (CzyRysowacKatownikMaskujacyBramaDwuskrzydlowa())
            {
                MaskownicaZawiasow kzawl = new MaskownicaZawiasow()
                {
                    XWstaw = XWstawL - DZawias,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H,
                    PrzekrojCeownik = "80x30x2.0",
                    SzerokoscCeownik = 80,
                    RysowacWypelnienie = true
                };
                elemBD.AddToList(kzawl);

                MaskownicaZawiasow kzawp = new MaskownicaZawiasow()
                {
                    XWstaw = XWstawP + DRamy + DZawias - 80,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H,
                    PrzekrojCeownik = "80x30x2.0",
                    SzerokoscCeownik = 80,
                    RysowacWypelnienie = true
                };
                elemBD.AddToList(kzawp);
            }

            // Gates up to 1570 tall place the mailbox at the lower edge of the top rail, taller
            // ones at 1135 plus the box height above the bottom; the shared y is reused here once
            // the fill loops have finished.
            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy sx = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);

                double PktY;
                if (H <= 1570)
                {
                    y = PktWstaw.Y + odsunYGora + DRamy;
                    PktY = y;
                }
                else
                {
                    y = PktWstaw.Y + H - 1135 - sx.GetWysokoscSkrzynki;
                    PktY = y;
                }                

                PktY = y;

                double SzerPola = 0;
                double XWstaw = 0;
                                
                double xSkrzynki = 0;

                // The leaf is chosen from the text of PolozenieSkrzynki: any value whose name
                // contains SL uses the left leaf's opening, and every other value uses the right
                // leaf, starting at XWstawP with width SoP.
                if (PolozenieSkrzynki.ToString().Contains("SL"))
                {
                    XWstaw = XWstawL + DRamy;
                    SzerPola = SoL;
                }
                else
                {
                    XWstaw = XWstawP;
                    SzerPola = SoP;
                }

                // The horizontal position within the chosen opening comes from the base helper for
                // a horizontal pattern.
                xSkrzynki = WyznaczXPolozeniaSkrzynka(XWstaw, sx.GetSzerokoscSkrzynki, SzerPola, RodzajWzoru.poziomy, 0);
                sx.pktWstawienia = new Point(xSkrzynki, PktY);
                sx.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemBD.AddToList(sx);
            }

            return elemBD;
        }

        /// <summary>
        /// Builds one vertical fill channel with equal drawn and real lengths; it doesn't add the
        /// part, so callers pass the result to AddToList.
        /// </summary>
        private CeownikWypelnieniaPionowy RysujCeownikWypelnienia(double XWstaw, double YWstaw, double Dlugosc,double szerokosc, string przekroj)
        {
            CeownikWypelnieniaPionowy cp = new CeownikWypelnieniaPionowy()
            {
                XWstaw = XWstaw,
                YDolnejKrawedzi = YWstaw,
                DlugoscRys = Dlugosc,
                DlugoscRzeczywista = Dlugosc,
                RysowacWypelnienie = true,
                Przekroj = przekroj,
                SzerokoscRys = szerokosc
            };

            return cp;
        }
    }
    
}
