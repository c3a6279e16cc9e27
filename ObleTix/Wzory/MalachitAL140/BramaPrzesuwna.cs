/*
 * Builds the drawing and parts data for a horizontal-infill sliding gate from parameters decoded
 * out of XML. The constructor decodes the parameters, runs LiczParametry to fix every dimension
 * held in fields, and then counts the infill bars, in that order, because the bar count reads Hko
 * from LiczParametry. GetElementKonstrukcji reads only that stored state and adds primitives to
 * one ElementKonstrukcji: the bearing profile, front post, bottom, end, top and tension profiles,
 * then the infill channels and bars, reinforcing channels, and an optional lock and letterbox. The
 * field wspKier (+1 or −1) multiplies horizontal offsets and lengths, so one code path draws both
 * opening directions.
 */
using System;
using System.Windows;
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Rama;
using System.Xml.Linq;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.Wypelnienie;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;

namespace ObleTix.Wzory.MalachitAL140
{
    /// <summary>
    /// Inherits the shared dimension fields (H, L, Lc, DRamy, PktStartBrama, ilPret and others) and
    /// helper calculations from MalachitAL140Main.
    /// </summary>
    public class BramaPrzesuwna : MalachitAL140Main
    {
        /// <summary>
        /// The element being filled by GetElementKonstrukcji; each call replaces it with a new
        /// instance.
        /// </summary>
        ElementKonstrukcji elemBP;
        /// <summary>
        /// Direction factor: 1 when kierunekOtwieraniaBP is P, otherwise -1. It is multiplied into
        /// X offsets and lengths so the whole gate is mirrored.
        /// </summary>
        int wspKier = 1;
        /// <summary>
        /// Length of the top profile, So + DRamy + Lz, so it runs Lz past the outer edge of the end
        /// profile.
        /// </summary>
        int LGornyProfilRamy;
        int DRamyGornyProfil;
        int ilPolMalych;
        double XprofilPionowyPosrodku;
        /// <summary>
        /// Width of one of the 3 or 4 small fields between the reinforcing channels, set at the end
        /// of LiczParametry.
        /// </summary>
        double szerPolaMalego;
        int dProfilSrodkowy;
        bool BramaZKlamka;
        /// <summary>
        /// Every horizontal infill bar is drawn as a rhombus with its bottom cut
        /// profilRombDlugoscSciecia long.
        /// </summary>
        readonly bool profilPoziomyWypelnieniaRomb = true;
        readonly double profilRombDlugoscSciecia = 20;

        /// <summary>
        /// The order is required: LiczParametry uses the decoded H, L and options, and
        /// PoliczProfileWypelnienia uses the Hko that LiczParametry sets.
        /// </summary>
        public BramaPrzesuwna(Object xml)
        {
            //Pobiera parametry konstrukcji
            DekodujParametryXML(xml);

            LiczParametry();

            // The returned whole count replaces whatever PoliczProfileWypelnienia wrote to ilPret;
            // ilPretNiestandardowych keeps the value set inside it.
            ilPret = PoliczProfileWypelnienia();
        }

        /// <summary>
        /// Fixes all dimensions in millimetres in dependency order: section sizes first, then
        /// drawing width So, then Ln, then the heights built from Hn and Hd. The tension angle and
        /// field widths come last.
        /// </summary>
        void LiczParametry()
        {
            szerokoscProfilu = 40;

            szerProfilWyp = 140;
            rozstaw = 20;

            odstepMiedzyProfilemPierwszymDrugim = 20;
            wysokoscScietejCzesciProfila = 20;

            dProfilSrodkowy = 60;
            DRamyGornyProfil = 80;
            BramaZKlamka = CzyRysowacZamekKlamkaBramyPrzesuwnej();
            CzyFalbana = false;

            if (zamek != RodzajZamka.brak)
            {
                // Handle height above the bottom. For H up to 1210 it falls with H, for example H
                // = 1000 gives 940 − 210 = 730. Between 1210 and 1690 it is 1020, and from 1690 up
                // it is 1110.
                if (H <= 1210)
                    Hk = 940 - (1210 - H);
                else if (H > 1210 && H < 1690)
                    Hk = 1020;
                else
                    Hk = 1110;
            }

            //Przekrój konstrukcji bramy przesuwnej NOF poziome
            WyznaczPrzekrojKonstrukcjiBramaPrzesuwnaNOF_Poziome();

            //Szerokość całkowita rysowania                    
            So = WyznaczSzerokoscRysowaniaBramaPrzesuwna(L, Lc, BramaZKlamka, NajazdBP.ToString());


            //Położenie pionowego profila środkowego względem lewej strony
            XprofilPionowyPosrodku = So / 2 - dProfilSrodkowy / 2;

            // Counterweight length, from the integer drawing width and the pattern. It becomes the
            // horizontal leg of the tension triangle below.
            Lprzeciwwaga = WyznaczDlugoscPrzeciwwagi((int)So, Wzor, true);
            PktStartBrama = WyznaczPunktStartowyBramaPrzesuwna(Lc, DRamy, BramaZKlamka);

            // The heights split H from the bottom: Hn is the bearing profile, Hd the bottom
            // profile, Hc the front post above the bearing profile, and Hko the infill height. For
            // H = 1500, Hc = 1420 and Hko = 1320.
            Hn = 80;
            Ln = PoliczCalkowitaDlugoscBramyPrzesuwnej(true);
            Ld = Ln - DRamy;
            Hd = 100;
            Hc = H - Hn;
            Hko = H - Hn - Hd;

            // With a skirt, Hko also loses the skirt band (Hfalbana + 2·DRamy) and one more DRamy.
            if (CzyFalbana)
            {
                Hfalbana = 100;
                HDolZFalbana = Hfalbana + 2 * DRamy;
                Hko = H - Hn - HDolZFalbana - DRamy;
            }

            Lz = 200;
            LGornyProfilRamy = (int)So + DRamy + Lz;
            Hp = H + 100;

            // The guide post section depends only on whether the gate has a drive: 140x140 with a
            // drive, 80x80 otherwise. Lp holds the same size.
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


            // The tension profile is the hypotenuse of a triangle with height H − DRamy and base
            // Lprzeciwwaga. For example, a height of 1440 over a base of 1440 gives atan(1) = 45°.
            double bokTrojkataPrzeciwwaga = H - DRamy;
            KatNaciagRadiany = Math.Atan(bokTrojkataPrzeciwwaga / Lprzeciwwaga);
            KatNaciagStopnie = MathUtils.RadianyNaStopnie(KatNaciagRadiany);
            ilePol = 1;
            szerPola = (int)So;

            // Gates with L above 4990 are split into 4 small fields, others into 3. The width is
            // (So − DRamy) divided by that count, for example (4060 − 60) / 4 = 1000.
            if (L > 4990)
            {
                ilPolMalych = 4;
                szerPolaMalego = (szerPola - DRamy) / 4.0;
            }                
            else
            {
                ilPolMalych = 3;
                szerPolaMalego = (szerPola - DRamy) / 3.0;
            }                
        }

        (int, int) PoliczProfileWypelnienia2()
        {
            o1 = CzyFalbana ? 15 : o1 = 25;
            rozstaw = 20;
            return PoliczMalachit_100AL(o1, rozstaw, wysokoscScietejCzesciProfila, TypElementu.BramaPrzesuwna);
        }

        int PoliczProfileWypelnienia()
        {
            // Infill height equals Hko, so this method must run after LiczParametry.
            Hprofile = Hko;
            o1 = CzyFalbana ? 15 : o1 = 25;
            // Bar estimate is Hprofile divided by the bar pitch szerProfilWyp − (cut height −
            // spacing). With the values set in LiczParametry that is 140 − 0 = 140. The whole part
            // of the result is what the method returns.
            double rIlePret = Hprofile / (szerProfilWyp - (wysokoscScietejCzesciProfila - rozstaw));

            // Remainder test on the infill height less both margins o1, over a spacing-plus-bar
            // module of 160. A remainder of exactly 100 adds one standard bar and clears the
            // non-standard count.
            if ((Hprofile - 2 * o1) % (rozstaw + szerProfilWyp) == 100)
            {
                ilPret += 1;
                ilPretNiestandardowych = 0;
            }
            else
            {
                // Any other remainder records ilPret + 1 non-standard bars and zeroes ilPret. One
                // more is added when the remainder exceeds 100. For example, Hprofile = 1420 gives
                // (1420 − 50) % 160 = 90, so only the first increment applies.
                ilPretNiestandardowych = ilPret + 1;

                if ((Hprofile - 2 * o1) % (rozstaw + szerProfilWyp) > 100)
                    ilPretNiestandardowych += 1;

                ilPret = 0;
            }

            return (int)rIlePret;
        }

        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            //Liczba prętów nie może być 0
            elemBP = new ElementKonstrukcji();
            // The stored bar count falls back to the non-standard count only when the standard
            // count is zero and the non-standard count is not.
            if (ilPret == 0 && ilPretNiestandardowych != 0)
                DodajWartoscDoSlownikaZmienneElementy(elemBP, ZmienneElementy.IlePretow, ilPretNiestandardowych);
            else
                DodajWartoscDoSlownikaZmienneElementy(elemBP, ZmienneElementy.IlePretow, ilPret);

            // Actual width reported for the gate is the drawing width plus the front post width.
            DodajWartoscDoSlownikaZmienneElementy(elemBP, ZmienneElementy.RzeczywistaSzerokoscBP, So + Lc);

            //Sprawdza poprawność konstrukcji
            if (!SprawdzPoprawnosc(ref elemBP))
            {
                // When the validity check fails, only the individual-design drawing is added and
                // no profiles are drawn.
                elemBP.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemBP;
            }
               
            //*********SŁUPEK NOSNY******************
            ProfilRamy gn = new ProfilNosny
            {
                XWstaw = PktStartBrama.X,
                PrzekrojProfil = "80x80",
                DlugoscProfil = Ln * wspKier,
                RysowacWypelnienie = true,
                SzerokoscProfil = Hn,
                YDolnejKrawedzi = PktStartBrama.Y + H
            };
            // Bearing profile along the full length Ln, Hn high, with its bottom edge on the
            // gate's bottom line PktStartBrama.Y + H.
            elemBP.AddToList(gn);


            //*********SŁUPEK CZOŁOWY****************
            ProfilRamy cz = new ProfilCzolowy()
            {
                XWstaw = PktStartBrama.X,
                PrzekrojProfil = "60x40x3.0",
                DlugoscProfil = Hc,
                RysowacWypelnienie = true,
                SzerokoscProfil = Lc * wspKier,
                YDolnejKrawedzi = PktStartBrama.Y + H - Hn
            };


            // End cap centred on the front post's width, placed at the insertion point height.
            // WybierzZakonczeniePreta returns the variant that is actually added.
            ZakonczeniePreta graniczny = new ZakonczeniePreta(new Point(PktStartBrama.X + Lc * wspKier / 2, PktWstaw.Y))
            {
                grot = Grot.ALParametryczne,
                szerokoscZaslepki = Lc,
                wysokoscParametryczna = wysZaslepProfilWypel
            };
            graniczny = graniczny.WybierzZakonczeniePreta();

            elemBP.AddToList(cz);
            elemBP.AddToList(graniczny);

            //Dolny profil z falbaną
            if (CzyFalbana)
            {
                // Skirt variant: two bottom profiles with Hfalbana between them. The upper one is
                // placed DRamy + Hfalbana higher, and each gets a DRamy end cut at its right end,
                // one from the top and one from below.
                ProfilRamyPoziomy rdg = new ProfilDolny
                {
                    XWstaw = PktStartBrama.X + Lc * wspKier,
                    PrzekrojProfil = "60x60x3.0",
                    DlugoscProfil = (Ln - Lc) * wspKier,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy,
                    YDolnejKrawedzi = PktStartBrama.Y + H - Hn,
                    CieciePrawo = SposobCieciaProfiliPoziomych.Gora,
                    CieciePrawoWartosc = wspKier * DRamy
                };
                elemBP.AddToList(rdg);

                ProfilRamyPoziomy rdd = new ProfilDolny
                {
                    XWstaw = PktStartBrama.X + Lc * wspKier,
                    PrzekrojProfil = "60x60x3.0",
                    DlugoscProfil = (Ln - Lc) * wspKier,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy,
                    YDolnejKrawedzi = PktStartBrama.Y + H - Hn - DRamy - Hfalbana,
                    CieciePrawo = SposobCieciaProfiliPoziomych.Dolem,
                    CieciePrawoWartosc = wspKier * DRamy
                };
                elemBP.AddToList(rdd);

                // Short vertical piece at the far end of the skirt band. Its X and cut settings
                // switch with wspKier so it stays at the outer end in either direction.
                ProfilRamyPionowy rdp = new ProfilRamyPionowy
                {
                    XWstaw = wspKier == 1 ? PktStartBrama.X + Ln - Lc : PktStartBrama.X - Ln,
                    PrzekrojProfil = "60x60x3.0",
                    DlugoscProfil = 220,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy,
                    YDolnejKrawedzi = PktStartBrama.Y + H - Hn,
                    CiecieGora = (SposobCiecieProfiliPionowych)(wspKier == 1 ? 0 : 1),
                    CiecieGoraWartosc = wspKier == 1 ? DRamy : -DRamy,
                    CiecieDol = (SposobCiecieProfiliPionowych)(wspKier == 1 ? 0 : 1),
                    CiecieDolWartosc = DRamy,
                };
                elemBP.AddToList(rdp);
            }
            else
            {
                // Plain variant: one bottom profile Hd high sitting directly on the bearing
                // profile, starting after the front post.
                ProfilRamy rd = new ProfilDolny
                {
                    XWstaw = PktStartBrama.X + Lc * wspKier,
                    PrzekrojProfil = "60x60x3.0",
                    DlugoscProfil = (Ln - Lc) * wspKier,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = Hd,
                    YDolnejKrawedzi = PktStartBrama.Y + H - Hn
                };
                elemBP.AddToList(rd);
            }

            // End profile at the far edge of the drawing width (Lc + So from the start). Its
            // height runs from the top of the bottom profile and leaves room for the top profile.
            ProfilRamy rk = new ProfilKoncowy
            {
                XWstaw = PktStartBrama.X + (Lc + (int)So) * wspKier,
                PrzekrojProfil = "60x80x4.0",
                DlugoscProfil = Hko - DRamyGornyProfil,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy * wspKier,
                YDolnejKrawedzi = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana
            };
            elemBP.AddToList(rk);

            ProfilRamy rp = new ProfilRamy
            {
                XWstaw = PktStartBrama.X - XprofilPionowyPosrodku,
                PrzekrojProfil = "60x40x2",
                DlugoscProfil = Hko - DRamyGornyProfil,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy * wspKier,
                YDolnejKrawedzi = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana
            };

            ProfilRamyPionowyWzmacniajacy rpw = new ProfilRamyPionowyWzmacniajacy
            {
                XWstaw = PktStartBrama.X - XprofilPionowyPosrodku,
                PrzekrojProfil = "60x40x2",
                DlugoscProfil = Hko - DRamyGornyProfil,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy * wspKier,
                YDolnejKrawedzi = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana
            };
           


            //Profil górny
            ProfilRamy rgp = new ProfilGorny
            {
                XWstaw = PktStartBrama.X + Lc * wspKier,
                PrzekrojProfil = "80x40x3.0",
                DlugoscProfil = LGornyProfilRamy * wspKier,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamyGornyProfil,
                YDolnejKrawedzi = PktStartBrama.Y + DRamyGornyProfil
            };
            // Top profile starts after the front post, with its bottom edge DRamyGornyProfil below
            // PktStartBrama.Y, so its top lies on the start point's Y.
            elemBP.AddToList(rgp);

            //Profil naciągu
            ProfilRamy pn = new ProfilNaciag
            {
                XWstaw = PktStartBrama.X + Ln * wspKier,
                PrzekrojProfil = "80x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamyGornyProfil,
                YDolnejKrawedzi = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - 2 * DRamy - Hfalbana,
                Xgora = PktStartBrama.X + (Lc + DRamy + (int)So) * wspKier,
                Ygora = PktStartBrama.Y + DRamyGornyProfil,
                katNaciag = KatNaciagRadiany,
                wspK = wspKier
            };
            // Tension profile runs from the bearing profile's end (Ln) up to the top corner just
            // past the end profile (Lc + DRamy + So), at the angle from LiczParametry.
            elemBP.AddToList(pn);

            //*********PROFILE WYPEŁNIENIA***************
            double x = wspKier == 1 ? PktStartBrama.X + wspKier * Lc : PktStartBrama.X + wspKier * (Lc + szerokoscProfilu);
            // Drawn height of one horizontal bar, its nominal width less the cut part: 140 − 20 =
            // 120.
            double hpp = (szerProfilWyp - wysokoscScietejCzesciProfila);

            CeownikWypelnieniaPionowy ppp = new CeownikWypelnieniaPionowy
            {
                XWstaw = x,
                YDolnejKrawedzi = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana,
                Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                SzerokoscRys = szerokoscProfilu,
                DlugoscRys = Hprofile,
                DlugoscRzeczywista = Hprofile,
                RysowacWypelnienie = true
            };
            ZakonczeniePreta gppnk = new ZakonczeniePreta(new Point(x + szerokoscProfilu / 2, PktWstaw.Y))
            {
                grot = Grot.ALParametryczne,
                szerokoscZaslepki = szerokoscProfilu,
                wysokoscParametryczna = wysZaslepProfilWypel
            };
            gppnk = gppnk.WybierzZakonczeniePreta();
            elemBP.AddToList(ppp);
            elemBP.AddToList(gppnk);


            //rysowanie ostatniego pionowego profilu po prawej
            CeownikWypelnieniaPionowy ppp1 = new CeownikWypelnieniaPionowy
            {
                XWstaw = x + wspKier * (szerPola - szerokoscProfilu),
                YDolnejKrawedzi = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana,
                Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                SzerokoscRys = szerokoscProfilu,
                DlugoscRys = Hprofile,
                DlugoscRzeczywista = Hprofile,
                RysowacWypelnienie = true
            };
            // Cap for the last vertical channel, centred on it, one channel width inside the far
            // edge of field width szerPola.
            ZakonczeniePreta gppnk1 = new ZakonczeniePreta(new Point(x + wspKier * (szerPola - szerokoscProfilu) + szerokoscProfilu / 2, PktWstaw.Y))
            {
                grot = Grot.ALParametryczne,
                szerokoscZaslepki = szerokoscProfilu,
                wysokoscParametryczna = wysZaslepProfilWypel
            };
            gppnk1 = gppnk1.WybierzZakonczeniePreta();
            elemBP.AddToList(ppp1);
            elemBP.AddToList(gppnk1);

            //rysowanie poziomych profili
            double yy = 0;
            double IlPr = 0;
            double szerRys = 0;
            double szerRzecz = 0;
            // Bars are stacked upward from the bottom. Bar 0 starts a cut height above the bottom
            // profile, bar 1 rises by odstepMiedzyProfilemPierwszymDrugim + hpp, and later bars by
            // rozstaw + hpp. With the current values both steps are 140.
            for (int i = 0; i < ilPret; i++)
            {
                if (i == 0)
                    yy = PktStartBrama.Y + H - Hn - Hd - wysokoscScietejCzesciProfila;
                else
                if (i == 1)
                    yy -= odstepMiedzyProfilemPierwszymDrugim + hpp;
                else
                    yy -= rozstaw + hpp;

                // A bar spans the field between the two vertical channels (szerPola − 80). Its cut
                // length adds the insertion depth at both ends.
                szerRys = szerPola - 2 * szerokoscProfilu;
                szerRzecz = szerRys + 2 * wsuniecieProfliWyp;
                IlPr = wspKier == 1 ? x + szerokoscProfilu : x;

                KsztaltownikPoziomy ksztaltownikWypelnienia = new KsztaltownikPoziomy();
                // Bars are drawn dark grey only when a channel colour other than "Brak" differs
                // from the product colour. Either all bars match IloscCeownikow and are grey, or
                // only indices above ilPret − 2 − IloscCeownikow and below ilPret − 1 are grey.
                // For example, ilPret 10 and 3 channels gives bars 6, 7 and 8, but not the top bar
                // 9.
                if ((KolorCeownikow != "Brak") && (KolorWyrobu != KolorCeownikow) && (ilPret == IloscCeownikow))
                {
                    ksztaltownikWypelnienia = new KsztaltownikPoziomy()
                    {
                        XWstaw = IlPr,
                        YDolnejKrawedzi = yy,
                        DlugoscKszt = wspKier * szerRys,
                        DlugoscRzeczywista = szerRzecz,
                        Przekroj = "100x20x1.2",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = hpp,
                        Kolor = System.Windows.Media.Brushes.DarkGray,
                        czyRomb = profilPoziomyWypelnieniaRomb,
                        dlugoscScieciaDol = profilRombDlugoscSciecia,
                        KolorSciecia = cieniowanieProfilaPoziomego
                    };
                }
                else
                if ((KolorCeownikow != "Brak") && (KolorWyrobu != KolorCeownikow) && (i > ilPret - 2 - IloscCeownikow) && (i < ilPret - 1))
                {
                    ksztaltownikWypelnienia = new KsztaltownikPoziomy()
                    {
                        XWstaw = IlPr,
                        YDolnejKrawedzi = yy,
                        DlugoscKszt = wspKier * szerRys,
                        DlugoscRzeczywista = szerRzecz,
                        Przekroj = "100x20x1.2",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = hpp,
                        Kolor = System.Windows.Media.Brushes.DarkGray,
                        czyRomb = profilPoziomyWypelnieniaRomb,
                        dlugoscScieciaDol = profilRombDlugoscSciecia,
                        KolorSciecia = cieniowanieProfilaPoziomego
                    };
                }
                else
                {
                    // Default bar, same geometry but no colour override.
                    ksztaltownikWypelnienia = new KsztaltownikPoziomy()
                    {
                        XWstaw = IlPr,
                        YDolnejKrawedzi = yy,
                        DlugoscKszt = wspKier * szerRys,
                        DlugoscRzeczywista = szerRzecz,
                        Przekroj = "100x20x1.2",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = hpp,
                        czyRomb = profilPoziomyWypelnieniaRomb,
                        dlugoscScieciaDol = profilRombDlugoscSciecia,
                        KolorSciecia = cieniowanieProfilaPoziomego
                    };
                }
                
                elemBP.AddToList(ksztaltownikWypelnienia);
            }

            //Pionowe ceowniki wzmacniające między małymi polami
            double xWzm = PktStartBrama.X + wspKier * (Lc + szerPolaMalego);
            // Places one channel between each pair of small fields, so there are 2 or 3. For
            // example, width 1000 and DRamy 60 puts them at Lc + 1000, Lc + 2060 and Lc + 3120.
            // They are drawn dashed and unfilled.
            for (int j = 1; j < ilPolMalych; j++)
            {
                ProfilRamyPionowy cwp = new CeownikWzmacniajacyPionowy
                {
                    XWstaw = xWzm,
                    YDolnejKrawedzi = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana,
                    PrzekrojProfil = "60x20x3.0",
                    SzerokoscProfil = wspKier * DRamy,
                    DlugoscProfil = Hprofile - DRamyGornyProfil,
                    RysowacWypelnienie = false,
                    RysujPrzerywana = true
                };
                elemBP.AddToList(cwp);

                xWzm += wspKier * (DRamy + szerPolaMalego);
            }

            //Rysowanie profilu z klamką
            double XProfilWyp = 0;
            double YProfilWyp = 0;

            if (BramaZKlamka)
            {
                // Lock centred on the front post at height Hk above the gate bottom. zamekPoPrawej
                // is set for the mirrored direction.
                XProfilWyp = PktStartBrama.X + wspKier * Lc / 2;
                YProfilWyp = PktStartBrama.Y + H - Hk;

                Zamek zamekBramy = new Zamek
                {
                    czyElektrozaczep = CzyElektrozaczep,
                    rodzajKlamki = klamka,
                    rodzajZamka = zamek,
                    zamekPoPrawej = wspKier == 1 ? false : true,
                    pktWstawienia = new Point(XProfilWyp, YProfilWyp),
                    ZamekBramyPrzesuwnej = true,
                    bezKlamki = true
                };
                elemBP.AddToList(zamekBramy);
            }

            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                double YskrzynkaPocztowaPrzyNajezdzieBezFalbany = PktStartBrama.Y + H - Hn - Hd;
                double YskrzynkaPocztowaPrzyNajezdzieZFalbana = PktStartBrama.Y + H - Hn - HDolZFalbana;

                double YskrzynkaPocztowa = !CzyFalbana ? YskrzynkaPocztowaPrzyNajezdzieBezFalbany : YskrzynkaPocztowaPrzyNajezdzieZFalbana;
                double YskrzynkaPocztowaPrzyNajezdzie = 0;
                // Letterbox height: for H up to 1600 it sits DRamy below the insertion point.
                // Taller gates lift it from the infill bottom by o1, 8 spacings, 9 bars and its
                // own height, which is 25 + 160 + 1260 plus the box height.
                if (H <= 1600)
                {
                    YskrzynkaPocztowaPrzyNajezdzie = PktWstaw.Y + DRamy;
                    YskrzynkaPocztowa = YskrzynkaPocztowaPrzyNajezdzie;
                }
                else
                {
                    YskrzynkaPocztowaPrzyNajezdzie = YskrzynkaPocztowa - o1 - 8 * rozstaw - 9 * szerProfilWyp - skrzynka.GetWysokoscSkrzynki;
                    YskrzynkaPocztowa = YskrzynkaPocztowaPrzyNajezdzie;
                }
                YskrzynkaPocztowa = YskrzynkaPocztowaPrzyNajezdzie;

                // Horizontal position comes from the shared helper, given the start shifted by
                // DRamy, the box width, the drawing width and the horizontal pattern.
                double XskrzynkaPocztowa = WyznaczXPolozeniaSkrzynka(PktStartBrama.X + wspKier * DRamy
                                                                                        , skrzynka.GetSzerokoscSkrzynki
                                                                                        , So, RodzajWzoru.poziomy
                                                                                        , 0);

                skrzynka.pktWstawienia = new Point(XskrzynkaPocztowa, YskrzynkaPocztowa);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemBP.AddToList(skrzynka);
            }

            // Also returned when validation fails earlier, carrying only the individual-design
            // drawing.
            return elemBP;
        }
    }
}
