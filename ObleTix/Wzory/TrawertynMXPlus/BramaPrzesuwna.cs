/*
 * Builds the drawing of a sliding gate in the TrawertynMXPlus pattern as one ElementKonstrukcji
 * made of frame profiles, channels, filling strips and an optional lock, catcher and mailbox. The
 * constructor decodes the XML parameters, then LiczParametry derives dimensions, field counts and
 * the brace angle, and PoliczTasmyWypelnienia turns the filling height into a strip count and a
 * remainder; each step reads fields the previous one set. GetElementKonstrukcji reads only those
 * fields and places every part relative to PktStartBrama. It multiplies X offsets and lengths by
 * wspKier, so a left-opening gate mirrors a right-opening one. Y grows downward: the gate's bottom
 * edge is at PktStartBrama.Y + H, and filling is stacked upward by subtracting.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Pozostale;
using System;
using System.Windows;
using System.Windows.Media;

namespace ObleTix.Wzory.TrawertynMXPlus
{
    /// <summary>
    /// Wzór bramy przesuwnej
    /// </summary>
    internal class BramaPrzesuwna : TrawertynMXPlusMain
    {
        /// <summary>
        /// Result of GetElementKonstrukcji; each call replaces it with a new element, so parts
        /// never carry over from an earlier call.
        /// </summary>
        ElementKonstrukcji elemBP;
        /// <summary>
        /// Set in LiczParametry to So + DRamy + Lz, so the top profile runs past the filled width
        /// by one frame thickness plus the 200 of Lz.
        /// </summary>
        int LGornyProfilRamy;
        /// <summary>
        /// +1 when kierunekOtwieraniaBP is P, otherwise -1; horizontal offsets and lengths in the
        /// drawing are multiplied by it.
        /// </summary>
        int wspKier = 1;
        /// <summary>
        /// Count of half fields used for reinforcing channels and falbana pieces; it equals ilePol
        /// when the fields are not split.
        /// </summary>
        int ilPolMalych;
        /// <summary>
        /// When split, (szerPola - DRamy) / 2, so two halves plus one frame thickness fill exactly
        /// one field.
        /// </summary>
        double szerPolaMalego;
        /// <summary>
        /// Drawn height of the bottom strip; it is subtracted from the filling height before the
        /// 200 strips are counted.
        /// </summary>
        readonly int szerTasmyH280 = 290;
        readonly int szerTasmyH140 = 150;
        /// <summary>
        /// When H is at or above this, there is one strip fewer and three pattern profiles are
        /// drawn.
        /// </summary>
        readonly int MinimalnaWysokoscBramyZProfilamiWeWzorze = 940;
        bool BramaZKlamka;
        /// <summary>
        /// Set in PoliczTasmyWypelnienia when the remainder is not exactly 200; mod20 then shifts
        /// the strips and resizes the bottom strip.
        /// </summary>
        bool niestandardowaWysokosc = false;
        /// <summary>
        /// Remainder of the filling height after whole strip-plus-gap steps, kept for the position
        /// corrections in GetElementKonstrukcji.
        /// </summary>
        dynamic modulo;

        public BramaPrzesuwna(object xml)
        {
            // The order is required: LiczParametry needs the decoded values, and
            // PoliczTasmyWypelnienia needs Hko, rozstaw and szerProfilWyp from LiczParametry.
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczTasmyWypelnienia();
        }

        /// <summary>
        /// Liczy parametry bramy przesuwnej
        /// </summary>
        void LiczParametry()
        {
            //domyślne
            szerCeownik = 35;
            // A strip height of 200 plus a gap of 20 gives the 220 step used both to count and to
            // stack the filling strips.
            szerProfilWyp = 200;
            szerTasmy = 30;
            rozstaw = 20;
            CzyFalbana = false;

            // This is decided before the width and start point, because both So and PktStartBrama
            // take whether the handle lock is drawn.
            BramaZKlamka = CzyRysowacZamekKlamkaBramyPrzesuwnej();

            //liczenie profili szkieletowych i poziomych
            WyznaczPrzekrojKonstrukcjiBramaPrzesuwnaNOF_Poziome();

            So = WyznaczSzerokoscRysowaniaBramaPrzesuwna(L, Lc, BramaZKlamka, NajazdBP.ToString());
            // The counterweight length is computed from the integer part of So.
            Lprzeciwwaga = WyznaczDlugoscPrzeciwwagi((int)So, Wzor, false);

            // punkt startowy rysowania konstrukcji
            PktStartBrama = WyznaczPunktStartowyBramaPrzesuwna(Lc, DRamy, BramaZKlamka);

            //ilość pól i ich szerokość
            Hn = 80;
            Ln = PoliczCalkowitaDlugoscBramyPrzesuwnej(false);

            Ld = Ln - DRamy;
            Hd = Hn;
            Hc = H - Hn;
            // Filling height between the lower part and the top frame: with H = 1500 and a DRamy
            // of 60, Hko = 1500 - 80 - 80 - 60 = 1280.
            Hko = H - Hn - Hd - DRamy;

            //jeżeli jest falbana, to dolna część bramy liczona jest z wysokością falbany
            if (CzyFalbana)
            {
                Hfalbana = 100;
                HDolZFalbana = Hfalbana + 2 * DRamy; //Dodajemy tutaj ramę poziomą
                // With a falbana, the lower part grows from Hd to Hfalbana plus two frame
                // thicknesses, and the filling height shrinks by the same amount.
                Hko = H - Hn - HDolZFalbana - DRamy;
            }

            Lz = 200;
            LGornyProfilRamy = (int)So + DRamy + Lz;
            Hp = H + 100;

            // Powered gates get a 140x140 guide post and others an 80x80 one; Lp holds the
            // matching width.
            if (NapedBramy == RodzajNapeduBramy.Naped)
            {
                PrzekrojSlupaProwadzacego = "140x140";
                Lp = 140;
            }
            else
            {
                PrzekrojSlupaProwadzacego = "80x80";
                Lp = 80;
            }

            if (kierunekOtwieraniaBP == KierunekOtwieraniaBP.P)
                wspKier = 1;
            else
                wspKier = -1;

            double y = H - DRamy;
            // Brace angle from the rise H - DRamy over the counterweight length: with H = 1500,
            // DRamy 60 and Lprzeciwwaga 1440 the ratio is 1, giving 45 degrees.
            KatNaciagRadiany = Math.Atan(y / Lprzeciwwaga);
            KatNaciagStopnie = MathUtils.RadianyNaStopnie(KatNaciagRadiany);

            ilePol = GetIloscPol();
            ilPolMalych = GetIloscPolMalych();
            // Field width is So minus the ilePol - 1 dividing uprights, shared between the fields:
            // So = 3000, DRamy = 60 and two fields give (3000 - 60) / 2 = 1470.
            szerPola = ((int)So - (ilePol - 1) * DRamy) / ilePol; //szerokość środkowego pola

            // Example: fields 1470 wide with uprights of 60 split into halves of (1470 - 60) / 2 =
            // 705.
            if (ilPolMalych != ilePol)
                szerPolaMalego = (szerPola - DRamy) / 2d;
            else
                szerPolaMalego = szerPola;
        }

        /// <summary>
        /// Up to L = 4000 the gate has two fields; above that it has three.
        /// </summary>
        int GetIloscPol()
        {
            if (L <= 4000)
                return 2;
            else
                return 3;
        }
        /// <summary>
        /// Doubles the field count for 3500 &lt; L &lt;= 4000 (2 to 4) and for L &gt; 5500 (3 to
        /// 6); at other lengths, including 4000 &lt; L &lt;= 5500, fields stay whole.
        /// </summary>
        int GetIloscPolMalych()
        {
            if (L > 3500 && L <= 4000)
                return 4;
            else if (L > 5500)
                return 6;
            else
                return ilePol;
        }

        /// <summary>
        /// Liczy taśmy wypełnienia, jeżeli wysokość bramy będzie >= 940 to funkcja odejmuje jedną taśmę na profile wzoru
        /// </summary>
        /// <returns></returns>
        int PoliczTasmyWypelnienia()
        {
            // The filling height is Hko, so this must run after LiczParametry.
            Hprofile = Hko;

            o1 = 5;
            o1bis = 15;
            // The bottom strip (290, or 150 with a falbana) comes off first; what is left, minus
            // the o1 and o1bis margins, is filled in 220 steps.
            int n = Hprofile;
            if (!CzyFalbana)
                n = Hprofile - szerTasmyH280;
            else
                n = Hprofile - szerTasmyH140;
            // Example: Hko = 1280 gives n = 990, and (990 - 20) / 220 gives 4 whole steps with a
            // remainder of 90.
            ilPret = (int)((n - o1 - o1bis) / (rozstaw + szerProfilWyp));
            modulo = (n - o1 - o1bis) % (rozstaw + szerProfilWyp);

            // A remainder of exactly 200 fits one more strip with no correction; any other
            // remainder marks the height as non-standard.
            if (modulo == 200)
                ilPret++;
            else
                niestandardowaWysokosc = true;

            // A non-negative remainder also adds a strip, whose misfit is absorbed later through
            // mod20; when n is below the 20 of margins, the C# remainder is negative and no strip
            // is added.
            if (modulo >= 0 && modulo != 200)
                ilPret++;

            // Continuing the example, 5 strips become 4 when H >= 940; the value is also kept in
            // ilPret, which GetElementKonstrukcji reads.
            if (H >= MinimalnaWysokoscBramyZProfilamiWeWzorze && ilPret != 0)
                ilPret--; //trzeba odciąć jedną taśmę, bo nad nią będą profile wzoru
            return ilPret;
        }


        /// <summary>
        /// Funkcja zwracająca element konstrukcji
        /// </summary>
        /// <returns></returns>
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemBP = new ElementKonstrukcji();

            // The real width So + Lc is recorded before validation, so it is present even on the
            // early return.
            DodajWartoscDoSlownikaZmienneElementy(elemBP, ZmienneElementy.RzeczywistaSzerokoscBP, So + Lc);

            // When validation fails, only the individual-design drawing is added and none of the
            // profiles below.
            if (!SprawdzPoprawnosc(ref elemBP))
            {
                elemBP.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemBP;
            }


            // Bottom beam over the full length Ln, Hn high, with its bottom edge on the gate's
            // bottom line.
            ProfilRamy Hng = new ProfilNosny
            {
                XWstaw = PktStartBrama.X,
                PrzekrojProfil = "80x80",
                DlugoscProfil = Ln * wspKier,
                RysowacWypelnienie = true,
                SzerokoscProfil = Hn,
                YDolnejKrawedzi = PktStartBrama.Y + H
            };

            elemBP.AddToList(Hng);


            // Front upright, Lc wide and Hc long, standing on the beam and reaching the top line.
            ProfilRamy Hgc = new ProfilCzolowy
            {
                XWstaw = PktStartBrama.X,
                PrzekrojProfil = "60x40x3.0",
                DlugoscProfil = Hc,
                RysowacWypelnienie = true,
                SzerokoscProfil = Lc * wspKier,
                YDolnejKrawedzi = PktStartBrama.Y + H - Hn
            };

            elemBP.AddToList(Hgc);

            ProfilRamy Hd1;
            ProfilRamy Hd2;

            // Two horizontal profiles frame a band Hfalbana high above the beam, and an upright
            // 220 long closes it at the far end.
            if (CzyFalbana)
            {
                ProfilRamyPoziomy Hd1FF = new ProfilDolny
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

                elemBP.AddToList(Hd1FF);

                ProfilRamyPoziomy Hd2FF = new ProfilDolny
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

                elemBP.AddToList(Hd2FF);

                ProfilRamyPionowy HFF = new ProfilRamyPionowy
                {
                    XWstaw = wspKier == 1 ? PktStartBrama.X + Ln - DRamy : PktStartBrama.X - Ln,
                    PrzekrojProfil = "60x60x3.0",
                    DlugoscProfil = 220,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy,
                    YDolnejKrawedzi = PktStartBrama.Y + H - Hn,
                    CiecieGora = wspKier == 1 ? SposobCiecieProfiliPionowych.Lewo : SposobCiecieProfiliPionowych.Prawo,
                    CiecieGoraWartosc = (wspKier == 1 ? DRamy : -DRamy),
                    CiecieDol = wspKier == 1 ? SposobCiecieProfiliPionowych.Lewo : SposobCiecieProfiliPionowych.Prawo,
                    CiecieDolWartosc = DRamy
                };

                elemBP.AddToList(HFF);

            }
            else
            {
                // Without a falbana, a single bottom profile Hd high covers Ln - Lc above the
                // beam.
                ProfilRamyPoziomy Hd1NFF = new ProfilDolny
                {
                    XWstaw = PktStartBrama.X + Lc * wspKier,
                    PrzekrojProfil = "60x60x3.0",
                    DlugoscProfil = (Ln - Lc) * wspKier,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = Hd,
                    YDolnejKrawedzi = PktStartBrama.Y + H - Hn
                };

                elemBP.AddToList(Hd1NFF);
            }



            // End upright at Lc + So, the far edge of the filled width; it stands on the lower
            // part and is Hko tall.
            Hd1 = new ProfilKoncowy
            {
                XWstaw = PktStartBrama.X + (Lc + (int)So) * wspKier,
                PrzekrojProfil = "60x60x3.0",
                DlugoscProfil = Hko,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy * wspKier,
                YDolnejKrawedzi = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana
            };

            elemBP.AddToList(Hd1);

            // Top profile from the front upright, LGornyProfilRamy long, with its bottom edge one
            // frame thickness below the top line.
            Hd2 = new ProfilGorny
            {
                XWstaw = PktStartBrama.X + Lc * wspKier,
                PrzekrojProfil = "60x60x3.0",
                DlugoscProfil = LGornyProfilRamy * wspKier,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktStartBrama.Y + DRamy
            };

            elemBP.AddToList(Hd2);

            // Diagonal brace from the far end of the lower part at Ln up to the top profile just
            // past the end upright, at the angle from LiczParametry.
            ProfilRamy HdN = new ProfilNaciag
            {
                XWstaw = PktStartBrama.X + Ln * wspKier,
                PrzekrojProfil = "60x60x3.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - 2 * DRamy - Hfalbana,
                Xgora = PktStartBrama.X + (Lc + DRamy + (int)So) * wspKier,
                Ygora = PktStartBrama.Y + DRamy,
                katNaciag = KatNaciagRadiany,
                wspK = wspKier
            };

            elemBP.AddToList(HdN);

            #region Narysowanie ramy odpowiedzialnej za dzielenie kanału w bramie
            if (ilePol > 1)
            {
                // ilePol - 1 uprights divide the width: the first at Lc + szerPola, each next one
                // field plus one upright further. With three fields of 1000 and DRamy 60 they sit
                // at Lc + 1000 and Lc + 2060.
                double x = PktStartBrama.X + (Lc + szerPola) * wspKier;
                for (int i = 0; i < ilePol - 1; i++)
                {
                    ProfilRamyPionowy polRama = new ProfilRamyPionowyWzmacniajacy
                    {
                        XWstaw = x,
                        DlugoscProfil = Hko,
                        PrzekrojProfil = "60x60x3.0",
                        RysowacWypelnienie = true,
                        SzerokoscProfil = DRamy * wspKier,
                        YDolnejKrawedzi = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana,
                    };
                    elemBP.AddToList(polRama);
                    x += wspKier * (szerPola + DRamy);
                }
            }
            #endregion

            #region Ramy z boku i ewentualna Falbana

            // With 4 half fields of 705, DRamy 60 and fields of 1470, xx runs over Lc + 705, 1470,
            // 2235 and 3000. Even positions are field centres and odd ones fall on the dividers or
            // the end upright, so reinforcing channels are placed only at even i.
            double xx = PktStartBrama.X + wspKier * (Lc + szerPolaMalego);
            for (int i = 0; i < ilPolMalych; i++)
            {
                if (ilPolMalych != ilePol) //Wzmocnienia tylko wtedy, gdy pola są podzielone na mniejsze
                {
                    if (i % 2 == 0) //co drugie
                    {
                        ProfilRamyPionowy PRegR = new CeownikWzmacniajacyPionowy
                        {
                            XWstaw = xx,
                            YDolnejKrawedzi = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana,
                            PrzekrojProfil = "60x20x3.0",
                            SzerokoscProfil = wspKier * DRamy,
                            DlugoscProfil = Hprofile,
                            RysowacWypelnienie = true,
                            RysujPrzerywana = true,
                        };

                        elemBP.AddToList(PRegR);
                    }
                }

                if (CzyFalbana)
                {
                    // Each half field gets a 100 upright at its far edge and a falbana piece
                    // filling the szerPolaMalego before it.
                    ProfilRamyPionowy PRfF = new ProfilRamyPionowy
                    {
                        XWstaw = xx,
                        YDolnejKrawedzi = PktStartBrama.Y + H - Hn - DRamy,
                        PrzekrojProfil = "60x60x3.0",
                        SzerokoscProfil = wspKier * DRamy,
                        DlugoscProfil = 100,
                        RysowacWypelnienie = true,
                    };

                    elemBP.AddToList(PRfF);


                    Falbana FfF = new Falbana
                    {
                        XWstaw = xx - wspKier * szerPolaMalego,
                        YDolnejKrawedzi = PktStartBrama.Y + H - Hn - DRamy,
                        DostepnaPrzestrzenNaFalbane = szerPolaMalego,
                        WysokoscFalbany = Hfalbana,
                        RysujOdLewejDoPrawej = wspKier == 1
                    };

                    elemBP.AddToList(FfF);
                }

                xx += wspKier * (DRamy + szerPolaMalego);
            }

            #endregion

            //korekta położenia taśm przy niestandardowej wysokości bramy
            double mod20 = 0;
            // For a non-negative remainder, mod20 = -(200 - modulo): a remainder of 90 gives -110.
            // This shifts the 200 strips down by 110 and shortens the bottom strip to 290 - 110 =
            // 180. A negative remainder gives 10 + modulo.
            if (niestandardowaWysokosc)
            {
                mod20 = (10 + modulo);
                if (modulo >= 0)
                    mod20 = -(szerProfilWyp - modulo);
            }
            double YDiff = 10;
            double poprKorekta = 0;
            int polKorektaWyskosc = 0;
            Point pktKlamki = new Point();
            double YKlamki = 0;
            if (BramaZKlamka)
            {
                pktKlamki.X = PktStartBrama.X + wspKier * Lc;
                // Starts at the top of the bottom strip less o1. polKorektaWyskosc then picks the
                // strip level: ilPret - 1 below 4 strips, otherwise 2, one 220 step per level.
                // With ilPret 4 the opening rises 440. poprKorekta is still 0 here, because it is
                // set only inside the strip loop.
                YKlamki = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd - szerTasmyH280 - o1 : PktStartBrama.Y + H - Hn - HDolZFalbana - szerTasmyH140 - o1;
                polKorektaWyskosc = (ilPret < 4) ? ilPret - 1 : 2;
                YKlamki -= polKorektaWyskosc * 220;
                YKlamki = YKlamki - mod20 - poprKorekta;


                // A 155 by 220 opening: two 20-wide horizontal pieces, the lower at YKlamki and
                // the upper at YKlamki - 200, and a vertical one at the far side.
                ProfilRamyPoziomy D1kr = new ProfilRamyPoziomy
                {
                    XWstaw = pktKlamki.X,
                    YDolnejKrawedzi = YKlamki,
                    DlugoscProfil = wspKier * 155,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = 20,
                    PrzekrojProfil = "60x40x2.0",
                    CieciePrawo = SposobCieciaProfiliPoziomych.Gora,
                    CieciePrawoWartosc = wspKier * 20
                };
                elemBP.AddToList(D1kr);

                ProfilRamyPoziomy D2kr = new ProfilRamyPoziomy
                {
                    XWstaw = pktKlamki.X,
                    YDolnejKrawedzi = YKlamki - 220 + YDiff + 10,
                    DlugoscProfil = wspKier * 155,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = 20,
                    PrzekrojProfil = "60x40x2.0",
                    CieciePrawo = SposobCieciaProfiliPoziomych.Dolem,
                    CieciePrawoWartosc = wspKier * 20
                };
                elemBP.AddToList(D2kr);

                ProfilRamyPionowy S1kr = new ProfilRamyPionowy
                {
                    XWstaw = wspKier == 1 ? pktKlamki.X + 155 - 20 : pktKlamki.X + wspKier * 155,
                    YDolnejKrawedzi = YKlamki,
                    DlugoscProfil = 220,
                    SzerokoscProfil = 20,
                    PrzekrojProfil = "60x40x2.0",
                    RysowacWypelnienie = true,
                    CiecieGora = wspKier == 1 ? SposobCiecieProfiliPionowych.Lewo : SposobCiecieProfiliPionowych.Prawo,
                    CiecieGoraWartosc = wspKier * 20,
                    CiecieDol = wspKier == 1 ? SposobCiecieProfiliPionowych.Lewo : SposobCiecieProfiliPionowych.Prawo,
                    CiecieDolWartosc = 20
                };
                elemBP.AddToList(S1kr);
            }

            //dla wszystkich opcji rysowania
            double polr;
            // polr is the insertion X of a field's near channel; for left-opening it moves one
            // more szerCeownik, so the unmirrored channel width stays inside the field.
            if (wspKier == 1)
                polr = PktStartBrama.X + wspKier * Lc;
            else
                polr = PktStartBrama.X + wspKier * (Lc + szerCeownik);

            for (int k = 0; k < ilePol; k++)
            {
                // In the first field, when the lock is drawn, the near channel is split around the
                // opening instead of running full height.
                if (!BramaZKlamka || k > 0)
                {
                    CeownikWypelnieniaPionowy ceoTaPoi = new CeownikWypelnieniaPionowy
                    {
                        XWstaw = polr,
                        YDolnejKrawedzi = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana,
                        Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                        SzerokoscRys = szerCeownik,
                        DlugoscRys = Hprofile,
                        DlugoscRzeczywista = Hprofile,
                        RysowacWypelnienie = true
                    };

                    elemBP.AddToList(ceoTaPoi);
                }
                else //k == 0
                {
                    // The split channel runs from the lower part up to YKlamki, then as a 220
                    // piece 155 further in behind the opening, then from above the opening up to
                    // PktWstaw.Y + DRamy.
                    var diff = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana;

                    CeownikWypelnieniaPionowy ceoTaPoi2P = new CeownikWypelnieniaPionowy
                    {
                        XWstaw = polr,
                        YDolnejKrawedzi = diff,
                        Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                        SzerokoscRys = szerCeownik,
                        DlugoscRys = diff - YKlamki,
                        DlugoscRzeczywista = diff - YKlamki,
                        RysowacWypelnienie = true
                    };

                    CeownikWypelnieniaPionowy ceoTaPoi2L = new CeownikWypelnieniaPionowy
                    {
                        XWstaw = polr + wspKier * 155,
                        YDolnejKrawedzi = YKlamki,
                        Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                        SzerokoscRys = szerCeownik,
                        DlugoscRys = 220,
                        DlugoscRzeczywista = 220,
                        RysowacWypelnienie = true
                    };

                    CeownikWypelnieniaPionowy ceoTaPoi1D = new CeownikWypelnieniaPionowy
                    {
                        XWstaw = polr,
                        YDolnejKrawedzi = YKlamki - 220,
                        Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                        SzerokoscRys = szerCeownik,
                        DlugoscRys = YKlamki - PktWstaw.Y - DRamy - 220,
                        DlugoscRzeczywista = YKlamki - PktWstaw.Y - DRamy - 220,
                        RysowacWypelnienie = true
                    };

                    elemBP.AddToList(ceoTaPoi2P);
                    elemBP.AddToList(ceoTaPoi2L);
                    elemBP.AddToList(ceoTaPoi1D);
                }

                // Far channel of each field, placed szerCeownik inside the field's far edge.
                CeownikWypelnieniaPionowy ceoTaPoiL = new CeownikWypelnieniaPionowy
                {
                    XWstaw = polr + wspKier * (szerPola - szerCeownik),
                    YDolnejKrawedzi = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana,
                    Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                    SzerokoscRys = szerCeownik,
                    DlugoscRys = Hprofile,
                    DlugoscRzeczywista = Hprofile,
                    RysowacWypelnienie = true
                };

                elemBP.AddToList(ceoTaPoiL);

                #region Taśmy wypełnienia

                double YPoRy = 0;
                double Xtf = 0;
                double SzerokoscRyTF = 0;
                double DostepnaSzerTF = 0;

                for (int i = 0; i < ilPret; i++) //Taśmy wypełnienia
                {
                    if (i == 0)
                    {
                        // The first strip's bottom sits below the top of the lower part by the
                        // bottom strip, one gap and o1; each next strip is 220 higher.
                        YPoRy = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd - szerTasmyH280 - rozstaw : PktStartBrama.Y + H - Hn - HDolZFalbana - szerTasmyH140 - rozstaw;
                        YPoRy -= o1;
                    }
                    else
                    {
                        YPoRy -= rozstaw + szerProfilWyp;
                    }

                    // Strips run between the two channels, and the real length adds
                    // wsuniecieProfliWyp at each end for the part held in the channels. Xtf,
                    // SzerokoscRyTF and DostepnaSzerTF are set only here and reused by the loops
                    // below.
                    Xtf = wspKier == 1 ? polr + szerCeownik : polr;
                    SzerokoscRyTF = szerPola - 2 * szerCeownik;
                    DostepnaSzerTF = SzerokoscRyTF + 2 * wsuniecieProfliWyp;

                    if (niestandardowaWysokosc)
                    {
                        mod20 = (10 + modulo);
                        if (modulo >= 0)
                            mod20 = -(szerProfilWyp - modulo);
                    }

                    if (i == 0)
                    {
                        // The bottom strip is drawn once per field, with its bottom edge o1 above
                        // the lower part; its height, 290 + mod20, absorbs the remainder, for
                        // example 180 for mod20 = -110.
                        int szerTasmyDolnej = CzyFalbana ? szerTasmyH140 : szerTasmyH280;
                        poprKorekta = mod20;
                        // poprKorekta keeps the correction after the loop; for a non-standard
                        // height mod20 is computed again below, so the 200 strips still get the
                        // shift.
                        mod20 = 0;
                        elemBP.AddToList(new Tasma
                        {
                            XWstaw = Xtf,
                            YDolnejKrawedzi = YPoRy + szerTasmyDolnej + rozstaw,
                            DlugoscKszt = wspKier * SzerokoscRyTF,
                            DlugoscRzeczywista = DostepnaSzerTF,
                            Przekroj = "taśma h=280",
                            RysowacWypelnienie = true,
                            SzerokoscKszt = szerTasmyDolnej + poprKorekta
                        });
                    }

                    // The last strip is pushed up past the three pattern profiles, which sit above
                    // the strip before it.
                    if (H >= MinimalnaWysokoscBramyZProfilamiWeWzorze && ilPret >= 1 && i == ilPret - 1)
                        YPoRy -= przestrzenNaProfileWzoru - rozstaw;

                    int korekta = 0;
                    // When NapedBramy has its default value, the first field's strip at the handle
                    // level starts 155 further in and is 155 shorter, clearing the opening. The
                    // last strip is excluded.
                    if (NapedBramy == default(RodzajNapeduBramy) && i == polKorektaWyskosc && k == 0 && i != ilPret - 1)
                        korekta = wspKier * 155;

                    if (niestandardowaWysokosc)
                    {
                        mod20 = (10 + modulo);
                        if (modulo >= 0)
                            mod20 = -(szerProfilWyp - modulo);
                    }

                    elemBP.AddToList(new Tasma
                    {
                        XWstaw = Xtf + korekta,
                        YDolnejKrawedzi = YPoRy - mod20,
                        DlugoscKszt = wspKier * SzerokoscRyTF - korekta,
                        DlugoscRzeczywista = DostepnaSzerTF,
                        Przekroj = "taśma h=200",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp
                    });
                }
                #endregion

                // Moves to the next field, one field width plus a divider further; Xtf still holds
                // this field's start for the loops below.
                polr += wspKier * (szerPola + DRamy);

                #region Ceowniki między taśmami
                // Channels between the strips, one fewer than the strips, with the same
                // handle-level shortening and mod20 shift; their first YPoRy is one gap lower than
                // the strips'.
                for (int i = 0; i < ilPret; i++)
                {
                    if (i == 0)
                    {
                        YPoRy = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd - szerTasmyH280 : PktStartBrama.Y + H - Hn - HDolZFalbana - szerTasmyH140;
                        YPoRy -= o1;
                    }
                    else
                    {
                        YPoRy -= rozstaw + szerProfilWyp;
                    }

                    int korekta = 0;

                    if (NapedBramy == default(RodzajNapeduBramy) && i == polKorektaWyskosc && k == 0 && i != ilPret - 1)
                        korekta = wspKier * 155;

                    if (i < ilPret - 1)
                    {
                        // RAL9006POLYSK channels get a DarkGray brush; for other colours no Kolor
                        // is set.
                        if (KolorCeownikow == "RAL9006POLYSK")
                        {
                            elemBP.AddToList(new KsztaltownikPoziomy
                            {
                                XWstaw = Xtf + korekta,
                                YDolnejKrawedzi = YPoRy - mod20,
                                DlugoscKszt = wspKier * SzerokoscRyTF - korekta,
                                DlugoscRzeczywista = DostepnaSzerTF,
                                Przekroj = "Ceownik 30x18",
                                RysowacWypelnienie = true,
                                SzerokoscKszt = szerTasmy,
                                Kolor = Brushes.DarkGray,
                            });
                        }
                        else
                        {
                            elemBP.AddToList(new KsztaltownikPoziomy
                            {
                                XWstaw = Xtf + korekta,
                                YDolnejKrawedzi = YPoRy - mod20,
                                DlugoscKszt = wspKier * SzerokoscRyTF - korekta,
                                DlugoscRzeczywista = DostepnaSzerTF,
                                Przekroj = "Ceownik 30x18",
                                RysowacWypelnienie = true,
                                SzerokoscKszt = szerTasmy
                            });
                        }
                    }
                }

                //jeżeli wysokość bramy jest >= 940 to wtedy dajemy 3 profile wzoru
                if (H >= MinimalnaWysokoscBramyZProfilamiWeWzorze && ilPret != 0)
                {
                    YPoRy = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd - szerTasmyH280 - rozstaw : PktStartBrama.Y + H - Hn - HDolZFalbana - szerTasmyH140 - rozstaw;

                    // Counts up from the first strip's bottom over ilPret - 1 strips and ilPret -
                    // 2 gaps to the top of strip ilPret - 2, then one rozstawProfilWzor further.
                    double YProfilu = YPoRy - o1 - ((ilPret - 1) * szerProfilWyp) - ((ilPret - 2) * rozstaw) - rozstawProfilWzor - mod20;

                    int korekta2 = 0;

                    // When ilPret < 4 the handle level is the last strip index, which the strips
                    // skip, so the 155 clearance moves to these profiles instead.
                    if (NapedBramy == default(RodzajNapeduBramy) && ilPret < 4 && k == 0)
                        korekta2 = wspKier * 155;

                    // Three profiles stacked upward, each one rozstawProfilWzor + szerProfilWzor
                    // above the previous.
                    for (int i = 0; i < 3; i++)
                    {
                        if (KolorCeownikow == "RAL9006POLYSK")
                        {
                            elemBP.AddToList(new KsztaltownikPoziomy
                            {
                                XWstaw = Xtf + korekta2,
                                YDolnejKrawedzi = YProfilu,
                                DlugoscKszt = wspKier * SzerokoscRyTF - korekta2,
                                DlugoscRzeczywista = DostepnaSzerTF,
                                Przekroj = "40x20x1.5",
                                RysowacWypelnienie = true,
                                SzerokoscKszt = szerProfilWzor,
                                Kolor = Brushes.DarkGray,
                            });

                            YProfilu -= rozstawProfilWzor + szerProfilWzor;
                        }
                        else
                        {
                            elemBP.AddToList(new KsztaltownikPoziomy
                            {
                                XWstaw = Xtf + korekta2,
                                YDolnejKrawedzi = YProfilu,
                                DlugoscKszt = wspKier * SzerokoscRyTF - korekta2,
                                DlugoscRzeczywista = DostepnaSzerTF,
                                Przekroj = "40x20x1.5",
                                RysowacWypelnienie = true,
                                SzerokoscKszt = szerProfilWzor
                            });

                            YProfilu -= rozstawProfilWzor + szerProfilWzor;
                        }
                    }
                }
                #endregion
            }

            if (BramaZKlamka)
            {
                // The lock goes at the opening, 130 above its lower edge, and zamekPoPrawej is set
                // for left-opening gates.
                Zamek zamBP = new Zamek
                {
                    czyElektrozaczep = CzyElektrozaczep,
                    rodzajKlamki = klamka,
                    rodzajZamka = zamek,
                    zamekPoPrawej = !(wspKier == 1),
                    pktWstawienia = new Point(pktKlamki.X, YKlamki - 220 + 90),
                    ZamekBramyPrzesuwnej = true
                };
                elemBP.AddToList(zamBP);
            }

            // The catcher is drawn only with the front approach and a lock chosen. It aligns with
            // the lock opening, 85 mm in.
            if (NajazdBP == default && zamek != default)
            {
                // Right-opening gates shift the catcher 20 left of the start point; its Y comes
                // from YKlamki, which keeps 0 when no handle lock is drawn.
                ChwytakBramyPS chwytBP = new ChwytakBramyPS
                {
                    pktWstawienia = new Point(kierunekOtwieraniaBP == KierunekOtwieraniaBP.P ? PktStartBrama.X - 20 : PktStartBrama.X, YKlamki - 220 + 85),
                    SzerChwytak = 20,
                    WysChwytak = 185f
                };
                elemBP.AddToList(chwytBP);
            }

            if (SkrzynkaPocztowa != default)
            {
                var skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);

                double YS = 0;

                // Gates up to 1570 high put the box just under the top frame. Taller ones use H -
                // 1125 - box height: H = 2000 and a box 300 high give YS = PktWstaw.Y + 575.
                if (H <= 1570)
                {
                    YS = PktWstaw.Y + DRamy;
                }
                else
                {
                    YS = PktWstaw.Y + H - 1125 - skrzynka.GetWysokoscSkrzynki;
                }

                // The X is found from the inner side of the frame, one DRamy from the start point
                // in the opening direction, across the width So.
                double XS = WyznaczXPolozeniaSkrzynka(PktStartBrama.X + wspKier * DRamy, skrzynka.GetSzerokoscSkrzynki, So, RodzajWzoru.poziomy);
                skrzynka.pktWstawienia = new Point(XS, YS);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemBP.AddToList(skrzynka);
            }
            return elemBP;
        }
    }
}
