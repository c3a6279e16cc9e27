/*
 * Builds the drawing of a sliding gate (BramaPrzesuwna) on the MOF2G pattern. The constructor
 * decodes the XML parameters, derives the dimensions, and counts the infill profiles.
 * GetElementKonstrukcji then uses those shared fields to assemble the frame profiles, the Modul_2
 * and Modul_G infill modules, and optional handle, lock, catch and letterbox parts into one
 * ElementKonstrukcji. Every X offset is multiplied by wspKier (+1 or -1), so a single code path
 * draws the gate opening to either side.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Modulowe;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using System;
using System.Windows;

namespace ObleTix.Wzory.MOF2G {
    internal class BramaPrzesuwna : MOF2GMain {
        /// <summary>
        /// The order of these calls matters. PoliczProfileWypelnienia reads PktStartBrama,
        /// szerPola, Hn and Hd, and only LiczParametry sets them.
        /// </summary>
        public BramaPrzesuwna(object xml) {
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczProfileWypelnienia();
        }

        /// <summary>
        /// Rebuilt on every GetElementKonstrukcji call, so a call never adds to the result of an
        /// earlier one.
        /// </summary>
        ElementKonstrukcji elemBP = null;

        int LGornyProfilRamy = 0;
        /// <summary>
        /// Stays 0 below L = 3500. It is 4 otherwise, so the small-field loop in
        /// GetElementKonstrukcji does nothing for narrower gates.
        /// </summary>
        int ilPolMalych = 0;
        double szerPolaMalego = 0.0;
        /// <summary>
        /// Lock profile index. It stays 0 when there is no lock, which puts the handle at the Y of
        /// the first module.
        /// </summary>
        int ProfilZamek = 0;
        bool BramaZKlamka = false;
        double wysokoscWypelnieniaModulG = 0;
        double wysokoscRozpoczeciaRysowaniaModulG = 0;
        /// <summary>
        /// Starts at PktWstaw.Y and is moved down by a height-dependent amount when a lock is
        /// chosen.
        /// </summary>
        double yWstawieniaZamka = 0;

        /// <summary>
        /// Derives every dimension the drawing needs from the decoded H, L, Lc, DRamy and option
        /// fields, and stores them in inherited or local fields.
        /// </summary>
        private void LiczParametry() {
            // Set after decoding, so the heights below use Hd rather than HDolZFalbana, unless
            // something else sets the flag back.
            CzyFalbana = false;
            yWstawieniaZamka = PktWstaw.Y;
            szerProfilWyp = 15.0;
            rozstaw = 224.4 / 2.0;

            // The else-if chain has no braces and belongs wholly to this if. Without a lock,
            // ProfilZamek stays 0. Example: H = 1450 falls through to ProfilZamek = 3 and an
            // offset of 240 + 118 = 358. From 1550 up, the lock Y is not moved, because the lock
            // is then placed from the Modul_G frame instead.
            if (zamek != RodzajZamka.brak)
                if (H <= 1300) {
                    ProfilZamek = 2;
                    yWstawieniaZamka = yWstawieniaZamka + 240;
                } else if (H <= 1400) {
                    ProfilZamek = 3;
                    yWstawieniaZamka = yWstawieniaZamka + 240 + 118;
                } else if (H <= 1550) {
                    ProfilZamek = 4;
                    yWstawieniaZamka = yWstawieniaZamka + 240 + 216;
                } else if (H <= 1800) {
                    ProfilZamek = 2;
                } else if (H > 1800) {
                    ProfilZamek = 7;
                }
            BramaZKlamka = CzyRysowacZamekKlamkaBramyPrzesuwnej();
            WyznaczPrzekrojKonstrukcjiBramaPrzesuwnaNOF_Poziome();


            // So is the drawn leaf width. Lc is drawn in front of it, and many later X positions
            // are sums of Lc and So.
            So = WyznaczSzerokoscRysowaniaBramaPrzesuwna(L, Lc, BramaZKlamka, NajazdBP.ToString());

            // The counterweight length depends on the truncated So. It is then used below to find
            // the angle of the diagonal.
            Lprzeciwwaga = WyznaczDlugoscPrzeciwwagi((int)So, Wzor, false);


            PktStartBrama = WyznaczPunktStartowyBramaPrzesuwna(Lc, DRamy, BramaZKlamka);

            // Hn and Hd are fixed at 80 for the carrier and bottom bands. Example: with H = 1500
            // and DRamy = 60, Hc = 1420 and Hko = 1500 - 80 - 80 - 60 = 1280.
            Hn = 80;
            Ln = PoliczCalkowitaDlugoscBramyPrzesuwnej(false);
            Ld = Ln - DRamy;
            Hd = 80;
            Hc = H - Hn;
            Hko = H - Hn - Hd - DRamy;
            if (CzyFalbana) {
                Hfalbana = 100;
                HDolZFalbana = Hfalbana + (2 * DRamy);
                Hko = H - Hn - HDolZFalbana - DRamy;
            }

            Lz = 200;
            // The top frame profile runs past the leaf by DRamy plus Lz (200), so it extends over
            // the counterweight side.
            LGornyProfilRamy = (int)So + DRamy + Lz;
            Hp = H + 100;
            // The guide post section and its width Lp depend on whether a drive is fitted.
            if (NapedBramy != RodzajNapeduBramy.Naped) {
                PrzekrojSlupaProwadzacego = "80x80";
                Lp = 80;
            } else {
                PrzekrojSlupaProwadzacego = "140x140";
                Lp = 140;
            }
            if (kierunekOtwieraniaBP == KierunekOtwieraniaBP.P)
                wspKier = 1;
            else
                wspKier = -1;
            // The division is done in double. A zero Lprzeciwwaga therefore gives infinity and an
            // angle of π/2 rather than an exception.
            double l1 = H - DRamy;
            KatNaciagRadiany = Math.Atan(l1 / Lprzeciwwaga);
            KatNaciagStopnie = MathUtils.RadianyNaStopnie(KatNaciagRadiany);
            ilePol = 1;         //ilość modułów
            szerPola = (int)So;

            // Gates from L = 3000 get two fields with one DRamy upright between them. Example: So
            // = 3000 and DRamy = 60 give szerPola = 1500 - 30 = 1470, and 1470 + 60 + 1470 = 3000.
            if (L >= 3000) {
                ilePol = 2;
                szerPola = ((int)So / 2) - (DRamy / 2);
            }

            // From L = 3500 each of the two fields is split again. Continuing the example,
            // szerPolaMalego = (1470 - 60) / 2 = 705.
            if (L >= 3500) {
                ilPolMalych = 2 * 2;
                szerPolaMalego = (szerPola - DRamy) / 2.0;
            }
        }

        int wspKier = 1;

        /// <summary>
        /// Computes the Modul_G infill height and its start Y, which GetElementKonstrukcji reuses.
        /// A temporary module is built only to count its horizontal profiles.
        /// </summary>
        private void PoliczProfileWypelnienia() {
            // Removes two DRamy bands, 510 and the carrier and bottom bands from H. Example: H =
            // 1800 and DRamy = 60 give 1800 - 60 - 510 - 60 - 160 = 1010.
            double h = CzyFalbana ? H - DRamy - 510 - DRamy - (Hn + HDolZFalbana) : H - DRamy - 510 - DRamy - (Hn + Hd);
            wysokoscWypelnieniaModulG = h;
            wysokoscRozpoczeciaRysowaniaModulG = CzyFalbana ? PktWstaw.Y + H - (Hn + HDolZFalbana) : PktWstaw.Y + H - (Hn + Hd);

            Modul_G modulG = new Modul_G(new Point(PktStartBrama.X, wysokoscRozpoczeciaRysowaniaModulG), szerPola, wysokoscWypelnieniaModulG, TypElementu.BramaPrzesuwna, false);
            ilPret = modulG.PoliczIloscProfiliPoziomych();
        }

        /// <summary>
        /// Returns the assembled gate. Y grows downward: PktStartBrama.Y + H is the bottom edge.
        /// </summary>
        public override ElementKonstrukcji GetElementKonstrukcji() {
            elemBP = new ElementKonstrukcji();
            // Both values are stored before validation, so the early return for an invalid
            // configuration still carries them.
            DodajWartoscDoSlownikaZmienneElementy(elemBP, ZmienneElementy.IlePretow, ilPret);
            DodajWartoscDoSlownikaZmienneElementy(elemBP, ZmienneElementy.RzeczywistaSzerokoscBP, So + Lc);
            // If validation fails, only the placeholder for individual design is added, and no
            // profiles are drawn.
            if (!SprawdzPoprawnosc(ref elemBP)) {
                elemBP.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemBP;
            }

            Modul_2 modul2 = null;
            Modul_G modulG = null;

            // A negative DlugoscProfil, when wspKier is -1, makes the carrier run left from the
            // start point.
            ProfilNosny  pn = new ProfilNosny {
                XWstaw = PktStartBrama.X,
                PrzekrojProfil = "80x80",
                DlugoscProfil = (Ln *wspKier),
                RysowacWypelnienie = true,
                SzerokoscProfil = Hn,
                YDolnejKrawedzi = PktStartBrama.Y + H
            };
            elemBP.AddToList(pn);

            ProfilRamy pr = new ProfilCzolowy {
                XWstaw = PktStartBrama.X,
                PrzekrojProfil = "60x40x3.0",
                DlugoscProfil = Hc,
                RysowacWypelnienie = true,
                SzerokoscProfil = (Lc*wspKier),
                YDolnejKrawedzi = PktStartBrama.Y + H - Hn
            };
            elemBP.AddToList(pr);

            ProfilRamy pr2 = null;
            ProfilRamyPionowy pr6 = null;
            // With CzyFalbana the bottom is drawn as two profiles with mitred right ends, Hfalbana
            // apart, plus a 220-long upright at the far end. Otherwise a single bottom band Hd
            // tall is drawn.
            if (CzyFalbana) {
                ProfilRamyPoziomy pdolny1 = new ProfilDolny {
                    XWstaw = PktStartBrama.X + (Lc*wspKier),
                    PrzekrojProfil = "60x60x3.0",
                    DlugoscProfil = (Ln - Lc) * wspKier,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy,
                    YDolnejKrawedzi = PktStartBrama.Y + H - Hn,
                    CieciePrawo = SposobCieciaProfiliPoziomych.Gora,
                    CieciePrawoWartosc = wspKier*DRamy
                };
                elemBP.AddToList(pdolny1);

                ProfilRamyPoziomy  pdolny2 = new ProfilDolny {
                    XWstaw = PktStartBrama.X + (Lc * wspKier),
                    PrzekrojProfil = "60x60x3.0",
                    DlugoscProfil = (Ln - Lc)*wspKier,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy,
                    YDolnejKrawedzi = PktStartBrama.Y + H - Hn - DRamy - Hfalbana,
                    CieciePrawo = SposobCieciaProfiliPoziomych.Dolem,
                    CieciePrawoWartosc = wspKier * DRamy
                };
                elemBP.AddToList(pdolny2);
                pr6 = new ProfilRamyPionowy {
                    XWstaw = wspKier==1 ? PktStartBrama.X + Ln - Lc : PktStartBrama.X- Ln,
                    PrzekrojProfil = "60x60x3.0",
                    DlugoscProfil = 220,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy,
                    YDolnejKrawedzi = PktStartBrama.Y + H - Hn,
                    CiecieGora = wspKier==1 ? SposobCiecieProfiliPionowych.Lewo : SposobCiecieProfiliPionowych.Prawo,
                    CiecieGoraWartosc = wspKier == 1 ? DRamy : -DRamy,
                    CiecieDol = wspKier == 1 ? SposobCiecieProfiliPionowych.Lewo : SposobCiecieProfiliPionowych.Prawo,
                    CiecieDolWartosc = DRamy
                };
                elemBP.AddToList(pr6);
            } else {
                pr2 = new ProfilDolny {
                    XWstaw = PktStartBrama.X + (Lc*wspKier),
                    PrzekrojProfil = "60x60x3.0",
                    DlugoscProfil = (Ln - Lc)*wspKier,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = Hd,
                    YDolnejKrawedzi = PktStartBrama.Y + H - Hn
                };
                elemBP.AddToList(pr2);
            }
            // The end upright stands at Lc + So from the start. It sits on top of the bottom band,
            // which is why it uses Hko and not Hc.
            ProfilRamy pr4 = new ProfilKoncowy{
                XWstaw = PktStartBrama.X + ((Lc + (int)So)*wspKier),
                PrzekrojProfil = "60x60x3.0",
                DlugoscProfil = Hko,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy*wspKier,
                YDolnejKrawedzi = CzyFalbana ? PktStartBrama.Y + H - Hn - HDolZFalbana : PktStartBrama.Y + H - Hn - Hd
            };
            elemBP.AddToList(pr4);

            ProfilRamy pr7 = new ProfilGorny{
                XWstaw = PktStartBrama.X + (Lc*wspKier),
                PrzekrojProfil = "60x60x3.0",
                DlugoscProfil = (LGornyProfilRamy*wspKier),
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktStartBrama.Y + DRamy
            }; 
            elemBP.AddToList(pr7);

            // The diagonal runs from the end of the carrier (Ln) up to the top profile just past
            // the end upright, at the angle computed in LiczParametry.
            ProfilRamy pr8 = new ProfilNaciag {
                XWstaw = PktStartBrama.X + (Ln*wspKier),
                PrzekrojProfil = "60x60x3.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = CzyFalbana ? PktStartBrama.Y + H - Hn-2*DRamy-Hfalbana : PktStartBrama.Y + H - Hn - Hd,
                Xgora = PktStartBrama.X + ((Lc + DRamy + (int)So) * wspKier),
                Ygora = PktStartBrama.Y + DRamy,
                katNaciag = KatNaciagRadiany,
                wspK = wspKier
            };
            elemBP.AddToList(pr8);

            // The middle upright is placed right after the first field, at Lc + szerPola.
            if (ilePol > 1) {
                ProfilRamy pr10 = new ProfilRamyPionowyWzmacniajacy {
                    XWstaw = PktStartBrama.X + ((Lc + szerPola)*wspKier),
                    DlugoscProfil =Hko,
                    PrzekrojProfil = "60x60x3.0",
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy*wspKier,
                    YDolnejKrawedzi = CzyFalbana ? PktStartBrama.Y + H - Hn - HDolZFalbana : PktStartBrama.Y + H - Hn - Hd
                };
                elemBP.AddToList(pr10);
            }

            // With four iterations, xmala takes the values Lc + s, Lc + 2s + D, Lc + 3s + 2D and
            // Lc + 4s + 3D, where s is szerPolaMalego and D is DRamy. The even steps land on the
            // centre of each large field, because szerPola = 2s + D.
            double xmala = PktStartBrama.X + wspKier*(Lc + szerPolaMalego);
            for (int i = 0; i < ilPolMalych; i++) {
                if (i % 2 == 0) {
                    ProfilRamyPionowy pr11 = new CeownikWzmacniajacyPionowy {
                        XWstaw = xmala,
                        YDolnejKrawedzi = CzyFalbana ? PktStartBrama.Y + H - Hn - HDolZFalbana : PktStartBrama.Y + H - Hn - Hd,
                        PrzekrojProfil = "60x20x3.0",
                        SzerokoscProfil = wspKier*DRamy,
                        DlugoscProfil = wysokoscWypelnieniaModulG,
                        RysowacWypelnienie = true,
                        RysujPrzerywana = true
                    };
                    elemBP.AddToList(pr11);
                }

                // The odd steps only matter here: each step adds an upright and a Falbana covering
                // the small field to its left, or to its right when mirrored.
                if (CzyFalbana) {
                    ProfilRamyPionowy pr12 = new ProfilRamyPionowy {
                        XWstaw = xmala,
                        YDolnejKrawedzi = PktStartBrama.Y + H - Hn - DRamy,
                        PrzekrojProfil = "60x60x3.0",
                        SzerokoscProfil = wspKier*DRamy,
                        DlugoscProfil = 100,
                        RysowacWypelnienie = true
                    };
                    elemBP.AddToList(pr12);
                    Falbana pwF = new Falbana {
                        XWstaw = xmala - (wspKier*szerPolaMalego),
                        YDolnejKrawedzi = PktStartBrama.Y + H - Hn- DRamy,
                        DostepnaPrzestrzenNaFalbane = szerPolaMalego,
                        WysokoscFalbany = Hfalbana,
                        RysujOdLewejDoPrawej = wspKier==1,
                    };
                    elemBP.AddToList(pwF);
                }
                xmala += wspKier*(DRamy + szerPolaMalego);
            }

            double xModulu = PktStartBrama.X + wspKier*Lc;
            ProfilRamyPoziomy ppion2 = null;
            for (int m = 0; m < ilePol; m++) {//dwa pola,
                odlegloscPoYDoWstawieniaModulu = 139.2;
                // Modules are placed by their left edge. When mirrored, that edge lies szerPola to
                // the left of xModulu.
                double XMod = wspKier==1 ?  xModulu : xModulu - szerPola;

                int zamekmalepole = ProfilZamek;

                // Only the first field receives the lock profile, and only when the lock sits in
                // the lower Modul_2 (H up to 1550). All other fields get zeros.
                if (m == 0 && H <= 1550) {
                    modul2 = new Modul_2(new Point(XMod, PktWstaw.Y + odlegloscPoYDoWstawieniaModulu), szerPola, TypElementu.BramaPrzesuwna, zamekmalepole, 135, wspKier);
                } else {
                    modul2 = new Modul_2(new Point(XMod, PktWstaw.Y + odlegloscPoYDoWstawieniaModulu), szerPola, TypElementu.BramaPrzesuwna, 0, 0, 0);
                }
                elemBP.AddToList(modul2);

                modul2 = new Modul_2(new Point(XMod, PktWstaw.Y + odlegloscPoYDoWstawieniaModulu), szerPola, TypElementu.BramaPrzesuwna, zamekmalepole, 135, wspKier);

                // This horizontal sits at the same Y in every field, so the letterbox code can
                // read its Y from the last one.
                ppion2 = new ProfilRamyPoziomy {
                    XWstaw = xModulu,
                    DlugoscProfil =wspKier*szerPola,
                    PrzekrojProfil = "",
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy,
                    YDolnejKrawedzi = PktWstaw.Y + DRamy + 510 + DRamy
                };
                elemBP.AddToList(ppion2);
                

                // For taller gates the lock profile moves to the first Modul_G instead.
                if (m == 0 && H > 1550)
                    modulG = new Modul_G(new Point(XMod, wysokoscRozpoczeciaRysowaniaModulG), szerPola, wysokoscWypelnieniaModulG, TypElementu.BramaPrzesuwna, KolorCeownikow, KolorWyrobu, false, zamekmalepole, wspKier);
                else
                    modulG = new Modul_G(new Point(XMod, wysokoscRozpoczeciaRysowaniaModulG), szerPola, wysokoscWypelnieniaModulG, TypElementu.BramaPrzesuwna, KolorCeownikow, KolorWyrobu, false, 0, 0);
                elemBP.AddToList(modulG);

                // After the loop, modulG holds this last module, which is not added to the
                // element. The handle, lock and catch positions below read its wysWstawieniaRamki.
                modulG = new Modul_G(new Point(XMod, wysokoscRozpoczeciaRysowaniaModulG), szerPola, wysokoscWypelnieniaModulG, TypElementu.BramaPrzesuwna, KolorCeownikow, KolorWyrobu, false, zamekmalepole, wspKier);
                xModulu += wspKier * (szerPola + DRamy);
            }

            double xklamka = 0;
            double yklamka = 0;
            if (BramaZKlamka) {
                xklamka=  PktStartBrama.X + wspKier*Lc;
                // szerProfilWyp and the 15.0 cancel out. Example: ProfilZamek = 3 gives PktWstaw.Y
                // + 139.2 + 3 × 112.2 = PktWstaw.Y + 475.8.
                yklamka = PktWstaw.Y + odlegloscPoYDoWstawieniaModulu + szerProfilWyp + (ProfilZamek * rozstaw) - 15.0;

                // Low gates get a single upright beside the handle, 224.4 - 15 = 209.4 long. Above
                // 1400 both its length and its Y drop by 18.
                if (H <= 1550) {
                    double HPror = 224.4 - szerProfilWyp;
                    if (H > 1400) {
                        HPror -= 18;
                        yklamka -= 18;
                    }
                    ProfilRamyPionowy pr9 = new ProfilRamyPionowy {
                        XWstaw = wspKier==1 ? xklamka + 155.0 - 40.0 : xklamka + wspKier * 135,
                        YDolnejKrawedzi = yklamka,
                        DlugoscProfil = HPror,
                        SzerokoscProfil = 15,
                        PrzekrojProfil = "60x40x2.0",
                        RysowacWypelnienie = true
                    };
                    elemBP.AddToList(pr9);

                    
                } else {
                    // Taller gates get a frame 135 wide and 230 high around the handle instead. It
                    // is made of two mitred horizontals and one upright, with its top edge taken
                    // from the Modul_G frame position.
                    ProfilRamyPoziomy pprG = new ProfilRamyPoziomy {
                        XWstaw = xklamka,
                        YDolnejKrawedzi = wysokoscRozpoczeciaRysowaniaModulG - modulG.wysWstawieniaRamki,
                        DlugoscProfil = wspKier*135,
                        RysowacWypelnienie = true,
                        SzerokoscProfil = 20,
                        PrzekrojProfil = "60x40x2.0",
                        CieciePrawo = SposobCieciaProfiliPoziomych.Gora,
                        CieciePrawoWartosc = wspKier*20
                    };
                    elemBP.AddToList(pprG);
                    ProfilRamyPoziomy pprD = new ProfilRamyPoziomy {
                        XWstaw = xklamka,
                        YDolnejKrawedzi = (wysokoscRozpoczeciaRysowaniaModulG - modulG.wysWstawieniaRamki - 230)  + 20,
                        DlugoscProfil = wspKier*135,
                        RysowacWypelnienie = true,
                        SzerokoscProfil = 20,
                        PrzekrojProfil = "60x40x2.0",
                        CieciePrawo = SposobCieciaProfiliPoziomych.Dolem,
                        CieciePrawoWartosc = wspKier*20
                    };
                    elemBP.AddToList(pprD);
                    ProfilRamyPionowy pprPion = new ProfilRamyPionowy {
                        XWstaw = wspKier==1 ? xklamka + 135 - 20 : xklamka + wspKier * 135,
                        YDolnejKrawedzi = wysokoscRozpoczeciaRysowaniaModulG - modulG.wysWstawieniaRamki,
                        DlugoscProfil = 230,
                        SzerokoscProfil = 20,
                        PrzekrojProfil = "60x40x2.0",
                        RysowacWypelnienie = true,
                        CiecieGora=wspKier == 1 ? SposobCiecieProfiliPionowych.Lewo : SposobCiecieProfiliPionowych.Prawo,
                        CiecieGoraWartosc = wspKier * 20,
                        CiecieDol= wspKier == 1 ? SposobCiecieProfiliPionowych.Lewo : SposobCiecieProfiliPionowych.Prawo,
                        CiecieDolWartosc = 20
                    };
                    elemBP.AddToList(pprPion);
                }
            }

            if (BramaZKlamka) {
                // The lock goes on the right when mirrored. Above 1550 it is placed 240 - 105 =
                // 135 above the Modul_G frame edge, not at yWstawieniaZamka.
                Zamek z = new Zamek {
                    czyElektrozaczep = CzyElektrozaczep,
                    rodzajKlamki = klamka,
                    rodzajZamka = zamek,
                    zamekPoPrawej = wspKier != 1,
                    pktWstawienia = H <= 1550 ? new Point(xklamka, yWstawieniaZamka) : new Point(xklamka, wysokoscRozpoczeciaRysowaniaModulG - modulG.wysWstawieniaRamki -240 + 105),
                    ZamekBramyPrzesuwnej = true
                };
                elemBP.AddToList(z);
            }

            #region chwytak US (blacha na słupik)
            // The catch is added only for a front approach with a lock fitted. It is shifted 20
            // left, its own width, when opening P, and it uses the same Y as the lock.
            if (NajazdBP==Najazd.OdCzola && zamek!=RodzajZamka.brak) {
                ChwytakBramyPS ch = new ChwytakBramyPS {
                    pktWstawienia = new Point(kierunekOtwieraniaBP == KierunekOtwieraniaBP.P ? PktStartBrama.X - 20 : PktStartBrama.X, H <= 1550 ? yWstawieniaZamka : wysokoscRozpoczeciaRysowaniaModulG - modulG.wysWstawieniaRamki - 240 + 105),
                    SzerChwytak=20,
                    WysChwytak=185,
                };
                elemBP.AddToList(ch);
            }
            #endregion


            if (SkrzynkaPocztowa != SkrzynkaListy.brak) {
                Konstrukcje.Pozostale.SkrzynkaNaListy skrzynka = new Konstrukcje.Pozostale.SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);

                // By default the letterbox sits just under the top band. For H over 1500 it is
                // pushed down so it does not rise above the separating horizontal: up to 1700 its
                // box ends at that profile, and above 1700 it starts at it.
                double ySkrzynki = PktWstaw.Y + odsunYGora + DRamy;
                if (H > 1500 && H <= 1700) {
                    ySkrzynki = Math.Max(ySkrzynki, ppion2.YDolnejKrawedzi - skrzynka.GetWysokoscSkrzynki - ppion2.SzerokoscProfil);
                } else if (H > 1700) {
                    ySkrzynki = Math.Max(ySkrzynki, ppion2.YDolnejKrawedzi);
                }
                // The X comes from a shared helper, given the start point inset by DRamy in the
                // opening direction and the leaf width So.
                double xSkrzynki = WyznaczXPolozeniaSkrzynka(PktStartBrama.X + wspKier*DRamy, skrzynka.GetSzerokoscSkrzynki, So, RodzajWzoru.poziomy);
                skrzynka.pktWstawienia = new Point(xSkrzynki, ySkrzynki);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemBP.AddToList(skrzynka);
            }
            return elemBP;
        }
    }
}
