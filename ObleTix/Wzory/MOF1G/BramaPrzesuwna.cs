/*
 * Builds the drawing of a sliding gate from XML parameters. The constructor decodes the
 * parameters, derives the frame dimensions, then counts the infill profiles. The order matters
 * because each step reads fields the previous one set. GetElementKonstrukcji assembles one
 * ElementKonstrukcji from frame profiles, the tension brace, Modul_1 and Modul_G infill modules
 * for each field, and the optional lock, catcher and letterbox. The sign factor wspKier is applied
 * to horizontal offsets and lengths, so a single code path draws both opening directions. Gate
 * height H chooses the lock variant, with 1550 dividing the low and tall layouts.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Modulowe;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using System;
using System.Windows;

namespace ObleTix.Wzory.MOF1G
{
    class BramaPrzesuwna : MOF1GMain
    {
        /// <summary>
        /// Rebuilt from scratch on every GetElementKonstrukcji call, so repeated calls do not
        /// accumulate primitives.
        /// </summary>
        ElementKonstrukcji elemBP;
        /// <summary>
        /// Length of the top frame profile: the drawing width So plus one frame depth plus the
        /// fixed Lz overhang of 200.
        /// </summary>
        int LGornyProfilRamy;
        /// <summary>
        /// Number of small sub-fields, set to 4 only when L is at least 3500. Otherwise it keeps
        /// its default of 0 and the sub-field loop does not run.
        /// </summary>
        int ilPolMalych;
        /// <summary>
        /// Width of one small sub-field: half a main field minus one frame depth.
        /// </summary>
        double szerPolaMalego;
        /// <summary>
        /// Index of the infill profile the lock is aligned to. It stays 0 when no lock is ordered,
        /// and it multiplies rozstaw when the handle Y is computed.
        /// </summary>
        int ProfilZamek;
        /// <summary>
        /// Decides whether the handle fittings and the lock are drawn.
        /// </summary>
        bool BramaZKlamka;
        /// <summary>
        /// Height available to the Modul_G infill between the upper horizontal band and the bottom
        /// frame.
        /// </summary>
        double wysokoscWypelnieniaModulG;
        /// <summary>
        /// Y at which Modul_G starts drawing: the gate bottom minus the carrying and bottom profile
        /// heights.
        /// </summary>
        double wysokoscRozpoczeciaRysowaniaModulG;
        /// <summary>
        /// Lock insertion Y used for gates up to 1550 high. It is PktWstaw.Y plus an offset that
        /// depends on the height band.
        /// </summary>
        double yWstawieniaZamka;
        /// <summary>
        /// Direction sign: +1 for opening P, otherwise -1. X offsets and lengths are multiplied by
        /// it to mirror the gate.
        /// </summary>
        int wspKier = 1;

        public BramaPrzesuwna(object xml)
        {
            // Must run first, because LiczParametry reads H, L, Lc, zamek and the other decoded
            // values.
            DekodujParametryXML(xml);
            LiczParametry();
            // Needs szerPola, Hn, Hd and PktStartBrama, so it can only run after LiczParametry.
            PoliczProfileWypelnienia();
        }

        /// <summary>
        /// Derives all gate dimensions from the decoded parameters. Later code reads the values set
        /// here, such as So, Ln, Hko, szerPola and the brace angle.
        /// </summary>
        private void LiczParametry()
        {
            // Cleared before any height is computed, so the non-frill formulas below are the ones
            // taken unless the flag changes afterwards.
            CzyFalbana = false;
            odlegloscPoYDoWstawieniaModulu = 130.5;//Od dolnej listwy ram do wstawienia modułu
            yWstawieniaZamka = PktWstaw.Y;
            szerProfilWyp = 15;
            rozstaw = 118;
            // Chooses the lock profile from gate height. For example, H = 1350 falls in the second
            // band, giving ProfilZamek 3 and a lock Y of PktWstaw.Y + 358. Above 1550 no Y offset
            // is added, because the tall layout places the lock from the Modul_G frame instead.
            if (zamek != RodzajZamka.brak)
            {
                if (H <= 1300)
                {
                    ProfilZamek = 2;
                    yWstawieniaZamka += 240;
                }
                else if (H <= 1400)
                {
                    ProfilZamek = 3;
                    yWstawieniaZamka += 358;
                }
                else if (H <= 1550)
                {
                    ProfilZamek = 4;
                    yWstawieniaZamka += 456;
                }
                else if (H <= 1800)
                {
                    ProfilZamek = 2;
                }
                else if (H > 1800)
                {
                    ProfilZamek = 7;
                }
            }
            // Evaluated before the width calculation because the drawing width So depends on it.
            BramaZKlamka = CzyRysowacZamekKlamkaBramyPrzesuwnej();
            WyznaczPrzekrojKonstrukcjiBramaPrzesuwnaNOF_Poziome();

            So = WyznaczSzerokoscRysowaniaBramaPrzesuwna(L, Lc, BramaZKlamka, NajazdBP.ToString());
            // The counterweight length is computed from the integer part of So.
            Lprzeciwwaga = WyznaczDlugoscPrzeciwwagi((int)So, Wzor, false, "");

            PktStartBrama = WyznaczPunktStartowyBramaPrzesuwna(Lc, DRamy, BramaZKlamka);

            Hn = 80;
            // Ln is the full gate length including the counterweight part, and the bottom and
            // carrying profiles span it.
            Ln = PoliczCalkowitaDlugoscBramyPrzesuwnej(false, "");
            Ld = Ln - DRamy;
            Hd = 80;
            Hc = H - Hn;

            // Height of the end and reinforcing verticals: H minus the 80 carrying and 80 bottom
            // profiles and one frame depth. For example, H = 1500 and DRamy = 60 give 1280.
            Hko = H - Hn - Hd - DRamy;
            // With a frill, the single bottom profile is replaced by a 100-high frill band framed
            // by two profiles, so that band height replaces Hd.
            if (CzyFalbana)
            {
                Hfalbana = 100;
                HDolZFalbana = Hfalbana + 2 * DRamy;
                Hko = H - Hn - HDolZFalbana - DRamy;
            }

            Lz = 200;
            LGornyProfilRamy = (int)So + DRamy + Lz;
            Hp = H + 100;
            // The guide post section depends on the drive option: 80x80 without a drive, 140x140
            // with one.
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
            {
                wspKier = 1;
            }
            else
            {
                wspKier = -1;
            }

            // The brace runs from the bottom profile up to the top frame, so its rise is H minus
            // one frame depth over the counterweight length. A rise equal to Lprzeciwwaga gives 45
            // degrees.
            double h = H - DRamy;
            KatNaciagRadiany = Math.Atan(h / Lprzeciwwaga);
            KatNaciagStopnie = MathUtils.RadianyNaStopnie(KatNaciagRadiany);

            ilePol = 1;
            szerPola = (int)So;
            // From L = 3000 the gate is split into two fields around one frame-depth post. For
            // example, So = 4000 and DRamy = 60 give szerPola = 1970, and 1970 + 60 + 1970 = 4000.
            if (L >= 3000)
            {
                ilePol = 2;
                szerPola = (int)So / 2 - DRamy / 2;
            }
            // From L = 3500 each field is halved again around one more post. With the numbers
            // above, szerPolaMalego = (1970 - 60) / 2 = 955.
            if (L >= 3500)
            {
                ilPolMalych = 4;
                szerPolaMalego = (szerPola - DRamy) / 2.0;
            }
        }

        /// <summary>
        /// Counts the horizontal infill profiles by building a Modul_G for one field, which is
        /// never drawn. The count goes into ilPret.
        /// </summary>
        private void PoliczProfileWypelnienia()
        {
            // Infill height is H minus two frame depths, the 510 upper band, and the carrying and
            // bottom heights. For example, H = 1800 and DRamy = 60 give 1800 - 60 - 510 - 60 - 160
            // = 1010.
            double h = CzyFalbana ? H - DRamy - 510 - DRamy - (Hn + HDolZFalbana) : H - DRamy - 510 - DRamy - (Hn + Hd);
            wysokoscWypelnieniaModulG = h;
            wysokoscRozpoczeciaRysowaniaModulG = CzyFalbana ? PktWstaw.Y + H - (Hn + HDolZFalbana) : PktWstaw.Y + H - (Hn + Hd);
            Modul_G modG = new Modul_G(new Point(PktStartBrama.X, wysokoscRozpoczeciaRysowaniaModulG), szerPola, wysokoscWypelnieniaModulG, TypElementu.BramaPrzesuwna, KolorCeownikow, KolorWyrobu, false, 0, 0);
            ilPret = modG.PoliczIloscProfiliPoziomych();
        }

        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemBP = new ElementKonstrukcji();
            // These values are recorded before validation, so they are present even when the
            // fallback drawing is returned.
            DodajWartoscDoSlownikaZmienneElementy(elemBP, ZmienneElementy.IlePretow, ilPret);
            DodajWartoscDoSlownikaZmienneElementy(elemBP, ZmienneElementy.RzeczywistaSzerokoscBP, (So + Lc));

            // When the parameters fail validation, only the fallback drawing is added and no gate
            // geometry is built.
            if (!SprawdzPoprawnosc(ref elemBP))
            {
                elemBP.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemBP;
            }

            Modul_1 mod1 = null;
            Modul_G modG = null;

            //Pionowe profile ramy

            //Pionowy profil ramy nosny
            ProfilRamy profNosny = new ProfilNosny
            {
                XWstaw = PktStartBrama.X,
                PrzekrojProfil = "80x80",
                DlugoscProfil = Ln * wspKier,
                RysowacWypelnienie = true,
                SzerokoscProfil = Hn,
                YDolnejKrawedzi = PktStartBrama.Y + H,
            };
            // The carrying profile is drawn at the gate bottom across the whole length Ln, with
            // its direction mirrored by wspKier.
            elemBP.AddToList(profNosny);

            //Pionowy profil ramy czołowy
            ProfilRamy profCzol = new ProfilCzolowy
            {
                XWstaw = PktStartBrama.X,
                PrzekrojProfil = "60x40x3.0",
                DlugoscProfil = Hc,
                RysowacWypelnienie = true,
                SzerokoscProfil = Lc * wspKier,
                YDolnejKrawedzi = PktStartBrama.Y + H - Hn,
            };
            // The front profile rises Hc = H - Hn from the top of the carrying profile, and its
            // width Lc is mirrored.
            elemBP.AddToList(profCzol);

            //Poziomy profil ramy dolny
            ProfilRamy profPoz;
            double lewaGranicaPoziomegoDolnego, lewaGranicaPoziomegoGornego;

            // With a frill, a bottom profile and a frill profile are drawn one frill height apart.
            // A 220 vertical is placed at the counterweight end, with its cuts flipped by
            // direction.
            if (CzyFalbana)
            {
                ProfilRamyPoziomy profDolny = new ProfilDolny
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
                elemBP.AddToList(profDolny);
                ProfilRamyPoziomy profFalbana = new ProfilDolny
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
                elemBP.AddToList(profFalbana);
                ProfilRamyPionowy ramaPionFalb = new ProfilRamyPionowy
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
                elemBP.AddToList(ramaPionFalb);
            }
            else
            {
                // Without a frill, a single bottom profile of height Hd spans from the front
                // profile to the end of Ln.
                ProfilRamy profDolny = new ProfilDolny
                {
                    XWstaw = PktStartBrama.X + Lc * wspKier,
                    PrzekrojProfil = "60x60x3.0",
                    DlugoscProfil = (Ln - Lc) * wspKier,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = Hd,
                    YDolnejKrawedzi = PktStartBrama.Y + H - Hn,
                };
                elemBP.AddToList(profDolny);
            }
            //Pionowy profil ramy końcowy
            profPoz = new ProfilKoncowy
            {
                XWstaw = PktStartBrama.X + (Lc + (int)So) * wspKier,
                PrzekrojProfil = "60x60x3.0",
                DlugoscProfil = Hko,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy * wspKier,
                YDolnejKrawedzi = CzyFalbana ? PktStartBrama.Y + H - Hn - HDolZFalbana : PktStartBrama.Y + H - Hn - Hd,
            };
            elemBP.AddToList(profPoz);

            //Poziomy profil ramy górny
            profPoz = new ProfilGorny
            {
                XWstaw = PktStartBrama.X + Lc * wspKier,
                PrzekrojProfil = "60x60x3.0",
                DlugoscProfil = LGornyProfilRamy * wspKier,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktStartBrama.Y + DRamy,
            };
            elemBP.AddToList(profPoz);

            // The brace is anchored at the end of Ln and rises at KatNaciagRadiany to a top point
            // just past the end vertical (Lc + DRamy + So).
            ProfilNaciag profNac = new ProfilNaciag
            {
                XWstaw = PktStartBrama.X + Ln * wspKier,
                PrzekrojProfil = "60x60x3.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = CzyFalbana ? PktStartBrama.Y + H - Hn - 2 * DRamy - Hfalbana : PktStartBrama.Y + H - Hn - Hd,
                Xgora = PktStartBrama.X + (Lc + DRamy + (int)So) * wspKier,
                Ygora = PktStartBrama.Y + DRamy,
                katNaciag = KatNaciagRadiany,
                wspK = wspKier,
            };
            elemBP.AddToList(profNac);

            //Jeżeli liczba pól bramy > 1, brama jest dłuższa niż jedno pole
            if (ilePol > 1)
            {
                // The post between the two main fields sits one field width after the front
                // profile.
                profPoz = new ProfilRamyPionowyWzmacniajacy
                {
                    XWstaw = PktStartBrama.X + (Lc + szerPola) * wspKier,
                    DlugoscProfil = Hko,
                    PrzekrojProfil = "60x60x3.0",
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy * wspKier,
                    YDolnejKrawedzi = CzyFalbana ? PktStartBrama.Y + H - Hn - HDolZFalbana : PktStartBrama.Y + H - Hn - Hd,
                };
                elemBP.AddToList(profPoz);
            }

            // Walks the small sub-field boundaries, starting one small width after the front
            // profile and stepping by DRamy + szerPolaMalego. With 955 and 60 the positions are
            // Lc+955, Lc+1970, Lc+2985 and Lc+4000. The even ones are the middle dividers of each
            // field. The odd ones coincide with the field post and the end vertical.
            lewaGranicaPoziomegoDolnego = PktStartBrama.X + wspKier * (Lc + szerPolaMalego);
            for (int i = 0; i < ilPolMalych; i++)
            {
                // Only even steps get the dashed channel, because odd steps land on posts that
                // already exist.
                if (i % 2 == 0)
                {
                    ProfilRamyPionowy profPion = new CeownikWzmacniajacyPionowy
                    {
                        XWstaw = lewaGranicaPoziomegoDolnego,
                        YDolnejKrawedzi = CzyFalbana ? PktStartBrama.Y + H - Hn - HDolZFalbana : PktStartBrama.Y + H - Hn - Hd,
                        PrzekrojProfil = "60x20x3.0",
                        SzerokoscProfil = wspKier * DRamy,
                        DlugoscProfil = wysokoscWypelnieniaModulG,
                        RysowacWypelnienie = true,
                        RysujPrzerywana = true,
                    };
                    elemBP.AddToList(profPion);
                }
                // In frill mode, every boundary gets a 100-high frill post and the frill segment
                // of the sub-field just passed.
                if (CzyFalbana)
                {
                    ProfilRamyPionowy profPion = new ProfilRamyPionowy
                    {
                        XWstaw = lewaGranicaPoziomegoDolnego,
                        YDolnejKrawedzi = PktStartBrama.Y + H - Hn - DRamy,
                        PrzekrojProfil = "60x60x3.0",
                        SzerokoscProfil = wspKier * DRamy,
                        DlugoscProfil = 100,
                        RysowacWypelnienie = true,
                    };
                    elemBP.AddToList(profPion);
                    Falbana falbana = new Falbana
                    {
                        XWstaw = lewaGranicaPoziomegoDolnego - wspKier * szerPolaMalego,
                        YDolnejKrawedzi = PktStartBrama.Y + H - Hn - DRamy,
                        DostepnaPrzestrzenNaFalbane = szerPolaMalego,
                        WysokoscFalbany = Hfalbana,
                        RysujOdLewejDoPrawej = wspKier == 1
                    };
                    elemBP.AddToList(falbana);
                }
                lewaGranicaPoziomegoDolnego += wspKier * (DRamy + szerPolaMalego);
            }

            // Walks the main fields from the front profile, advancing by szerPola + DRamy in the
            // opening direction.
            lewaGranicaPoziomegoGornego = PktStartBrama.X + wspKier * Lc;
            ProfilRamyPoziomy prGorny = null;
            for (int i = 0; i < ilePol; i++)
            {
                // When mirrored, the boundary moves leftwards, so the field's left edge is the
                // boundary minus szerPola.
                double xlewe = wspKier == 1 ? lewaGranicaPoziomegoGornego : lewaGranicaPoziomegoGornego - szerPola;
                // In the low layout only the first field's Modul_1 receives the lock profile and
                // offset. The other fields get zeros.
                if (i == 0 && H <= 1550) //dla poniżej
                {
                    mod1 = new Modul_1(new Point(xlewe, PktWstaw.Y + odlegloscPoYDoWstawieniaModulu), szerPola, TypElementu.BramaPrzesuwna, ProfilZamek, 135, wspKier);
                }
                else
                {
                    mod1 = new Modul_1(new Point(xlewe, PktWstaw.Y + odlegloscPoYDoWstawieniaModulu), szerPola, TypElementu.BramaPrzesuwna, 0, 0, 0);
                }
                elemBP.AddToList(mod1);
                // This instance carries the lock parameters but is not added to the element.
                mod1 = new Modul_1(new Point(xlewe, PktWstaw.Y + odlegloscPoYDoWstawieniaModulu), szerPola, TypElementu.BramaPrzesuwna, ProfilZamek, 135, wspKier);
                //Dodawanie poziomego profilu górnego
                prGorny = new ProfilRamyPoziomy
                {
                    XWstaw = lewaGranicaPoziomegoGornego,
                    DlugoscProfil = wspKier * szerPola,
                    PrzekrojProfil = "",
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy,
                    YDolnejKrawedzi = PktWstaw.Y + DRamy + 510 + DRamy,
                };
                elemBP.AddToList(prGorny);
                // In the tall layout it is the first field's Modul_G that carries the lock
                // parameters instead.
                if (i == 0 && H > 1550)
                {
                    modG = new Modul_G(new Point(xlewe, wysokoscRozpoczeciaRysowaniaModulG), szerPola, wysokoscWypelnieniaModulG, TypElementu.BramaPrzesuwna, KolorCeownikow, KolorWyrobu, false, ProfilZamek, wspKier);
                }
                else
                {
                    modG = new Modul_G(new Point(xlewe, wysokoscRozpoczeciaRysowaniaModulG), szerPola, wysokoscWypelnieniaModulG, TypElementu.BramaPrzesuwna, KolorCeownikow, KolorWyrobu, false, 0, 0);
                }
                elemBP.AddToList(modG);
                // This instance is not added, but the lock, catcher and handle code below reads
                // its wysWstawieniaRamki.
                modG = new Modul_G(new Point(xlewe, wysokoscRozpoczeciaRysowaniaModulG), szerPola, wysokoscWypelnieniaModulG, TypElementu.BramaPrzesuwna, KolorCeownikow, KolorWyrobu, false, ProfilZamek, wspKier);

                lewaGranicaPoziomegoGornego += wspKier * (szerPola + DRamy);
            }

            double zamekX = 0, zamekY = 0;
            if (BramaZKlamka)
            {
                // The handle Y is derived from the lock profile index. For ProfilZamek = 3 it is
                // PktWstaw.Y + 130.5 + 15 + 354 - 15 = PktWstaw.Y + 484.5.
                zamekX = PktStartBrama.X + wspKier * Lc;
                zamekY = PktWstaw.Y + odlegloscPoYDoWstawieniaModulu + szerProfilWyp + ProfilZamek * rozstaw - 15;

                // Low gates get one vertical handle profile 220 long. At H above 1400 (lock
                // profile 4) it is shortened and raised by 32, since 320 / 10 is integer division.
                if (H <= 1550)
                {
                    int wysProfZamka = 220;
                    if (H > 1400)
                    {
                        wysProfZamka -= 320 / 10;
                        zamekY -= 320 / 10;
                    }
                    ProfilRamyPionowy profPionowy = new ProfilRamyPionowy
                    {
                        XWstaw = wspKier == 1 ? zamekX + 155 - 2 * 20 : zamekX + wspKier * 135,
                        YDolnejKrawedzi = zamekY,
                        DlugoscProfil = wysProfZamka,
                        SzerokoscProfil = 15,
                        PrzekrojProfil = "60x40x2.0",
                        RysowacWypelnienie = true,
                    };
                    elemBP.AddToList(profPionowy);
                }
                else
                {
                    // Tall gates get a bracket: two 135 horizontals, with the upper one 210 above
                    // the lower, joined at the far end by a 230 vertical. The cuts and lengths are
                    // mirrored by wspKier.
                    ProfilRamyPoziomy profPoziOpuszczony = new ProfilRamyPoziomy
                    {
                        XWstaw = zamekX,
                        YDolnejKrawedzi = wysokoscRozpoczeciaRysowaniaModulG - modG.wysWstawieniaRamki,
                        DlugoscProfil = wspKier * 135,
                        RysowacWypelnienie = true,
                        SzerokoscProfil = 20,
                        PrzekrojProfil = "60x40x2.0",
                        CieciePrawo = SposobCieciaProfiliPoziomych.Gora,
                        CieciePrawoWartosc = wspKier * 20
                    };
                    elemBP.AddToList(profPoziOpuszczony);
                    ProfilRamyPoziomy profPoziPodniesiony = new ProfilRamyPoziomy
                    {
                        XWstaw = zamekX,
                        YDolnejKrawedzi = wysokoscRozpoczeciaRysowaniaModulG - modG.wysWstawieniaRamki - 230 + 20,
                        DlugoscProfil = wspKier * 135,
                        RysowacWypelnienie = true,
                        SzerokoscProfil = 20,
                        PrzekrojProfil = "60x40x2.0",
                        CieciePrawo = SposobCieciaProfiliPoziomych.Dolem,
                        CieciePrawoWartosc = wspKier * 20
                    };
                    elemBP.AddToList(profPoziPodniesiony);
                    ProfilRamyPionowy profPion = new ProfilRamyPionowy
                    {
                        XWstaw = wspKier == 1 ? zamekX + 135 - 20 : zamekX + wspKier * 135,
                        YDolnejKrawedzi = wysokoscRozpoczeciaRysowaniaModulG - modG.wysWstawieniaRamki,
                        DlugoscProfil = 230,
                        SzerokoscProfil = 20,
                        PrzekrojProfil = "60x40x2.0",
                        RysowacWypelnienie = true,
                        CiecieGora = (SposobCiecieProfiliPionowych)(wspKier == 1 ? 0 : 1),
                        CiecieGoraWartosc = wspKier * 20,
                        CiecieDol = (SposobCiecieProfiliPionowych)(wspKier == 1 ? 0 : 1),
                        CiecieDolWartosc = 20,
                    };
                    elemBP.AddToList(profPion);
                }
            }

            if (BramaZKlamka)
            {
                // The lock is placed on the right side when the gate is mirrored. Its Y is the
                // height-band value for gates up to 1550, otherwise 135 above the Modul_G frame
                // insertion.
                Zamek zam = new Zamek
                {
                    czyElektrozaczep = CzyElektrozaczep,
                    rodzajKlamki = klamka,
                    rodzajZamka = zamek,
                    zamekPoPrawej = !(wspKier == 1),
                    pktWstawienia = H <= 1550 ? new Point(zamekX, yWstawieniaZamka) : new Point(zamekX, wysokoscRozpoczeciaRysowaniaModulG - modG.wysWstawieniaRamki - 240 + 105),
                    ZamekBramyPrzesuwnej = true,
                };
                elemBP.AddToList(zam);
            }

            // A catcher is drawn only for a front run-on and only when a lock is ordered; its Y
            // follows the same rule as the lock.
            if (NajazdBP == Najazd.OdCzola && zamek != RodzajZamka.brak)
            {
                // When opening P, the catcher is shifted 20 left of the gate start, which is its
                // own width.
                ChwytakBramyPS chwytak = new ChwytakBramyPS
                {
                    pktWstawienia = new Point(kierunekOtwieraniaBP == KierunekOtwieraniaBP.P ? PktStartBrama.X - 20 : PktStartBrama.X, H <= 1550 ? yWstawieniaZamka : wysokoscRozpoczeciaRysowaniaModulG - modG.wysWstawieniaRamki - 240 + 105),
                    SzerChwytak = 20,
                    WysChwytak = 95f + (62 + 12 + 16)
                };
                elemBP.AddToList(chwytak);
            }

            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                // The letterbox Y depends on height. Between 1500 and 1700 it sits above the last
                // upper-band profile, clear of that profile's width. Above 1700 it sits at that
                // profile's lower edge. Otherwise it sits at the top frame. In every case it is
                // never placed above the top frame.
                SkrzynkaNaListy skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);

                double ySkrzynki;
                double poczatekRysowaniaRamyGornej = PktWstaw.Y + odsunYGora + DRamy;

                if (H > 1500 && H <= 1700)
                {
                    ySkrzynki = Math.Max(poczatekRysowaniaRamyGornej,
                                             (prGorny.YDolnejKrawedzi - skrzynka.GetWysokoscSkrzynki - prGorny.SzerokoscProfil));
                }
                else if (H > 1700)
                {
                    ySkrzynki = Math.Max(poczatekRysowaniaRamyGornej, prGorny.YDolnejKrawedzi);
                }
                else
                {
                    ySkrzynki = poczatekRysowaniaRamyGornej;
                }

                // The X is computed from one frame depth inside the gate start in the opening
                // direction, across the drawn width So.
                double xSkrzynki = WyznaczXPolozeniaSkrzynka(PktStartBrama.X + wspKier * DRamy, skrzynka.GetSzerokoscSkrzynki, So, RodzajWzoru.poziomy, 0);
                skrzynka.pktWstawienia = new Point(xSkrzynki, ySkrzynki);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemBP.AddToList(skrzynka);
            }

            return elemBP;
        }
    }
}
