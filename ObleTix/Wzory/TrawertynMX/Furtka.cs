/*
 * Builds the drawing of a single gate leaf filled with horizontal 200-high strips, with three
 * narrower pattern profiles near the top on taller gates. The constructor reads the parameters
 * from XML. LiczParametry then derives the frame sizes, the clear span So, the handle height Hk
 * and the pull-handle size from H and L. PoliczTasmyWypelnienia splits the inner height into
 * strips and keeps the leftover height in modulo. The three steps must run in that order, because
 * each one reads fields set by the step before. GetElementKonstrukcji uses all these fields to
 * place the frame, channels, strips, pattern profiles, hinges, lock, catcher and accessories into
 * one ElementKonstrukcji.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using System.Windows;
using System.Windows.Media;

namespace ObleTix.Wzory.TrawertynMX
{
    internal class Furtka : TrawertynMXMain
    {
        /// <summary>
        /// Element being built; GetElementKonstrukcji replaces it with a new instance on every call
        /// and returns it.
        /// </summary>
        ElementKonstrukcji elemFurtka;

        //ilość pionowych kształtowników w furtce
        int ilProfili;

        //sygnalizuje czy furtka jest niestandardowa czyli ma dziwną wysokość powodującą że dostosowują jej profile
        bool niestandardowaWysokosc;

        /// <summary>
        /// Leftover height after dividing the strip zone into 210 steps (a 200 strip plus a 10
        /// gap). It sets the strip count and is later spread over the strips in
        /// GetElementKonstrukcji.
        /// </summary>
        dynamic modulo;

        /// <summary>
        /// Pull-handle length picked from H in LiczParametry; it is used only when the handle type
        /// is Antaba.
        /// </summary>
        RodzajAntaba antaba;

        //określa odsunięcie zawiasów od górnej i dolnej ramy furtki
        int odsuniecieZawias;

        //minimalna wysokość furtki przy jakiej montowane są 3 profile
        readonly int MinimalnaWysokoscFurtkiZProfilamiWeWzorze = 630;

        /// <summary>
        /// The order matters: the XML values (H, L, opening direction, mounting type) must be
        /// decoded before LiczParametry, and the strip count needs DRamy, the offsets and rozstaw
        /// that LiczParametry sets.
        /// </summary>
        public Furtka(object xml)
        {
            DekodujParametryXML(xml);
            // Fixes the constant sizes and the values derived from the gate size that both the
            // strip split and the drawing use.
            LiczParametry();
            // The returned count is ignored here, because the same value is kept in ilPret.
            PoliczTasmyWypelnienia();
        }

        private void LiczParametry()
        {
            szerCeownik = 35;

            odsunYDol = 5;
            odsunYGora = 5;

            szerProfilWyp = 200;

            //rozstaw miedzy profilami wzoru
            rozstaw = 10;

            // Called before the gap getters below, which run right after it.
            WyznaczRodzajZawiasowFurtkaWzoryPoziome();

            //ustalanie wymiarów dla furtki czyli:
            //Głębokości ramy,
            DRamy = 40;

            //odstępu na zawias
            DZawias = GetPrzestrzenNaZawias();

            //miejsca na zamek
            DZamek = GetPrzestrzenNaZderzakFurtka();

            //ustalenie prześwitu skrzydła. So = L - DZamek - DZawias - 2 * DRamy
            So = L - (DZamek + DZawias + 2 * DRamy);

            // With channel-strip mounting the clear span is 20 narrower. The 20-wide mounting
            // channels are drawn at both outer edges in GetElementKonstrukcji.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                So -= 20;
            }


            //Zastosowanie przesunięcia profilu wypełnienia w ramie

            wsuniecieProfliWyp = 30;

            //Ustawienie stałej wartości bo jest zgodnie z PDF

            odsuniecieZawias = 185;


            //Ustalenie ilości profili oraz ilości zgięc.
            if (H >= MinimalnaWysokoscFurtkiZProfilamiWeWzorze)
            {
                // Three pattern profiles are drawn once H reaches 630; below that only strips fill
                // the leaf.
                ilProfili = 3;
            }
            else
            {
                ilProfili = 0;
            }

            //ustawienie Hk czyli drugiej wartości się zmienia w zależności od wysokości

            if (H <= 1150)
            {
                // Below 1150 the handle height drops one for one with the gate height, e.g. H =
                // 1000 gives Hk = 940 - 150 = 790. Hk is measured up from the bottom edge of the
                // leaf.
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

            // Longer pull handles for taller gates: up to 1210 gives a600, up to 1330 gives a680,
            // and every taller gate gets a800.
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
        /// Works out how many 200-high strips fit in the inner height between the rails, with a 10
        /// gap o1 above the bottom rail and below the top rail. Returns the count and also stores
        /// it in ilPret.
        /// </summary>
        private int PoliczTasmyWypelnienia()
        {
            // Inner height between the rails, e.g. H = 1200 gives 1200 - 5 - 5 - 80 = 1110.
            Hprofile = H - odsunYGora - odsunYDol - 2 * DRamy;

            o1 = 10;

            // Whole 210 steps in the usable height. For H = 1200: (1110 - 20) / 210 = 5, with
            // remainder 40.
            ilPret = (int)((Hprofile - 2 * o1) / (rozstaw + szerProfilWyp));

            modulo = (Hprofile - 2 * o1) % (rozstaw + szerProfilWyp);

            //200 + 10 - występuje w przypadku gdy po dzieleniu nie ma żadnej reszty
            if (modulo == 200)
                ilPret++;
            else
                niestandardowaWysokosc = true;

            // A remainder above 90 adds one strip, which is later made narrower. For example, H =
            // 1260 leaves 100 and gives 6 strips. A remainder of 90 or less is instead added to
            // the bottom strip.
            if ((modulo > 90) && (modulo != 200))
                ilPret++;

            // On gates of 630 and taller one strip position is given up to make room for the three
            // pattern profiles. H = 1200 ends with 4 strips.
            if (H >= MinimalnaWysokoscFurtkiZProfilamiWeWzorze && ilPret != 0)
                ilPret--;

            return ilPret;
        }
        /// <summary>
        /// Assembles the whole leaf drawing from the fields set in the constructor. Each part is
        /// placed relative to PktWstaw, with Y growing downward, so PktWstaw.Y + H is the bottom
        /// edge.
        /// </summary>
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemFurtka = new ElementKonstrukcji();

            //trzeba dodać tą zmienną bo analiza idzie po szablonie
            DodajWartoscDoSlownikaZmienneElementy(elemFurtka, ZmienneElementy.IlePretow, ilProfili);

            // If the parameters fail validation, only a placeholder for individual design is
            // added. The element returned then holds just that and the variable added above.
            if (!SprawdzPoprawnosc(ref elemFurtka))
            {
                elemFurtka.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemFurtka;
            }

            // Xwst is the outer left edge of the frame. The hinge gap or the lock gap sits to its
            // left, depending on the side the hinges are on. Across the width this gives gap +
            // DRamy + So + DRamy + other gap = L.
            double Xwst = PktWstaw.X;

            //jeżeli pracujemy na zawiasach z prawej to stosujemy inny odstęp niż na zawiasach lewych
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                Xwst = PktWstaw.X + DZawias;
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                // With hinges on the right, the lock gap is on the left, and channel mounting
                // shifts the frame past the 20-wide left mounting channel.
                Xwst = PktWstaw.X + DZamek;
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                {
                    Xwst += 20;
                }
            }
            // The left and right posts run the full height H. The top and bottom rails below fit
            // between them, with length So.
            ProfilRamy lewaRama = new ProfilLewy()
            {
                XWstaw = Xwst,
                DlugoscProfil = H,
                SzerokoscProfil = DRamy,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y + H,
                PrzekrojProfil = "40x40x2.0"
            };

            elemFurtka.AddToList(lewaRama);

            ZakonczenieKsztaltownikowNOFPoziome zakonczenieLewy = new ZakonczenieKsztaltownikowNOFPoziome()
            {
                pktWstawienia = new Point(Xwst + DRamy / 2, PktWstaw.Y),
                CzyPrzeslo = false
            };

            elemFurtka.AddToList(zakonczenieLewy);

            ProfilRamy lewaRama1 = new ProfilPrawy()
            {
                XWstaw = Xwst + DRamy + So,
                DlugoscProfil = H,
                SzerokoscProfil = DRamy,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y + H,
                PrzekrojProfil = "40x40x2.0"

            };

            elemFurtka.AddToList(lewaRama1);

            ZakonczenieKsztaltownikowNOFPoziome zakonczeniePrawy = new ZakonczenieKsztaltownikowNOFPoziome()
            {
                pktWstawienia = new Point(Xwst + DRamy + So + DRamy / 2, PktWstaw.Y),
                CzyPrzeslo = false
            };

            elemFurtka.AddToList(zakonczeniePrawy);

            // The top rail's lower edge sits odsunYGora + DRamy below the top of the leaf, so the
            // rail starts 5 below it.
            ProfilRamy lewaRama2 = new ProfilGorny()
            {
                XWstaw = Xwst + DRamy,
                DlugoscProfil = So,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy
            };

            elemFurtka.AddToList(lewaRama2);

            ProfilRamy lewaRama3 = new ProfilDolny()
            {
                XWstaw = Xwst + DRamy,
                DlugoscProfil = So,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol
            };

            elemFurtka.AddToList(lewaRama3);

            /***** Ceowniki pionowe *****/
            CeownikWypelnieniaPionowy lewyCeownik = new CeownikWypelnieniaPionowy()
            {
                XWstaw = Xwst + DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol - DRamy,
                Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                SzerokoscRys = szerCeownik,
                DlugoscRys = Hprofile,
                DlugoscRzeczywista = Hprofile,
                RysowacWypelnienie = true,
            };

            elemFurtka.AddToList(lewyCeownik);

            CeownikWypelnieniaPionowy prawyCeownik = new CeownikWypelnieniaPionowy()
            {
                XWstaw = Xwst + DRamy + So - szerCeownik,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol - DRamy,
                Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                SzerokoscRys = szerCeownik,
                DlugoscRys = Hprofile,
                DlugoscRzeczywista = Hprofile,
                RysowacWypelnienie = true
            };

            elemFurtka.AddToList(prawyCeownik);

            // tpktwstaw is the lower edge of the current strip, moving upward by 210 per strip.
            // The two size corrections carry the spread remainder.
            double tpktwstaw = 0;

            double setSzerokoscTasmyMax = 0, setSzerokoscTasmyPlus = 0;

            //warunek w przypadku gdy wysokość jest niestandardowa i trzeba koregować wysokość s
            //szerokości profili wypełnień licząc od góry

            for (int i = 0; i < ilPret; i++)
            {
                if (i == 0)
                {
                    // The first (bottom) strip starts o1 = 10 above the top face of the bottom
                    // rail.
                    tpktwstaw = PktWstaw.Y + H - odsunYDol - DRamy - o1;
                }
                else
                {
                    tpktwstaw -= rozstaw + szerProfilWyp;
                }

                //w wysokościach większych lub równych od 630mm mamy ilość profili maksymalnie 3 pod warunkiem, że ta wysokość powoduje zgięcie profilu
                if (H >= MinimalnaWysokoscFurtkiZProfilamiWeWzorze && ilPret > 1)
                {
                    if (i == ilPret - 1)
                    {
                        //usuwamy odstęp między profilami ponieważ między nimi ma znajdować się inny profil
                        tpktwstaw -= przestrzenNaProfileWzoru - rozstaw;
                    }
                }

                //W przypadku gdy furtka jest niestandardowej wysokość i pojawi nam się reszta po dzieleniu to wyzerujemy go a resztę przydzielimy do profili
                if (niestandardowaWysokosc)
                {
                    // The remainder is given out so the strips still fill the height. For modulo
                    // 40 the bottom strip becomes 250 high and the others shift up by 50. For
                    // modulo 100 (above 90) the correction is -100: the bottom strip becomes 100
                    // high and the others shift down by 100.
                    setSzerokoscTasmyPlus = 10 + modulo;

                    setSzerokoscTasmyMax = 0;
                    if (modulo > 90)
                    {
                        setSzerokoscTasmyPlus = -(szerProfilWyp - modulo);
                    }

                    //ustawienie pierwszego odstępu od dołu bramy
                    if (i == 0)
                    {
                        // Only the bottom strip changes height; setSzerokoscTasmyMax is reset to 0
                        // on every pass, so the other strips keep 200 and only shift.
                        setSzerokoscTasmyMax = setSzerokoscTasmyPlus;
                        setSzerokoscTasmyPlus = 0;
                    }
                }

                // Strips are drawn between the channels (So - 70), but their real length adds 30
                // at each end for the part inside the channels.
                Tasma gornaTasma = new Tasma()
                {
                    XWstaw = Xwst + DRamy + szerCeownik,
                    YDolnejKrawedzi = tpktwstaw - setSzerokoscTasmyPlus,
                    DlugoscKszt = So - 2 * szerCeownik,
                    DlugoscRzeczywista = So - 2 * szerCeownik + 2 * wsuniecieProfliWyp,
                    Przekroj = "taśma h=200",
                    RysowacWypelnienie = true,
                    SzerokoscKszt = szerProfilWyp + setSzerokoscTasmyMax

                };

                elemFurtka.AddToList(gornaTasma);
            }


            //w wysokości bramy większych lub równych od 630mm

            if (H >= MinimalnaWysokoscFurtkiZProfilamiWeWzorze && ilPret != 0)
            {
                //wyzannaczamy punkt wstawienia profili wzoru
                double poczatkowyPktWstaw = PktWstaw.Y + H - odsunYDol - DRamy - o1 - ((ilPret - 1) * szerProfilWyp) - ((ilPret - 2) * rozstaw) - rozstawProfilWzor - setSzerokoscTasmyPlus;

                // Three pattern profiles, each placed rozstawProfilWzor + szerProfilWzor higher
                // than the one before.
                for (int i = 0; i < 3; i++)
                {
                    KsztaltownikPoziomy ksztaltownikPoziomy = new KsztaltownikPoziomy();

                    // Profiles keep the default colour when the channel colour matches the product
                    // or is "brak" (any letter case). Otherwise they are drawn dark grey.
                    if (KolorCeownikow == KolorWyrobu || KolorCeownikow.ToLower() == "brak")
                    {

                        ksztaltownikPoziomy = new KsztaltownikPoziomy
                        {
                            XWstaw = Xwst + DRamy + szerCeownik,
                            YDolnejKrawedzi = poczatkowyPktWstaw,
                            DlugoscKszt = So - 2 * szerCeownik,
                            DlugoscRzeczywista = So - 2 * szerCeownik + 2 * wsuniecieProfliWyp,
                            Przekroj = "40x20x1.5",
                            RysowacWypelnienie = true,
                            SzerokoscKszt = szerProfilWzor,
                        };
                    }
                    else
                    {
                        ksztaltownikPoziomy = new KsztaltownikPoziomy
                        {
                            XWstaw = Xwst + DRamy + szerCeownik,
                            YDolnejKrawedzi = poczatkowyPktWstaw,
                            DlugoscKszt = So - 2 * szerCeownik,
                            DlugoscRzeczywista = So - 2 * szerCeownik + 2 * wsuniecieProfliWyp,
                            Przekroj = "40x20x1.5",
                            RysowacWypelnienie = true,
                            SzerokoscKszt = szerProfilWzor,
                            Kolor = Brushes.DarkGray
                        };
                    }

                    poczatkowyPktWstaw -= rozstawProfilWzor + szerProfilWzor;

                    elemFurtka.AddToList(ksztaltownikPoziomy);
                }
            }

            // With channel-strip mounting, a 20-wide channel runs the full height at each outer
            // edge of the opening, at X and X + L - 20.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                CeownikMontazowyZawias lewy = new CeownikMontazowyZawias()
                {
                    XWstaw = PktWstaw.X,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };

                elemFurtka.AddToList(lewy);

                CeownikMontazowyZawias prawy = new CeownikMontazowyZawias()
                {
                    XWstaw = PktWstaw.X + L - 20,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };

                elemFurtka.AddToList(prawy);
            }

            // Hinge points stay at the origin for any direction other than the four handled below.
            Point pktZawGorny = new Point(0, 0);
            Point pktZawDolny = new Point(0, 0);

            bool zawiasyPrawe = false;
            double xws = PktWstaw.X;

            // Hinges on the left: start at the left edge of the opening, past the mounting channel
            // or the hinge gap depending on the mounting type.
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                {
                    xws += 20;
                }
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                {
                    xws += DZawias;
                }
                pktZawGorny = new Point(xws, PktWstaw.Y + odsuniecieZawias);

                // Both hinges sit 185 in from the top and bottom edges of the leaf.
                pktZawDolny = new Point(xws, PktWstaw.Y + H - odsuniecieZawias);
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                // Hinges on the right: the same offsets, measured back from the right edge of the
                // opening.
                xws = PktWstaw.X + L;
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                {
                    xws -= 20;
                }
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                {
                    xws -= DZawias;
                }
                zawiasyPrawe = true;

                pktZawGorny = new Point(xws, PktWstaw.Y + odsuniecieZawias);

                pktZawDolny = new Point(xws, PktWstaw.Y + H - odsuniecieZawias);
            }

            Zawias zawiasGorny = new Zawias()
            {
                pktWstawienia = pktZawGorny,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = zawiasyPrawe,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias

            };

            elemFurtka.AddToList(zawiasGorny);

            Zawias zawiasDolny = new Zawias()
            {
                pktWstawienia = pktZawDolny,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = zawiasyPrawe,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias
            };

            elemFurtka.AddToList(zawiasDolny);

            // Glued-in hinges get an anchor at each hinge point.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kotwaGorna = new Kotwa
                {
                    PktWstawienia = pktZawGorny,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = zawiasyPrawe,
                };

                elemFurtka.AddToList(kotwaGorna);

                Kotwa kotwaDolna = new Kotwa
                {
                    PktWstawienia = pktZawDolny,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = zawiasyPrawe,
                };

                elemFurtka.AddToList(kotwaDolna);
            }

            Point pktZamekKlamka = new Point(0, 0);
            Point pktChwytak = new Point(0, 0);
            bool zamekPoPrawej = false;
            // The catcher sits this far beyond the outer frame edge, inside the lock gap.
            double przestrzenNaZamekChwytak = GetPrzestrzenNaZderzakFurtka();
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                zamekPoPrawej = true;
                // With hinges on the left, the lock goes 23 inside the right outer edge of the
                // frame at height Hk. The catcher goes on the post side, at the far edge of the
                // lock gap. The mirrored case puts both on the left.
                pktZamekKlamka = new Point(Xwst + 2 * DRamy + So - 23, PktWstaw.Y + H - Hk);
                pktChwytak = new Point(Xwst + 2 * DRamy + So + przestrzenNaZamekChwytak, pktZamekKlamka.Y);
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                pktZamekKlamka = new Point(Xwst + 23, PktWstaw.Y + H - Hk);
                pktChwytak = new Point(Xwst - przestrzenNaZamekChwytak, pktZamekKlamka.Y);
            }

            Zamek zamek = new Zamek
            {
                czyElektrozaczep = CzyElektrozaczep,
                rodzajKlamki = klamka,
                rodzajZamka = this.zamek,
                zamekPoPrawej = zamekPoPrawej,
                pktWstawienia = pktZamekKlamka
            };

            elemFurtka.AddToList(zamek);

            if (klamka == RodzajKlamki.Antaba)
            {
                if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
                {

                    // The pull handle is placed 20 in from the outer frame edge instead of 23, at
                    // the same height.
                    pktZamekKlamka = new Point(Xwst + 2 * DRamy + So - 20, PktWstaw.Y + H - Hk);
                }
                else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
                {
                    pktZamekKlamka = new Point(Xwst + 20, PktWstaw.Y + H - Hk);
                }

                Antaba antabaF = new Antaba()
                {
                    pktWstawienia = pktZamekKlamka,
                    antabaPoPrawej = zamekPoPrawej,
                    antaba = antaba
                };

                elemFurtka.AddToList(antabaF);
            }

            ChwytakFurtki chwytak = new ChwytakFurtki
            {
                czyElektrozaczep = CzyElektrozaczep,
                rodzajZamka = this.zamek,
                zamekPoPrawej = zamekPoPrawej,
                pktWstawienia = pktChwytak
            };

            elemFurtka.AddToList(chwytak);

            if (CzyRysowacKatownikMaskujacyFurtka())
            {
                MaskownicaZawiasow maskownica = new MaskownicaZawiasow()
                {
                    XWstaw = kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO ? Xwst - DZawias : Xwst + 2 * DRamy + So + DZawias - 70,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H,
                    PrzekrojCeownik = "70x30x2.0",
                    SzerokoscCeownik = 70,
                    RysowacWypelnienie = true
                };

                elemFurtka.AddToList(maskownica);
            }

            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy skrzynkaNaListy = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                double yWstaw, yKoncowe;

                // Up to 1570 the mailbox hangs from just under the top rail. On taller gates its
                // lower edge is 1135 above the bottom of the leaf.
                if (H <= 1570)
                {
                    yKoncowe = PktWstaw.Y + odsunYGora + DRamy;
                    yWstaw = yKoncowe;
                }
                else
                {
                    yKoncowe = PktWstaw.Y + H - 1135 - skrzynkaNaListy.GetWysokoscSkrzynki;
                    yWstaw = yKoncowe;
                }
                yWstaw = yKoncowe;

                // The horizontal place is chosen inside the clear span, measured from the inner
                // edge of the left post.
                double xWstaw = WyznaczXPolozeniaSkrzynka(Xwst + DRamy, skrzynkaNaListy.GetSzerokoscSkrzynki, So, RodzajWzoru.poziomy);

                skrzynkaNaListy.pktWstawienia = new Point(xWstaw, yWstaw);
                skrzynkaNaListy.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;

                elemFurtka.AddToList(skrzynkaNaListy);
            }


            // The same element is also kept in elemFurtka.
            return elemFurtka;
        }
    }
}
