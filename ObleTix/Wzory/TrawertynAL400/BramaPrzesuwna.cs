/*
 * Builds the drawing model of a frame gate with a carrier beam along the bottom, a front profile,
 * an end profile, a top profile that runs past the panel, and a diagonal tension profile. The
 * panel is filled with horizontal planks between two vertical channels, and can take a lock and a
 * letter box. The constructor reads the XML parameters, derives every dimension in LiczParametry
 * and then counts the planks. GetElementKonstrukcji reads those fields to add each profile to a
 * fresh ElementKonstrukcji. Every X offset and length is multiplied by wspKier, so one code path
 * draws both opening directions as mirror images.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Wypelnienie;
using System;
using System.Windows;
using System.Windows.Media;

namespace ObleTix.Wzory.TrawertynAL400
{
    public class BramaPrzesuwna : TrawertynAL400Main
    {
        private ElementKonstrukcji elemBP;
        /// <summary>
        /// wspKier is +1 when kierunekOtwieraniaBP is P and -1 otherwise; it is the sign applied to
        /// horizontal positions and lengths so the gate extends right or left of PktStartBrama.
        /// </summary>
        private int LGornyProfilRamy, DRamyGornyProfil, ilPolMalych, dProfilSrodkowy, wspKier = 1;
        /// <summary>
        /// XprofilPionowyPosrodku is half of So minus half of dProfilSrodkowy, e.g. So 4000 gives
        /// 2000 - 30 = 1970.
        /// </summary>
        private double XprofilPionowyPosrodku, szerPolaMalego;
        private bool BramaZKlamka;
        public BramaPrzesuwna(object xml)
        {
            // The order matters: LiczParametry depends on the decoded values, and the plank count
            // depends on rozstaw set in LiczParametry.
            DekodujParametryXML(xml);
            LiczParametry();
            // Item1 is the standard plank count and Item2 the non-standard one;
            // GetElementKonstrukcji picks between them.
            ilPret = PoliczProfileWypelnienia().Item1;
            ilPretNiestandardowych = PoliczProfileWypelnienia().Item2;
        }
        /// <summary>
        /// Derives all gate dimensions from the decoded inputs (H, L, Lc, DRamy and so on) into
        /// fields that GetElementKonstrukcji reads later.
        /// </summary>
        private void LiczParametry()
        {
            szerokoscProfilu = 40;
            szerProfilWyp = 200;
            rozstaw = 20;
            odstepMiedzyProfilemPierwszymDrugim = 20;
            wysokoscScietejCzesciProfila = 20;
            dProfilSrodkowy = 60;
            DRamyGornyProfil = 80;
            BramaZKlamka = CzyRysowacZamekKlamkaBramyPrzesuwnej();
            // CzyFalbana is forced false here, so every later CzyFalbana test in this class takes
            // the plain-bottom branch.
            CzyFalbana = false;
            // Hk is computed only when a lock is selected; e.g. H 1000 gives 940 - 210 = 730, H
            // 1500 gives 1020 and H 1690 or more gives 1110.
            if (zamek != RodzajZamka.brak)
                if (H <= 1210)
                    Hk = 940 - (1210 - H);
                else if (H > 1210 && H < 1690)
                    Hk = 1020;
                else
                    Hk = 1110;
            WyznaczPrzekrojKonstrukcjiBramaPrzesuwnaNOF_Poziome();
            So = WyznaczSzerokoscRysowaniaBramaPrzesuwna(L, Lc, BramaZKlamka, NajazdBP.ToString());
            // dProfilSrodkowy is an int, so dProfilSrodkowy / 2 is integer division (60 / 2 = 30).
            XprofilPionowyPosrodku = So / 2 - dProfilSrodkowy / 2;
            Lprzeciwwaga = WyznaczDlugoscPrzeciwwagi((int)So, Wzor, false, "");
            PktStartBrama = WyznaczPunktStartowyBramaPrzesuwna(Lc, DRamy, BramaZKlamka);
            Hn = 80;
            // The full carrier length Ln, with Ld and the bottom heights below, is derived from
            // it; Ld excludes one frame depth.
            Ln = PoliczCalkowitaDlugoscBramyPrzesuwnej();
            Ld = Ln - DRamy;
            Hd = 100;
            // Hc is the height above the carrier beam, and Hko additionally removes the bottom
            // profile height Hd.
            Hc = H - Hn;
            Hko = H - Hn - Hd;
            if (CzyFalbana)
            {
                Hfalbana = 100;
                HDolZFalbana = Hfalbana + 2 * DRamy;
                Hko = H - Hn - HDolZFalbana - DRamy;
            }
            Lz = 200;
            // The top profile spans the panel width, one frame depth and the 200 extension Lz,
            // e.g. So 4000 and DRamy 60 give 4260.
            LGornyProfilRamy = (int)So + DRamy + Lz;
            Hp = H + 100;
            // The guiding post section and its width Lp depend on whether a drive is fitted: 80
            // without, 140 with.
            if (NapedBramy != RodzajNapeduBramy.Naped)
            {
                PrzekrojSlupaProwadzacego = "80x80";
                Lp = 80;
            }
            else
            {
                PrzekrojSlupaProwadzacego = "140x140";
                Lp = 140;
            }
            if (kierunekOtwieraniaBP == KierunekOtwieraniaBP.P)
                wspKier = 1;
            else
                wspKier = -1;
            // The tension profile's angle is the arctangent of the panel height above one frame
            // depth over the counterweight length; equal values give 45 degrees.
            var fX = H - DRamy;
            KatNaciagRadiany = Math.Atan(fX / Lprzeciwwaga);
            KatNaciagStopnie = MathUtils.RadianyNaStopnie(KatNaciagRadiany);
            ilePol = 1;
            szerPola = (int)So;
            // The panel is split into 4 small fields above L 4990 and into 3 otherwise, with frame
            // depths removed only once, e.g. szerPola 3000 and DRamy 60 give (3000 - 60) / 3 = 980
            // per field.
            if (L > 4990)
            {
                ilPolMalych = 4;
                szerPolaMalego = (szerPola - DRamy) / 4d;
            }
            else
            {
                ilPolMalych = 3;
                szerPolaMalego = (szerPola - DRamy) / 3d;
            }
        }
        private (int, int) PoliczProfileWypelnienia2()
        {
            // o1 is 15 with a flounce and 25 without; rozstaw is reset to 20 before the count.
            o1 = CzyFalbana ? 15 : 25;
            rozstaw = 20;
            return PoliczMalachit_100AL(o1, rozstaw, wysokoscScietejCzesciProfila, TypElementu.BramaPrzesuwna);
        }
        private (int, int) PoliczProfileWypelnienia()
        {
            return PoliczTrawertyn400ALU(rozstaw, TypElementu.BramaPrzesuwna);
        }
        /// <summary>
        /// Each call replaces elemBP with a new element, so repeated calls do not accumulate
        /// primitives.
        /// </summary>
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemBP = new ElementKonstrukcji();
            // When no standard plank count fits but a non-standard one does, the non-standard
            // count is recorded instead.
            if (ilPret == 0 && ilPretNiestandardowych != 0)
                DodajWartoscDoSlownikaZmienneElementy(elemBP, ZmienneElementy.IlePretow, ilPretNiestandardowych);
            else DodajWartoscDoSlownikaZmienneElementy(elemBP, ZmienneElementy.IlePretow, ilPret);
            // The recorded real width adds the front profile width Lc to the panel width So.
            DodajWartoscDoSlownikaZmienneElementy(elemBP, ZmienneElementy.RzeczywistaSzerokoscBP, (So + Lc));
            // If validation fails, the element carries only the individual-design drawing and no
            // profiles are added.
            if (!SprawdzPoprawnosc(ref elemBP))
            {
                elemBP.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemBP;
            }
            // x starts one front profile plus one small field from the start point, and each step
            // adds a channel depth and a field; with 3 fields of 980 the channels sit at Lc + 980
            // and Lc + 2020 (DRamy 60). The loop draws ilPolMalych - 1 channels, one between each
            // pair of fields.
            double x = PktStartBrama.X + wspKier * (Lc + szerPolaMalego);
            for (int i = 1; i < ilPolMalych; i++)
            {
                ProfilRamyPionowy pionowyP = new CeownikWzmacniajacyPionowy
                {
                    XWstaw = x,
                    YDolnejKrawedzi = CzyFalbana ? PktStartBrama.Y + H - Hn - HDolZFalbana : PktStartBrama.Y + H - Hn - Hd,
                    PrzekrojProfil = "60x20x3.0",
                    SzerokoscProfil = wspKier * DRamy,
                    DlugoscProfil = Hprofile - DRamyGornyProfil,
                    RysowacWypelnienie = true,
                    RysujPrzerywana = false,
                };
                elemBP.AddToList(pionowyP);
                x += wspKier * (DRamy + szerPolaMalego);
            }
            // The carrier beam runs the full length Ln from the start point, and its bottom edge
            // sits at the gate's lowest point, PktStartBrama.Y + H.
            ProfilRamy profilNosny = new ProfilNosny
            {
                XWstaw = PktStartBrama.X,
                PrzekrojProfil = "80x80",
                DlugoscProfil = Ln * wspKier,
                RysowacWypelnienie = true,
                SzerokoscProfil = Hn,
                YDolnejKrawedzi = PktStartBrama.Y + H,
            };
            elemBP.AddToList(profilNosny);

            ProfilRamy profilCzolowy = new ProfilCzolowy
            {
                XWstaw = PktStartBrama.X,
                PrzekrojProfil = "60x40x3.0",
                DlugoscProfil = Hc,
                RysowacWypelnienie = true,
                SzerokoscProfil = Lc * wspKier,
                YDolnejKrawedzi = PktStartBrama.Y + H - Hn,
            };

            // The cap is centred on the front profile at PktWstaw.Y; WybierzZakonczeniePreta
            // returns the object to use, so its result replaces the variable before it is added.
            ZakonczeniePreta zaslepkaCzolowy = new ZakonczeniePreta(new Point(PktStartBrama.X + Lc * wspKier / 2, PktWstaw.Y))
            {
                grot = Grot.ALParametryczne,
                szerokoscZaslepki = Lc,
                wysokoscParametryczna = wysZaslepProfilWypel,
            };
            zaslepkaCzolowy = zaslepkaCzolowy.WybierzZakonczeniePreta();
            elemBP.AddToList(profilCzolowy);
            elemBP.AddToList(zaslepkaCzolowy);

            if (CzyFalbana)
            {
                ProfilRamyPoziomy dolnyDol = new ProfilDolny
                {
                    XWstaw = PktStartBrama.X + Lc * wspKier,
                    PrzekrojProfil = "60x60x3.0",
                    DlugoscProfil = (Ln - Lc) * wspKier,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy,
                    YDolnejKrawedzi = PktStartBrama.Y + H - Hn,
                    CieciePrawo = SposobCieciaProfiliPoziomych.Gora,
                    CieciePrawoWartosc = wspKier * DRamy,
                };

                elemBP.AddToList(dolnyDol);

                ProfilRamyPoziomy dolnyGora = new ProfilDolny
                {
                    XWstaw = PktStartBrama.X + Lc * wspKier,
                    PrzekrojProfil = "60x60x3.0",
                    DlugoscProfil = (Ln - Lc) * wspKier,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy,
                    YDolnejKrawedzi = PktStartBrama.Y + H - Hn - DRamy - Hfalbana,
                    CieciePrawo = SposobCieciaProfiliPoziomych.Dolem,
                    CieciePrawoWartosc = wspKier * DRamy,
                };

                elemBP.AddToList(dolnyGora);

                ProfilRamy pionowyDol = new ProfilRamyPionowy
                {
                    XWstaw = wspKier == 1 ? PktStartBrama.X + Ln - Lc : PktStartBrama.X - Ln,
                    PrzekrojProfil = "60x60x3.0",
                    DlugoscProfil = 220,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy,
                    YDolnejKrawedzi = PktStartBrama.Y + H - Hn,
                    CiecieGora = wspKier == 1 ? SposobCiecieProfiliPionowych.Lewo : SposobCiecieProfiliPionowych.Prawo,
                    CiecieGoraWartosc = wspKier == 1 ? DRamy : -DRamy,
                    CiecieDol = wspKier == 1 ? SposobCiecieProfiliPionowych.Lewo : SposobCiecieProfiliPionowych.Prawo,
                    CiecieDolWartosc = DRamy,
                };

                elemBP.AddToList(pionowyDol);
            }
            else
            {

                // The bottom profile starts where the front profile ends, so its length is Ln -
                // Lc, and it sits directly on top of the carrier beam.
                ProfilRamy dolny = new ProfilDolny
                {
                    XWstaw = PktStartBrama.X + Lc * wspKier,
                    PrzekrojProfil = "60x60x3.0",
                    DlugoscProfil = (Ln - Lc) * wspKier,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = Hd,
                    YDolnejKrawedzi = PktStartBrama.Y + H - Hn,
                };

                elemBP.AddToList(dolny);
            }

            // The end profile stands at the far edge of the panel, Lc + So from the start, and it
            // is shortened by the top profile depth.
            ProfilRamy profilKoncowy = new ProfilKoncowy
            {
                XWstaw = PktStartBrama.X + (Lc + (int)So) * wspKier,
                PrzekrojProfil = "60x80x4.0",
                DlugoscProfil = Hko - DRamyGornyProfil,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy * wspKier,
                YDolnejKrawedzi = CzyFalbana ? PktStartBrama.Y + H - Hn - HDolZFalbana : PktStartBrama.Y + H - Hn - Hd,
            };
            elemBP.AddToList(profilKoncowy);
            ProfilRamy profilPionowyRama = new ProfilRamy
            {
                XWstaw = PktStartBrama.X - XprofilPionowyPosrodku,
                PrzekrojProfil = "60x40x2",
                DlugoscProfil = Hko - DRamyGornyProfil,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy * wspKier,
                YDolnejKrawedzi = CzyFalbana ? PktStartBrama.Y + H - Hn - HDolZFalbana : PktStartBrama.Y + H - Hn - Hd,
            };
            ProfilRamy profilWzmocnionyPionowyRamy = new ProfilRamyPionowyWzmacniajacy
            {
                XWstaw = PktStartBrama.X - XprofilPionowyPosrodku,
                PrzekrojProfil = "60x40x2",
                DlugoscProfil = Hko - DRamyGornyProfil,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy * wspKier,
                YDolnejKrawedzi = CzyFalbana ? PktStartBrama.Y + H - Hn - HDolZFalbana : PktStartBrama.Y + H - Hn - Hd,
            };
            // The top profile's bottom edge is DRamyGornyProfil below PktStartBrama.Y, so the
            // profile occupies the top 80 of the drawing.
            ProfilRamy profilGorny = new ProfilGorny
            {
                XWstaw = PktStartBrama.X + Lc * wspKier,
                PrzekrojProfil = "80x40x3.0",
                DlugoscProfil = LGornyProfilRamy * wspKier,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamyGornyProfil,
                YDolnejKrawedzi = PktStartBrama.Y + DRamyGornyProfil,
            };
            elemBP.AddToList(profilGorny);
            // The tension profile runs from the far end of the carrier beam (Ln) up to the top
            // profile just past the end profile (Lc + DRamy + So), at KatNaciagRadiany; wspK tells
            // it which way to lean.
            ProfilRamy profilNaciag = new ProfilNaciag
            {
                XWstaw = PktStartBrama.X + Ln * wspKier,
                PrzekrojProfil = "80x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamyGornyProfil,
                YDolnejKrawedzi = CzyFalbana ? PktStartBrama.Y + H - Hn - 2 * DRamy - Hfalbana : PktStartBrama.Y + H - Hn - Hd,
                Xgora = PktStartBrama.X + (Lc + DRamy + (int)So) * wspKier,
                Ygora = PktStartBrama.Y + DRamyGornyProfil,
                katNaciag = KatNaciagRadiany,
                wspK = wspKier,
            };
            elemBP.AddToList(profilNaciag);
            // The channels get a positive SzerokoscRys that wspKier does not mirror, so in the
            // left-opening case xLewy moves one further szerokoscProfilu along negative X so that
            // the channel still ends against the front profile.
            var xLewy = wspKier == 1 ? PktStartBrama.X + wspKier * Lc : PktStartBrama.X + wspKier * (Lc + szerokoscProfilu);
            CeownikWypelnieniaPionowy ceownikWiel1 = new CeownikWypelnieniaPionowy
            {
                XWstaw = xLewy,
                YDolnejKrawedzi = CzyFalbana ? PktStartBrama.Y + H - Hn - HDolZFalbana : PktStartBrama.Y + H - Hn - Hd,
                Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                SzerokoscRys = szerokoscProfilu,
                DlugoscRys = Hprofile,
                DlugoscRzeczywista = Hprofile,
                RysowacWypelnienie = true,
            };
            ZakonczeniePreta zaslepkaLewa = new ZakonczeniePreta(new Point(xLewy + szerokoscProfilu / 2, PktWstaw.Y))
            {
                grot = Grot.ALParametryczne,
                szerokoscZaslepki = szerokoscProfilu,
                wysokoscParametryczna = wysZaslepProfilWypel,
            };
            zaslepkaLewa = zaslepkaLewa.WybierzZakonczeniePreta();
            elemBP.AddToList(ceownikWiel1);
            elemBP.AddToList(zaslepkaLewa);
            // The second channel is placed one channel width before the far edge of the field,
            // e.g. szerPola 3000 puts it 2960 from xLewy.
            CeownikWypelnieniaPionowy ceownikWiel2 = new CeownikWypelnieniaPionowy
            {
                XWstaw = xLewy + wspKier * (szerPola - szerokoscProfilu),
                YDolnejKrawedzi = CzyFalbana ? PktStartBrama.Y + H - Hn - HDolZFalbana : PktStartBrama.Y + H - Hn - Hd,
                Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                SzerokoscRys = szerokoscProfilu,
                DlugoscRys = Hprofile,
                DlugoscRzeczywista = Hprofile,
                RysowacWypelnienie = true,
            };
            ZakonczeniePreta zaslepkaPrawa = new ZakonczeniePreta(new Point(xLewy + wspKier * (szerPola - szerokoscProfilu) + szerokoscProfilu / 2, PktWstaw.Y))
            {
                grot = Grot.ALParametryczne,
                szerokoscZaslepki = szerokoscProfilu,
                wysokoscParametryczna = wysZaslepProfilWypel,
            };
            zaslepkaPrawa = zaslepkaPrawa.WybierzZakonczeniePreta();
            elemBP.AddToList(ceownikWiel2);
            elemBP.AddToList(zaslepkaPrawa);
            double yPret = 0;
            double pretDlugosc = 0;
            double przes = 0;
            double dlugoscRzeczywista = 0;
            // The start parity is picked from the plank count so that the top plank (i = ilPret -
            // 1) always gets mnoznikOdstepu 0. The 20 gap is therefore inserted below every other
            // plank only, counting down from the top.
            int parzystoscStartowa = ilPret % 2 == 0 ? 1 : 0;
            for (int i = 0; i < ilPret; i++)
            {
                int mnoznikOdstepu = i % 2 != parzystoscStartowa ? 1 : 0;

                // Planks stack upward from the top of the bottom rail, with Y decreasing. Each
                // step is 200 or 220 depending on mnoznikOdstepu.
                if (i == 0)
                    yPret = PktStartBrama.Y + H - Hn - Hd - rozstaw * mnoznikOdstepu;
                else
                    yPret = yPret - (rozstaw * mnoznikOdstepu) - szerProfilWyp;
                // Planks fill the space between the two 40 channels (szerPola - 80); the real cut
                // length adds the insertion depth at both ends.
                pretDlugosc = szerPola - 2 * szerokoscProfilu;
                dlugoscRzeczywista = pretDlugosc + 2 * wsuniecieProfliWyp;
                // przes is the plank's start X: just inside the first channel for wspKier 1, or
                // xLewy itself when mirrored, since DlugoscKszt then runs in negative X.
                przes = wspKier == 1 ? xLewy + szerokoscProfilu : xLewy;
                KsztaltownikPoziomy trawertyn = new KsztaltownikPoziomy();
                // Planks are drawn DarkGray only when a channel colour is set and differs from the
                // product colour. All planks are grey when IloscCeownikow equals ilPret. With
                // ilPret 8 and IloscCeownikow 7, i 6 is grey from the second test and i 0 to 5
                // from the third, which leaves only the top plank. With ilPret 8 and
                // IloscCeownikow 3, only i 3 to 5 satisfy 2 < i < 6.
                if(KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && ilPret == IloscCeownikow)
                {
                    trawertyn = new KsztaltownikPoziomy()
                    {
                        XWstaw = przes,
                        YDolnejKrawedzi = yPret,
                        DlugoscKszt = wspKier * pretDlugosc,
                        DlugoscRzeczywista = dlugoscRzeczywista,
                        Przekroj = "200x20x1.9",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp,
                        Kolor = Brushes.DarkGray,
                    };
                }
                else if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && ilPret - 1 == IloscCeownikow && i == ilPret - 2)
                {
                    trawertyn = new KsztaltownikPoziomy()
                    {
                        XWstaw = przes,
                        YDolnejKrawedzi = yPret,
                        DlugoscKszt = wspKier * pretDlugosc,
                        DlugoscRzeczywista = dlugoscRzeczywista,
                        Przekroj = "200x20x1.9",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp,
                        Kolor = Brushes.DarkGray,
                    };
                }
                else if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && ilPret - 3 - IloscCeownikow < i && i < ilPret - 2)
                {
                    trawertyn = new KsztaltownikPoziomy()
                    {
                        XWstaw = przes,
                        YDolnejKrawedzi = yPret,
                        DlugoscKszt = wspKier * pretDlugosc,
                        DlugoscRzeczywista = dlugoscRzeczywista,
                        Przekroj = "200x20x1.9",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp,
                        Kolor = Brushes.DarkGray,
                    };
                }
                else
                {
                    trawertyn = new KsztaltownikPoziomy()
                    {
                        XWstaw = przes,
                        YDolnejKrawedzi = yPret,
                        DlugoscKszt = wspKier * pretDlugosc,
                        DlugoscRzeczywista = dlugoscRzeczywista,
                        Przekroj = "200x20x1.9",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp,
                    };
                }
                elemBP.AddToList(trawertyn);
            }
            xLewy += wspKier * (szerPola + DRamy);
            double X = 0;
            double Y = 0;
            // The lock is centred on the front profile at height Hk above the gate's bottom edge,
            // since Y decreases upward; it is flagged as on the right when the gate opens to the
            // left.
            if (BramaZKlamka)
            {
                X = PktStartBrama.X + wspKier * Lc / 2;
                Y = PktStartBrama.Y + H - Hk;
                Zamek trawertynZamek = new Zamek
                {
                    czyElektrozaczep = CzyElektrozaczep,
                    rodzajKlamki = klamka,
                    rodzajZamka = zamek,
                    zamekPoPrawej = wspKier == 1 ? false : true,
                    pktWstawienia = new Point(X, Y),
                    ZamekBramyPrzesuwnej = true,
                    bezKlamki = true,
                };
                elemBP.AddToList(trawertynZamek);
            }
            // The letter box is added only when one is selected; SkrzynkaPocztowaInnaWymiary
            // supplies its dimensions for the custom case.
            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                var skrzynkaNaListy = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                double yDol = CzyFalbana ? (PktStartBrama.Y + H - Hn - HDolZFalbana) : (PktStartBrama.Y + H - Hn - Hd);
                double yRys;
                // Up to H 1600 the box sits one frame depth below PktWstaw.Y. Above that it is
                // lifted over 9 planks, 8 gaps and o1 from the bottom profile, e.g. o1 25 puts its
                // top 25 + 160 + 1800 = 1985 plus its own height above yDol.
                if (H <= 1600)
                    yRys = yRys = PktWstaw.Y + DRamy;
                else yRys = yRys = yDol - (o1 +
                                        8 * rozstaw +
                                        9 * szerProfilWyp +
                                        skrzynkaNaListy.GetWysokoscSkrzynki);
                // The horizontal position is derived from the panel start past one frame depth,
                // the box width and the panel width So.
                double xRys = WyznaczXPolozeniaSkrzynka(PktStartBrama.X + wspKier * DRamy, skrzynkaNaListy.GetSzerokoscSkrzynki, So, RodzajWzoru.poziomy);
                skrzynkaNaListy.pktWstawienia = new Point(xRys, yRys);
                skrzynkaNaListy.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemBP.AddToList(skrzynkaNaListy);
            }
            // This repeats the top profile's geometry without fill and with a dashed bottom line,
            // drawn over profilGorny.
            ProfilRamyPoziomy profiRamaGorny = new ProfilRamyPoziomy
            {
                XWstaw = PktStartBrama.X + Lc * wspKier,
                PrzekrojProfil = "80x40x3.0",
                DlugoscProfil = LGornyProfilRamy * wspKier,
                RysowacWypelnienie = false,
                SzerokoscProfil = DRamyGornyProfil,
                YDolnejKrawedzi = PktStartBrama.Y + DRamyGornyProfil,
                RysujPrzerywanaDolna = true
            };
            elemBP.AddToList(profiRamaGorny);
            return elemBP;
        }
    }
}
