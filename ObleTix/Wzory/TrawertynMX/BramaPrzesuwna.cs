/*
 * Builds the drawing model of a sliding gate as an ElementKonstrukcji: a carrying profile, frame
 * rails, a diagonal counterweight brace, posts, vertical channels, horizontal fill strips,
 * optional overlay profiles, a handle cutout with its lock, a catcher and a mailbox. The
 * constructor runs XML decoding, LiczParametry and PoliczTasmyWypelnienia in that order, because
 * each step reads fields set by the one before. GetElementKonstrukcji then only reads those fields
 * to place primitives. Every horizontal offset and length is multiplied by wspKier (+1 or -1), so
 * one code path draws both opening directions as mirror images. Y grows downward: the gate bottom
 * is PktStartBrama.Y + H, and higher parts get smaller Y values. Fill height that does not divide
 * into 210-unit strip steps is absorbed by resizing the wide bottom strip and shifting every
 * regular strip by the same amount, wart.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Xml.Linq;
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using ObleTix.Rysunek;
using ObleTix.Wzory;


namespace ObleTix.Wzory.TrawertynMX
{
    class BramaPrzesuwna : TrawertynMXMain
    {
        /// <summary>
        /// Created anew on each GetElementKonstrukcji call and filled with every primitive of the
        /// gate; SprawdzPoprawnosc receives it by ref.
        /// </summary>
        ObleTix.Konstrukcje.ElementKonstrukcji elemBP;

        /// <summary>
        /// Set by PoliczTasmyWypelnienia whenever the strip remainder is not exactly 200; the
        /// drawing code then computes the wart correction that resizes the first strip and shifts
        /// the others.
        /// </summary>
        bool niestandardowaWysokosc = false;
        //Dodatkowe oznaczenia
        readonly int szerTasmyH280 = 280;
        /// <summary>
        /// Heights of the wide first strip: 280 without a frill and 140 with one. The strip
        /// arithmetic follows each with a 10 gap.
        /// </summary>
        readonly int szerTasmyH140 = 140;
        /// <summary>
        /// From this gate height upwards, one strip gives way to three overlay profiles: ilProfili
        /// becomes 3 and ilPret loses one.
        /// </summary>
        readonly int MinimalnaWysokoscBramyZProfilamiWeWzorze = 760;

        /// <summary>
        /// Remainder of the strip division, held boxed and read through dynamic casts; it stays
        /// null until PoliczTasmyWypelnienia runs.
        /// </summary>
        object modulo = null;

        /// <summary>
        /// Top rail length So + DRamy + Lz, which carries the rail Lz beyond the outer edge of the
        /// end profile.
        /// </summary>
        int LGornyProfilRamy;
        /// <summary>
        /// +1 for opening direction P and -1 otherwise; it multiplies horizontal offsets and
        /// lengths so the drawing mirrors.
        /// </summary>
        int wspKier = 1;
        /// <summary>
        /// Number of half fields used to place dashed reinforcing channels; it equals ilePol when
        /// the fields are not split.
        /// </summary>
        int ilPolMalych;

        /// <summary>
        /// Width of one half field, or of a whole field when ilPolMalych equals ilePol.
        /// </summary>
        double szerPolaMalego;
        readonly int ProfilZamek;

        /// <summary>
        /// Cached result of CzyRysowacZamekKlamkaBramyPrzesuwnej. It decides whether the cutout is
        /// framed, whether the first left channel is split and whether the lock is added.
        /// </summary>
        bool BramaZKlamka;

        /// <summary>
        /// Overlay profile count that is reported to the element dictionary: 3 at or above the
        /// minimum height, otherwise 0.
        /// </summary>
        int ilProfili = 0;

        /// <summary>
        /// Computes every dimension once, in a fixed order, before any drawing is requested.
        /// </summary>
        public BramaPrzesuwna(Object xml)
        {
            DekodujParametryXML(xml);
            LiczParametry();
            // The returned count is not used here; it is also kept in ilPret.
            PoliczTasmyWypelnienia();
        }

        /// <summary>
        /// Derives the geometry from the decoded inputs. Steps that read earlier results must keep
        /// their order: BramaZKlamka before width and start point, So before the counterweight,
        /// ilePol before ilPolMalych, szerPola before szerPolaMalego.
        /// </summary>
        private void LiczParametry()
        {
            #region Ustalam parametry

            szerCeownik = 35;
            szerProfilWyp = 200;
            rozstaw = 10;
            CzyFalbana = false;
            // Read first, because the width and start point calls below take it as an argument.
            BramaZKlamka = CzyRysowacZamekKlamkaBramyPrzesuwnej();
            WyznaczPrzekrojKonstrukcjiBramaPrzesuwnaNOF_Poziome();
            So = WyznaczSzerokoscRysowaniaBramaPrzesuwna(L, Lc, BramaZKlamka, NajazdBP.ToString());
            // The counterweight length depends on the drawn width So, so So must already be set.
            Lprzeciwwaga = WyznaczDlugoscPrzeciwwagi((int)So, Wzor, false, "");
            PktStartBrama = WyznaczPunktStartowyBramaPrzesuwna(Lc, DRamy, BramaZKlamka);

            Hn = 80; // Wysokość ceownika górnego
            Ln = PoliczCalkowitaDlugoscBramyPrzesuwnej(false, "");
            Ld = Ln - DRamy;
            Hd = 80;      //wysokość ceownika dolnego
            Hc = H - Hn;
            // Clear fill height between the stacked bottom profiles and the top rail. Without a
            // frill it is H - 160 - DRamy.
            Hko = H - Hn - Hd - DRamy;
            if (CzyFalbana)
            {
                Hfalbana = 100;
                HDolZFalbana = Hfalbana + 2 * DRamy;
                Hko = H - Hn - HDolZFalbana - DRamy;
            }

            Lz = 200;
            // The top rail starts at the front edge, so So + DRamy reaches the outer edge of the
            // end profile, and Lz extends it further.
            LGornyProfilRamy = (int)So + DRamy + Lz;
            Hp = H + 100;
            //szerokość profila na którym montowany jest zamek
            if (NapedBramy != RodzajNapeduBramy.Naped) //Bramy z napędem to profil 140x140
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
            // Angle of the diagonal brace: rise H - DRamy over run Lprzeciwwaga. Example: H 1500,
            // DRamy 60 and Lprzeciwwaga 1440 give atan(1), which is 45 degrees. zz is a double, so
            // the division is done in floating point.
            double zz = H - DRamy;
            KatNaciagRadiany = Math.Atan(zz / Lprzeciwwaga);
            KatNaciagStopnie = MathUtils.RadianyNaStopnie(KatNaciagRadiany);
            // GetIloscPolMalych falls back to ilePol, so ilePol must be assigned before it is
            // called.
            ilePol = GetIloscPol();
            ilPolMalych = GetIloscPolMalych();
            // Field width is So minus the ilePol - 1 post widths, split evenly and truncated to
            // int. Example: So 3000, DRamy 60 and 2 fields give 1470.
            szerPola = (int)((So - (ilePol - 1) * DRamy) / ilePol);
            // Split fields give each half (szerPola - DRamy) / 2, so two halves and one post fill
            // a field. Example: 1470 gives 705, and 705 + 60 + 705 = 1470.
            if (ilPolMalych != ilePol)
                szerPolaMalego = (szerPola - DRamy) / 2d;
            else
                szerPolaMalego = szerPola;

            // Gates of at least 760 in height get three overlay profiles; lower gates get none.
            if (H >= MinimalnaWysokoscBramyZProfilamiWeWzorze) 
                ilProfili = 3;
            else
                ilProfili = 0;
            #endregion Ustalam parametry
        }

        /// <summary>
        /// Two fields for L up to 4000 and three above that.
        /// </summary>
        private int GetIloscPol()
        {
            int zwrot = 0;
            if (L <= 4000)
            {
                zwrot = 2;
            }
            else
            {
                zwrot = 3;
            }
            return zwrot;
        }

        /// <summary>
        /// Splits every field in two for 3500 &lt; L &lt;= 4000 (4 halves) and for L &gt; 5500 (6
        /// halves). Any other L, including 4000 &lt; L &lt;= 5500, keeps ilePol. Example: L 3800
        /// gives 2 fields and 4 halves, and L 5000 gives 3 and 3.
        /// </summary>
        private int GetIloscPolMalych()
        {
            int zwrot = 0;
            if (L > 3500 && L <= 4000)
            {
                zwrot = 4;
            }
            else if (L > 5500)
            {
                zwrot = 6;
            }
            else
            {
                zwrot = ilePol;
            }
            return zwrot;
        }

        /// <summary>
        /// Counts the regular 200 strips that fit above the wide first strip and stores the count
        /// in ilPret. It also stores the remainder and the non-standard flag that the drawing code
        /// uses when placing strips.
        /// </summary>
        private int PoliczTasmyWypelnienia()
        {
            #region Ustalam ile pret i rozstawy
            // Fill height is taken from Hko, truncated to int. It is also the length of every
            // full-height vertical channel.
            Hprofile = (int)Hko;
            // Bottom margin o1 and top margin o1bis of the strip stack.
            o1 = 5; o1bis = 15;
            int wysokoscNaTasmy = Hprofile;
            if (!CzyFalbana)
            {
                wysokoscNaTasmy = Hprofile - (szerTasmyH280 + 10);
            }
            else
            {
                wysokoscNaTasmy = Hprofile - (szerTasmyH140 + 10);
            }
            // Strips are counted from the fill height minus the wide first strip and its 10 gap,
            // minus the margins o1 and o1bis, in steps of rozstaw + szerProfilWyp. Example: Hko
            // 1280 gives wysokoscNaTasmy 990, and 970 / 210 leaves 4 strips with a remainder of 130.
            ilPret = (int)((wysokoscNaTasmy - o1 - o1bis) / (rozstaw + szerProfilWyp));
            modulo = (wysokoscNaTasmy - o1 - o1bis) % (rozstaw + szerProfilWyp);
            // A remainder of exactly 200 holds one more strip without its trailing 10 gap, and the
            // height stays standard. Every other remainder, zero included, marks the height as
            // non-standard.
            if ((dynamic)modulo == 200)
            {
                ilPret += 1;
            }
            else
            {
                niestandardowaWysokosc = true;
            }
            // A remainder from 11 to 199 also adds a strip, which the drawing code fits by
            // shrinking the wide strip through wart. A remainder of 0 to 10 adds no strip and is
            // absorbed by enlarging the wide strip. In the worked example, remainder 130 gives 5
            // strips here.
            if ((dynamic)modulo > 10 && (dynamic)modulo != 200)
            {
                ilPret += 1;
            }
            // Room for the three overlay profiles is taken from one strip. Continuing the example,
            // 5 strips become 4 when H >= 760.
            if (H >= MinimalnaWysokoscBramyZProfilamiWeWzorze && ilPret != 0)
            {
                ilPret -= 1;
            }
            #endregion Ustalam ile pret i rozstawy
            return ilPret;
        }

        /// <summary>
        /// Assembles the gate primitives into a new element, reading only the fields set during
        /// construction. If validation fails, only a placeholder drawing and the two dictionary
        /// values are returned.
        /// </summary>
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemBP = new ObleTix.Konstrukcje.ElementKonstrukcji();
            // Both dictionary values are added before validation, so they are present even on the
            // early return.
            DodajWartoscDoSlownikaZmienneElementy(elemBP, ZmienneElementy.IlePretow, ilProfili);
            // The reported real width is the drawn width plus the front part Lc.
            DodajWartoscDoSlownikaZmienneElementy(elemBP, ZmienneElementy.RzeczywistaSzerokoscBP, So + Lc);

            if (SprawdzPoprawnosc(ref elemBP) == false)
            {
                // When validation fails, a drawing for individual design stands in for the whole
                // gate.
                elemBP.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());

                return elemBP;
            }
            #region Dodanie boków bramy

            //prawy - bok rysujący maszt
            ProfilRamy lewyBokRamy = new ObleTix.Konstrukcje.Rama.ProfilNosny
            {
                XWstaw = PktStartBrama.X,
                PrzekrojProfil = "80x80",
                DlugoscProfil = Ln * wspKier,
                RysowacWypelnienie = true,
                SzerokoscProfil = Hn,
                YDolnejKrawedzi = PktStartBrama.Y + H
            };
            // Carrying profile along the full length Ln and Hn high, lying at the very bottom with
            // its lower edge at Y + H. The other frame parts stand on its top, Y + H - Hn.
            elemBP.AddToList(lewyBokRamy);

            //przedni - poziomy krótki
            ProfilRamy lewyKrotkiBokRamy = new ObleTix.Konstrukcje.Rama.ProfilCzolowy
            {
                XWstaw = PktStartBrama.X,
                PrzekrojProfil = "60x40x3.0",
                DlugoscProfil = Hc,
                RysowacWypelnienie = true,
                SzerokoscProfil = Lc * wspKier,
                YDolnejKrawedzi = PktStartBrama.Y + H - Hn
            };
            // Front profile, Lc wide and Hc = H - Hn tall, standing on the carrying profile.
            elemBP.AddToList(lewyKrotkiBokRamy);

            //tylny - poziomy dług
            if (CzyFalbana)
            {
                ProfilRamyPoziomy prawyBokRamyDol = new ObleTix.Konstrukcje.Rama.ProfilDolny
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
                elemBP.AddToList(prawyBokRamyDol);
                ProfilRamyPoziomy prawyBokRamyDolKsztaltEmblamat = new ObleTix.Konstrukcje.Rama.ProfilDolny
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
                elemBP.AddToList(prawyBokRamyDolKsztaltEmblamat);
                ProfilRamyPionowy prawyBokRamyPionowyKrotkiZamekKlamka = new ObleTix.Konstrukcje.Rama.ProfilRamyPionowy
                {
                    XWstaw = wspKier == 1 ? PktStartBrama.X + Ln - DRamy : PktStartBrama.X - Ln,
                    PrzekrojProfil = "60x60x3.0",
                    DlugoscProfil = 220,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy,
                    YDolnejKrawedzi = PktStartBrama.Y + H - Hn,
                    CiecieGora = (SposobCiecieProfiliPionowych)(wspKier == 1 ? 0 : 1),
                    CiecieGoraWartosc = wspKier == 1 ? DRamy : -DRamy,
                    CiecieDol = (SposobCiecieProfiliPionowych)(wspKier == 1 ? 0 : 1),
                    CiecieDolWartosc = DRamy
                };
                elemBP.AddToList(prawyBokRamyPionowyKrotkiZamekKlamka);

            }
            else
            {
                ProfilRamy prawyBokRamyDol = new ObleTix.Konstrukcje.Rama.ProfilDolny
                {
                    XWstaw = PktStartBrama.X + Lc * wspKier,
                    PrzekrojProfil = "60x60x3.0",
                    DlugoscProfil = (Ln - Lc) * wspKier,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = Hd,
                    YDolnejKrawedzi = PktStartBrama.Y + H - Hn,
                };
                // Lower frame rail from the front edge to the end of Ln, Hd high on top of the
                // carrying profile.
                elemBP.AddToList(prawyBokRamyDol);
            }

            //prawy - pionowy
            ProfilRamy prawyBokRamy = new ObleTix.Konstrukcje.Rama.ProfilKoncowy
            {
                XWstaw = PktStartBrama.X + (Lc + (int)So) * wspKier,
                PrzekrojProfil = "60x60x3.0",
                DlugoscProfil = Hko,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy * wspKier,
                YDolnejKrawedzi = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana
            };
            // End profile at Lc + So, Hko tall with its foot on the lower rail. It closes the fill
            // area whose width So was divided into fields.
            elemBP.AddToList(prawyBokRamy);

            //górny
            ProfilRamy gornyBokRamy = new ObleTix.Konstrukcje.Rama.ProfilGorny
            {
                XWstaw = PktStartBrama.X + Lc * wspKier,
                PrzekrojProfil = "60x60x3.0",
                DlugoscProfil = LGornyProfilRamy * wspKier,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktStartBrama.Y + DRamy
            };
            // Top rail starting at the front edge, with its lower edge DRamy below the gate top
            // PktStartBrama.Y.
            elemBP.AddToList(gornyBokRamy);
            //przedłużenie wzdłuż przeciwwagi
            ProfilRamy przedluzenieRamy = new ObleTix.Konstrukcje.Rama.ProfilNaciag()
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
            // Diagonal brace from the end of Ln up to the top rail just past the end profile, at
            // the precomputed angle. wspK lets the brace mirror with the gate.
            elemBP.AddToList(przedluzenieRamy);
            #endregion Dodanie boków bramy            

            #region Dodanie prostopadłych prętów wzmacniających ramę
            // Posts start one field past Lc and repeat every szerPola + DRamy. There are ilePol - 1
            // posts; the far end of So is closed by the end profile.
            if (ilePol > 1)
            {
                double wspX = PktStartBrama.X + (Lc + szerPola) * wspKier;
                for (int o = 0; o < ilePol - 1; o++)
                {
                    ProfilRamyPionowy pret = new ObleTix.Konstrukcje.Rama.ProfilRamyPionowyWzmacniajacy
                    {
                        XWstaw = wspX,
                        DlugoscProfil = Hko,
                        PrzekrojProfil = "60x60x3.0",
                        RysowacWypelnienie = true,
                        SzerokoscProfil = DRamy * wspKier,
                        YDolnejKrawedzi = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana,
                    };
                    elemBP.AddToList(pret);
                    // Steps one field plus one post width. With 2 fields the loop draws a single
                    // post, and with 3 fields it draws two.
                    wspX += wspKier * (szerPola + DRamy);
                }
            }
            #endregion Dodanie prostopadłych prętów wzmacniających ramę

            #region Dodanie ceowników wzmacniających ramę
            // Starts half a field past the front edge. With split fields, odd positions land on
            // the posts. Example with halves of 705 and DRamy 60: o = 0 is at Lc + 705, o = 1 at
            // Lc + 1470 (the post) and o = 2 at Lc + 2235.
            double wspX_czeownik = PktStartBrama.X + wspKier * (Lc + szerPolaMalego);

            for (int o = 0; o < ilPolMalych; o++)
            {
                // Dashed channels are drawn only when the fields are split and only at even
                // indices, so none of them overlaps a post.
                if (ilPolMalych != ilePol && o % 2 == 0)
                {
                    ProfilRamyPionowy czeownik = new ObleTix.Konstrukcje.Rama.CeownikWzmacniajacyPionowy
                    {
                        XWstaw = wspX_czeownik,
                        YDolnejKrawedzi = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana,
                        PrzekrojProfil = "60x20x3.0",
                        SzerokoscProfil = wspKier * DRamy,
                        DlugoscProfil = Hprofile,
                        RysowacWypelnienie = true,
                        RysujPrzerywana = true
                    };
                    elemBP.AddToList(czeownik);
                }
                if (CzyFalbana)    //Falbana emblamat
                {
                    ProfilRamyPionowy prostopadly = new ObleTix.Konstrukcje.Rama.ProfilRamyPionowy
                    {
                        XWstaw = wspX_czeownik,
                        YDolnejKrawedzi = PktStartBrama.Y + H - Hn - DRamy, //Przesunięte odrobę do góry
                        PrzekrojProfil = "60x60x3.0",
                        SzerokoscProfil = wspKier * DRamy,
                        DlugoscProfil = 100,
                        RysowacWypelnienie = true
                    };
                    elemBP.AddToList(prostopadly);

                    Falbana falbana = new ObleTix.Konstrukcje.Wypelnienie.Falbana
                    {
                        XWstaw = wspX_czeownik - wspKier * szerPolaMalego,
                        YDolnejKrawedzi = PktStartBrama.Y + H - Hn - DRamy,
                        DostepnaPrzestrzenNaFalbane = szerPolaMalego,
                        WysokoscFalbany = Hfalbana,
                        RysujOdLewejDoPrawej = wspKier == 1
                    };
                    elemBP.AddToList(falbana);
                }
                // Moves on by one half field plus one post width.
                wspX_czeownik += wspKier * (DRamy + szerPolaMalego);
            }
            #endregion Dodanie ceowników wzmacniających ramę

            #region Dodanie pasów do wypełnienia ramy bramy przesuwnej
            // wart is the vertical correction for non-standard heights. It is 10 + remainder when
            // the remainder is at most 10, and remainder - 200 when it is above 10. Example:
            // remainder 130 gives -70, and remainder 5 gives 15.
            double wart = 0;
            double PoczWysPierwTasmy = 0;
            if (niestandardowaWysokosc)
            {
                wart = 10 + (dynamic)modulo;
                PoczWysPierwTasmy = 0;
                if ((dynamic)modulo > 10)
                {
                    wart = -(szerProfilWyp - (dynamic)modulo);
                }
            }
            // X of the handle cutout, its lower Y, and the number of strip steps it is raised. All
            // three stay 0 without a handle.
            double czyRysowacOstatniPrzekrojTaśmyPoZgięciu = 0;
            double gdzieRysowacOstatniPrzekrojTasmyPoZgieciu = 0;
            int czyRysWPionieZgiecie = 0;
            // With a handle, a 155 by 220 cutout is framed at the front of the first field. The
            // frame is two 20-high horizontal pieces whose outer edges are 220 apart and one
            // vertical piece at 155 in.
            if (BramaZKlamka == true)
            {
                czyRysowacOstatniPrzekrojTaśmyPoZgięciu = PktStartBrama.X + wspKier * Lc;
                if (!CzyFalbana)
                {
                    // Starts from the top of the wide strip and the o1 margin, then moves further
                    // by the lock-profile offset and by wart.
                    gdzieRysowacOstatniPrzekrojTasmyPoZgieciu = PktStartBrama.Y + H - Hn - Hd - szerTasmyH280 - o1;
                    gdzieRysowacOstatniPrzekrojTasmyPoZgieciu = gdzieRysowacOstatniPrzekrojTasmyPoZgieciu - (o1 + (ProfilZamek - 1) * rozstaw + (ProfilZamek * szerProfilWyp) + 5) - wart;
                }
                else
                {
                    gdzieRysowacOstatniPrzekrojTasmyPoZgieciu = PktStartBrama.Y + H - Hn - HDolZFalbana - szerTasmyH140 - o1;
                    gdzieRysowacOstatniPrzekrojTasmyPoZgieciu = gdzieRysowacOstatniPrzekrojTasmyPoZgieciu - (o1 + (ProfilZamek - 1) * rozstaw + (ProfilZamek * szerProfilWyp) + 5) - wart;
                }
                // Number of 210 steps the cutout is raised: ilPret - 1 below 4 strips, otherwise
                // 2, and one fewer below the 760 height when there are strips. Examples: ilPret 4
                // gives 2 (raised 420), ilPret 2 at H 700 gives 0, and ilPret 0 gives -1, which
                // lowers the cutout by 210.
                czyRysWPionieZgiecie = ilPret < 4 ? ilPret - 1 : 2;
                if (H < MinimalnaWysokoscBramyZProfilamiWeWzorze && ilPret != 0)
                {
                    czyRysWPionieZgiecie -= 1;
                }
                gdzieRysowacOstatniPrzekrojTasmyPoZgieciu -= czyRysWPionieZgiecie * 210;

                ProfilRamyPoziomy poz1 = new ObleTix.Konstrukcje.Rama.ProfilRamyPoziomy
                {
                    XWstaw = czyRysowacOstatniPrzekrojTaśmyPoZgięciu,
                    YDolnejKrawedzi = gdzieRysowacOstatniPrzekrojTasmyPoZgieciu,
                    DlugoscProfil = wspKier * 155,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = 20,
                    PrzekrojProfil = "60x40x2.0",
                    CieciePrawo = SposobCieciaProfiliPoziomych.Gora,
                    CieciePrawoWartosc = wspKier * 20
                };
                elemBP.AddToList(poz1);

                ProfilRamyPoziomy poz2 = new ObleTix.Konstrukcje.Rama.ProfilRamyPoziomy
                {
                    XWstaw = czyRysowacOstatniPrzekrojTaśmyPoZgięciu,
                    YDolnejKrawedzi = gdzieRysowacOstatniPrzekrojTasmyPoZgieciu - 220 + 20,
                    DlugoscProfil = wspKier * 155,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = 20,
                    PrzekrojProfil = "60x40x2.0",
                    CieciePrawo = SposobCieciaProfiliPoziomych.Dolem,
                    CieciePrawoWartosc = wspKier * 20
                };
                elemBP.AddToList(poz2);

                ProfilRamyPionowy prostopadly = new ObleTix.Konstrukcje.Rama.ProfilRamyPionowy
                {
                    XWstaw = wspKier == 1 ? czyRysowacOstatniPrzekrojTaśmyPoZgięciu + 155 - 20 : czyRysowacOstatniPrzekrojTaśmyPoZgięciu + wspKier * 155,
                    YDolnejKrawedzi = gdzieRysowacOstatniPrzekrojTasmyPoZgieciu,
                    DlugoscProfil = 220,
                    SzerokoscProfil = 20,
                    PrzekrojProfil = "60x40x2.0",
                    RysowacWypelnienie = true,
                    CiecieGora = (SposobCiecieProfiliPionowych)(wspKier == 1 ? 0 : 1),
                    CiecieGoraWartosc = wspKier * 20,
                    CiecieDol = (SposobCiecieProfiliPionowych)(wspKier == 1 ? 0 : 1),
                    CiecieDolWartosc = 20
                };
                elemBP.AddToList(prostopadly);


            }
            // Left edge of the first field's left channel. Channel widths are not multiplied by
            // wspKier, so in the mirrored direction the start moves a further szerCeownik to keep
            // the channel inside the field.
            double wspX_pas = wspKier == 1 ? PktStartBrama.X + wspKier * Lc : PktStartBrama.X + wspKier * (Lc + szerCeownik);
            for (int o = 0; o < ilePol; o++)
            {
                // Without a handle, every field gets a full-height left channel. The first field
                // of a handle gate instead gets three pieces around the cutout.
                if (BramaZKlamka == false || o > 0)
                {
                    CeownikWypelnieniaPionowy pasPionowy = new ObleTix.Konstrukcje.Wypelnienie.CeownikWypelnieniaPionowy
                    {
                        XWstaw = wspX_pas,
                        YDolnejKrawedzi = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana,
                        Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                        SzerokoscRys = szerCeownik,
                        DlugoscRys = Hprofile,
                        DlugoscRzeczywista = Hprofile,
                        RysowacWypelnienie = true

                    };
                    elemBP.AddToList(pasPionowy);
                }
                else
                {
                    // Piece below the cutout, running from the fill bottom up to the cutout's
                    // lower edge.
                    double temp2 = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana;
                    CeownikWypelnieniaPionowy pasPionowy1 = new ObleTix.Konstrukcje.Wypelnienie.CeownikWypelnieniaPionowy
                    {
                        XWstaw = wspX_pas,
                        YDolnejKrawedzi = temp2,
                        Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                        SzerokoscRys = szerCeownik,
                        DlugoscRys = temp2 - gdzieRysowacOstatniPrzekrojTasmyPoZgieciu,
                        DlugoscRzeczywista = temp2 - gdzieRysowacOstatniPrzekrojTasmyPoZgieciu,
                        RysowacWypelnienie = true
                    };
                    elemBP.AddToList(pasPionowy1);

                    // Piece along the inner side of the cutout, 155 in and 220 tall.
                    CeownikWypelnieniaPionowy pasPionowy2 = new ObleTix.Konstrukcje.Wypelnienie.CeownikWypelnieniaPionowy
                    {
                        XWstaw = wspX_pas + wspKier * 155,
                        YDolnejKrawedzi = gdzieRysowacOstatniPrzekrojTasmyPoZgieciu,
                        Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                        SzerokoscRys = szerCeownik,
                        DlugoscRys = 220,
                        DlugoscRzeczywista = 220,
                        RysowacWypelnienie = true
                    };
                    elemBP.AddToList(pasPionowy2);

                    // Piece above the cutout, reaching up to PktWstaw.Y + DRamy.
                    CeownikWypelnieniaPionowy pasPionowy3 = new ObleTix.Konstrukcje.Wypelnienie.CeownikWypelnieniaPionowy
                    {
                        XWstaw = wspX_pas,
                        YDolnejKrawedzi = gdzieRysowacOstatniPrzekrojTasmyPoZgieciu - 220,
                        Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                        SzerokoscRys = szerCeownik,
                        DlugoscRzeczywista = gdzieRysowacOstatniPrzekrojTasmyPoZgieciu - (PktWstaw.Y + DRamy) - 220,
                        DlugoscRys = gdzieRysowacOstatniPrzekrojTasmyPoZgieciu - (PktWstaw.Y + DRamy) - 220,

                        RysowacWypelnienie = true
                    };
                    elemBP.AddToList(pasPionowy3);
                }
                // Right channel of each field, flush with the field's far edge.
                CeownikWypelnieniaPionowy pasPionowy4 = new ObleTix.Konstrukcje.Wypelnienie.CeownikWypelnieniaPionowy
                {
                    XWstaw = wspX_pas + wspKier * (szerPola - szerCeownik),
                    YDolnejKrawedzi = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana,
                    Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                    SzerokoscRys = szerCeownik,
                    DlugoscRys = Hprofile,
                    DlugoscRzeczywista = Hprofile,
                    RysowacWypelnienie = true

                };
                elemBP.AddToList(pasPionowy4);

                double wspY = 0;
                double wspX = 0;
                double wspW_Y = 0;
                double wspDlugKszt = 0;
                for (int i = 0; i < ilPret; i++)
                {
                    if (i == 0)
                    {
                        // The first regular strip sits above the wide strip: the fill bottom minus
                        // the wide strip, one gap and o1. Each later strip is 210 higher.
                        wspY = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd - szerTasmyH280 - rozstaw : PktStartBrama.Y + H - Hn - HDolZFalbana - szerTasmyH140 - rozstaw; //wysokość pierwszej taśmy
                        wspY -= o1;
                    }
                    else
                    {
                        wspY -= rozstaw + szerProfilWyp;
                    }

                    // The visible strip length is the clear width between the two channels. The
                    // real cut length adds wsuniecieProfliWyp at each end for the part inserted
                    // into them.
                    wspW_Y = szerPola - 2 * szerCeownik;

                    wspDlugKszt = wspW_Y + 2 * wsuniecieProfliWyp;
                    wspX = wspKier == 1 ? wspX_pas + szerCeownik : wspX_pas;

                    // wart is recomputed here because the i == 0 block below resets it to 0 after
                    // handing it to the wide strip.
                    if (niestandardowaWysokosc)
                    {
                        wart = 10 + (dynamic)modulo;
                        PoczWysPierwTasmy = 0;
                        if ((dynamic)modulo > 10)
                        {
                            wart = -(szerProfilWyp - (dynamic)modulo);
                        }
                    }
                    // The wide strip is drawn once per field, together with the first regular
                    // strip. Its height is wysTaśmy + wart. Example: remainder 130 shrinks it from
                    // 280 to 210, and remainder 5 enlarges it to 295.
                    if(i==0)
                    {
                        int wysTaśmy = 0;
                        if(CzyFalbana)
                        {
                            wysTaśmy = szerTasmyH140;
                        }
                        else
                        {
                            wysTaśmy = szerTasmyH280;
                        }
                        List<Linia> linia = new List<Linia>();
                        // With manual drive, in the first field and with a cutout lowered to -1,
                        // the wide strip gets an explicit six-line outline that steps around the
                        // 155-wide cutout.
                        if (NapedBramy == RodzajNapeduBramy.Reczna && o == 0 && czyRysWPionieZgiecie == -1)
                        {
                            Point pt0 = new System.Windows.Point(wspX, wspY + wysTaśmy + rozstaw);
                            Point pt1 = new System.Windows.Point(wspX, gdzieRysowacOstatniPrzekrojTasmyPoZgieciu);
                            Point pt2 = new System.Windows.Point(wspX + 155 * wspKier, gdzieRysowacOstatniPrzekrojTasmyPoZgieciu);
                            Point pt3 = new System.Windows.Point(wspX + 155 * wspKier, wspY + rozstaw);
                            Point pt4 = new System.Windows.Point(wspX + wspKier * wspW_Y, wspY + rozstaw);
                            Point pt5 = new System.Windows.Point(wspX + wspKier * wspW_Y, wspY + wysTaśmy + rozstaw);
                            Linia l = new Linia(pt0, pt1, false);
                            linia.Add(l);
                            l = new Linia(pt1, pt2, false);
                            linia.Add(l);
                            l = new Linia(pt2, pt3, false);
                            linia.Add(l);
                            l = new Linia(pt3, pt4, false);
                            linia.Add(l);
                            l = new Linia(pt4, pt5, false);
                            linia.Add(l);
                            l = new Linia(pt5, pt0, false);
                            linia.Add(l);
                        }

                        // The correction moves into the wide strip's height. Resetting wart keeps
                        // the strip's lower edge fixed at the fill bottom minus o1.
                        PoczWysPierwTasmy = wart;
                        wart = 0;
                        Konstrukcje.Wypelnienie.Tasma pasTasmy = new ObleTix.Konstrukcje.Wypelnienie.Tasma(linia)
                        {
                            XWstaw = wspX,
                            YDolnejKrawedzi = (wspY + wysTaśmy + rozstaw) - wart,
                            DlugoscKszt = wspKier * wspW_Y,
                            DlugoscRzeczywista = wspDlugKszt,
                            Przekroj = "taśma h=280",
                            RysowacWypelnienie = true,
                            SzerokoscKszt = wysTaśmy + PoczWysPierwTasmy
                        };
                        elemBP.AddToList(pasTasmy);
                    }

                    // Before the last strip, wspY moves up by przestrzenNaProfileWzoru - rozstaw.
                    // This leaves the gap below it where the three overlay profiles go.
                    if (H >= MinimalnaWysokoscBramyZProfilamiWeWzorze && (ilPret >=1 && i==(ilPret - 1)))
                    {
                        wspY -= przestrzenNaProfileWzoru - rozstaw;
                        
                    }
                    int x_korekta_do_propozycji = 0;
                    // With manual drive, in the first field, the strip whose index equals
                    // czyRysWPionieZgiecie starts 155 further in and is 155 shorter, unless it is
                    // the last strip.
                    if ((NapedBramy == RodzajNapeduBramy.Reczna && i == czyRysWPionieZgiecie && o == 0 && i!=(ilPret-1))) // Gdzie dokładnie wyprowadzam taśmę
                    {
                        x_korekta_do_propozycji = wspKier * 155;
                    }
                    else
                    {
                        x_korekta_do_propozycji = 0;
                    }
                    // Regular strips are shifted by wart. Example: with remainder 130, wspY -
                    // (-70) lowers each strip by 70, so the first one sits 10 above the shrunk
                    // wide strip.
                    if (niestandardowaWysokosc)
                    {
                        wart = 10 + (dynamic)modulo;
                        PoczWysPierwTasmy = 0;
                        if ((dynamic)modulo > 10)
                        {
                            wart = -(szerProfilWyp - (dynamic)modulo);
                        }
                    }
                    Konstrukcje.Wypelnienie.Tasma pas = new ObleTix.Konstrukcje.Wypelnienie.Tasma
                    {
                        XWstaw = wspX + x_korekta_do_propozycji,
                        YDolnejKrawedzi = wspY - wart,
                        DlugoscKszt = wspKier * wspW_Y - x_korekta_do_propozycji,
                        DlugoscRzeczywista = wspDlugKszt,
                        Przekroj = "taśma h=200",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp
                    };
                    elemBP.AddToList(pas);
                }

                // The next field starts one field plus one post width further on.
                wspX_pas += wspKier * (szerPola + DRamy);
                if (H >= MinimalnaWysokoscBramyZProfilamiWeWzorze && ilPret != 0)
                {
                    // The overlays reuse wspX, wspW_Y and wspDlugKszt from this field's strip
                    // loop, which ran because ilPret != 0. wspX_pas has already been advanced and
                    // is not used here.
                    int x_korekta_do_profil_nakladany = 0;
                    // In the first field with manual drive and at most 3 strips, the overlays
                    // start 155 in to clear the cutout.
                    if (NapedBramy == RodzajNapeduBramy.Reczna && ilPret <= 3 && o == 0)
                    {
                        x_korekta_do_profil_nakladany = wspKier * 155;
                    }
                    wspY = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd - 280 - rozstaw : PktStartBrama.Y + H - Hn - HDolZFalbana - 140 - rozstaw; //wysokość pierwszej taśmy
                    wspY -= o1;
                    // The lowest overlay sits rozstawProfilWzor higher than the point reached by
                    // ilPret - 1 strips and ilPret - 2 gaps above the first regular strip's base.
                    // Each next overlay is rozstawProfilWzor + szerProfilWzor higher.
                    double wspY_wzor = wspY - (ilPret - 1) * szerProfilWyp - (ilPret - 2) * rozstaw - rozstawProfilWzor;
                    for (int i = 0; i < 3; i++)
                    {
                        KsztaltownikPoziomy profilNakladany = new ObleTix.Konstrukcje.Wypelnienie.KsztaltownikPoziomy();
                        // Overlays keep the default colour when the channel colour equals the
                        // product colour or is "brak" in lower case. Otherwise they are drawn dark
                        // grey.
                        if (KolorCeownikow == KolorWyrobu || KolorCeownikow.ToLower() == "brak")
                        {
                            profilNakladany = new ObleTix.Konstrukcje.Wypelnienie.KsztaltownikPoziomy
                            {
                                XWstaw = wspX + x_korekta_do_profil_nakladany,
                                YDolnejKrawedzi = wspY_wzor - wart,
                                DlugoscKszt = wspKier * wspW_Y - x_korekta_do_profil_nakladany,
                                DlugoscRzeczywista = wspDlugKszt,
                                Przekroj = "40x20x1.5",
                                RysowacWypelnienie = true,
                                SzerokoscKszt = szerProfilWzor
                            };
                         }
                         else
                         {
                            profilNakladany = new ObleTix.Konstrukcje.Wypelnienie.KsztaltownikPoziomy
                            {
                                XWstaw = wspX + x_korekta_do_profil_nakladany,
                                YDolnejKrawedzi = wspY_wzor - wart,
                                DlugoscKszt = wspKier * wspW_Y - x_korekta_do_profil_nakladany,
                                DlugoscRzeczywista = wspDlugKszt,
                                Przekroj = "40x20x1.5",
                                RysowacWypelnienie = true,
                                SzerokoscKszt = szerProfilWzor,
                                Kolor = Brushes.DarkGray
                            };
                         }
                         wspY_wzor -= rozstawProfilWzor + szerProfilWzor;
                         elemBP.AddToList(profilNakladany);
                    }
                }
            }
            //Potrzebujemy przechowwywać pozycję zamka poziomego
            #endregion Dodanie pasów do wypełnienia ramy bramy przesuwnej

            if (BramaZKlamka == true)
            {
                // The lock sits at the cutout's front edge, 90 below the cutout top (gdzie - 220 +
                // 90). It goes on the right side in the mirrored direction.
                Zamek zamekBramyPrzesuwnej = new ObleTix.Konstrukcje.PozostaleKonstrukcja.Zamek()
                {
                    czyElektrozaczep = CzyElektrozaczep,
                    rodzajKlamki = klamka,
                    rodzajZamka = zamek,
                    zamekPoPrawej = (wspKier == 1) ? false : true,
                    pktWstawienia = new Point(czyRysowacOstatniPrzekrojTaśmyPoZgięciu, gdzieRysowacOstatniPrzekrojTasmyPoZgieciu - 220 + 90),
                    ZamekBramyPrzesuwnej = true
                };
                elemBP.AddToList(zamekBramyPrzesuwnej);
            }

            // The catcher is added only for a front approach with a lock type. For direction P it
            // is moved 20 left, its own width, so it lies outside the front edge.
            if (NajazdBP == Najazd.OdCzola && zamek != RodzajZamka.brak)
            {
                ChwytakBramyPS chwytakBramyPrzesuwnej = new ObleTix.Konstrukcje.PozostaleKonstrukcja.ChwytakBramyPS()
                {
                    pktWstawienia = new Point(((kierunekOtwieraniaBP == KierunekOtwieraniaBP.P) ? PktStartBrama.X - 20 : PktStartBrama.X), gdzieRysowacOstatniPrzekrojTasmyPoZgieciu - 220 + 90),
                    SzerChwytak = 20,
                    WysChwytak = 185
                };
                elemBP.AddToList(chwytakBramyPrzesuwnej);
            }
            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                ObleTix.Konstrukcje.Pozostale.SkrzynkaNaListy skrzynkaNaListy = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);

                double ySkrzynki = 0;

                // Up to H 1570 the box Y is just below PktWstaw.Y + DRamy. Above that it is
                // PktWstaw.Y + H - 1125 - box height. Example: H 1800 with a 300-high box gives
                // PktWstaw.Y + 375.
                if (H <= 1570)
                {
                    ySkrzynki = PktWstaw.Y + DRamy;
                }
                else
                {
                    ySkrzynki = PktWstaw.Y + H - 1125 - skrzynkaNaListy.GetWysokoscSkrzynki;
                }

                // The local szerPola below hides the field width of the same name, so the X
                // calculation spans So starting one frame depth past the start point.
                int szerSkrzynki = skrzynkaNaListy.GetSzerokoscSkrzynki;
                //UWAGA - szerokość całej bramy
                double szerPola = So;

                //bo wymagane podanie jeszcze wysokości w metodzie WyznaczX...P, dlatego 0.0
                double wsp = WyznaczXPolozeniaSkrzynka(PktStartBrama.X + wspKier * DRamy, szerSkrzynki, szerPola, RodzajWzoru.poziomy, 0.0);

                skrzynkaNaListy.pktWstawienia = new System.Windows.Point(wsp, ySkrzynki);
                skrzynkaNaListy.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;

                elemBP.AddToList(skrzynkaNaListy);
            }

        
            // The same element is also kept in elemBP until the next call replaces it.
            return elemBP;
        }
    }
}
