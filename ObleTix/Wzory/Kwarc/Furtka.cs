/*
 * Builds the drawing of a single-leaf gate in the Kwarc pattern family from XML input. The
 * constructor decodes the parameters, derives the frame sizes, lock height and handle size, then
 * lays out the vertical filling bars. That order matters because the bar layout reads the clear
 * width So and the starting spacing set in the sizing step. GetElementKonstrukcji then works only
 * from these stored fields: it validates them, places the uprights, crossbars, hinges, filling
 * bars, lock, optional pull handle, masking angle and mailbox, and returns them as one
 * ElementKonstrukcji. The opening direction decides which side gets the hinges and which gets the
 * lock, and shifts the frame start x to match.
 */
using System.Windows;
using System.Xml.Linq;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Poprzeczki;
using ObleTix.Konstrukcje.Rama;

namespace ObleTix.Wzory.Kwarc
{
    /// <summary>
    /// Gate pattern, created through the parameterless KwarcMain constructor and then filled in by
    /// its own constructor.
    /// </summary>
    internal class Furtka : KwarcMain
    {
        /// <summary>
        /// Replaced by a new element on every GetElementKonstrukcji call and returned to the
        /// caller.
        /// </summary>
        private Konstrukcje.ElementKonstrukcji elemFurtka;
        /// <summary>
        /// Width of the first and last filling bars; 80 matches the inner bars, while 60 makes the
        /// drawing narrow them and move them 10 toward the inside.
        /// </summary>
        private double szerSkrajnychProfili;
        /// <summary>
        /// Pull-handle size chosen from H in LiczParametry, drawn only when the handle type is
        /// Antaba.
        /// </summary>
        private RodzajAntaba antaba;

        /// <summary>
        /// Parametry wejściowe wzoru "Furtka" z KB
        /// </summary>
        /// <param name="xml">Parametry wejściowe XML</param>
        public Furtka(object xml)
        {
            // Order is required: LiczParametry needs the decoded dimensions and mounting options,
            // and PoliczPrety needs the So and starting rozstaw that LiczParametry sets.
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczPrety();
        }

        /// <summary>
        /// Metoda wyznaczająca parametry liczby pręcików i ich rozstaw tj. o1, rozstaw, ilPret
        /// </summary>
        private void PoliczPrety()
        {
            // Allowed range for o1, the distance from the inner frame edge to the first bar,
            // passed to the spacing calculator.
            o1_ZakresMin = 41;
            o1_ZakresMax = 141;
            PoliczRozstaw();
        }

        /// <summary>
        /// Fits bars into So with the spacing calculator, starting from the current rozstaw and
        /// keeping o1 in the stored range, then stores the resulting bar count, spacing and
        /// first-bar offset.
        /// </summary>
        public void PoliczRozstaw()
        {
            var wypelnienie = new VerticalSpacing(o1_ZakresMin, o1_ZakresMax, rozstaw, 2);
            wypelnienie.SetWidth(So);
            ilPret = wypelnienie.BarCount;
            rozstaw = wypelnienie.BarSpacing;
            o1 = wypelnienie.SpacingToFirstBar;
            // Edge bars depend on how large o1 came out: below 50 they narrow to 60; above 90 an
            // extra bar is added and o1 moves 62.5 toward the frame, e.g. o1 = 100 becomes 37.5,
            // also with 60-wide edges; between 50 and 90 they stay 80.
            if (o1 < 50)
            {
                szerSkrajnychProfili = 60;
            }
            else if (o1 > 90)
            {
                szerSkrajnychProfili = 60;
                ilPret += 1;
                o1 -= 62.5;
            }
            else
            {
                szerSkrajnychProfili = 80;
            }

            // o1bis copies o1, so the drawing gets the same start offset whichever side the hinges
            // are on.
            o1bis = o1;
        }

        /// <summary>
        /// Znajduje parametry szczegółowe wzoru "Furtka":
        /// </summary>
        private void LiczParametry()
        {
            // Inner bar width; when the edge width equals it, the edge bars are drawn exactly like
            // the inner ones.
            szerProfilWyp = 80;
            szerSkrajnychProfili = 80;

            // Frame depth, reused as upright width, crossbar height and the offset of everything
            // inside the frame.
            DRamy = 40;
            ProfilPoprzeczki = "50x30x2.0";
            PrzekrojKonstrukcji = "50x30x2.0";
            DKontow = 22;

            // Starting bar spacing handed to the spacing calculator in PoliczRozstaw, which may
            // replace it.
            rozstaw = 125;

            // Hinge type must be known before the hinge space is read on the next line.
            WyznaczRodzajZawiasowFurtkaWzoryPionowe();
            DZawias = GetPrzestrzenNaZawias();
            DZamek = GetPrzestrzenNaZderzakFurtka();
            // Clear width between the uprights: the opening minus hinge space, lock-stop space and
            // two uprights. E.g. L = 1000 with both spaces 50 gives So = 1000 - (50 + 50 + 80) =
            // 820, or 800 with channel strips, which take 20 more.
            So = L - (DZawias + DZamek + 2 * DRamy);

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                So -= 20;
            }

            // H1 is the upright height below the arch; without an arch the uprights are full
            // height.
            if (CzyLuk)
            {
                H1 = H - wysLuku;
            }
            else
            {
                H1 = H;
            }

            // Hk is the lock height above the bottom edge. Low frames lower it one-for-one, e.g.
            // H1 = 1100 gives 940 - 110 = 830; taller ones step on H itself: up to 1300 gives 940,
            // up to 1600 gives 1020, above that 1100.
            if (H1 <= 1210)
            {
                Hk = 940 - (1210 - H1);
            }
            else
            {
                if (H <= 1300)
                    Hk = 940;
                else if (H <= 1600)
                    Hk = 1020;
                else if (H > 1600)
                    Hk = 1100;
            }

            // Distances from the top and from the bottom at which the two hinges are placed.
            wysPG = 165;
            wysPD = 205;

            //wyznaczenie rodzaju antab
            if (H <= 1240)
                antaba = RodzajAntaba.a600;
            else if (H <= 1300)
                antaba = RodzajAntaba.a680;
            else if (H <= 1320)
            {
                // H from 1301 to 1320 maps back to a600, so H = 1310 gets a600 while 1290 and 1350
                // get a680; above 1380 a800 is used.
                antaba = RodzajAntaba.a600;
            }
            else if (H <= 1380)
            {
                antaba = RodzajAntaba.a680;
            }
            else
                antaba = RodzajAntaba.a800;
        }

        /// <summary>
        /// Builds the drawing from the fields computed at construction. If validation fails, the
        /// returned element holds only the error code set by SprawdzPoprawnosc and the
        /// individual-design placeholder, and nothing else is drawn.
        /// </summary>
        public override Konstrukcje.ElementKonstrukcji GetElementKonstrukcji()
        {
            elemFurtka = new Konstrukcje.ElementKonstrukcji();

            // Bar count is recorded before validation, so it is present even on the placeholder
            // element.
            DodajWartoscDoSlownikaZmienneElementy(elemFurtka, ZmienneElementy.IlePretow, ilPret);

            if (!SprawdzPoprawnosc(ref elemFurtka))
            {
                elemFurtka.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemFurtka;
            }

            // Colours are set on the bar type itself, not on an instance, before any bar below is
            // created.
            Konstrukcje.Wypelnienie.KsztaltownikPionowy.SetColors(KolorCeownikow, KolorWyrobu);

            // x is the left edge of the frame: hinge space comes first when hinges are on the
            // left, lock-stop space when they are on the right. For any other direction it stays
            // at the insertion point.
            var x = PktWstaw.X; //wstawienie ramki poprzednio ramy
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                x = PktWstaw.X + DZawias;
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                x = PktWstaw.X + DZamek;
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                {
                    // Left channel strip is 20 wide and starts at the insertion point, so the
                    // frame starts after it.
                    x += 20;
                }
            }

            // Both uprights are H1 tall with their bottom edge at the gate bottom, so with an arch
            // they stop wysLuku below the top. The second one starts after the clear width So.
            var rPrawy = new ProfilLewy
            {
                XWstaw = x,
                DlugoscProfil = H1,
                SzerokoscProfil = DRamy,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y + H,
                PrzekrojProfil = PrzekrojKonstrukcji
            };
            elemFurtka.AddToList(rPrawy);

            var rLewy = new ProfilPrawy
            {
                XWstaw = x + DRamy + So,
                DlugoscProfil = H1,
                SzerokoscProfil = DRamy,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y + H,
                PrzekrojProfil = PrzekrojKonstrukcji
            };
            elemFurtka.AddToList(rLewy);

            // Black stubs 5 long, with their bottom edge at the insertion point Y, at both upright
            // positions.
            var rDolnyPrawy = new ProfilLewy
            {
                XWstaw = x,
                DlugoscProfil = 5,
                SzerokoscProfil = DRamy,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y,
                PrzekrojProfil = PrzekrojKonstrukcji,
                Kolor = System.Windows.Media.Brushes.Black
            };
            elemFurtka.AddToList(rDolnyPrawy);

            var rDolnyLewy = new ProfilPrawy
            {
                XWstaw = x + DRamy + So,
                DlugoscProfil = 5,
                SzerokoscProfil = DRamy,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y,
                PrzekrojProfil = PrzekrojKonstrukcji,
                Kolor = System.Windows.Media.Brushes.Black
            };
            elemFurtka.AddToList(rDolnyLewy);

            #region Poprzeczki

            var lisPoprzeczki = new System.Collections.Generic.List<Poprzeczka>();

            // Top crossbar spans So between the uprights, 5 below the insertion point; the
            // crossbar under it is DKontow high, 5 shorter and shifted 2.5, so it stays centred.
            var pg = new PoprzeczkaGorna()
            {
                Dp = So,
                Gp = DRamy,
                X = x + DRamy,
                wysokoscMontazu = PktWstaw.Y + 5,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = ProfilPoprzeczki
            };
            elemFurtka.AddToList(pg);
            lisPoprzeczki.Add(pg);

            var pgDodatkowa = new PoprzeczkaDodatkowa()
            {
                Dp = So - 5,
                Gp = DKontow,
                X = x + DRamy + 2.5,
                wysokoscMontazu = PktWstaw.Y + DRamy + 5,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = ProfilPoprzeczki
            };
            elemFurtka.AddToList(pgDodatkowa);
            lisPoprzeczki.Add(pgDodatkowa);

            // Bottom pair mirrors the top one: the frame crossbar ends 5 above the bottom edge and
            // the DKontow crossbar sits directly above it.
            var pd = new PoprzeczkaDolna()
            {
                Dp = So,
                Gp = DRamy,
                X = x + DRamy,
                wysokoscMontazu = PktWstaw.Y + H - DRamy - 5,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = ProfilPoprzeczki
            };
            elemFurtka.AddToList(pd);
            lisPoprzeczki.Add(pd);

            var pdDodatkowa = new PoprzeczkaDodatkowa()
            {
                Dp = So - 5,
                Gp = DKontow,
                X = x + DRamy + 2.5,
                wysokoscMontazu = PktWstaw.Y + H - DRamy - DKontow - 5,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = ProfilPoprzeczki
            };
            elemFurtka.AddToList(pdDodatkowa);
            lisPoprzeczki.Add(pdDodatkowa);

            // Optional crossbar across the full clear width, wysPD2 above the bottom edge.
            if (CzyDodatkowaPoprzeczka)
            {
                var pDodatkowa = new PoprzeczkaDodatkowa()
                {
                    Dp = So,
                    Gp = DRamy,
                    X = x + DRamy,
                    wysokoscMontazu = PktWstaw.Y + H - wysPD2,
                    RysowacWypelnienie = true,
                    PrzekrojProfilPoprzeczki = ProfilPoprzeczki
                };
                elemFurtka.AddToList(pDodatkowa);
                lisPoprzeczki.Add(pDodatkowa);
            }

            #endregion Poprzeczki

            #region Zawiasy i otwieranie

            Point p1, p2;
            var zawiasyPrawe = false;

            //wstawienie pionowych listew montażowych

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                // Channel strips sit at both outer edges of the opening, 20 wide and H1 tall.
                var listwyLewa = new CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X,
                    DlugoscCeownik = H1,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemFurtka.AddToList(listwyLewa);

                var listwyPrawa = new CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X + L - 20,
                    DlugoscCeownik = H1,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemFurtka.AddToList(listwyPrawa);
            }

            // Hinge points stay at the origin for any direction outside the four handled ones.
            p1 = new Point(0, 0);
            p2 = new Point(0, 0);
            var xx = PktWstaw.X;

            // Hinges on the left: the line starts after the left strip, and 180-degree hinges move
            // it by the hinge space. The top hinge is wysPG plus half the frame depth below the
            // top, plus wysLuku with an arch; e.g. Y = 0 without arch gives 165 + 20 = 185, and H
            // = 1500 puts the bottom hinge at 1500 - 205 + 20 = 1315.
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                {
                    xx += 20;
                }

                double offset = typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180 ? DZawias : 0;

                p1 = new Point(xx + offset, CzyLuk ? PktWstaw.Y + wysLuku + wysPG + DRamy / 2 : PktWstaw.Y + wysPG + DRamy / 2);
                p2 = new Point(xx + offset, PktWstaw.Y + H - wysPD + DRamy / 2);
                zawiasyPrawe = false;
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                // Hinges on the right mirror the left case, measured inward from the outer right
                // edge at L.
                xx = PktWstaw.X + L;
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                {
                    xx -= 20;
                }

                double offset = typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180 ? DZawias : 0;

                zawiasyPrawe = true;
                p1 = new Point(xx - offset, CzyLuk ? PktWstaw.Y + wysLuku + wysPG + DRamy / 2 : PktWstaw.Y + wysPG + DRamy / 2);
                p2 = new Point(xx - offset, PktWstaw.Y + H - wysPD + DRamy / 2);
            }

            //zawiasy

            var z = new Zawias
            {
                pktWstawienia = p1,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = zawiasyPrawe,
                PrzestrzenNaZawias = DZawias,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180()
            };
            elemFurtka.AddToList(z);

            var z2 = new Zawias
            {
                pktWstawienia = p2,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = zawiasyPrawe,
                PrzestrzenNaZawias = DZawias,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180()
            };
            elemFurtka.AddToList(z2);

            // Glued hinges also get an anchor at each hinge point, on the same side as the hinges.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                var kotwa = new Kotwa()
                {
                    PktWstawienia = p1,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = zawiasyPrawe
                };
                elemFurtka.AddToList(kotwa);

                var kotwa2 = new Kotwa()
                {
                    PktWstawienia = p2,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = zawiasyPrawe
                };
                elemFurtka.AddToList(kotwa2);
            }

            #endregion Zawiasy i otwieranie

            #region Rysowanie Wypelnienia

            // Local o1 hides the field; both listed direction pairs give the same value because
            // PoliczRozstaw copies o1 into o1bis, and other directions start at 0.
            double o1 = 0;

            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                o1 = this.o1;
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                o1 = o1bis;
            }

            var dlPionowki = So;

            // Arch of fixed height 150 across the clear width, or a flat one, gives each bar's
            // full length from its position.
            var luk = CzyLuk ? new LukWzoru(150, dlPionowki, H) : new LukWzoru(0, dlPionowki, H);

            for (var i = 0; i < ilPret; i++)
            {
                double dlugosc;
                double dlProf = 0;
                double deltaDoRysowania = 0;

                // srSkrz is the sash centre and osPr the bar position; the signed distance from
                // the centre, So/2 - o1 - i*rozstaw, corrected by the delta, is what
                // LiczDlugoscProfiluWPozycji is given.
                double srSkrz = x + DRamy + So / 2;
                double osPr = x + DRamy + o1 + i * rozstaw;
                deltaDoRysowania = WyznaczDeltaDlaRysowaniaPretow(osPr, srSkrz, TypElementu.Furtka);

                dlProf = dlPionowki / 2 - o1 - i * rozstaw + deltaDoRysowania;
                dlugosc = luk.LiczDlugoscProfiluWPozycji(dlProf);

                // Inner bars always use szerProfilWyp; only the first and last can be narrower.
                if (i != 0 && i != ilPret - 1)
                {
                    // Length removes both frame crossbars, both DKontow crossbars and two 5 gaps:
                    // if the arch yields 1500, the bar is 1500 - 80 - 44 - 10 = 1366, with its
                    // bottom edge on the lower DKontow crossbar.
                    var profil = new Konstrukcje.Wypelnienie.KsztaltownikPionowy
                    {
                        DlugoscKszt = dlugosc - 2 * DRamy - 2 * DKontow - 10,
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp,
                        XWstaw = x + DRamy + o1 + i * rozstaw,
                        YDolnejKrawedziKszt = PktWstaw.Y + H - DRamy - DKontow - 5,
                        Przekroj = ProfilWypelnienia
                    };
                    elemFurtka.AddToList(profil);
                }
                else if (i == 0)
                {
                    // With 60-wide edge bars the first moves 10 right and the last 10 left, both
                    // toward the inside; with a single bar only this first-bar branch runs.
                    if (szerSkrajnychProfili == szerProfilWyp)
                    {
                        var profil = new Konstrukcje.Wypelnienie.KsztaltownikPionowy
                        {
                            DlugoscKszt = dlugosc - 2 * DRamy - 2 * DKontow - 10,
                            RysowacWypelnienie = true,
                            SzerokoscKszt = szerProfilWyp,
                            XWstaw = x + DRamy + o1 + i * rozstaw,
                            YDolnejKrawedziKszt = PktWstaw.Y + H - DRamy - DKontow - 5,
                            Przekroj = ProfilWypelnienia
                        };
                        elemFurtka.AddToList(profil);
                    }
                    else
                    {
                        var profil = new Konstrukcje.Wypelnienie.KsztaltownikPionowy
                        {
                            DlugoscKszt = dlugosc - 2 * DRamy - 2 * DKontow - 10,
                            RysowacWypelnienie = true,
                            SzerokoscKszt = szerSkrajnychProfili,
                            XWstaw = x + DRamy + o1 + i * rozstaw + 10,
                            YDolnejKrawedziKszt = PktWstaw.Y + H - DRamy - DKontow - 5,
                            Przekroj = ProfilWypelnienia
                        };
                        elemFurtka.AddToList(profil);
                    }
                }
                else if (i == ilPret - 1)
                {
                    if (szerSkrajnychProfili == szerProfilWyp)
                    {
                        var profil = new Konstrukcje.Wypelnienie.KsztaltownikPionowy
                        {
                            DlugoscKszt = dlugosc - 2 * DRamy - 2 * DKontow - 10,
                            RysowacWypelnienie = true,
                            SzerokoscKszt = szerProfilWyp,
                            XWstaw = x + DRamy + o1 + i * rozstaw,
                            YDolnejKrawedziKszt = PktWstaw.Y + H - DRamy - DKontow - 5,
                            Przekroj = ProfilWypelnienia
                        };
                        elemFurtka.AddToList(profil);
                    }
                    else
                    {
                        var profil = new Konstrukcje.Wypelnienie.KsztaltownikPionowy
                        {
                            DlugoscKszt = dlugosc - 2 * DRamy - 2 * DKontow - 10,
                            RysowacWypelnienie = true,
                            SzerokoscKszt = szerSkrajnychProfili,
                            XWstaw = x + DRamy + o1 + i * rozstaw - 10,
                            YDolnejKrawedziKszt = PktWstaw.Y + H - DRamy - DKontow - 5,
                            Przekroj = ProfilWypelnienia
                        };
                        elemFurtka.AddToList(profil);
                    }
                }
            }

            #endregion Rysowanie Wypelnienia

            #region Zamek

            // Lock side is opposite the hinges; p1 is the lock in the upright and p2 the catch
            // beyond it by the lock-stop space, both Hk above the bottom edge.
            p1 = new Point(0, 0);
            p2 = new Point(0, 0);
            var zamekPoPrawej = false;

            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                zamekPoPrawej = true;
                // Lock 17 into the right upright; the catch lies past that upright's outer face by
                // the stop space.
                p1 = new Point(x + So + DRamy + 17, PktWstaw.Y + H - Hk);
                p2 = new Point(x + 2 * DRamy + So + GetPrzestrzenNaZderzakFurtka(), p1.Y);
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                // Lock 23 into the left upright; the catch lies left of x by the stop space.
                p1 = new Point(x + 23, PktWstaw.Y + H - Hk);
                p2 = new Point(x - GetPrzestrzenNaZderzakFurtka(), p1.Y);
            }

            var zamek = new Zamek
            {
                czyElektrozaczep = CzyElektrozaczep,
                rodzajKlamki = klamka,
                rodzajZamka = this.zamek,
                zamekPoPrawej = zamekPoPrawej,
                pktWstawienia = p1
            };
            elemFurtka.AddToList(zamek);

            //antaba
            if (klamka == RodzajKlamki.Antaba)
            {
                // Handle goes 20 inside the outer face of the lock-side upright at lock height,
                // and its side reuses zamekPoPrawej.
                if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
                {
                    p1 = new Point(x + 2 * DRamy + So - 20, PktWstaw.Y + H - Hk);
                }
                else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
                {
                    p1 = new Point(x + 20, PktWstaw.Y + H - Hk);
                }

                var antaba1 = new Antaba
                {
                    pktWstawienia = p1,
                    antabaPoPrawej = zamekPoPrawej,
                    antaba = this.antaba
                };
                elemFurtka.AddToList(antaba1);
            }

            // Catch is drawn at p2 whatever the handle type.
            var zaczep = new ChwytakFurtki
            {
                czyElektrozaczep = CzyElektrozaczep,
                rodzajZamka = this.zamek,
                zamekPoPrawej = zamekPoPrawej,
                pktWstawienia = p2
            };
            elemFurtka.AddToList(zaczep);

            #endregion Zamek

            #region Katownik mystny

            // Masking angle is 70 wide and full height H: for P_PO it starts at the outer edge of
            // the hinge space left of x, otherwise it ends at the far edge of the space past the
            // right upright.
            if (CzyRysowacKatownikMaskujacyFurtka())
            {
                var katownik = new MaskownicaZawiasow
                {
                    XWstaw = kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO ? x - DZawias : x + 2 * DRamy + So + DZawias - 70,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H,
                    PrzekrojCeownik = "70x30x2.0",
                    SzerokoscCeownik = 70,
                    RysowacWypelnienie = true
                };
                elemFurtka.AddToList(katownik);
            }
            #endregion Katownik mystny

            //skrzynka pocztowa

            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                var skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                double ySkrzynki;
                // Gates taller than 1500 put the mailbox insertion point 1450 above the bottom
                // edge; lower ones put it just under the top crossbar.
                if (H > 1500)
                {
                    ySkrzynki = PktWstaw.Y + H - 1450;
                }
                else
                {
                    ySkrzynki = PktWstaw.Y + DRamy + 5;
                }

                // X comes from the inner frame edge, the mailbox width, the clear width and the
                // first-bar offset o1.
                var xSkrzynki = WyznaczXPolozeniaSkrzynka(x + DRamy, skrzynka.GetSzerokoscSkrzynki, So, RodzajWzoru.pionowy, o1);
                skrzynka.pktWstawienia = new Point(xSkrzynki, ySkrzynki);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemFurtka.AddToList(skrzynka);
            }

            return elemFurtka;
        }
    }
}
