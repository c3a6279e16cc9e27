/*
 * Builds the drawing and parts list for a gate with horizontal infill as one ElementKonstrukcji.
 * The constructor reads the XML parameters, then derives the frame dimensions, lock height, handle
 * size and the number of infill strips, in that order, because each step reads fields the previous
 * one set. GetElementKonstrukcji then uses those values to add, in turn, the frame, the vertical
 * channels, the strips and profiles, any mounting channels, hinges, anchors, lock, handle, catch,
 * masking angle and letterbox. Y grows downward: PktWstaw.Y is the top edge and PktWstaw.Y + H is
 * the bottom edge.
 */
using System.Windows;
using System.Windows.Media;
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;

namespace ObleTix.Wzory.TrawertynMXPlus
{
    /// <summary>
    /// Each instance describes one gate, and the base class carries its input parameters.
    /// GetElementKonstrukcji rebuilds the element list on every call but relies on the counts and
    /// offsets fixed once in the constructor.
    /// </summary>
    internal class Furtka : TrawertynMXPlusMain
    {
        /// <summary>
        /// Element being filled by the current GetElementKonstrukcji call; it is replaced at the
        /// start of each call.
        /// </summary>
        private ElementKonstrukcji elemFurtka;

        /// <summary>
        /// Set by PoliczTasmyWypelnienia when the leftover height is not exactly 180. It makes the
        /// strip loop resize the first strip and shift the others.
        /// </summary>
        private bool niestandardowaWysokosc;

        /// <summary>
        /// Remainder of (Hprofile - 2 * o1) divided by the 220 mm strip pitch. It is kept after
        /// counting because the strip loop uses it to absorb the leftover height.
        /// </summary>
        private dynamic modulo;

        /// <summary>
        /// Handle size picked from H in LiczParametry and passed to the Antaba element when that
        /// handle type is chosen.
        /// </summary>
        private RodzajAntaba antaba;

        /// <summary>
        /// Distance of each hinge from the top edge, and of the lower hinge from the bottom edge.
        /// </summary>
        private int odsuniecieZawias;

        /// <summary>
        /// From this height up, one strip is removed and three pattern profiles are drawn instead.
        /// </summary>
        private readonly int MinimalnaWysokoscFurtkiZProfilamiWeWzorze = 730;

        /// <summary>
        /// The order matters: the XML must be decoded before H, L and the mounting type are read,
        /// and LiczParametry must run before the strip count, which uses DRamy, the offsets and the
        /// pitch.
        /// </summary>
        public Furtka(object xml)
        {
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczTasmyWypelnienia();
        }

        /// <summary>
        /// Fixes the frame constants, finds the clear width So between the posts, the lock height
        /// Hk measured up from the bottom edge, and the handle size.
        /// </summary>
        private void LiczParametry()
        {
            szerCeownik = 35;
            odsunYDol = 5;
            odsunYGora = 5;
            szerTasmy = 30;
            szerProfilWyp = 200;
            rozstaw = 20;

            WyznaczRodzajZawiasowFurtkaWzoryPoziome();

            DRamy = 40;
            // DZawias and DZamek are the side gaps for the hinges and the lock. Every later X
            // position is offset by one of them.
            DZawias = GetPrzestrzenNaZawias();
            DZamek = GetPrzestrzenNaZderzakFurtka();
            // Example with assumed gaps: for L = 1000, DZawias = 30 and DZamek = 30, So = 1000 -
            // (30 + 30 + 80) = 860.
            So = L - (DZamek + DZawias + 2 * DRamy); // odległość pomiędzy słupkami ramy furtki
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                // With mounting channels So loses 20 mm. The same 20 mm reappears as the tempX and
                // hinge offsets in GetElementKonstrukcji.
                So = So - 20;
            }
            wsuniecieProfliWyp = 30;
            odsuniecieZawias = 185;
            // Up to 1150 the lock follows the height: Hk = H - 210, so H = 1000 gives 790. Heights
            // from 1150 up to 1570 (exclusive) use 1020, and anything taller uses 1110.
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

            // The branches are checked in order: H up to 1210 gives a600, up to 1330 gives a680,
            // and every greater H reaches the last branch and gets a800.
            if (H <= 1210)
            {
                antaba = RodzajAntaba.a600;
            }
            else if (H <= 1330)
            {
                antaba = RodzajAntaba.a680;
            }
            else if (H > 1300)
            {

                antaba = RodzajAntaba.a800; 
            }
        }

        /// <summary>
        /// Counts the 200 mm strips that fit between the top and bottom profiles at a 220 mm pitch,
        /// and sets ilPret, modulo and niestandardowaWysokosc. The returned count equals ilPret.
        /// </summary>
        private int PoliczTasmyWypelnienia()
        {
            // Hprofile is the clear height between the frame profiles, H - 90, and also the length
            // of the vertical channels.
            Hprofile = H - odsunYGora - odsunYDol - 2 * DRamy;
            o1 = 10;
            // A 10 mm margin o1 is kept at each end. For H = 1200: Hprofile = 1110, (1110 - 20) /
            // 220 = 4 and the remainder is 210.
            ilPret = (int)((Hprofile - 2 * o1) / (rozstaw + szerProfilWyp));
            modulo = (Hprofile - 2 * o1) % (rozstaw + szerProfilWyp);

            // A remainder of exactly 180 leaves room for one more strip with standard gaps. For H
            // = 1170: 1060 = 4 * 220 + 180, giving 5 strips.
            if (modulo == 180)
            {
                ilPret = ilPret + 1;
            }
            else
            {
                niestandardowaWysokosc = true;
            }

            // A remainder over 60 also gets one extra strip, whose height is corrected in the
            // drawing loop. For H = 1200 the count rises to 5. A remainder of 60 or less keeps the
            // count and is absorbed by the first strip.
            if (modulo > 60 && modulo != 180)
            {
                ilPret = ilPret + 1;
            }
            // At 730 mm and above the top strip is dropped to make room for the pattern profiles.
            // H = 1200 ends with ilPret = 4.
            if (H >= MinimalnaWysokoscFurtkiZProfilamiWeWzorze && ilPret != 0)
            {
                ilPret--;
            }
            return ilPret;
        }

        /// <summary>
        /// Returns the complete gate. If the parameters fail SprawdzPoprawnosc, it returns only the
        /// drawing made by RysujDoIndywidualnegoOpracowania.
        /// </summary>
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemFurtka = new ElementKonstrukcji();
            if (!SprawdzPoprawnosc(ref elemFurtka))
            {
                elemFurtka.AddToListaPrymitywow(this.RysujDoIndywidualnegoOpracowania());
                return elemFurtka;
            }

            // tempX is the outer left edge of the frame. Directions with hinges on the left shift
            // it by DZawias, and those with the lock on the left shift it by DZamek plus 20 with
            // channels. Any other direction leaves it at PktWstaw.X.
            double tempX = PktWstaw.X;
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                tempX = PktWstaw.X + DZawias;
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                tempX = PktWstaw.X + DZamek;
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                {
                    tempX = tempX + 20;
                }
            }

            // (lewy) słupek Furtki
            ProfilLewy elemprofilL = new ProfilLewy
            {
                XWstaw = tempX,
                DlugoscProfil = H,
                SzerokoscProfil = DRamy,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y + H,
                PrzekrojProfil = "40x40x2.0"
            };
            // The frame spans tempX to tempX + 2 * DRamy + So. The posts run the full height H,
            // while the top and bottom profiles fit between them.
            this.elemFurtka.AddToList(elemprofilL);

            // zakończenie ceownika lewego z prawej strony
            ZakonczenieKsztaltownikowNOFPoziome pofilZaklezcenieLewyProfilNof = new ZakonczenieKsztaltownikowNOFPoziome()
            {
                pktWstawienia = new Point(tempX + DRamy / 2, PktWstaw.Y),
                CzyPrzeslo = false,
            };
            // The end cap is centred on the post at the top edge. The right post gets a matching
            // one below.
            this.elemFurtka.AddToList(pofilZaklezcenieLewyProfilNof);

            // prawy słupek Furtki
            ProfilPrawy elemProfilP = new ProfilPrawy
            {
                XWstaw = tempX + DRamy + So,
                DlugoscProfil = H,
                SzerokoscProfil = DRamy,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y + H,
                PrzekrojProfil = "40x40x2.0"
            };
            this.elemFurtka.AddToList(elemProfilP);

            // zakończenie ceownika prawego z lewej strony 
            ZakonczenieKsztaltownikowNOFPoziome pofilZaklezcenieLewyProfilNof2 = new ZakonczenieKsztaltownikowNOFPoziome()
            {
                pktWstawienia = new Point(tempX + DRamy + So + DRamy / 2, PktWstaw.Y),
                CzyPrzeslo = false,
            };
            this.elemFurtka.AddToList(pofilZaklezcenieLewyProfilNof2);

            // górny słupek Furtki
            ProfilRamy elemProfilG = new ProfilGorny
            {
                XWstaw = tempX + DRamy,
                DlugoscProfil = So,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy
            };
            // The top profile occupies PktWstaw.Y + 5 to + 45, and the bottom profile sits 5 mm
            // above the bottom edge. The gap between them is exactly Hprofile.
            elemFurtka.AddToList(elemProfilG);

            // dolny słupek Furtki
            ProfilRamy elemProfilD = new ProfilDolny
            {
                XWstaw = tempX + DRamy,
                DlugoscProfil = So,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol
            };
            elemFurtka.AddToList(elemProfilD);

            // ramiak ceownika lewego
            CeownikWypelnieniaPionowy elemProfilLewyCeownik = new CeownikWypelnieniaPionowy
            {
                XWstaw = tempX + DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol - DRamy,
                Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                SzerokoscRys = szerCeownik,
                DlugoscRys = Hprofile,
                DlugoscRzeczywista = Hprofile,
                RysowacWypelnienie = true,
            };

            // The left and right channels lie against the inner faces of the posts, so the infill
            // length is So - 2 * szerCeownik. The real length adds the 30 mm inserted into each
            // channel.
            elemFurtka.AddToList(elemProfilLewyCeownik);

            // ramiak ceownika prawego
            CeownikWypelnieniaPionowy elemProfilPrawyCeownik = new CeownikWypelnieniaPionowy
            {
                XWstaw = tempX + DRamy + So - szerCeownik,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol - DRamy,
                Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                SzerokoscRys = szerCeownik,
                DlugoscRys = Hprofile,
                DlugoscRzeczywista = Hprofile,
                RysowacWypelnienie = true,
            };

            elemFurtka.AddToList(elemProfilPrawyCeownik);

            // wrw keeps its value from the last strip after this loop. Both the profile loop and
            // y_wzor subtract it, so they follow the strips' shift. With one strip it ends as 0.
            double y = 0, wrw = 0, wyr = 0;
            // Strips are placed from the bottom up: the first one starts 10 mm above the bottom
            // profile, and each next one is 220 mm higher.
            for (int i = 0; i < ilPret; i++)
            {
                if (i == 0)
                {
                    y = PktWstaw.Y + H - odsunYDol - DRamy - o1;
                }
                else
                {
                    y -= rozstaw + szerProfilWyp;
                }

                // Only the top strip is lifted further, by przestrzenNaProfileWzoru - rozstaw,
                // leaving the gap where the pattern profiles go.
                if (H >= MinimalnaWysokoscFurtkiZProfilamiWeWzorze && ilPret > 1 && i == ilPret - 1)
                {
                    y -= przestrzenNaProfileWzoru - rozstaw;
                }

                // When the remainder is not 180, the first strip takes up the leftover height and
                // the rest move with it. For modulo = 210, wrw = 30: the first strip becomes 230
                // high and the others rise 30. For modulo = 160, wrw = -20: the first strip is 180
                // high and the others drop 20. For modulo = 40, the first strip is 280 high.
                if (niestandardowaWysokosc)
                {
                    wrw = 40 + modulo;
                    wyr = 0;
                    if (modulo > 60)
                    {
                        wrw = -(szerProfilWyp - modulo - 20);
                    }

                    // The first strip stays at its position and changes height instead (wyr).
                    // Later strips keep their height and are moved by wrw.
                    if (i == 0)
                    {
                        wyr = wrw;
                        wrw = 0;
                    }
                }

                // taśma
                Tasma elemTasma =
                new Tasma
                {
                    XWstaw = tempX + DRamy + szerCeownik,
                    YDolnejKrawedzi = y - wrw,
                    DlugoscKszt = So - 2 * szerCeownik,
                    DlugoscRzeczywista = So - 2 * szerCeownik + 2 * wsuniecieProfliWyp,
                    Przekroj = "taśma h=200",
                    RysowacWypelnienie = true,
                    SzerokoscKszt = szerProfilWyp + wyr
                };
                elemFurtka.AddToList(elemTasma);
            }
            // Each profile's lower edge starts at the top of the first, unshifted strip and moves
            // up 220 each time. The top-strip lift and the first-strip resize are not applied
            // here.
            for (int i = 0; i < ilPret; i++)
            {
                if (i == 0)
                {
                    y = PktWstaw.Y + H - odsunYDol - DRamy - szerProfilWyp - 10;
                }
                else
                {
                    y = y - rozstaw - szerProfilWyp;
                }

                // ilPret - 2 profiles are drawn, so none appear when there are two strips or
                // fewer.
                if (i < ilPret - 2)
                {

                    // Only this colour code changes anything: it draws the profiles dark grey.
                    // Otherwise both branches add the same profile.
                    if (KolorCeownikow == "RAL9006POLYSK")
                    {
                        // Kształtownik
                        KsztaltownikPoziomy TrawertIMXPlusRamiak = new KsztaltownikPoziomy
                        {
                            XWstaw = tempX + DRamy + szerCeownik,
                            YDolnejKrawedzi = y - wrw,
                            DlugoscKszt = So - 2 * szerCeownik,
                            DlugoscRzeczywista = So - 2 * szerCeownik + 2 * wsuniecieProfliWyp,
                            Przekroj = "Ceownik 30x18",
                            RysowacWypelnienie = true,
                            SzerokoscKszt = szerTasmy,
                            Kolor = Brushes.DarkGray,
                        };
                        elemFurtka.AddToList(TrawertIMXPlusRamiak);
                    }
                    else
                    {
                        // Kształtownik
                        KsztaltownikPoziomy TrawertIMXPlusRamiak = new KsztaltownikPoziomy
                        {
                            XWstaw = tempX + DRamy + szerCeownik,
                            YDolnejKrawedzi = y - wrw,
                            DlugoscKszt = So - 2 * szerCeownik,
                            DlugoscRzeczywista = So - 2 * szerCeownik + 2 * wsuniecieProfliWyp,
                            Przekroj = "Ceownik 30x18",
                            RysowacWypelnienie = true,
                            SzerokoscKszt = szerTasmy
                        };
                        elemFurtka.AddToList(TrawertIMXPlusRamiak);
                    }
                }
            }

            if (H >= MinimalnaWysokoscFurtkiZProfilamiWeWzorze && ilPret != 0)
            {
                // The first pattern profile sits rozstawProfilWzor above the top of the (ilPret -
                // 1)-th strip. For ilPret = 4 that is 10 + 600 + 40 mm above the bottom profile,
                // plus the gap, minus wrw.
                double y_wzor = PktWstaw.Y + H - odsunYDol - DRamy - o1 - (ilPret - 1) * szerProfilWyp - (ilPret - 2) * rozstaw - rozstawProfilWzor - wrw;
                // dodatkowe 3 profile = wzór
                for (int i = 0; i < 3; i++)
                {
                    if (KolorCeownikow == "RAL9006POLYSK")
                    {
                        KsztaltownikPoziomy TrawertIMXPlusRamiak = new KsztaltownikPoziomy
                        {
                            XWstaw = tempX + DRamy + szerCeownik,
                            YDolnejKrawedzi = y_wzor,
                            DlugoscKszt = So - 2 * szerCeownik,
                            DlugoscRzeczywista = So - 2 * szerCeownik + 2 * wsuniecieProfliWyp,
                            Przekroj = "40x20x1.5",
                            RysowacWypelnienie = true,
                            SzerokoscKszt = szerProfilWzor,
                            Kolor = Brushes.DarkGray,
                        };
                        // The three pattern profiles stack upward at a pitch of rozstawProfilWzor
                        // + szerProfilWzor. The colour rule is the same as for the infill
                        // profiles.
                        y_wzor = y_wzor - (rozstawProfilWzor + szerProfilWzor);
                        this.elemFurtka.AddToList(TrawertIMXPlusRamiak);
                    }
                    else
                    {
                        KsztaltownikPoziomy TrawertIMXPlusRamiak = new KsztaltownikPoziomy
                        {
                            XWstaw = tempX + DRamy + szerCeownik,
                            YDolnejKrawedzi = y_wzor,
                            DlugoscKszt = So - 2 * szerCeownik,
                            DlugoscRzeczywista = So - 2 * szerCeownik + 2 * wsuniecieProfliWyp,
                            Przekroj = "40x20x1.5",
                            RysowacWypelnienie = true,
                            SzerokoscKszt = szerProfilWzor,
                        };
                        y_wzor = y_wzor - (rozstawProfilWzor + szerProfilWzor);
                        this.elemFurtka.AddToList(TrawertIMXPlusRamiak);
                    }
                }
            }

            // listwa ceownikowa - zależy od montażu tj. przestrzeni na zawiasy
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                // listwa ceownikowa pod zawiasy 
                CeownikMontazowyZawias elemCeownikMontazowy1 = new CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true,
                };
                // The two 20 mm channels sit at the outer ends of the full width L, outside the
                // gaps used by tempX, and run the full height.
                elemFurtka.AddToList(elemCeownikMontazowy1);

                // listwa ceownikowa pod zamek
                CeownikMontazowyZawias elemCeownikMontazowy2 = new CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X + L - 20,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true,
                };
                elemFurtka.AddToList(elemCeownikMontazowy2);
            }

            // wyznaczenie polozenia zawiasow
            Point pktZawGorny = new Point(0, 0);   // zawias u góry (Y)
            // For directions not matched below, both hinge points stay at (0, 0) and zawiasyPrawe
            // stays false.
            Point pktZawDolny = new Point(0, 0);     // zawias u dołu (Y)
            bool zawiasyPrawe = false;
            double x_zaw = PktWstaw.X;
            // Hinges on the left start at PktWstaw.X and move inward by 20 with channels, or by
            // DZawias with 180° hinges. Hinges on the right mirror this from PktWstaw.X + L.
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                {
                    x_zaw += 20;
                }
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                {
                    x_zaw += DZawias;
                }
                pktZawGorny = new Point(x_zaw, PktWstaw.Y + odsuniecieZawias);
                pktZawDolny = new Point(x_zaw, PktWstaw.Y + H - odsuniecieZawias);
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                x_zaw = PktWstaw.X + L;
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                {
                    x_zaw -= 20;
                }
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                {
                    x_zaw -= DZawias;
                }
                zawiasyPrawe = true;
                pktZawGorny = new Point(x_zaw, PktWstaw.Y + odsuniecieZawias);
                pktZawDolny = new Point(x_zaw, PktWstaw.Y + H - odsuniecieZawias);
            }

            // zawiasy
            Zawias elemZawiasUl = new Zawias
            {
                pktWstawienia = pktZawGorny,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = zawiasyPrawe,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
            };
            // The two hinges differ only in their Y positions, 185 mm from the top and from the
            // bottom edge.
            elemFurtka.AddToList(elemZawiasUl);

            Zawias elemZawiasLol = new Zawias
            {
                pktWstawienia = pktZawDolny,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = zawiasyPrawe,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias,
            };
            elemFurtka.AddToList(elemZawiasLol);

            // Kotwa / Zatrzask
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                // Glued hinges get an anchor at each hinge point, with the same side flag.
                Kotwa k1 = new Kotwa
                {
                    PktWstawienia = pktZawGorny,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = zawiasyPrawe,
                };
                elemFurtka.AddToList(k1);

                Kotwa k2 = new Kotwa
                {
                    PktWstawienia = pktZawDolny,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = zawiasyPrawe,
                };
                elemFurtka.AddToList(k2);

            }

            // Wyznaczenie położenia zamka
            Point zamekP = new Point(0, 0);
            Point chwytak = new Point(0, 0);
            bool zp = false; // zp = zamek po prawej
            // zd comes from the same call as DZamek, so the catch stands off the frame by the lock
            // gap.
            double zd = GetPrzestrzenNaZderzakFurtka();
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                zp = true;
                // A lock on the right is set 23 mm in from the frame's outer right edge, and the
                // catch lies zd beyond that edge. Its height is H - Hk from the top, so H = 1000
                // gives 210 mm.
                zamekP = new Point(tempX + 2 * DRamy + So - 23, PktWstaw.Y + H - Hk);
                chwytak = new Point(tempX + 2 * DRamy + So + zd, zamekP.Y);
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                zamekP = new Point(tempX + 23, PktWstaw.Y + H - Hk);
                chwytak = new Point(tempX - zd, zamekP.Y);
            }

            // The lock is added in every case. For unmatched directions its point stays at (0, 0)
            // and zp is false.
            Zamek elemZamek = new Zamek
            {
                czyElektrozaczep = CzyElektrozaczep,
                rodzajKlamki = klamka,
                rodzajZamka = zamek,
                zamekPoPrawej = zp,
                pktWstawienia = zamekP
            };
            elemFurtka.AddToList(elemZamek);

            // antaba lub klamka
            if (klamka == RodzajKlamki.Antaba)
            {
                if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
                {
                    // The handle reuses zamekP, set 20 mm in from the lock-side edge instead of
                    // 23, at the lock's height.
                    zamekP = new Point(tempX + 2 * DRamy + So - 20, PktWstaw.Y + H - Hk);
                }
                else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
                {
                    zamekP = new Point(tempX + 20, PktWstaw.Y + H - Hk);
                }

                Antaba elemAntabaOProfilaG = new Antaba()
                {
                    pktWstawienia = zamekP,
                    antabaPoPrawej = zp,
                    antaba = antaba
                };

                elemFurtka.AddToList(elemAntabaOProfilaG);
            }
            // The catch is added whether or not a handle was drawn.
            ChwytakFurtki elemchwytak = new ChwytakFurtki
            {
                czyElektrozaczep = CzyElektrozaczep,
                rodzajZamka = zamek,
                zamekPoPrawej = zp,
                pktWstawienia = chwytak
            };

            elemFurtka.AddToList(elemchwytak);

            // maskownica / katownik maskujacy
            if (this.CzyRysowacKatownikMaskujacyFurtka())
            {
                // Only P_PO puts the 70 mm angle to the left, at tempX - DZawias. Every other
                // direction puts it so it ends DZawias past the frame's outer right edge.
                MaskownicaZawiasow elemKątownik = new MaskownicaZawiasow
                {
                    XWstaw = kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO ? tempX - DZawias : tempX + 2 * DRamy + So + DZawias - 70,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H,
                    PrzekrojCeownik = "70x30x2.0",
                    SzerokoscCeownik = 70,
                    RysowacWypelnienie = true
                };
                elemFurtka.AddToList(elemKątownik);
            }

            // skrzynka na listy
            if (this.SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy skrzynkaNaListy = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                double yPoczatekSkrzynki;

                // Up to 1570 the box hangs just under the top profile. On taller gates its bottom
                // edge is 1135 mm above the bottom edge.
                if (H <= 1570)
                {
                    yPoczatekSkrzynki = PktWstaw.Y + odsunYGora + DRamy;
                }
                else
                {
                    yPoczatekSkrzynki = PktWstaw.Y + H - 1135 - skrzynkaNaListy.GetWysokoscSkrzynki;
                }

                // The horizontal position is worked out within the clear width So, starting at the
                // inner face of the left post.
                double xPoczatekSkrzynki = WyznaczXPolozeniaSkrzynka(tempX + DRamy, skrzynkaNaListy.GetSzerokoscSkrzynki,So, RodzajWzoru.poziomy);
                skrzynkaNaListy.pktWstawienia = new Point(xPoczatekSkrzynki,yPoczatekSkrzynki);

                skrzynkaNaListy.TekstWarstwaJezykowa = this.StringSkrzynkaPocztowa;
                elemFurtka.AddToList(skrzynkaNaListy);
            }

            // Elements are returned in the order added: frame, infill, fittings, then accessories.
            return elemFurtka;
        }

    }
}
