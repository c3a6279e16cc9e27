/*
 * Builds the drawing model of a horizontally filled gate. The constructor decodes the XML
 * parameters and derives all dimensions and field widths in LiczParametry. It then counts the
 * filling tape rows in PoliczTasmyWypelnienia, which must run last because it reads Hko.
 * GetElementKonstrukcji reads those shared fields and adds frame profiles, vertical channels, tape
 * and channel rows, an optional handle box with lock and catch, and an optional mailbox to one
 * ElementKonstrukcji. Every horizontal offset is multiplied by wspKier, so left and right opening
 * give mirror images about PktStartBrama.X. Larger Y lies lower: the bottom profile sits at
 * PktStartBrama.Y + H and the top one at PktStartBrama.Y + DRamy.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using System.Windows;
using ObleTix.Rysunek;
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Wypelnienie;
using ObleTix.Wzory;
using static System.Math;
using ObleTix.Konstrukcje.Pozostale;

namespace ObleTix.Wzory.TrawertynPlus
{
    class BramaPrzesuwna : TrawertynPlusMain
    {
        /// <summary>
        /// Result being assembled; it is recreated on every GetElementKonstrukcji call, so each
        /// call returns a fresh element.
        /// </summary>
        ElementKonstrukcji elemBP;
        /// <summary>
        /// Direction factor: 1 for KierunekOtwieraniaBP.P and −1 otherwise. Horizontal lengths and
        /// offsets are multiplied by it to mirror the drawing.
        /// </summary>
        int wspKier = 1;
        /// <summary>
        /// Length of the top sliding profile: So + DRamy + Lz, the drawing width plus one frame
        /// width plus 200.
        /// </summary>
        int LGornyProfilRamy;
        /// <summary>
        /// Number of small fields. It equals ilePol unless L falls in (3500, 4000] or above 5500,
        /// where each big field is split in two.
        /// </summary>
        int ilPolMalych;
        /// <summary>
        /// Width of one small field: half of a big field minus one DRamy when fields are split,
        /// otherwise the full big field width.
        /// </summary>
        double szerPolaMalego;
        /// <summary>
        /// Heights of the bottom tape without and with the falbana. They also set how far the first
        /// regular tape row sits above the lower band.
        /// </summary>
        readonly int szerTasmyH280 = 290;
        readonly int szerTasmyH140 = 150;
        /// <summary>
        /// Gates at least this high drop one tape row in PoliczTasmyWypelnienia. Lower gates that
        /// have rows draw only the first row in each loop of GetElementKonstrukcji.
        /// </summary>
        readonly int MinimalnaWysokoscBramyZProfilamiWeWzorze = 940;
        bool BramaZKlamka;
        /// <summary>
        /// Set in PoliczTasmyWypelnienia when the free height leaves a remainder other than 200. It
        /// switches on the row offset wysTasmyWyrownanie.
        /// </summary>
        bool niestandardowaWysokosc;
        /// <summary>
        /// Remainder of the free height modulo one row pitch of 220, kept for the row offset
        /// calculation.
        /// </summary>
        dynamic modulo;

        //wykonanie
        public BramaPrzesuwna(object xml)
        {
            // Order matters: LiczParametry needs the decoded parameters, and
            // PoliczTasmyWypelnienia needs Hko from LiczParametry. The return value is dropped
            // because the method also stores ilPret.
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczTasmyWypelnienia();
        }

        private void LiczParametry()
        {
            // Fixed section sizes are 35 mm vertical channels, 30 mm horizontal channels and 200
            // mm tapes with a 20 mm gap, giving a row pitch of 220.
            szerCeownik = 35;
            szerProfilWyp = 30;
            rozstaw = 1;
            szerTasmy = 200;
            rozstawMiedzyTasmami200 = 20;
            CzyFalbana = false;
            // This is decided before So and PktStartBrama, as both calculations take whether a
            // handle is drawn.
            BramaZKlamka = CzyRysowacZamekKlamkaBramyPrzesuwnej();
            WyznaczPrzekrojKonstrukcjiBramaPrzesuwnaNOF_Poziome();
            So = WyznaczSzerokoscRysowaniaBramaPrzesuwna(L, Lc, BramaZKlamka, NajazdBP.ToString());
            Lprzeciwwaga = WyznaczDlugoscPrzeciwwagi((int)So, Wzor);
            PktStartBrama = WyznaczPunktStartowyBramaPrzesuwna(Lc, DRamy, BramaZKlamka);
            Hn = 80;
            // Ld and the vertical heights derive from Ln and H. With Hn = Hd = 80, the inner
            // height Hko is H − 160 − DRamy; for example, H = 1200 and DRamy = 60 give 980.
            Ln = PoliczCalkowitaDlugoscBramyPrzesuwnej();
            Ld = Ln - DRamy;
            Hd = 80;
            Hc = H - Hn;
            Hko = H - Hn - Hd - DRamy;
            // With a falbana, the lower band grows to Hfalbana plus two frame widths, and Hko
            // shrinks by the same amount.
            if (CzyFalbana)
            {
                Hfalbana = 100;
                HDolZFalbana = Hfalbana + 2 * DRamy;
                Hko = H - Hn - HDolZFalbana - DRamy;
            }
            Lz = 200;
            LGornyProfilRamy = (int)So + DRamy + Lz;
            Hp = H + 100;
            // The guide post section depends only on whether the gate has a drive: 140 with one,
            // 80 otherwise.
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
                wspKier = 1;//PRAWA
            }
            else
            {
                wspKier = -1;//LEWA
            }

            // Angle of the diagonal tension member, from the frame height over the counterweight
            // length; for example, 1140 over 1140 gives 45°.
            double Hprzeciwwagi = H - DRamy;
            KatNaciagRadiany = Atan(Hprzeciwwagi / Lprzeciwwaga);
            KatNaciagStopnie = MathUtils.RadianyNaStopnie(KatNaciagRadiany);

            ilePol = GetIloscPol();
            ilPolMalych = GetIloscPolMalych();
            // Big fields share So after the reinforcement profiles between them are subtracted,
            // with integer division. For example, So = 3000, DRamy = 60 and two fields give (3000
            // − 60) / 2 = 1470. When small fields differ, each big field is halved around a
            // further DRamy: (1470 − 60) / 2 = 705.
            szerPola = ((int)So - (ilePol - 1) * DRamy) / ilePol;
            if (ilPolMalych != ilePol)
            {
                szerPolaMalego = (szerPola - DRamy) / 2;
            }
            else
            {
                szerPolaMalego = szerPola;
            }
        }

        /// <summary>
        /// Two fields up to L = 4000, three above.
        /// </summary>
        private int GetIloscPol()
        {
            if (L <= 4000)
            {
                return 2;
            }

            return 3;
        }

        /// <summary>
        /// Returns 4 for L in (3500, 4000] and 6 above 5500, which is double ilePol in both ranges.
        /// At 3500 or below, and between 4000 and 5500, it equals ilePol, so there is no split.
        /// </summary>
        private int GetIloscPolMalych()
        {
            if (L > 3500 && L <= 4000)
            {
                return 4;
            }

            if (L > 5500)
            {
                return 6;
            }

            return ilePol;
        }

        /// <summary>
        /// Counts the 200 mm tape rows that fit in the inner height above the bottom tape. It
        /// stores the count in ilPret, together with modulo and niestandardowaWysokosc.
        /// </summary>
        private int PoliczTasmyWypelnienia()
        {
            Hprofile = Hko;
            o1 = 5;
            o1bis = 15;
            int pomocniczaHprofilDlaLiczeniaIlosciTasm = Hprofile;
            if (!CzyFalbana)
            {
                // Space left after the bottom tape and its gap: Hprofile − 310 without a falbana,
                // Hprofile − 170 with one.
                pomocniczaHprofilDlaLiczeniaIlosciTasm = Hprofile - (int)(szerTasmyH280 + rozstawMiedzyTasmami200);
            }
            else
            {
                pomocniczaHprofilDlaLiczeniaIlosciTasm = Hprofile - (int)(szerTasmyH140 + rozstawMiedzyTasmami200);
            }
            // Rows at a 220 pitch after the 5 + 15 margins. Example: Hprofile = 980 leaves 670,
            // and (670 − 20) / 220 = 2 with remainder 210.
            ilPret = (int)((pomocniczaHprofilDlaLiczeniaIlosciTasm - o1 - o1bis) / (rozstawMiedzyTasmami200 + szerTasmy));
            modulo = (pomocniczaHprofilDlaLiczeniaIlosciTasm - o1 - o1bis) % (rozstawMiedzyTasmami200 + szerTasmy);
            // One extra row is added whenever the remainder is not negative, and only a remainder
            // of exactly 200 counts as a standard height. In the example, 210 marks the height as
            // non-standard and raises ilPret to 3.
            if (modulo == 200)
            {
                ilPret++;
            }
            else
            {
                niestandardowaWysokosc = true;
            }
            if (modulo >= 0 && modulo != 200)
            {
                ilPret++;
            }
            // Gates at least 940 high lose one row, so the example ends with ilPret = 2. The loops
            // in GetElementKonstrukcji then run j from 0 to ilPret and draw ilPret + 1 rows.
            if (H >= MinimalnaWysokoscBramyZProfilamiWeWzorze && ilPret != 0)
            {
                ilPret--;
            }
            return ilPret;
        }

        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemBP = new ElementKonstrukcji();
            // The real width So + Lc is stored before the validity check, so it is present even
            // when the gate is drawn for individual design.
            DodajWartoscDoSlownikaZmienneElementy(elemBP, ZmienneElementy.RzeczywistaSzerokoscBP, So + Lc);

            // On failed validation only the placeholder drawing is added, and no profiles are
            // built.
            if (!SprawdzPoprawnosc(ref elemBP))
            {
                elemBP.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemBP;
            }
            #region Ramy
            // Bottom bearing profile across the full length Ln, Hn high, with its lower edge at
            // the bottom of the gate.
            ProfilRamy pr1 = new ProfilNosny()
            {
                XWstaw = PktStartBrama.X,
                PrzekrojProfil = "80x80",
                DlugoscProfil = Ln * wspKier,
                RysowacWypelnienie = true,
                SzerokoscProfil = Hn,
                YDolnejKrawedzi = PktStartBrama.Y + H
            };
            elemBP.AddToList(pr1);
            // Front profile of width Lc at the start point, rising Hc = H − Hn from the top of the
            // bearing profile.
            ProfilRamy pr4 = new ProfilCzolowy()
            {
                XWstaw = PktStartBrama.X,
                PrzekrojProfil = "60x40x3.0",
                DlugoscProfil = Hc,
                RysowacWypelnienie = true,
                SzerokoscProfil = Lc * wspKier,
                YDolnejKrawedzi = PktStartBrama.Y + H - Hn
            };
            elemBP.AddToList(pr4);
            // With a falbana, the lower band is built from two DRamy profiles with a 220 post at
            // the far end. Without one, a single profile of height Hd sits on the bearing profile.
            if (CzyFalbana)
            {                
                //dolny
                ProfilRamyPoziomy pr2 = new ProfilDolny()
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
                elemBP.AddToList(pr2);
                //trawstata
                ProfilRamyPoziomy pr5 = new ProfilDolny()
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
                elemBP.AddToList(pr5);
                //prawy trawertyn
                ProfilRamyPionowy pr6 = new ProfilRamyPionowy()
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
                elemBP.AddToList(pr6);
            }
            else
            {
                //dolny
                ProfilRamy pr2 = new ProfilDolny()
                {
                    XWstaw = PktStartBrama.X + Lc * wspKier,
                    PrzekrojProfil = "60x60x3.0",
                    DlugoscProfil = (Ln - Lc) * wspKier,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = Hd,
                    YDolnejKrawedzi = PktStartBrama.Y + H - Hn
                };
                elemBP.AddToList(pr2);
            }
            //pr = dolny prawy
            ProfilRamy pr3 = new ProfilKoncowy()
            {
                XWstaw = PktStartBrama.X + (Lc + (int)So) * wspKier,
                PrzekrojProfil = "60x60x3.0",
                DlugoscProfil = Hko,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy * wspKier,
                YDolnejKrawedzi =
                    !CzyFalbana
                        ? PktStartBrama.Y + H - Hn - Hd
                        : PktStartBrama.Y + H - Hn - HDolZFalbana
            };
            elemBP.AddToList(pr3);

            //górny - przesowny
            ProfilRamy pr5gp = new ProfilGorny()
            {
                XWstaw = PktStartBrama.X + Lc * wspKier,
                PrzekrojProfil = "60x60x3.0",
                DlugoscProfil = LGornyProfilRamy * wspKier,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktStartBrama.Y + DRamy
            };
            elemBP.AddToList(pr5gp);
            //naciąg
            ProfilRamy pr6n = new ProfilNaciag()
            {
                XWstaw = PktStartBrama.X + Ln * wspKier,
                PrzekrojProfil = "60x60x3.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi =
                    !CzyFalbana
                        ? PktStartBrama.Y + H - Hn - Hd
                        : PktStartBrama.Y + H - Hn - 2 * DRamy - Hfalbana,
                Xgora = PktStartBrama.X + (Lc + DRamy + (int)So) * wspKier,
                Ygora = PktStartBrama.Y + DRamy,
                katNaciag = KatNaciagRadiany,
                wspK = wspKier
            };
            elemBP.AddToList(pr6n);
            // Reinforcement posts between big fields: the first at Lc + szerPola, then every
            // szerPola + DRamy. With szerPola = 1470 and DRamy = 60 they fall at Lc + 1470, Lc +
            // 3000, and so on.
            if (ilePol > 1)
            {
                double wstaw = PktStartBrama.X + (Lc + szerPola) * wspKier;
                for (int i = 0; i < ilePol - 1; i++)
                {
                    ProfilRamyPionowy rrp = new ProfilRamyPionowyWzmacniajacy()
                    {
                        XWstaw = wstaw,
                        DlugoscProfil = Hko,
                        PrzekrojProfil = "60x60x3.0",
                        RysowacWypelnienie = true,
                        SzerokoscProfil = DRamy * wspKier,
                        YDolnejKrawedzi = !CzyFalbana
                        ? PktStartBrama.Y + H - Hn - Hd
                        : PktStartBrama.Y + H - Hn - HDolZFalbana
                    };
                    elemBP.AddToList(rrp);
                    wstaw += wspKier * (szerPola + DRamy);
                }
            }
            #endregion
            #region Wypełnienie
            // Small-field positions start at Lc + szerPolaMalego and step by DRamy +
            // szerPolaMalego. With 705 and 60 they land at Lc + 705, Lc + 1470 and Lc + 2235. Odd
            // indexes coincide with the reinforcement posts, so the dashed channel is added only
            // at even indexes, in the middle of each big field, and only when fields are split.
            double wstaw_PionowyC = PktStartBrama.X + wspKier * (Lc + szerPolaMalego);
            for (int i = 0; i < ilPolMalych; i++)
            {
                if (ilPolMalych != ilePol && i % 2 == 0)
                {
                    ProfilRamyPionowy c1 = new CeownikWzmacniajacyPionowy()
                    {
                        XWstaw = wstaw_PionowyC,
                        YDolnejKrawedzi = !CzyFalbana
                            ? PktStartBrama.Y + H - Hn - Hd
                            : PktStartBrama.Y + H - Hn - HDolZFalbana,
                        PrzekrojProfil = "60x20x3.0",
                        SzerokoscProfil = wspKier * DRamy,
                        DlugoscProfil = Hprofile,
                        RysowacWypelnienie = true,
                        RysujPrzerywana = true
                    };
                    elemBP.AddToList(c1);
                }
                // With a falbana, each small field also gets a 100 post and a falbana filling the
                // small field width behind the post.
                if (CzyFalbana)
                {
                    ProfilRamyPionowy rr = new ProfilRamyPionowy()
                    {
                        XWstaw = wstaw_PionowyC,
                        YDolnejKrawedzi = PktStartBrama.Y + H - Hn - DRamy,
                        PrzekrojProfil = "60x60x3.0",
                        SzerokoscProfil = wspKier * DRamy,
                        DlugoscProfil = 100,
                        RysowacWypelnienie = true
                    };
                    elemBP.AddToList(rr);
                    Falbana f = new Falbana()
                    {
                        XWstaw = wstaw_PionowyC - wspKier * szerPolaMalego,
                        YDolnejKrawedzi = PktStartBrama.Y + H - Hn - DRamy,
                        DostepnaPrzestrzenNaFalbane = szerPolaMalego,
                        WysokoscFalbany = Hfalbana,
                        RysujOdLewejDoPrawej = wspKier == 1
                    };
                    elemBP.AddToList(f);
                }
                wstaw_PionowyC += wspKier * (DRamy + szerPolaMalego);
            }
            //ile taśm
            double wysTasmyWyrownanie = 0;
            double wysTasmyWyrownanieNadTasma = 0;
            // Non-standard heights shift every tape row by the remainder minus 200; remainder 210
            // gives 10. Values above 10 are replaced by −(30 − remainder), so 215 gives 185.
            if (niestandardowaWysokosc)
            {
                wysTasmyWyrownanie = modulo - 200;
                wysTasmyWyrownanieNadTasma = 0;
                if (wysTasmyWyrownanie > 10.0)
                {
                    wysTasmyWyrownanie = -(szerProfilWyp - modulo);
                }
            }
            double wysPodTasmy = 0;
            double wysNadTasmy = 0;
            // Row index at which the handle box sits; it stays 0 when there is no handle.
            int czyKlamka = 0;
            //klamka
            if (BramaZKlamka)
            {
                // wysPodTasmy holds the X of the box (start plus Lc) and wysNadTasmy its lower
                // edge Y, first placed 5 above the bottom tape.
                wysPodTasmy = PktStartBrama.X + wspKier * Lc;
                wysNadTasmy = !CzyFalbana
                               ? PktStartBrama.Y + H - Hn - Hd - szerTasmyH280 - o1
                               : PktStartBrama.Y + H - Hn - HDolZFalbana - szerTasmyH140 - o1;

                // Handle row is ilPret − 1 for fewer than 4 rows, else 2, and one lower for gates
                // under 940 that have rows. ilPret = 2 gives 1, which lifts the box by 220 plus
                // the row offset. A value of −1 (ilPret = 1 under 940) moves it down into the
                // bottom tape.
                czyKlamka = ilPret < 4 ? ilPret - 1 : 2;
                if (H < MinimalnaWysokoscBramyZProfilamiWeWzorze && ilPret != 0)
                {
                    czyKlamka--;
                }
                wysNadTasmy = wysNadTasmy - czyKlamka * (szerTasmy + rozstawMiedzyTasmami200) - wysTasmyWyrownanie;

                // Handle box built from 40 mm profiles, 155 wide and 250 high: a bottom bar, a top
                // bar 210 above it, and a post at the far side (X + 115 when opening right, X −
                // 155 when mirrored).
                ProfilRamyPoziomy crp = new ProfilRamyPoziomy()
                {
                    XWstaw = wysPodTasmy,
                    YDolnejKrawedzi = wysNadTasmy,
                    DlugoscProfil = wspKier * 155,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = 40,
                    PrzekrojProfil = "60x40x2.0",
                    CieciePrawo = SposobCieciaProfiliPoziomych.Gora,
                    CieciePrawoWartosc = wspKier * 40
                };
                elemBP.AddToList(crp);
                ProfilRamyPoziomy crp1 = new ProfilRamyPoziomy()
                {
                    XWstaw = wysPodTasmy,
                    YDolnejKrawedzi = wysNadTasmy - 250 + 40,
                    DlugoscProfil = wspKier * 155,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = 40,
                    PrzekrojProfil = "60x40x2.0",
                    CieciePrawo = SposobCieciaProfiliPoziomych.Dolem,
                    CieciePrawoWartosc = wspKier * 40
                };
                elemBP.AddToList(crp1);
                ProfilRamyPionowy crp2 = new ProfilRamyPionowy()
                {
                    XWstaw = wspKier == 1 ? wysPodTasmy + 155 - 40 : wysPodTasmy + wspKier * 155,
                    YDolnejKrawedzi = wysNadTasmy,
                    DlugoscProfil = 250,
                    SzerokoscProfil = 40,
                    PrzekrojProfil = "60x40x2.0",
                    RysowacWypelnienie = true,
                    CiecieGora = (SposobCiecieProfiliPionowych)(wspKier == 1 ? 0 : 1),
                    CiecieGoraWartosc = wspKier * 40,
                    CiecieDol = (SposobCiecieProfiliPionowych)(wspKier == 1 ? 0 : 1),
                    CiecieDolWartosc = 40
                };
                elemBP.AddToList(crp2);
            }

            //wypelnienie
            double wstaw_PionowyW = wspKier == 1
                                         ? PktStartBrama.X + wspKier * Lc
                                         : PktStartBrama.X + wspKier * (Lc + szerCeownik);
            for (int i = 0; i < ilePol; i++)
            {
                //profil wypełnienia pionowy
                if (!(BramaZKlamka && (i == 0)))
                {
                    CeownikWypelnieniaPionowy crp = new CeownikWypelnieniaPionowy()
                    {
                        XWstaw = wstaw_PionowyW,
                        YDolnejKrawedzi =
                            !CzyFalbana
                                ? PktStartBrama.Y + H - Hn - Hd
                                : PktStartBrama.Y + H - Hn - HDolZFalbana,
                        Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                        SzerokoscRys = szerCeownik,
                        DlugoscRys = Hprofile,
                        DlugoscRzeczywista = Hprofile,
                        RysowacWypelnienie = true,
                    };
                    elemBP.AddToList(crp);
                }
                else
                {
                    double yDolnejKrawedziZKsztaltownikowymP =
                        !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana;
                    CeownikWypelnieniaPionowy crp = new CeownikWypelnieniaPionowy
                    {
                        XWstaw = wstaw_PionowyW,
                        YDolnejKrawedzi = yDolnejKrawedziZKsztaltownikowymP,
                        Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                        SzerokoscRys = szerCeownik,
                        DlugoscRys = yDolnejKrawedziZKsztaltownikowymP - wysNadTasmy,
                        DlugoscRzeczywista = yDolnejKrawedziZKsztaltownikowymP - wysNadTasmy,
                        RysowacWypelnienie = true,
                    };
                    elemBP.AddToList(crp);
                    CeownikWypelnieniaPionowy crpp = new CeownikWypelnieniaPionowy()
                    {
                        XWstaw = wstaw_PionowyW + wspKier * 155,
                        YDolnejKrawedzi = wysNadTasmy,
                        Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                        SzerokoscRys = szerCeownik,
                        DlugoscRys = 250,
                        DlugoscRzeczywista = 250,
                        RysowacWypelnienie = true
                    };
                    elemBP.AddToList(crpp);
                    CeownikWypelnieniaPionowy crppp = new CeownikWypelnieniaPionowy()
                    {
                        XWstaw = wstaw_PionowyW,
                        YDolnejKrawedzi = wysNadTasmy - 250,
                        Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                        SzerokoscRys = szerCeownik,
                        DlugoscRys = wysNadTasmy - (PktWstaw.Y + DRamy) - 250,
                        DlugoscRzeczywista = wysNadTasmy - (PktWstaw.Y + DRamy) - 250,
                        RysowacWypelnienie = true
                    };
                    elemBP.AddToList(crppp);
                }
                // Right channel of each big field, placed szerPola − 35 from the left one.
                CeownikWypelnieniaPionowy crp1 = new CeownikWypelnieniaPionowy
                {
                    XWstaw = wstaw_PionowyW + wspKier * (szerPola - szerCeownik),
                    YDolnejKrawedzi =
                        !CzyFalbana
                            ? PktStartBrama.Y + H - Hn - Hd
                            : PktStartBrama.Y + H - Hn - HDolZFalbana,
                    Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                    SzerokoscRys = szerCeownik,
                    DlugoscRys = Hprofile,
                    DlugoscRzeczywista = Hprofile,
                    RysowacWypelnienie = true,
                };
                elemBP.AddToList(crp1);

                double wstaw_PionowyT = 0;
                double wstaw_PionowyY = 0;
                double dlugoscTasmy = 0;
                double dlugoscTasmyRysWstaw = 0;
                #region tasma
                // Tape rows: the lower edge of row 0 is 290 + 20 + 5 above the lower band, and
                // each further row is 220 higher.
                for (int j = 0; j <= ilPret; j++)
                {
                    if (j == 0)
                    {
                        wstaw_PionowyY = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd - szerTasmyH280 - rozstawMiedzyTasmami200 : PktStartBrama.Y + H - Hn - HDolZFalbana - szerTasmyH140 - rozstawMiedzyTasmami200;
                        wstaw_PionowyY -= o1;
                    }
                    else
                    {
                        wstaw_PionowyY -= rozstawMiedzyTasmami200 + szerTasmy;
                    }



                    // The tape fills the field between the two channels. Its real length adds the
                    // insertion depth at both ends, e.g. 1470 − 70 = 1400 plus 2 ×
                    // wsuniecieProfliWyp.
                    dlugoscTasmy = szerPola - 2 * szerCeownik;
                    dlugoscTasmyRysWstaw = dlugoscTasmy + 2 * wsuniecieProfliWyp;
                    // Mirrored tapes start at the channel's own X, as that channel was already
                    // placed one width further out.
                    wstaw_PionowyT = wspKier == 1 ? wstaw_PionowyW + szerCeownik : wstaw_PionowyW;
                    if (niestandardowaWysokosc)
                    {
                        wysTasmyWyrownanie = modulo - 200;

                        wysTasmyWyrownanieNadTasma = 0;
                        if (wysTasmyWyrownanie > 10)
                        {
                            wysTasmyWyrownanie = -(szerProfilWyp - modulo);      
                        }
                    }
                    // Row 0 also draws the bottom tape (290, or 150 with a falbana) below the 20
                    // gap. Its height absorbs the row offset, which is reset here, so its lower
                    // edge stays 5 above the lower band.
                    if (j == 0)
                    {
                        int podwyzszeniePodUchwyt = CzyFalbana ? szerTasmyH140 : szerTasmyH280;
                        wysTasmyWyrownanieNadTasma = wysTasmyWyrownanie;
                        wysTasmyWyrownanie = 0;          

                        List<Linia> lista = new List<Linia>();
                        // With manual drive, in field 0, when the handle row is −1, the bottom
                        // tape gets a six-line outline that steps to wysNadTasmy over the first
                        // 155. Otherwise the outline list stays empty.
                        if (NapedBramy == RodzajNapeduBramy.Reczna && i == 0 && czyKlamka == -1)
                        {
                            Point p1 = new Point(wstaw_PionowyT, wstaw_PionowyY + podwyzszeniePodUchwyt + rozstawMiedzyTasmami200);
                            Point p2 = new Point(wstaw_PionowyT, wysNadTasmy);
                            Point p3 = new Point(wstaw_PionowyT + wspKier * 155, wysNadTasmy);
                            Point p4 = new Point(wstaw_PionowyT + wspKier * 155, wstaw_PionowyY + rozstaw);
                            Point p5 = new Point(wstaw_PionowyT + wspKier * dlugoscTasmy, wstaw_PionowyY + rozstawMiedzyTasmami200);
                            Point p6 = new Point(wstaw_PionowyT + wspKier * dlugoscTasmy, wstaw_PionowyY + podwyzszeniePodUchwyt + rozstawMiedzyTasmami200);
                            Linia l = new Linia(p1, p2);
                            lista.Add(l);
                            Linia l1 = new Linia(p2, p3);
                            lista.Add(l1);
                            Linia l12 = new Linia(p3, p4);
                            lista.Add(l12);
                            Linia l13 = new Linia(p4, p5);
                            lista.Add(l13);
                            Linia l14 = new Linia(p5, p6);
                            lista.Add(l14);
                            Linia l15 = new Linia(p6, p1);
                            lista.Add(l15);
                        }

                        Tasma t = new Tasma(lista)
                        {
                            XWstaw = wstaw_PionowyT,
                            YDolnejKrawedzi = wstaw_PionowyY + podwyzszeniePodUchwyt + rozstawMiedzyTasmami200 - wysTasmyWyrownanie,
                            DlugoscKszt = wspKier * dlugoscTasmy,
                            DlugoscRzeczywista = dlugoscTasmyRysWstaw,
                            Przekroj = "taśma h=280",
                            RysowacWypelnienie = true,
                            SzerokoscKszt = podwyzszeniePodUchwyt + wysTasmyWyrownanieNadTasma
                        };
                        elemBP.AddToList(t);
                    }
                    // In field 0 of a manually driven gate, the row at the handle index starts 155
                    // later and is shorter by the same amount, leaving room for the box.
                    int odsunOklamki = 0;
                    if (NapedBramy == RodzajNapeduBramy.Reczna)
                    {
                        if (j == czyKlamka)
                        {
                            if (i == 0)
                            {
                                odsunOklamki = wspKier * 155;
                            }
                        }
                    }
                    if (niestandardowaWysokosc)
                    {
                        wysTasmyWyrownanie = modulo - 200;

                        wysTasmyWyrownanieNadTasma = 0;
                        if (wysTasmyWyrownanie > 10)
                        {
                            wysTasmyWyrownanie = -(szerProfilWyp - modulo);
                        }
                    }
                    Tasma t1 = new Tasma()
                    {
                        XWstaw = wstaw_PionowyT + odsunOklamki,
                        YDolnejKrawedzi = wstaw_PionowyY - wysTasmyWyrownanie,
                        DlugoscKszt = wspKier * dlugoscTasmy - odsunOklamki,
                        DlugoscRzeczywista = dlugoscTasmyRysWstaw,
                        Przekroj = "Taśma h=200",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerTasmy,
                        DolnaLiniaPrzerywana = true,
                        PrzeslonietaNaWysokosc = (int)(szerTasmy - szerTasmyRys)
                    };
                    elemBP.AddToList(t1);
                    // For gates under 940 that have rows, only row 0 is drawn; the same break
                    // closes the channel loop below.
                    if (H < MinimalnaWysokoscBramyZProfilamiWeWzorze && ilPret != 0)
                        break;
                }

                #endregion

                #region profilWypelnienia

                // Horizontal 30 mm channels run on the same 220 pitch but start 20 lower than the
                // tapes. Each one covers the gap under its tape row and 10 of the tape, using the
                // offset left by the tape loop.
                for (int j = 0; j <= ilPret; j++)
                {
                    if (j == 0)
                    {
                        wstaw_PionowyY = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd - szerTasmyH280 : PktStartBrama.Y + H - Hn - HDolZFalbana - szerTasmyH140;
                        wstaw_PionowyY -= o1;
                    }
                    else
                    {
                        wstaw_PionowyY -= rozstawMiedzyTasmami200 + szerTasmy;
                    }


                    int odsunOklamki = 0;
                    if (NapedBramy == RodzajNapeduBramy.Reczna)
                    {
                        // Two channel rows are shortened, because the 250 box spans the handle row
                        // and the next one.
                        if (j == czyKlamka || j == czyKlamka + 1)
                        {
                            if (i == 0)
                            {
                                odsunOklamki = wspKier * 155;
                            }
                        }
                    }
                    //profil wypełnienia
                    if (j <= ilPret)
                    {
                        // RAL9006POLYSK channels are drawn dark grey; all others use the default
                        // colour.
                        if (KolorCeownikow == "RAL9006POLYSK")
                        {
                            KsztaltownikPoziomy kp = new KsztaltownikPoziomy()
                            {
                                XWstaw = wstaw_PionowyT + odsunOklamki,
                                YDolnejKrawedzi = wstaw_PionowyY - wysTasmyWyrownanie,
                                DlugoscKszt = wspKier * dlugoscTasmy - odsunOklamki,
                                DlugoscRzeczywista = dlugoscTasmyRysWstaw,
                                Przekroj = "Ceownik 30x18",
                                RysowacWypelnienie = true,
                                SzerokoscKszt = szerProfilWyp,
                                Kolor = Brushes.DarkGray,
                                
                            };
                            elemBP.AddToList(kp);
                        }
                        else
                        {
                            KsztaltownikPoziomy kp = new KsztaltownikPoziomy()
                            {
                                XWstaw = wstaw_PionowyT + odsunOklamki,
                                YDolnejKrawedzi = wstaw_PionowyY - wysTasmyWyrownanie,
                                DlugoscKszt = wspKier * dlugoscTasmy - odsunOklamki,
                                DlugoscRzeczywista = dlugoscTasmyRysWstaw,
                                Przekroj = "Ceownik 30x18",
                                RysowacWypelnienie = true,
                                SzerokoscKszt = szerProfilWyp,
                            };
                            elemBP.AddToList(kp);
                        }
                        
                    }
                    if (H < MinimalnaWysokoscBramyZProfilamiWeWzorze && ilPret != 0)
                        break;

                }
                #endregion
                // Next big field: one field width plus one reinforcement post further on.
                wstaw_PionowyW += wspKier * (szerPola + DRamy);
            }

            #endregion
            #region zamek
            // The lock goes at the box's X, 145 above its lower edge, and to the right side when
            // the gate is mirrored.
            if (BramaZKlamka)
            {
                Zamek zam = new Zamek()
                {
                    czyElektrozaczep = CzyElektrozaczep,
                    rodzajKlamki = klamka,
                    rodzajZamka = zamek,
                    zamekPoPrawej = wspKier != 1,
                    pktWstawienia = new Point(wysPodTasmy, wysNadTasmy - 250 + 105),
                    ZamekBramyPrzesuwnej = true
                };
                elemBP.AddToList(zam);
            }
            #endregion zamek
            // The catch is drawn only with the front approach and a lock chosen. For right opening
            // it sits 20 mm outside the start point.
            if (NajazdBP == Najazd.OdCzola && zamek != RodzajZamka.brak)
            {
                // Uses the lock's Y, wysNadTasmy − 145, so the catch lines up with the lock.
                ChwytakBramyPS chpr = new ChwytakBramyPS()
                {
            pktWstawienia = new Point(kierunekOtwieraniaBP == KierunekOtwieraniaBP.P ? PktStartBrama.X - 20 : PktStartBrama.X, wysNadTasmy - 250 + 105),
                    SzerChwytak = 20,
                    WysChwytak = 185
                };
                elemBP.AddToList(chpr);
            }

            #region SkrzynkaPocztowa
            // A mailbox is added only when one is chosen; its size comes from the box type and the
            // custom dimensions.
            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy s = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                double pozSkrTrueNad;

                // Up to 1600 high, the box sits under the top profile at the top offset plus
                // DRamy. Higher gates place its lower edge 1125 above PktWstaw.Y + H.
                if (H <= 1600)
                {
                    double pozSk = PktWstaw.Y + odsunYGora + DRamy;
                    pozSkrTrueNad = pozSk;
                }
                else
                {
                    double pomocPozSk = PktWstaw.Y + H - 1125 - s.GetWysokoscSkrzynki;
                    pozSkrTrueNad = pomocPozSk;
                }

                // X is chosen across the drawing width So for a horizontal pattern, starting one
                // frame width in from the start point.
                double wstSk = WyznaczXPolozeniaSkrzynka(PktStartBrama.X + wspKier * DRamy, s.GetSzerokoscSkrzynki,
                    So, RodzajWzoru.poziomy, 0);
                s.pktWstawienia = new Point(wstSk, pozSkrTrueNad);
                s.TekstWarstwaJezykowa = StringSkrzynkaPocztowa; 
                elemBP.AddToList(s);
            }
            #endregion SkrzynkaPocztowa

            // The caller receives the same element that is stored in elemBP.
            return elemBP;
        }
    }
}
