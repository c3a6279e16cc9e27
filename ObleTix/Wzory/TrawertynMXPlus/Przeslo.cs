/*
 * Builds the drawing of one fence span in this pattern: two vertical channel posts with
 * connectors, top and bottom frame rails, wide horizontal strips with narrow inner channels, three
 * 40x20 pattern profiles near the top of tall spans, a mailbox cut-out and an optional mailbox.
 * The constructor reads the XML parameters, fixes the dimensions and counts the strips, leaving
 * the count in ilPret and the leftover height in modulo. GetElementKonstrukcji reads that state to
 * place every part. Y grows downward, so parts are placed by their bottom edges, starting near
 * PktWstaw.Y + H and stepping upward by subtracting.
 */
using System.Windows.Media;
using System.Windows;
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;

namespace ObleTix.Wzory.TrawertynMXPlus
{
    class Przeslo : TrawertynMXPlusMain
    {
        ElementKonstrukcji elemPrzeslo;
        /// <summary>
        /// Set when the leftover height is not exactly 180; the first strip then absorbs the
        /// leftover and the strips above it are shifted.
        /// </summary>
        bool niestandardowaWysokosc;
        /// <summary>
        /// Remainder of the usable height divided by the 220 step; its runtime type follows the
        /// operands.
        /// </summary>
        dynamic modulo;
        /// <summary>
        /// At or above this height one strip is taken out of the count and three pattern profiles
        /// are drawn in its place.
        /// </summary>
        readonly int MinimalnaWysokoscPrzeslaZProfilamiWeWzorze = 720;
        /// <summary>
        /// Order matters: the strip count uses H from the XML and the constants set in
        /// LiczParametry.
        /// </summary>
        public Przeslo(object xml)
        {
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczTasmyWypelnienia();
        }

        void LiczParametry()
        {
            szerCeownik = 35;
            odsunYDol = 5;
            odsunYGora = 5;
            szerProfilWyp = 200;
            szerTasmy = 30;
            rozstaw = 20;

            // So is the clear width between the two 35-wide posts, e.g. L = 2000 gives So = 1930.
            So = L - (2 * szerCeownik);

            DRamy = 40;

            wsuniecieProfliWyp = 30;

            odstepSlupaDoPoprzeczkiGornej = 10;
        }

        /// <summary>
        /// Example H = 1000: Hprofile = 910, (910 - 20) / 220 = 4 remainder 10, so no extra strip,
        /// the height is non-standard, and the 720 rule leaves 3 strips.
        /// </summary>
        int PoliczTasmyWypelnienia()
        {
            // Usable height is H minus both offsets and both frame depths, i.e. H - 90.
            Hprofile = H - odsunYGora - odsunYDol - (2 * DRamy);
            o1 = 10;   // wysokosc od profilu dolnego do poczatku/polowy profilu wypelnienia pionowego)
            // Each strip takes its 200 width plus a 20 gap, after a margin o1 at both ends.
            ilPret = (int)((Hprofile - 2 * o1) / (rozstaw + szerProfilWyp));
            modulo = ((Hprofile - 2 * o1) % (rozstaw + szerProfilWyp));

            // Example H = 1170: Hprofile = 1080, 1060 / 220 = 4 remainder 180, giving 5 strips,
            // then 4 after the 720 rule, with standard spacing.
            if (modulo == 180)
            {
                ilPret++;
            }
            else
            {
                niestandardowaWysokosc = true;
            }

            // A remainder above 60 is large enough for one more, adjusted strip; 60 or less is
            // spread into the existing ones.
            if ((modulo > 60) && (modulo != 180))
            {
                ilPret++;
            }

            if (H >= MinimalnaWysokoscPrzeslaZProfilamiWeWzorze && ilPret != 0)
            {
                ilPret--;
            }

            return ilPret;
        }

        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemPrzeslo = new ElementKonstrukcji();

            // When the check fails, only the placeholder for individual design is added and no
            // other part is drawn.
            if (!SprawdzPoprawnosc(ref elemPrzeslo))
            {
                elemPrzeslo.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemPrzeslo;
            }

            // górny poziomy profil ramy
            ProfilRamy profilRamyGora = new ProfilGorny
            {
                XWstaw = PktWstaw.X + szerCeownik + (odsunYGora + 2 * odstepSlupaDoPoprzeczkiGornej),
                YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy,
                PrzekrojProfil = "40x20x1.5",
                RysowacWypelnienie = true,
                DlugoscProfil = So - 4 * odstepSlupaDoPoprzeczkiGornej,
                SzerokoscProfil = DRamy
            };
            // The top rail starts 60 right of PktWstaw.X (35 + 5 + 2·10), is So - 40 long, and its
            // bottom edge lies 45 below the top.
            elemPrzeslo.AddToList(profilRamyGora);

            // dolny poziomy profil ramy
            ProfilRamy profilRamyDol = new ProfilDolny
            {
                XWstaw = PktWstaw.X + szerCeownik,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol,
                PrzekrojProfil = "40x20x1.5",
                RysowacWypelnienie = true,
                DlugoscProfil = So,
                SzerokoscProfil = DRamy
            };
            elemPrzeslo.AddToList(profilRamyDol);

            // pionowe profile ramy
            CeownikWypelnieniaPionowy profWypelnieniaPionowyLewy = new CeownikWypelnieniaPionowy
            {
                XWstaw = PktWstaw.X,
                YDolnejKrawedzi = PktWstaw.Y + H,
                Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                SzerokoscRys = szerCeownik,
                DlugoscRys = H - (odsunYGora + DRamy + odstepSlupaDoPoprzeczkiGornej),
                DlugoscRzeczywista = H - (odsunYGora + DRamy + odstepSlupaDoPoprzeczkiGornej),
                RysowacWypelnienie = true,
            };
            // Posts rise from the span bottom over H - 55, so their tops stop
            // odstepSlupaDoPoprzeczkiGornej below the top rail's bottom edge.
            elemPrzeslo.AddToList(profWypelnieniaPionowyLewy);

            // Connectors sit 5 outside each post at the top edge; CzyPrawe marks the right-hand
            // one.
            Lacznik polaczProfilWypelnieniaPionowego_1 = new Lacznik
            {
                pktWstawienia = new Point(PktWstaw.X - 5, PktWstaw.Y),
                CzyPrawe = false
            };
            elemPrzeslo.AddToList(polaczProfilWypelnieniaPionowego_1);

            CeownikWypelnieniaPionowy profWypelnieniaPionowyPrawy = new CeownikWypelnieniaPionowy
            {
                XWstaw = PktWstaw.X + L - szerCeownik,
                YDolnejKrawedzi = PktWstaw.Y + H,
                Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                SzerokoscRys = szerCeownik,
                DlugoscRys = H - (odsunYGora + DRamy + odstepSlupaDoPoprzeczkiGornej),
                DlugoscRzeczywista = H - (odsunYGora + DRamy + odstepSlupaDoPoprzeczkiGornej),
                RysowacWypelnienie = true,
            };
            elemPrzeslo.AddToList(profWypelnieniaPionowyPrawy);

            Lacznik polaczProfilWypelnieniaPionowego_2 = new Lacznik
            {
                pktWstawienia = new Point(PktWstaw.X + L + 5, PktWstaw.Y),
                CzyPrawe = true
            };
            elemPrzeslo.AddToList(polaczProfilWypelnieniaPionowego_2);

            // tasmy zewnetrzne
            double YDolnejKrawediSkrajnejTasmy = 0;
            // These values outlive this loop: the inner channels and pattern profiles reuse
            // whatever the last strip left in extraDystans.
            double extraDystans = 0;
            double extraDystansDlaPierwszej = 0;

            for (int i = 0; i < ilPret; i++)
            {
                if (i == 0)
                {
                    // The first strip's bottom edge is 55 above the span bottom: offset 5, frame
                    // 40, margin o1.
                    YDolnejKrawediSkrajnejTasmy = PktWstaw.Y + H - odsunYDol - DRamy - o1;
                }
                else
                {
                    YDolnejKrawediSkrajnejTasmy -= (rozstaw + szerProfilWyp);
                }

                // The topmost strip is lifted further to leave the gap that the pattern profiles
                // fill.
                if (H >= MinimalnaWysokoscPrzeslaZProfilamiWeWzorze && ilPret > 1 && i == (ilPret - 1))
                {
                    YDolnejKrawediSkrajnejTasmy -= (przestrzenNaProfileWzoru - rozstaw);
                }

                if (niestandardowaWysokosc)
                {
                    // Example modulo = 10: extraDystans = 50, so the first strip becomes 250 wide
                    // and every other strip moves up 50.
                    extraDystans = (40 + modulo); // 40 to wysokosc tasmy pod ramą
                    extraDystansDlaPierwszej = 0;

                    //zakres sensowny dla przyciskania coby odstep nie byl za maly
                    if ((modulo > 60))
                    {
                        // Example modulo = 100: 100 - 180 = -80, so the first strip narrows to 120
                        // and the others move down 80.
                        extraDystans = (modulo - (szerProfilWyp - 20));
                    }

                    // jesli tasma pod ramą
                    if (i == 0)
                    {
                        // The bottom edge of the first strip stays fixed, so the extra width grows
                        // it upward while the later strips are shifted instead.
                        extraDystansDlaPierwszej = extraDystans;
                        extraDystans = 0;
                    }
                }

                // The real length adds the 30 insertion into each post to the drawn length So.
                Tasma tasmaZewn = new Tasma
                {
                    XWstaw = PktWstaw.X + szerCeownik,
                    YDolnejKrawedzi = YDolnejKrawediSkrajnejTasmy - extraDystans,
                    DlugoscKszt = So,
                    DlugoscRzeczywista = So + (2 * wsuniecieProfliWyp),
                    Przekroj = $"Taśma h={szerProfilWyp}",
                    RysowacWypelnienie = true,
                    SzerokoscKszt = szerProfilWyp + extraDystansDlaPierwszej,
                };

                elemPrzeslo.AddToList(tasmaZewn);
            }

            // tasmy wewnetrzne
            for (int i = 0; i < ilPret; i++)
            {
                if (i == 0)
                {
                    // Y + H - 255 is the top edge of a standard-width first strip, and the same
                    // 220 step keeps each channel on a strip's top edge.
                    YDolnejKrawediSkrajnejTasmy = PktWstaw.Y + H - odsunYDol - DRamy - szerProfilWyp - 10;
                }
                else
                {
                    YDolnejKrawediSkrajnejTasmy -= (rozstaw + szerProfilWyp);
                }

                // The two topmost positions get no channel; with two strips or fewer none is
                // drawn.
                if (i < ilPret - 2)
                {
                    // Only this exact colour code switches the channel to a dark-grey brush; any
                    // other value keeps the default colour.
                    if (KolorCeownikow == "RAL9006POLYSK")
                    {
                        KsztaltownikPoziomy ceowTasmWewnSzary = new KsztaltownikPoziomy
                        {
                            XWstaw = PktWstaw.X + szerCeownik,
                            YDolnejKrawedzi = YDolnejKrawediSkrajnejTasmy - extraDystans,
                            DlugoscKszt = So,
                            DlugoscRzeczywista = So + (2 * wsuniecieProfliWyp),
                            Przekroj = "Ceownik 30x18",
                            RysowacWypelnienie = true,
                            SzerokoscKszt = szerTasmy,
                            Kolor = Brushes.DarkGray
                        };
                        elemPrzeslo.AddToList(ceowTasmWewnSzary);
                    }
                    else
                    {
                        KsztaltownikPoziomy ceowTasmWewn = new KsztaltownikPoziomy
                        {
                            XWstaw = PktWstaw.X + szerCeownik,
                            YDolnejKrawedzi = YDolnejKrawediSkrajnejTasmy - extraDystans,
                            DlugoscKszt = So,
                            DlugoscRzeczywista = So + (2 * wsuniecieProfliWyp),
                            Przekroj = "Ceownik 30x18",
                            RysowacWypelnienie = true,
                            SzerokoscKszt = szerTasmy
                        };
                        elemPrzeslo.AddToList(ceowTasmWewn);
                    }
                }
            }

            // profile wzoru przy gorze przesla
            if (H >= MinimalnaWysokoscPrzeslaZProfilamiWeWzorze && ilPret != 0)
            {
                // For two or more strips, the first terms give the unshifted top edge of the
                // second-to-last strip; the profiles start one pattern gap above it and also
                // follow the last extraDystans.
                double odl = PktWstaw.Y + H - odsunYDol - DRamy - o1 - ((ilPret - 1) * szerProfilWyp) - ((ilPret - 2) * rozstaw) - rozstawProfilWzor - extraDystans;
                for (int i = 0; i < 3; i++)
                {
                    if (KolorCeownikow == "RAL9006POLYSK")
                    {
                        KsztaltownikPoziomy kszt40x20Szary = new KsztaltownikPoziomy
                        {
                            XWstaw = PktWstaw.X + szerCeownik,
                            YDolnejKrawedzi = odl,
                            DlugoscKszt = So,
                            DlugoscRzeczywista = So + (2 * wsuniecieProfliWyp),
                            Przekroj = "40x20x1.5",
                            RysowacWypelnienie = true,
                            SzerokoscKszt = szerProfilWzor,
                            Kolor = Brushes.DarkGray
                        };
                        // Each next profile moves up by one pattern gap plus one profile width.
                        odl -= (rozstawProfilWzor + szerProfilWzor);
                        elemPrzeslo.AddToList(kszt40x20Szary);
                    }
                    else
                    {
                        KsztaltownikPoziomy kszt40x20 = new KsztaltownikPoziomy
                        {
                            XWstaw = PktWstaw.X + szerCeownik,
                            YDolnejKrawedzi = odl,
                            DlugoscKszt = So,
                            DlugoscRzeczywista = So + (2 * wsuniecieProfliWyp),
                            Przekroj = "40x20x1.5",
                            RysowacWypelnienie = true,
                            SzerokoscKszt = szerProfilWzor
                        };
                        odl -= (rozstawProfilWzor + szerProfilWzor);
                        elemPrzeslo.AddToList(kszt40x20);
                    }
                }
            }

            // wyciecia pod skrzynki
            SkrzynkaWyciecie wyciecie = new SkrzynkaWyciecie
            {
                pktWstawienia = new Point(XWycieciaPodSkrzynke, PktWstaw.Y + H),
                WyciecieSzerokosc = SzerWycieciaPodSkrzynke,
                WyciecieWysokosc = WysWycieciaPodSkrzynke
            };
            // The mailbox cut-out is added whether or not a mailbox is chosen.
            elemPrzeslo.AddToList(wyciecie);

            // skrzynki na listy
            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy skrzynkaListy = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);

                double y, yPowNaScian;
                // Spans up to 1570 high hang the mailbox right under the top rail; taller ones
                // place its bottom 1130 above the span bottom.
                if (H <= 1570)
                {
                    y = PktWstaw.Y + odsunYGora + DRamy;
                    yPowNaScian = y;
                }

                else
                {
                    y = PktWstaw.Y + H - 1130 - skrzynkaListy.GetWysokoscSkrzynki;
                    yPowNaScian = y;
                }
                yPowNaScian = y;

                // The horizontal position is computed from the box width and the clear width So,
                // for a horizontal pattern.
                double x = WyznaczXPolozeniaSkrzynka(PktWstaw.X, skrzynkaListy.GetSzerokoscSkrzynki, So, RodzajWzoru.poziomy, 0);
                skrzynkaListy.pktWstawienia = new Point(x, yPowNaScian);
                skrzynkaListy.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemPrzeslo.AddToList(skrzynkaListy);
            }

            return elemPrzeslo;
        }
    }
}
