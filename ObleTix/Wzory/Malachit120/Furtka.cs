/*
 * Builds the drawing of a single-leaf Malachit 120 gate (frame, vertical fill channels, horizontal
 * 120 mm fill bars, hinges, lock, catcher and optional extras) as one ElementKonstrukcji. The
 * constructor decodes the XML, then LiczParametry derives the inner width So, the lock height Hk
 * and the pull-handle size from L and H, and PoliczProfileWypelnienia counts the fill bars.
 * GetElementKonstrukcji then reads those fields to place every part. The opening direction decides
 * which side gets the hinges and which gets the lock, and the mounting type shifts the frame and
 * hinge positions.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using System.Windows;
using System.Windows.Media;

namespace ObleTix.Wzory.Malachit120
{
    public class Furtka : Malachit120Main
    {
        private ElementKonstrukcji elemFurtka;

        private RodzajAntaba antaba;

        /// <summary>
        /// Distance of each hinge from the top edge and from the bottom edge of the gate.
        /// </summary>
        private int odsuniecieZawias = 185;

        /// <summary>
        /// The order matters: the bar count depends on the dimensions that LiczParametry derives
        /// from the decoded XML.
        /// </summary>
        public Furtka(object xml)
        {
            DekodujParametryXML(xml);
            LiczParametry();

            ilPret = PoliczProfileWypelnienia().Item1;
            ilPretNiestandardowych = PoliczProfileWypelnienia().Item2;
        }

        /// <summary>
        /// Fills the dimension fields that GetElementKonstrukcji reads; it must run after the XML
        /// has been decoded because it uses L, H and the mounting type.
        /// </summary>
        private void LiczParametry()
        {
            szerCeownik = 35;
            odsunYDol = 5;
            odsunYGora = 5;

            szerProfilWyp = 120;

            rozstaw = 20;

            WyznaczRodzajZawiasowFurtkaWzoryPoziome();
            //So - przestrzeń między słupkami skrajnymi od WEWNĄTRZ zamiast L

            //To jest nowa zmienna na szerokość ramy duzej z tych 40mm góra - dół i boki
            DRamy = 40;
            DRamyDol = DRamy;

            DZamek = GetPrzestrzenNaZderzakFurtka();
            DZawias = GetPrzestrzenNaZawias();

            // So is the clear span between the two frame posts. For example, L = 1000 with DZamek
            // = 30 and DZawias = 50 gives 1000 - (30 + 50 + 80) = 840.
            So = L - (DZamek + DZawias + 2 * DRamy);

            // With mounting channels a 20 mm channel is drawn at each outer end of L, so the span
            // shrinks by 20 (840 becomes 820 in the example above).
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                So -= 20;
            }

            wsuniecieProfliWyp = 30;

            // Hk is how far above the bottom edge the lock sits. Up to H = 1210 it drops one for
            // one with the height (H = 1110 gives 940 - 100 = 840); between the two limits it is
            // 1020, and from 1690 upward it is 1110.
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

            // The pull-handle size follows H: a600 up to 1210, a680 up to 1330, and a800 for any
            // taller gate.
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
        /// Sets the bottom gap o1 and the bar spacing, then lets the shared Malachit 120 routine
        /// count the bars for a gate; the tuple is split into ilPret and ilPretNiestandardowych.
        /// </summary>
        private (int, int) PoliczProfileWypelnienia()
        {
            o1 = 30; rozstaw = 20;
            return PoliczMalachit_120(o1, rozstaw, TypElementu.Furtka);
        }

        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemFurtka = new ElementKonstrukcji();

            // The bar count stored on the element falls back to the non-standard count only when
            // no standard bars fit.
            if (ilPret == 0 && ilPretNiestandardowych != 0)
            {
                DodajWartoscDoSlownikaZmienneElementy(elemFurtka, ZmienneElementy.IlePretow, ilPretNiestandardowych);
            }
            else
            {
                DodajWartoscDoSlownikaZmienneElementy(elemFurtka, ZmienneElementy.IlePretow, ilPret);
            }


            // When the check fails, the element gets the primitives from
            // RysujDoIndywidualnegoOpracowania instead of any frame parts, and the error code set
            // by the check stays on it.
            if (!SprawdzPoprawnosc(ref elemFurtka))
            {
                elemFurtka.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemFurtka;
            }

            double xWstaw = PktWstaw.X;

            // xWstaw is the outer left edge of the left post: it is moved right past the hinge
            // space when the hinges are on the left, and past the lock space (plus the 20 mm
            // mounting channel) when the lock is on the left.
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                xWstaw = PktWstaw.X + DZawias;
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                xWstaw = PktWstaw.X + DZamek;

                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                {
                    xWstaw += 20;
                }
            }

            // Both posts run the full height H, and their bottom edges sit at PktWstaw.Y + H, so Y
            // grows downward in this drawing.
            ProfilRamy profilRamyLewego = new ProfilLewy()
            {
                XWstaw = xWstaw,
                DlugoscProfil = H,
                SzerokoscProfil = DRamy,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y + H,
                PrzekrojProfil = "40x40x2.0"
            };

            elemFurtka.AddToList(profilRamyLewego);

            ZakonczenieKsztaltownikowNOFPoziome zakNofPoziomoPoLewej = new ZakonczenieKsztaltownikowNOFPoziome()
            {
                pktWstawienia = new Point(xWstaw + DRamy / 2, PktWstaw.Y),
                CzyPrzeslo = false
            };

            elemFurtka.AddToList(zakNofPoziomoPoLewej);

            // The right post starts one post width plus So after xWstaw, so the outer frame width
            // is So + 2 * DRamy.
            ProfilRamy profilRamyPrawego = new ProfilPrawy()
            {
                XWstaw = xWstaw + DRamy + So,
                DlugoscProfil = H,
                SzerokoscProfil = DRamy,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y + H,
                PrzekrojProfil = "40x40x2.0"
            };

            elemFurtka.AddToList(profilRamyPrawego);

            ZakonczenieKsztaltownikowNOFPoziome zakNofPoziomoPoPrawej = new ZakonczenieKsztaltownikowNOFPoziome()
            {
                pktWstawienia = new Point(xWstaw + DRamy + So + DRamy / 2, PktWstaw.Y),
                CzyPrzeslo = false
            };

            elemFurtka.AddToList(zakNofPoziomoPoPrawej);

            // The top and bottom rails fit between the posts over the length So; the top rail
            // occupies PktWstaw.Y + 5 to + 45, and the bottom rail ends 5 above the bottom edge.
            ProfilRamy profilRamyGorny = new ProfilGorny()
            {
                XWstaw = xWstaw + DRamy,
                DlugoscProfil = So,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy
            };

            elemFurtka.AddToList(profilRamyGorny);

            ProfilRamy profilRamyDolny = new ProfilDolny()
            {
                XWstaw = xWstaw + DRamy,
                DlugoscProfil = So,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamyDol,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol
            };

            elemFurtka.AddToList(profilRamyDolny);

            // The fill channels stand on the top edge of the bottom rail, against the inner face
            // of each post.
            CeownikWypelnieniaPionowy ceownikWypelnieniaLewy = new CeownikWypelnieniaPionowy()
            {
                XWstaw = xWstaw + DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H - (odsunYDol + DRamyDol),
                Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                SzerokoscRys = szerCeownik,
                DlugoscRys = Hprofile,
                DlugoscRzeczywista = Hprofile,
                RysowacWypelnienie = true
            };

            elemFurtka.AddToList(ceownikWypelnieniaLewy);

            // The right channel is moved left by its own width so that it ends flush with the
            // inner face of the right post.
            CeownikWypelnieniaPionowy ceownikWypelnieniaPrawy = new CeownikWypelnieniaPionowy()
            {
                XWstaw = xWstaw + DRamy + So - szerCeownik,
                YDolnejKrawedzi = PktWstaw.Y + H - (odsunYDol + DRamyDol),
                Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                SzerokoscRys = szerCeownik,
                DlugoscRys = Hprofile,
                DlugoscRzeczywista = Hprofile,
                RysowacWypelnienie = true
            };

            elemFurtka.AddToList(ceownikWypelnieniaPrawy);

            double y = 0;

            // Bars are placed from the bottom upward. With PktWstaw.Y = 0 and H = 1200, the first
            // bottom edge is 1200 - 5 - 40 - 30 = 1125, and each next one is 140 higher (985, 845
            // and so on).
            for (int i = 0; i < ilPret; i++)
            {
                if (i == 0)
                {
                    y = (PktWstaw.Y + H - odsunYDol - DRamyDol) - o1;
                }
                else
                {
                    // Each step is one bar width (120) plus the 20 gap.
                    y = y - (rozstaw + szerProfilWyp);
                }

                KsztaltownikPoziomy ksztaltownikWypelnienia;

                // The bars are drawn DarkGray only when a channel colour other than "Brak" is
                // chosen and it differs from the product colour; in that case either every bar is
                // gray (when the bar count equals IloscCeownikow) or the bars are gray by index,
                // as in the next branch.
                if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && ilPret == IloscCeownikow)
                {
                    ksztaltownikWypelnienia = new KsztaltownikPoziomy()
                    {
                        XWstaw = xWstaw + DRamy + szerCeownik,
                        YDolnejKrawedzi = y,
                        DlugoscKszt = So - 2 * szerCeownik,
                        DlugoscRzeczywista = So - 2 * szerCeownik + (2 * wsuniecieProfliWyp),
                        Przekroj = "120x20x1.2",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp,
                        Kolor = Brushes.DarkGray
                    };
                }
                else if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && i > ilPret - 2 - IloscCeownikow && i < ilPret - 1)
                {
                    // The index range is open at both ends: with ilPret = 8 and IloscCeownikow = 2
                    // it needs i > 4 and i < 7, so bars 5 and 6 are gray while the top bar (7) is
                    // not.
                    ksztaltownikWypelnienia = new KsztaltownikPoziomy()
                    {
                        XWstaw = xWstaw + DRamy + szerCeownik,
                        YDolnejKrawedzi = y,
                        DlugoscKszt = So - 2 * szerCeownik,
                        DlugoscRzeczywista = So - 2 * szerCeownik + (2 * wsuniecieProfliWyp),
                        Przekroj = "120x20x1.2",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp,
                        Kolor = Brushes.DarkGray
                    };
                }
                else
                {
                    // The drawn length spans the gap between the channels; the real cut length
                    // adds 30 at each end for the part that slides into the channels (So = 840
                    // gives 770 drawn and 830 real).
                    ksztaltownikWypelnienia = new KsztaltownikPoziomy()
                    {
                        XWstaw = xWstaw + DRamy + szerCeownik,
                        YDolnejKrawedzi = y,
                        DlugoscKszt = So - 2 * szerCeownik,
                        DlugoscRzeczywista = So - 2 * szerCeownik + (2 * wsuniecieProfliWyp),
                        Przekroj = "120x20x1.2",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp
                    };
                }

                elemFurtka.AddToList(ksztaltownikWypelnienia);
            }

            // The mounting channels sit at the outer ends of the full width L and not against the
            // frame.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                CeownikMontazowyZawias ceownikMontazowyLewy = new CeownikMontazowyZawias()
                {
                    XWstaw = PktWstaw.X,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemFurtka.AddToList(ceownikMontazowyLewy);


                CeownikMontazowyZawias ceownikMontazowyPrawy = new CeownikMontazowyZawias()
                {
                    XWstaw = PktWstaw.X + L - 20,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemFurtka.AddToList(ceownikMontazowyPrawy);
            }


            Point pktGornegoZawiasu = new Point(0, 0);
            Point pktDolnegoZawiasu = new Point(0, 0);
            bool ZawiasyPrawe = false;


            // The hinge X starts at the outer edge on the hinge side and moves inward by 20 for
            // mounting channels or by DZawias for 180-degree hinges; for any other mounting type
            // it stays on the edge.
            double xPosrZawiasu = PktWstaw.X;
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                {
                    xPosrZawiasu += 20;
                }

                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                {
                    xPosrZawiasu = xPosrZawiasu + DZawias;
                }

                pktGornegoZawiasu = new Point(xPosrZawiasu, PktWstaw.Y + odsuniecieZawias);
                pktDolnegoZawiasu = new Point(xPosrZawiasu, PktWstaw.Y + H - odsuniecieZawias);

            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                // For hinges on the right, the same offsets are taken from the right end
                // PktWstaw.X + L, and ZawiasyPrawe tells the hinge and anchor parts to draw
                // mirrored.
                xPosrZawiasu = PktWstaw.X + L;
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                {
                    xPosrZawiasu -= 20;
                }

                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                {
                    xPosrZawiasu = xPosrZawiasu - DZawias;
                }

                ZawiasyPrawe = true;
                pktGornegoZawiasu = new Point(xPosrZawiasu, PktWstaw.Y + odsuniecieZawias);
                pktDolnegoZawiasu = new Point(xPosrZawiasu, PktWstaw.Y + H - odsuniecieZawias);
            }


            Zawias zawGora = new Zawias()
            {
                pktWstawienia = pktGornegoZawiasu,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = ZawiasyPrawe,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias
            };
            elemFurtka.AddToList(zawGora);

            Zawias zawDol = new Zawias()
            {
                pktWstawienia = pktDolnegoZawiasu,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = ZawiasyPrawe,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias
            };
            elemFurtka.AddToList(zawDol);

            // Anchors are added only for glued-in hinges, at the same two points as the hinges.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kotwaGora = new Kotwa()
                {
                    PktWstawienia = pktGornegoZawiasu,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = ZawiasyPrawe
                };
                elemFurtka.AddToList(kotwaGora);

                Kotwa kotwaDol = new Kotwa()
                {
                    PktWstawienia = pktDolnegoZawiasu,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = ZawiasyPrawe
                };
                elemFurtka.AddToList(kotwaDol);

            }


            Zamek zamek_N;

            Point pktZamek = new Point(0, 0);
            Point pktChwytak = new Point(0, 0);
            bool czyZamekPoPrawej = false;

            // The lock goes on the side opposite the hinges, at Hk above the bottom edge.
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                czyZamekPoPrawej = true;
                // xWstaw + 2 * DRamy + So is the outer right edge of the frame, so the lock sits
                // 23 inside the right post.
                pktZamek = new Point(xWstaw + 2 * DRamy + So - 23, (PktWstaw.Y + H - Hk));
                // The catcher lies outside the frame, beyond the stop space returned by
                // GetPrzestrzenNaZderzakFurtka.
                pktChwytak = new Point(xWstaw + 2 * DRamy + So + GetPrzestrzenNaZderzakFurtka(), pktZamek.Y);
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                // Mirror of the right-side case: 23 inside the left outer edge, with the catcher
                // to the left of the frame.
                pktZamek = new Point(xWstaw + 23, (PktWstaw.Y + H - Hk));
                pktChwytak = new Point(xWstaw - GetPrzestrzenNaZderzakFurtka(), pktZamek.Y);
            }

            zamek_N = new Zamek()
            {
                czyElektrozaczep = CzyElektrozaczep,
                rodzajKlamki = klamka,
                rodzajZamka = zamek,
                zamekPoPrawej = czyZamekPoPrawej,
                pktWstawienia = pktZamek
            };
            elemFurtka.AddToList(zamek_N);

            if (klamka == RodzajKlamki.Antaba)
            {
                if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
                {
                    // The pull handle uses 20 instead of 23 from the outer edge. Point is a
                    // struct, so reassigning pktZamek here does not move the lock that has already
                    // been added.
                    pktZamek = new Point(xWstaw + 2 * DRamy + So - 20, (PktWstaw.Y + H - Hk));
                }
                else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
                {
                    pktZamek = new Point(xWstaw + 20, (PktWstaw.Y + H - Hk));
                }

                Antaba antabaFurtka = new Antaba()
                {
                    pktWstawienia = pktZamek,
                    antabaPoPrawej = czyZamekPoPrawej,
                    antaba = antaba
                };
                elemFurtka.AddToList(antabaFurtka);
            }

            ChwytakFurtki chwytakFurtki = new ChwytakFurtki()
            {
                czyElektrozaczep = CzyElektrozaczep,
                rodzajZamka = zamek,
                zamekPoPrawej = czyZamekPoPrawej,
                pktWstawienia = pktChwytak
            };
            elemFurtka.AddToList(chwytakFurtki);

            // For P_PO the masking angle starts DZawias left of the frame; otherwise its 70 mm
            // width ends DZawias beyond the outer right edge.
            if (CzyRysowacKatownikMaskujacyFurtka())
            {
                MaskownicaZawiasow maskFurtka = new MaskownicaZawiasow()
                {
                    XWstaw = kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO ? xWstaw - DZawias : xWstaw + 2 * DRamy + So + DZawias - 70,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H,
                    PrzekrojCeownik = "70x30x2.0",
                    SzerokoscCeownik = 70,
                    RysowacWypelnienie = true
                };
                elemFurtka.AddToList(maskFurtka);
            }
            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);

                double yy;
                double y3;
                double x3;
                // On gates up to 1600 high, the letter box hangs right under the top rail.
                if (H <= 1600)
                {
                    y3 = PktWstaw.Y + odsunYGora + DRamy;
                    yy = y3;

                }
                else
                {
                    // On taller gates, this is the top edge of the ninth bar from the bottom
                    // (first bar edge - 8 steps of 140 - one bar width of 120); subtracting the
                    // box height puts the box on top of that bar.
                    y3 = PktWstaw.Y + H - odsunYDol - DRamy - o1 - 8 * rozstaw - 9 * szerProfilWyp;
                    y3 -= skrzynka.GetWysokoscSkrzynki;
                    yy = y3;
                }
                yy = y3;
                // The horizontal position comes from the shared helper, measured across the inner
                // span So that starts at the inner face of the left post.
                x3 = WyznaczXPolozeniaSkrzynka(xWstaw + DRamy, skrzynka.GetSzerokoscSkrzynki, So, RodzajWzoru.poziomy, 0);
                skrzynka.pktWstawienia = new Point(x3, yy);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemFurtka.AddToList(skrzynka);
            }

            return elemFurtka;
        }
    }
}
