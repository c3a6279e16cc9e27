/*
 * Builds the drawing model of a two-leaf gate filled with horizontal 120-wide slats. The
 * constructor reads the XML parameters, derives the frame sizes, and counts the slats.
 * GetElementKonstrukcji then fills a new ElementKonstrukcji in a fixed order: the left leaf's
 * frame, infill channels, slats and hinges; the right leaf built as a mirror image using negative
 * lengths; then the closing angle, the lock, the hinge covers and the letter box. Everything is
 * passed through base-class fields that LiczParametry and PoliczProfileWypelnienia set and
 * GetElementKonstrukcji reads, so the constructor must have run before any drawing is built.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Poprzeczki;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using ObleTix.Konstrukcje.Pozostale;
using System;
using System.Linq;
using System.Windows;


namespace ObleTix.Wzory.Malachit120
{
    /// <summary>
    /// Gate model for the Malachit120 pattern. The X axis runs left to right from PktWstaw.X across
    /// the full width L. The Y axis grows downwards, so PktWstaw.Y + H is the bottom edge and
    /// subtracting from Y moves a part upwards.
    /// </summary>
    public class BramaDwuskrzydlowa : Malachit120Main
    {
        /// <summary>
        /// Result container, recreated on every GetElementKonstrukcji call. It is passed by ref to
        /// SprawdzPoprawnosc, so that call can replace it.
        /// </summary>
        ElementKonstrukcji elemBD;

        /// <summary>
        /// Vertical distance, set to 185 in LiczParametry, between the top edge and the upper
        /// hinge, and between the bottom edge and the lower hinge.
        /// </summary>
        int odsuniecieZawias;
        /// <summary>
        /// Height of the extra drive crossbar, set to 120 in LiczParametry, which equals one slat
        /// width (szerProfilWyp). The crossbar can therefore take the place of exactly one slat.
        /// </summary>
        int DPoprzeczkiPodNaped;


        /// <summary>
        /// The order matters: LiczParametry needs the decoded H, L and drive settings, and
        /// PoliczProfileWypelnienia reads the DRamy that LiczParametry chose.
        /// PoliczProfileWypelnienia is called twice, once for each tuple item; each call sets o1
        /// and rozstaw again to the same values.
        /// </summary>
        public BramaDwuskrzydlowa(object xml)
        {
            DekodujParametryXML(xml);
            LiczParametry();
            ilPret = PoliczProfileWypelnienia().Item1;
            ilPretNiestandardowych = PoliczProfileWypelnienia().Item2;
        }


        /// <summary>
        /// Derives every dimension the drawing uses from H, L and the drive and lock choices,
        /// writing them into base-class fields. The values depend on one another, so later
        /// statements rely on earlier ones; for example, SsL needs SMiedzySkrzydl and DZawias, and
        /// SoL needs DRamy.
        /// </summary>
        private void LiczParametry()
        {
            szerCeownik = 35;
            odsunYDol = 5;
            odsunYGora = 5; 
            szerProfilWyp = 120f;
            rozstaw = 20;

            WyznaczRodzajZawiasowBDWzoryPoziome();

            // The frame becomes heavier for wide or tall gates. For example, H = 1500 with L =
            // 5200 gives 40, while H = 1800 with L = 5200 gives 50. Any L above 5500 always gives
            // 50.
            if (H <= 1690 && L <= 5500 || (H > 1690 && L <= 5000))
            {
                DRamy = 40;
                PrzekrojKonstrukcji = "40x40x2.0";
            }
            else
            {
                DRamy = 50;
                PrzekrojKonstrukcji = "50x50x2.0";
            }

            // The bottom rail gets the same width as the other frame profiles. Several Y sums
            // below mix DRamy and DRamyDol, and they agree only because of this assignment.
            DRamyDol = DRamy;

            // How far each slat end goes into its channel. It is added twice to the real slat
            // length.
            wsuniecieProfliWyp = 30;

            odsuniecieZawias = 185;
            

            SMiedzySkrzydl = ZwrocWielkoscOdstepuMiedzySkrzydlamiBramy();

            DZawias = GetPrzestrzenNaZawias();

            // Each leaf takes half the width, minus half the gap between the leaves and the hinge
            // space at its outer edge. For example, L = 4000 with a gap of 20 and a hinge space of
            // 30 gives 2000 - 10 - 30 = 1960. With DRamy = 40, SoL is then 1960 - 80 = 1880.
            SsL = L / 2 - SMiedzySkrzydl / 2 - DZawias;
            SsP = SsL;

            // Clear opening of a leaf between its two vertical frame profiles.
            SoL = SsL - DRamy * 2;
            SoP = SoL;

            // Hk is the handle height measured up from the bottom edge. For H = 1000 it is 940 -
            // 210 = 730. From 1210 up to 1690 (exclusive) it is 1020, and from 1690 on it is 1110.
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

            // The same condition, negated, later chooses the plain closing angle instead of the
            // cut one. Naped, or PodNaped without a lock, gives a 30-wide angle; the other cases
            // give a 50-wide angle whose profile name follows the frame width.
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

            DPoprzeczkiPodNaped = 120;

            // Sets the number of infill fields per leaf. One field spans the whole leaf opening.
            ilePol = 1;
            szerPola = SoL;

            // Above 5000 the opening is split by a vertical reinforcing profile into two equal
            // fields. For example, SoL = 2300 with DRamy = 50 gives 1150 - 25 = 1125, and 1125 +
            // 50 + 1125 = 2300.
            if (L > 5000)
            {
                ilePol = 2;
                szerPola = SoL / 2 - DRamy / 2;
            }
        }

        /// <summary>
        /// Sets the bottom offset o1 of the first slat (30, or 20 with the 50 frame) and the gap
        /// between slats (20). It then returns the pair from PoliczMalachit_120: Item1 is stored as
        /// the standard slat count and Item2 as the non-standard count.
        /// </summary>
        private (int, int) PoliczProfileWypelnienia()
        {
            o1 = 30;
            rozstaw = 20;

            if (DRamy == 50)
            {
                o1 = 20;
            }

            return PoliczMalachit_120(o1, rozstaw, TypElementu.BramaDwuskrzydlowa);
        }


        /// <summary>
        /// Builds and returns the complete gate drawing. If SprawdzPoprawnosc fails, it returns
        /// early with only the slat count and the RysujDoIndywidualnegoOpracowania output.
        /// </summary>
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemBD = new ElementKonstrukcji();

            // If there are no standard slats, the non-standard count is used instead. With a drive
            // one slat is dropped, because the drive crossbar takes the place of the third slat.
            // For example, 10 slats with a drive become 9 drawn slats plus the crossbar.
            int ilPretCalk = ilPret;
            if (ilPret == 0 && ilPretNiestandardowych != 0)
            {
                ilPretCalk = ilPretNiestandardowych;
            }
            if (NapedBramy != RodzajNapeduBramy.Reczna)
            {
                ilPretCalk -= 1;
            }

            // The count is stored before validation, so the early return below still carries it.
            DodajWartoscDoSlownikaZmienneElementy(elemBD, ZmienneElementy.IlePretow, ilPretCalk);

            if (!SprawdzPoprawnosc(ref elemBD))
            {
                elemBD.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemBD;
            }

            double YWstawPopPoz = PktWstaw.Y + H - 405;
            double YWstaw = 0;

            if (NapedBramy != RodzajNapeduBramy.Reczna)
            {
                // Top edge of the drive crossbar band. Starting from the first slat's bottom edge,
                // it goes up two slat pitches to where the third slat's bottom edge would be, then
                // up half a slat and half a crossbar. With DPoprzeczkiPodNaped = 120 the band
                // therefore covers exactly that slat's strip. For example, with DRamy 40, o1 30
                // and odsunYDol 5, the first slat is at Y+H-75 and the band runs from Y+H-475 to
                // Y+H-355.
                YWstawPopPoz = PktWstaw.Y  + H - odsunYDol - DRamy - o1 - 2 * (rozstaw + szerProfilWyp) - szerProfilWyp/2 - DPoprzeczkiPodNaped / 2;
            }

            // Left edge of the left leaf's outer vertical profile, placed just after the hinge
            // space.
            double Xstawy = PktWstaw.X + DZawias;


            ProfilRamy profilRamyZew_SL = new ProfilZewSL()
            {
                XWstaw = Xstawy,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H,
            };
            elemBD.AddToList(profilRamyZew_SL);

            // Sits so that the leaf ends at Xstawy + SsL, because DRamy + SoL + DRamy = SsL.
            ProfilRamy profilRamyWew_SL = new ProfilWewSL()
            {
                XWstaw = Xstawy + DRamy + SoL,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };
            elemBD.AddToList(profilRamyWew_SL);

            ProfilRamy profilRamyGorny_SL = new ProfilGornySL()
            {
                XWstaw = Xstawy + DRamy,
                DlugoscProfil = SoL,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy,
            };
            elemBD.AddToList(profilRamyGorny_SL);

            ProfilRamy profilDolnySL = new ProfilDolnySL()
            {
                XWstaw = Xstawy + DRamy,
                DlugoscProfil = SoL,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamyDol,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol,
            };
            elemBD.AddToList(profilDolnySL);

            // The vertical reinforcing profile between the two fields sits right after the first
            // field.
            if (ilePol > 1)
            {
                ProfilRamyPionowy profilwzmacniajacy = new ProfilRamyPionowyWzmacniajacySL()
                {
                    XWstaw = Xstawy + DRamy + szerPola,
                    DlugoscProfil = Hprofile,
                    PrzekrojProfil = PrzekrojKonstrukcji,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy,
                    YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol - DRamyDol
                };
                elemBD.AddToList(profilwzmacniajacy);
            }

            // Left edge of the current field. It moves right by a field plus a reinforcing profile
            // on each pass.
            double Xwew = Xstawy + DRamy;
            for (int j = 0; j < ilePol; j++)
            {
                //wstawienie profili poziomych
                
                if (NapedBramy != RodzajNapeduBramy.Reczna)
                {
                    // The crossbar spans only the current field, at the band computed above.
                    Poprzeczka poprzeczka = new PoprzeczkaDodatkowa() 
                    {
                        Dp = szerPola,
                        Gp = DPoprzeczkiPodNaped,
                        X = Xwew,
                        wysokoscMontazu = YWstawPopPoz,
                        RysowacWypelnienie = true,
                        PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
                    };
                    elemBD.AddToList(poprzeczka);
                }

                //ceowniki wypełnienia obrys
                if (NapedBramy == RodzajNapeduBramy.Reczna)
                {
                    // Channel on the field's left side, spanning the full profile height Hprofile
                    // from the bottom rail's top edge.
                    CeownikWypelnieniaPionowy ceownikWypelnienia = RysujCeownikWypelnienia(Xwew, PktWstaw.Y + H - odsunYDol - DRamyDol, Hprofile, szerCeownik, "Ceownik 35x35 + Ceownik 25x20");
                    elemBD.AddToList(ceownikWypelnienia);
                }
                else
                {
                    // With a drive the channel is split in two around the crossbar band. The lower
                    // part runs from the bottom rail up to the band's lower edge (YWstawPopPoz +
                    // DPoprzeczkiPodNaped); in the example above it is (Y+H-45) - (Y+H-355) = 310
                    // long. The upper part starts at the band's top edge.
                    CeownikWypelnieniaPionowy ceownikWypelnienia = RysujCeownikWypelnienia(Xwew, PktWstaw.Y + H - odsunYDol - DRamyDol, PktWstaw.Y + H - odsunYDol - DRamyDol - (YWstawPopPoz + DPoprzeczkiPodNaped), szerCeownik, "Ceownik 35x35 + Ceownik 25x20");
                    elemBD.AddToList(ceownikWypelnienia);
                    CeownikWypelnieniaPionowy ceownikWypelnienia2 = RysujCeownikWypelnienia(Xwew, YWstawPopPoz, Hprofile - o1 - 2 * (rozstaw + szerProfilWyp) - szerProfilWyp / 2 - DPoprzeczkiPodNaped / 2, szerCeownik, "Ceownik 35x35 + Ceownik 25x20");
                    elemBD.AddToList(ceownikWypelnienia2);
                }

                if (NapedBramy == RodzajNapeduBramy.Reczna)
                {
                    // Channel on the field's right side, placed against the field's right end.
                    CeownikWypelnieniaPionowy ceownikWypelnienia = RysujCeownikWypelnienia(Xwew + szerPola - szerCeownik, PktWstaw.Y + H - odsunYDol - DRamyDol, Hprofile, szerCeownik, "Ceownik 35x35 + Ceownik 25x20");
                    elemBD.AddToList(ceownikWypelnienia);
                }
                else
                {
                    CeownikWypelnieniaPionowy ceownikWypelnienia = RysujCeownikWypelnienia(Xwew + szerPola - szerCeownik, PktWstaw.Y + H - odsunYDol - DRamyDol, PktWstaw.Y + H - odsunYDol - DRamyDol - (YWstawPopPoz + DPoprzeczkiPodNaped), szerCeownik, "Ceownik 35x35 + Ceownik 25x20");
                    elemBD.AddToList(ceownikWypelnienia);
                    CeownikWypelnieniaPionowy ceownikWypelnienia2 = RysujCeownikWypelnienia(Xwew + szerPola - szerCeownik, YWstawPopPoz, Hprofile - o1 - 2 * (rozstaw + szerProfilWyp) - szerProfilWyp / 2 - DPoprzeczkiPodNaped / 2, szerCeownik, "Ceownik 35x35 + Ceownik 25x20");
                    elemBD.AddToList(ceownikWypelnienia2);
                }

                // Slats are drawn only when there are no non-standard slats. Otherwise the count
                // is stored, but no slat is drawn for any field.
                YWstaw = 0;
                if (ilPretNiestandardowych == 0)
                {
                    for (int i = 0; i < ilPretCalk; i++)
                    {
                        // The first slat sits o1 above the bottom rail's top edge. Each next slat
                        // moves up one pitch of rozstaw + szerProfilWyp = 140.
                        if (i == 0)
                            YWstaw = PktWstaw.Y + H - odsunYDol - DRamyDol - o1;
                        else
                            YWstaw -= rozstaw + szerProfilWyp;

                        // With a drive, an extra pitch before the third slat leaves the crossbar
                        // band free. The gap to the crossbar stays at 20 on both sides.
                        if (NapedBramy != RodzajNapeduBramy.Reczna && i == 2)
                        {
                            YWstaw -= rozstaw + szerProfilWyp;
                        }

                        KsztaltownikPoziomy ksztaltownikWypelnienia = new KsztaltownikPoziomy();

                        // With contrasting channels and as many channels as slats, every slat is
                        // drawn dark gray.
                        if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && ilPretCalk == IloscCeownikow)
                        {
                            ksztaltownikWypelnienia = new KsztaltownikPoziomy()
                            {
                                XWstaw = Xwew + szerCeownik,
                                YDolnejKrawedzi = YWstaw,
                                DlugoscKszt = szerPola - (2 * szerCeownik),
                                DlugoscRzeczywista = szerPola - (2 * szerCeownik) + 2 * wsuniecieProfliWyp,
                                Przekroj = "120x20x1.2",
                                RysowacWypelnienie = true,
                                SzerokoscKszt = szerProfilWyp,
                                Kolor = System.Windows.Media.Brushes.DarkGray
                            };
                        }
                        else if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && (i > ilPretCalk - 2 - IloscCeownikow && i < ilPretCalk - 1))
                        {
                            ksztaltownikWypelnienia = new KsztaltownikPoziomy()
                            {
                                XWstaw = Xwew + szerCeownik,
                                YDolnejKrawedzi = YWstaw,
                                DlugoscKszt = szerPola - (2 * szerCeownik),
                                DlugoscRzeczywista = szerPola - (2 * szerCeownik) + 2 * wsuniecieProfliWyp,
                                Przekroj = "120x20x1.2",
                                RysowacWypelnienie = true,
                                SzerokoscKszt = szerProfilWyp,
                                Kolor = System.Windows.Media.Brushes.DarkGray
                            };
                        }
                        else
                        {
                            // The drawn length fits between the two channels. The real length adds
                            // both end insertions. For example, a field of 1880 gives 1810 drawn
                            // and 1870 real.
                            ksztaltownikWypelnienia = new KsztaltownikPoziomy()
                            {
                                XWstaw = Xwew + szerCeownik,
                                YDolnejKrawedzi = YWstaw,
                                DlugoscKszt = szerPola - (2 * szerCeownik),
                                DlugoscRzeczywista = szerPola - (2 * szerCeownik) + 2 * wsuniecieProfliWyp,
                                Przekroj = "120x20x1.2",
                                RysowacWypelnienie = true,
                                SzerokoscKszt = szerProfilWyp,
                            };
                        }

                        elemBD.AddToList(ksztaltownikWypelnienia);
                    }
                }
                // Skips the field just drawn and the reinforcing profile after it, so the second
                // field starts at Xstawy + DRamy + szerPola + DRamy.
                Xwew += szerPola + DRamy;
            }

            Point pktZawias1 = new Point(0, 0);
            Point pktZawias2 = new Point(0, 0);
            Point pktZawias3 = new Point(0, 0);

            // Hinge X starts at the gate's left edge. It is shifted past the 20-wide mounting
            // channel, or to the leaf edge for zawiasy180.
            double Xzaw = PktWstaw.X;

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                Xzaw += 20f;
            }

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
            {
                Xzaw += DZawias;
            }

            // The upper and lower hinges are 185 from the top and the bottom. The optional third
            // hinge sits 360 below the upper one, at Y + 545.
            pktZawias1 = new Point(Xzaw, PktWstaw.Y + odsuniecieZawias);
            pktZawias2 = new Point(Xzaw, PktWstaw.Y + H - odsuniecieZawias);
            pktZawias3 = new Point(Xzaw, PktWstaw.Y + odsuniecieZawias + 360);

            Zawias zawias1 = new Zawias()
            {
                pktWstawienia = pktZawias1,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = false,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = CzyZawiasWspawany
            };
            elemBD.AddToList(zawias1);

            // Glued hinges get an anchor at the same point as each hinge.
            if(typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kotwa1 = new Kotwa()
                {
                    PktWstawienia = pktZawias1,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false
                };
                elemBD.AddToList(kotwa1);
            }

            Zawias zawias2 = new Zawias()
            {
                pktWstawienia = pktZawias2,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = false,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = CzyZawiasWspawany
            };
            elemBD.AddToList(zawias2);

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kotwa1 = new Kotwa()
                {
                    PktWstawienia = pktZawias2,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false
                };
                elemBD.AddToList(kotwa1);
            }

            // A third hinge is added only when the gate is both taller than 1670 and wider than
            // 5500. Those gates always use the 50 frame.
            if (H > 1670 && L > 5500)
            {
                Zawias zawias3 = new Zawias()
                {
                    pktWstawienia = pktZawias3,
                    typMontazu = typMontazuFurtkaBrama,
                    rodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = false,
                    KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                    PrzestrzenNaZawias = DZawias,
                    ZawiasWspawany = CzyZawiasWspawany
                };
                elemBD.AddToList(zawias3);

                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
                {
                    Kotwa kotwa1 = new Kotwa()
                    {
                        PktWstawienia = pktZawias3,
                        RodzajZawiasu = rodzajZawiasow,
                        ZawiasyPrawe = false
                    };
                    elemBD.AddToList(kotwa1);
                }
            }

            // Left edge of the right leaf's outer vertical profile, at the far right minus the
            // hinge space. The right leaf's rails, crossbars and slats are drawn leftwards from
            // here, using negative lengths.
            double Xstawz = PktWstaw.X + L - DZawias - DRamy;


            ProfilRamy profilZew_SP = new ProfilZewSP()
            {
                XWstaw = Xstawz,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H,
            };
            elemBD.AddToList(profilZew_SP);

            ProfilRamy profilWew_SP = new ProfilWewSP()
            {
                XWstaw = Xstawz + DRamy - SsP,
                DlugoscProfil = H,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H
            };
            elemBD.AddToList(profilWew_SP);

            ProfilRamy profilRamyGorny_SP = new ProfilGornySP()
            {
                XWstaw = Xstawz,
                DlugoscProfil = -SoP,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy,
            };
            elemBD.AddToList(profilRamyGorny_SP);

            ProfilRamy profilDolnySP = new ProfilDolnySP()
            {
                XWstaw = Xstawz,
                DlugoscProfil = -SoP,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamyDol,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol,
            };
            elemBD.AddToList(profilDolnySP);

            if (ilePol > 1)
            {
                // Mirror of the left reinforcing profile: one field plus one profile width to the
                // left of Xstawz.
                ProfilRamyPionowy profilwzmacniajacy = new ProfilRamyPionowyWzmacniajacySP()
                {
                    XWstaw = Xstawz - szerPola - DRamy,
                    DlugoscProfil = Hprofile,
                    PrzekrojProfil = PrzekrojKonstrukcji,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy,
                    YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol - DRamyDol
                };
                elemBD.AddToList(profilwzmacniajacy);
            }

            // Right edge of the current right-leaf field. It moves left by a field plus a
            // reinforcing profile on each pass.
            double Xwewz = Xstawz;
            for (int j = 0; j < ilePol; j++)
            {
                if (NapedBramy != RodzajNapeduBramy.Reczna)
                {
                    Poprzeczka poprzeczka = new PoprzeczkaDodatkowa()
                    {
                        Dp = -szerPola,
                        Gp = DPoprzeczkiPodNaped,
                        X = Xwewz,
                        wysokoscMontazu = YWstawPopPoz,
                        RysowacWypelnienie = true,
                        PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji
                    };
                    elemBD.AddToList(poprzeczka);
                }


                //ceowniki wypełnienia obrys
                if (NapedBramy == RodzajNapeduBramy.Reczna)
                {
                    // Channels mirror the left leaf. One is placed szerCeownik left of the field's
                    // right end, and the other at the field's left end.
                    CeownikWypelnieniaPionowy ceownikWypelnienia = RysujCeownikWypelnienia(Xwewz - szerCeownik, PktWstaw.Y + H - odsunYDol - DRamyDol, Hprofile, szerCeownik, "Ceownik 35x35 + Ceownik 25x20");
                    elemBD.AddToList(ceownikWypelnienia);
                }
                else
                {
                    CeownikWypelnieniaPionowy ceownikWypelnienia = RysujCeownikWypelnienia(Xwewz - szerCeownik, PktWstaw.Y + H - odsunYDol - DRamyDol, PktWstaw.Y + H - odsunYDol - DRamyDol - (YWstawPopPoz + DPoprzeczkiPodNaped), szerCeownik, "Ceownik 35x35 + Ceownik 25x20");
                    elemBD.AddToList(ceownikWypelnienia);
                    CeownikWypelnieniaPionowy ceownikWypelnienia2 = RysujCeownikWypelnienia(Xwewz - szerCeownik, YWstawPopPoz, Hprofile - o1 - 2 * (rozstaw + szerProfilWyp) - szerProfilWyp / 2 - DPoprzeczkiPodNaped / 2, szerCeownik, "Ceownik 35x35 + Ceownik 25x20");
                    elemBD.AddToList(ceownikWypelnienia2);
                }

                if (NapedBramy == RodzajNapeduBramy.Reczna)
                {
                    CeownikWypelnieniaPionowy ceownikWypelnienia = RysujCeownikWypelnienia(Xwewz - szerPola, PktWstaw.Y + H - odsunYDol - DRamyDol, Hprofile, szerCeownik, "Ceownik 35x35 + Ceownik 25x20");
                    elemBD.AddToList(ceownikWypelnienia);
                }
                else
                {
                    CeownikWypelnieniaPionowy ceownikWypelnienia = RysujCeownikWypelnienia(Xwewz - szerPola, PktWstaw.Y + H - odsunYDol - DRamyDol, PktWstaw.Y + H - odsunYDol - DRamyDol - (YWstawPopPoz + DPoprzeczkiPodNaped), szerCeownik, "Ceownik 35x35 + Ceownik 25x20");
                    elemBD.AddToList(ceownikWypelnienia);
                    CeownikWypelnieniaPionowy ceownikWypelnienia2 = RysujCeownikWypelnienia(Xwewz - szerPola, YWstawPopPoz, Hprofile - o1 - 2 * (rozstaw + szerProfilWyp) - szerProfilWyp / 2 - DPoprzeczkiPodNaped / 2, szerCeownik, "Ceownik 35x35 + Ceownik 25x20");
                    elemBD.AddToList(ceownikWypelnienia2);
                }

                YWstaw = 0;
                if (ilPretNiestandardowych == 0)
                {
                    // Same vertical layout as the left leaf, so the slats of both leaves line up,
                    // and the drive skip happens at the same height.
                    for (int i = 0; i < ilPretCalk; i++)
                    {
                        if (i == 0)
                            YWstaw = PktWstaw.Y + H - odsunYDol - DRamyDol - o1;
                        else
                            YWstaw -= rozstaw + szerProfilWyp;

                        if (NapedBramy != RodzajNapeduBramy.Reczna && i == 2)
                        {
                            YWstaw -= rozstaw + szerProfilWyp;
                        }

                        KsztaltownikPoziomy ksztaltownikWypelnienia = new KsztaltownikPoziomy();

                        if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && (ilPretCalk == IloscCeownikow))
                        {
                            ksztaltownikWypelnienia = new KsztaltownikPoziomy()
                            {
                                XWstaw = Xwewz - szerCeownik,
                                YDolnejKrawedzi = YWstaw,
                                DlugoscKszt = -(szerPola - (2 * szerCeownik)),
                                DlugoscRzeczywista = szerPola - (2 * szerCeownik) + 2 * wsuniecieProfliWyp,
                                Przekroj = "120x20x1.2",
                                RysowacWypelnienie = true,
                                SzerokoscKszt = szerProfilWyp,
                                Kolor = System.Windows.Media.Brushes.DarkGray
                            };
                        }
                        else if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && i < ilPretCalk - 1 && i > ilPretCalk - 2 - IloscCeownikow)
                        {
                            ksztaltownikWypelnienia = new KsztaltownikPoziomy()
                            {
                                XWstaw = Xwewz - szerCeownik,
                                YDolnejKrawedzi = YWstaw,
                                DlugoscKszt = -(szerPola - (2 * szerCeownik)),
                                DlugoscRzeczywista = szerPola - (2 * szerCeownik) + 2 * wsuniecieProfliWyp,
                                Przekroj = "120x20x1.2",
                                RysowacWypelnienie = true,
                                SzerokoscKszt = szerProfilWyp,
                                Kolor = System.Windows.Media.Brushes.DarkGray
                            };
                        }
                        else
                        {
                            ksztaltownikWypelnienia = new KsztaltownikPoziomy()
                            {
                                XWstaw = Xwewz - szerCeownik,
                                YDolnejKrawedzi = YWstaw,
                                DlugoscKszt = -(szerPola - (2 * szerCeownik)),
                                DlugoscRzeczywista = szerPola - (2 * szerCeownik) + 2 * wsuniecieProfliWyp,
                                Przekroj = "120x20x1.2",
                                RysowacWypelnienie = true,
                                SzerokoscKszt = szerProfilWyp,
                            };
                        }

                        elemBD.AddToList(ksztaltownikWypelnienia);
                    }
                }

                Xwewz -= szerPola + DRamy;
            }

            Point pktZawias1z = new Point(0, 0);
            Point pktZawias2z = new Point(0, 0);
            Point pktZawias3z = new Point(0, 0);

            // Right-leaf hinges mirror the left ones, measured inwards from X + L, and are marked
            // ZawiasyPrawe.
            double XzawPoziomo = PktWstaw.X + L;

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                XzawPoziomo -= 20f;
            }

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
            {
                XzawPoziomo -= DZawias;
            }

            pktZawias1z = new Point(XzawPoziomo, PktWstaw.Y + odsuniecieZawias);
            pktZawias2z = new Point(XzawPoziomo, PktWstaw.Y + H - odsuniecieZawias);
            pktZawias3z = new Point(XzawPoziomo, PktWstaw.Y + odsuniecieZawias + 360);

            Zawias zawias1z = new Zawias()
            {
                pktWstawienia = pktZawias1z,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = true,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = CzyZawiasWspawany
            };
            elemBD.AddToList(zawias1z);

            if(typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kotwa1 = new Kotwa()
                {
                    PktWstawienia = pktZawias1z,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true
                };
                elemBD.AddToList(kotwa1);
            }

            Zawias zawias2z = new Zawias()
            {
                pktWstawienia = pktZawias2z,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = true,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
                ZawiasWspawany = CzyZawiasWspawany
            };
            elemBD.AddToList(zawias2z);

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kotwa1 = new Kotwa()
                {
                    PktWstawienia = pktZawias2z,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true
                };
                elemBD.AddToList(kotwa1);
            }

            // Uses the same size rule as the left leaf, so both leaves always have the same number
            // of hinges.
            if (H > 1670 && L > 5500)
            {
                Zawias zawias3z = new Zawias()
                {
                    pktWstawienia = pktZawias3z,
                    typMontazu = typMontazuFurtkaBrama,
                    rodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = true,
                    KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                    PrzestrzenNaZawias = DZawias,
                    ZawiasWspawany = CzyZawiasWspawany
                };
                elemBD.AddToList(zawias3z);

                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
                {
                    Kotwa kotwa1 = new Kotwa()
                    {
                        PktWstawienia = pktZawias3z,
                        RodzajZawiasu = rodzajZawiasow,
                        ZawiasyPrawe = true
                    };
                    elemBD.AddToList(kotwa1);
                }
            }

            // Full-height mounting channels, 20 wide, at both outer edges. The hinge X shift of 20
            // above matches their width.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                CeownikMontazowyZawias ceownikMontazowyL = new CeownikMontazowyZawias()
                {
                    XWstaw = PktWstaw.X,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemBD.AddToList(ceownikMontazowyL);


                CeownikMontazowyZawias ceownikMontazowyP = new CeownikMontazowyZawias()
                {
                    XWstaw = PktWstaw.X + L - 20f,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemBD.AddToList(ceownikMontazowyP);
            }


            // Manual gates, and PodNaped gates with a lock, get the 50-wide cut closing angle at
            // the inner edge of a leaf. When the left leaf is active, it is placed at the right
            // leaf's inner edge (X + L/2 + half gap); otherwise it is placed at the left leaf's
            // inner edge.
            if (NapedBramy == RodzajNapeduBramy.Reczna || (NapedBramy == RodzajNapeduBramy.PodNaped && zamek != RodzajZamka.brak))
            {
                KatownikDomykajacyWyciety katownikDomykajacyWyciety = new KatownikDomykajacyWyciety()
                {
                    XWstaw = AktywneSkrzydloBD == SkrzydloAktywne.L ? Xstawz + DRamy - SsP : Xstawy + SsL,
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
                // Other drive cases get the plain 30-wide angle, which reaches from one leaf's
                // inner edge into the gap. With the left leaf active, it ends at X + L/2 + half
                // gap; otherwise it starts at X + L/2 - half gap.
                Point ptKatownik = new Point();
                if (AktywneSkrzydloBD == SkrzydloAktywne.L)
                {
                    ptKatownik = new Point(PktWstaw.X + L / 2 + SMiedzySkrzydl / 2 - LKatownikDomyk, PktWstaw.Y + H);
                }
                else
                {
                    ptKatownik = new Point(PktWstaw.X + L / 2 - SMiedzySkrzydl / 2, PktWstaw.Y + H);
                }

                ProfilRamy profilRamyKatownikDomykajacy = new KatownikDomykajacy()
                {
                    XWstaw = ptKatownik.X,
                    DlugoscProfil = H,
                    PrzekrojProfil = ProfilKatownikDomyk,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = LKatownikDomyk,
                    YDolnejKrawedzi = ptKatownik.Y,
                };
                elemBD.AddToList(profilRamyKatownikDomykajacy);
            }

            // The lock is drawn under the same condition as the cut angle. Its Y is Hk above the
            // bottom edge, and its X is offset 24.54 outward from the gap edge of the active leaf.
            if (NapedBramy == RodzajNapeduBramy.Reczna || (NapedBramy == RodzajNapeduBramy.PodNaped && zamek != RodzajZamka.brak))
            {
                Point ptZamek = new Point(0, 0);
                bool zamekPoPrawej = false;
                if (AktywneSkrzydloBD == SkrzydloAktywne.L)
                {
                    ptZamek = new Point(PktWstaw.X + L / 2 - SMiedzySkrzydl / 2 - 24.54, PktWstaw.Y + H - Hk);
                    zamekPoPrawej = true;
                }
                else
                {
                    ptZamek = new Point(PktWstaw.X + L / 2 + SMiedzySkrzydl / 2 + 24.54, PktWstaw.Y + H - Hk);
                    zamekPoPrawej = false;
                }
                //rysowanie zamka
                Zamek zamekBramy = new Zamek()
                {
                    czyElektrozaczep = false,
                    rodzajKlamki = klamka,
                    rodzajZamka = zamek,
                    zamekPoPrawej = zamekPoPrawej,
                    pktWstawienia = ptZamek
                };
                elemBD.AddToList(zamekBramy);

                // An Antaba handle reuses the lock point and follows the same side as the lock.
                if (klamka == RodzajKlamki.Antaba)
                {
                    Antaba antaba = new Antaba()
                    {
                        pktWstawienia = ptZamek,
                        antabaPoPrawej = AktywneSkrzydloBD == SkrzydloAktywne.L
                    };
                    elemBD.AddToList(antaba);
                }
            }

            // Two 80-wide covers over the hinge area. The left one starts at X, because Xstawy -
            // DZawias = PktWstaw.X. The right one ends at X + L, because Xstawz + DRamy + DZawias
            // = X + L.
            if (CzyRysowacKatownikMaskujacyBramaDwuskrzydlowa())
            {
                //rysowanie pionowego katownika na paczkę zawiasów od zewnątrz bramy
                MaskownicaZawiasow maskownicaZawiasowL = new MaskownicaZawiasow()
                {
                    XWstaw = Xstawy - DZawias,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H,
                    PrzekrojCeownik = "80x30x2.0",
                    SzerokoscCeownik = 80,
                    RysowacWypelnienie = true
                };
                elemBD.AddToList(maskownicaZawiasowL);

                MaskownicaZawiasow maskownicaZawiasowP = new MaskownicaZawiasow()
                {
                    XWstaw = Xstawz + (DRamy + DZawias) - 80,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H,
                    PrzekrojCeownik = "80x30x2.0",
                    SzerokoscCeownik = 80,
                    RysowacWypelnienie = true
                };
                elemBD.AddToList(maskownicaZawiasowP);
            }


            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                //rysowanie skrzynki pocztowej

                SkrzynkaNaListy skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);

                double wstawienieSkrzynkiY = 0;
                double wstawienieSkrzynkiX = 0;
                double ramaLewaX = 0;
                double ramaLewaDl = 0;

                // Gates up to 1600 high place the box right under the top rail. Taller gates place
                // it one box height above a height of nine slats and eight gaps from the first
                // slat. For example, DRamy 50 and o1 20 give Y + H - 1315 - box height. This sum
                // does not include the drive skip.
                if (H <= 1600)
                {
                    double Y1z = PktWstaw.Y + odsunYGora + DRamy;
                    wstawienieSkrzynkiY = Y1z;
                }
                else
                {
                    double Y2z = PktWstaw.Y + H - odsunYDol - DRamy - o1 - (8 * rozstaw) - (9 * szerProfilWyp) - skrzynka.GetWysokoscSkrzynki;
                    wstawienieSkrzynkiY = Y2z;
                }

                // A position name containing "SL" selects the left leaf's opening, which starts at
                // its left end. Otherwise the right leaf's opening is passed with Xstawz, which is
                // that opening's right end, together with SoP.
                if (PolozenieSkrzynki.ToString().Contains("SL"))
                {
                    ramaLewaX = Xstawy + DRamy;
                    ramaLewaDl =  SoL;
                }
                else
                {
                    ramaLewaX = Xstawz;
                    ramaLewaDl = SoP;
                }
                wstawienieSkrzynkiX = WyznaczXPolozeniaSkrzynka(ramaLewaX, skrzynka.GetSzerokoscSkrzynki, ramaLewaDl, RodzajWzoru.poziomy, 0);


                skrzynka.pktWstawienia = new Point(wstawienieSkrzynkiX, wstawienieSkrzynkiY);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemBD.AddToList(skrzynka);
            }

            return elemBD;
        }

        /// <summary>
        /// Wraps one vertical infill channel, using the same value for the drawn and the real
        /// length. The profile name is always the combined channel text that callers pass.
        /// </summary>
        private CeownikWypelnieniaPionowy RysujCeownikWypelnienia(double XWstaw, double YWstaw, double Dlugosc, double szerokosc, string przekroj)
        {
            return new CeownikWypelnieniaPionowy()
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
