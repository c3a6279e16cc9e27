/*
 * Computes the dimensions of a framed construction from decoded XML parameters and builds a
 * drawing element from profiles, bars, endings, a lock, a catch and a mailbox. The constructor
 * runs the steps in a fixed order. LiczParametry sets fixed profile sizes, heights and the drawn
 * width So. PoliczPrety derives the bar count and first offset from So. PoliczIloscPol and
 * PoliczSzerokoscPol then split the bars into one, two or three fields. GetElementKonstrukcji
 * reads all of these fields and mirrors every X offset and width through wspKier, so the same
 * geometry draws for either opening direction.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Poprzeczki;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using System;
using System.Collections.Generic;
using System.Windows;

namespace ObleTix.Wzory.SodalitMD3
{
    class BramaPrzesuwna : SodalitMD3Main
    {
        /// <summary>
        /// Replaced with a new instance on every GetElementKonstrukcji call, so repeated calls
        /// never add to an earlier result.
        /// </summary>
        ElementKonstrukcji elemBP;

        bool BramaZKlamka;
        double szerPola2;
        double szerPola3;
        int ilePretowSrodek;
        int ilePretowPolaBoczne;
        int ktoryPretSrodkowy;

        /// <summary>
        /// Direction sign: +1 for opening direction P and -1 otherwise. Multiplying X offsets,
        /// lengths and widths by it mirrors the whole drawing about PktStartBrama.X.
        /// </summary>
        int wspKier = 1;
        /// <summary>
        /// The order matters: PoliczPrety needs So and rozstaw from LiczParametry, and
        /// PoliczSzerokoscPol needs ilPret, o1bis and ilePol from the two calls before it.
        /// </summary>
        public BramaPrzesuwna(object xml)
        {
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczPrety();
            PoliczIloscPol();
            PoliczSzerokoscPol();
        }

        void LiczParametry()
        {
            typMontazuFurtkaBrama = TypMontazuFurtkaBrama.zawiasyTrzpieniowe;
            szerProfilWyp = 40;
            ProfilWypelnienia = "40x60x1.5";
            DRamy = 60;
            ProfilPoprzeczki = "60x60x2.0";
            PrzekrojKonstrukcji = "60x60x2.0";

            rozstaw = 100;
            H1 = H;
            BramaZKlamka = CzyRysowacZamekKlamkaBramyPrzesuwnej();
            Lc = DRamy;

            // So must be set before Lprzeciwwaga, because the counterweight length is derived from
            // it.
            So = WyznaczSzerokoscRysowaniaBramaPrzesuwna(L, Lc, BramaZKlamka, NajazdBP.ToString());
            Lprzeciwwaga = WyznaczDlugoscPrzeciwwagi((int)So, Wzor, true, "");

            PktStartBrama = WyznaczPunktStartowyBramaPrzesuwna(Lc, DRamy, BramaZKlamka);

            Hn = 80;
            // Ld depends on Ln, so Ln is computed first. Hc and Hko are the heights left above the
            // base profile of height Hn + Hd.
            Ln = PoliczCalkowitaDlugoscBramyPrzesuwnej(true, "");
            Ld = Ln - DRamy;
            Hd = 100;
            Hc = H1 - Hn;
            Hko = H1 - Hn - Hd;
            Lz = 200;
            wysPG = 150;
            wysPD = 100 + DRamy;
            wysPG2 = WariantAgat == WariantWypelnieniaAgat.v15_15 ? 235 : 250; //Wysokośc pod zabaczke z parapet e i ll
            // Hk is reduced by the shortfall below 1380. For H = 1200 this gives Hk = 1030 - 180 =
            // 850.
            if (H < 1380)
            {
                Hk = 1030 - (1380 - H1);
            }
            else Hk = 1030;
            Hp = H + 100;
            // Without the drive option, the post section is 100x100 below L = 4500 and 140x140
            // from 4500. With the drive option it is always 140x140.
            if (NapedBramy != RodzajNapeduBramy.Naped)
            {
                PrzekrojSlupaProwadzacego = "100x100";
                Lp = 100;
                if (L >= 4500)
                {
                    PrzekrojSlupaProwadzacego = "140x140";
                    Lp = 140;
                }
            }
            else
            { PrzekrojSlupaProwadzacego = "140x140"; Lp = 140; }
            if (kierunekOtwieraniaBP == KierunekOtwieraniaBP.P)
                wspKier = 1;
            else
                wspKier = -1;

            // The angle's tangent is the rise above the base profile over the counterweight
            // length. For H = 1500, Hd = 100 and Hn = 80, the rise is 1320.
            double brakujacyOdcinek = H - Hd - Hn;
            KatNaciagRadiany = Math.Atan(brakujacyOdcinek / Lprzeciwwaga);
            KatNaciagStopnie = MathUtils.RadianyNaStopnie(KatNaciagRadiany);
        }

        public void PoliczPrety()
        {
            // Bars are spaced rozstaw = 100 apart, and a remainder of 60 or more adds one bar. For
            // So = 4460: 44 - 1 = 43, and the remainder 60 gives 44 bars, so o1bis = (4460 - 4300)
            // / 2 = 80, centring the bars.
            ilPret = (int)(So / 100) - 1;
            if (So % 100 >= 60)
                ilPret++;

            o1bis = (So - (ilPret - 1) * rozstaw) / 2;
        }

        public void PoliczIloscPol()
        {
            // L below 4500 gives one field, 4500 to 4999 gives two, and 5000 or more gives three.
            ilePol = 1;
            if (L >= 4500 && L < 5000)
            {
                ilePol = 2;
                return;
            }
            else
            if (L >= 5000)
            {
                ilePol = 3;
                return;
            }
        }

        public void PoliczSzerokoscPol()
        {
            if (ilePol == 1)
            {
                szerPola = (int)So;
                return;
            }
            else
            if (ilePol == 2)
            {
                // The middle bar, counted from 1, becomes the divider. For 33 bars it is bar 17.
                // For 44 bars it is bar 23, giving szerPola = 80 + 2200 - 30 = 2250 and szerPola2
                // = 4460 - 2250 - 60 = 2150 when o1bis = 80, DRamy = 60 and So = 4460.
                if (ilPret % 2 != 0)
                    ktoryPretSrodkowy = (ilPret + 1) / 2;
                else
                    ktoryPretSrodkowy = (ilPret / 2) + 1;

                szerPola = o1bis + ((ktoryPretSrodkowy - 1) * rozstaw) - DRamy / 2;
                szerPola2 = So - szerPola - DRamy;
            }
            else
            if (ilePol == 3)
            {
                // Two bars become dividers, and the other ilPret - 2 bars are shared among the
                // fields. With remainder 0, 23 bars give 7 per field. With remainder 2, 25 bars
                // give 8 + 7 + 8.
                int reszta = (ilPret - 2) % 3;

                if (reszta == 0)
                {
                    ilePretowSrodek = (ilPret - 2) / 3;
                    ilePretowPolaBoczne = ilePretowSrodek;
                }
                else
                if (reszta == 1)
                {
                    ilePretowSrodek = ((ilPret - 2) / 3) + 1;
                    // For reszta == 1 the middle gets one extra bar, so (ilPret - 2 - middle) is
                    // always even here. For ilPret = 24: 22 bars, middle 8, sides 7 each.
                    ilePretowPolaBoczne = (ilPret - 2 - ilePretowSrodek) / 2;
                }
                else
                if (reszta == 2)
                {
                    ilePretowSrodek = (ilPret - 2) / 3;
                    ilePretowPolaBoczne = ilePretowSrodek + 1;
                }
                // The first field spans the side bars up to the first divider, and the middle
                // field spans its bars plus one gap. The third field takes what is left of So
                // after both widths and the two divider profiles.
                szerPola = o1bis + (ilePretowPolaBoczne * rozstaw) - DRamy / 2;
                szerPola2 = (ilePretowSrodek + 1) * rozstaw - DRamy;
                szerPola3 = So - szerPola - szerPola2 - 2 * DRamy;
            }
        }


        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemBP = new ElementKonstrukcji();

            // The recorded width includes the front profile Lc on top of the drawn width So.
            DodajWartoscDoSlownikaZmienneElementy(elemBP, ZmienneElementy.RzeczywistaSzerokoscBP, So + Lc);

            // When the parameters fail validation, the element carries only the individual-drawing
            // primitive and no geometry.
            if (!SprawdzPoprawnosc(ref elemBP))
            {
                elemBP.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemBP;
            }

            // The catch is drawn only for the front approach with a lock. Its X offset depends on
            // the opening direction.
            if (NajazdBP == Najazd.OdCzola && zamek != RodzajZamka.brak)
            {
                // Its Y level, H - Hk below the top, is the same as the lock's insertion height
                // drawn later.
                var chwytak = new ChwytakBramyPS
                {
                    pktWstawienia = new Point(kierunekOtwieraniaBP == KierunekOtwieraniaBP.P ? PktStartBrama.X - 20 : PktStartBrama.X - 5, PktStartBrama.Y + H - Hk),
                    SzerChwytak = 25,
                    WysChwytak = 185,
                };

                elemBP.AddToList(chwytak);
            }

            var poprzeczkiKolizyjne = new List<Poprzeczka>();

            // Base profile along the full length Ln with height Hn + Hd. Its bottom edge at Y + H
            // means larger Y is lower in this drawing.
            ProfilRamy ramaG = new ProfilNosny()
            {
                XWstaw = PktStartBrama.X,

                PrzekrojProfil = "180x80x.40",
                DlugoscProfil = Ln * wspKier,
                RysowacWypelnienie = true,
                SzerokoscProfil = Hn + Hd,
                YDolnejKrawedzi = PktStartBrama.Y + H
            };
            elemBP.AddToList(ramaG);

            // Slope of the slanted member as rise over run, the tangent of KatNaciagRadiany.
            var dlugoscPochylaPrzec = (double)(H - Hd - Hn) / Lprzeciwwaga;

            // The vertical gap between the top of the base profile and the rail's bottom edge,
            // divided by the slope, is the horizontal run the slanted member covers at that
            // height. Subtracting it ends the rail where it meets the slanted member.
            var dlugoscPrzecH = (Ln - DRamy) * wspKier - ((PktStartBrama.Y + H - Hn - Hd) - (PktWstaw.Y + H / 2 + 150)) * wspKier / dlugoscPochylaPrzec;

            ProfilRamyPoziomy ramaGorna = new ProfilRamyPoziomy
            {
                XWstaw = PktStartBrama.X + DRamy * wspKier,

                YDolnejKrawedzi = PktWstaw.Y + H / 2 + 150,

                PrzekrojProfil = "80x20x1.5",
                RysowacWypelnienie = true,
                DlugoscProfil = dlugoscPrzecH,
                SzerokoscProfil = 80,

                CieciePrawo = SposobCieciaProfiliPoziomych.Gora,
                CieciePrawoWartosc = 80 * wspKier / dlugoscPochylaPrzec,
            };

            elemBP.AddToList(ramaGorna);

            // Vertical at the start, rising from the top of the base profile by Hc - Hd, which
            // equals H - Hn - Hd.
            ProfilRamy ramaP = new ProfilCzolowy
            {
                XWstaw = PktStartBrama.X,

                PrzekrojProfil = PrzekrojKonstrukcji,
                DlugoscProfil = Hc - Hd,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy * wspKier,
                YDolnejKrawedzi = PktStartBrama.Y + H - Hn - Hd
            };
            elemBP.AddToList(ramaP);

            ZakonczenieKsztaltownikowAluminium zakKszt = new ZakonczenieKsztaltownikowAluminium
            {
                pktWstawienia = new Point(PktStartBrama.X + (wspKier * DRamy / 2), PktWstaw.Y + H - H1),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 4,
            };

            elemBP.AddToList(zakKszt);

            // End vertical placed after the front profile and the full width So.
            ProfilRamy ramaK = new ProfilKoncowy
            {
                XWstaw = PktStartBrama.X + (DRamy + (int)So) * wspKier,

                PrzekrojProfil = PrzekrojKonstrukcji,
                DlugoscProfil = Hko,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy * wspKier,
                YDolnejKrawedzi = PktStartBrama.Y + H - Hn - Hd
            };
            // A closed ending shortens this profile by 5 + DRamy. The open ending cap zakKszt2 is
            // added only when the ending is not closed.
            if (CzyZakonczenieZamkniete)
                ramaK.DlugoscProfil -= (5 + DRamy);

            elemBP.AddToList(ramaK);

            ZakonczenieKsztaltownikowAluminium zakKszt2 = new ZakonczenieKsztaltownikowAluminium
            {
                pktWstawienia = new Point(PktStartBrama.X + (DRamy + (int)So) * wspKier + (wspKier * DRamy / 2), PktWstaw.Y + H - H1),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 4,
            };
            if (!CzyZakonczenieZamkniete)
                elemBP.AddToList(zakKszt2);

            // Slanted member from the far end of the base profile, at Ln, up to the top corner
            // just past the end vertical.
            ProfilRamy ramaNaciag = new ProfilNaciag
            {
                XWstaw = PktStartBrama.X + Ln * wspKier,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = 40,
                YDolnejKrawedzi = PktStartBrama.Y + H - Hn - Hd,
                Xgora = PktStartBrama.X + ((2 * DRamy + (int)So) * wspKier),
                Ygora = PktStartBrama.Y,
                katNaciag = KatNaciagRadiany,
                wspK = wspKier,
            };

            elemBP.AddToList(ramaNaciag);

            double szKonstrukcji = So;

            // An arc height of 150 or 0 sets how bar lengths vary with distance from the centre.
            // With 0, every bar gets the same length.
            var luk = CzyLuk
               ? new LukWzoru(150, szKonstrukcji, H - Hn - Hd) { }
               : new LukWzoru(0, szKonstrukcji, H - Hn - Hd) { };

            for (var t = 0; t < ilPret; t++)
            {
                double dlF, deltaZeSrodka = 0, bokKonstrukcji;
                bokKonstrukcji = 0;

                double srodekWypelnienia = (int)So / 2;
                double od1 = o1bis + t * rozstaw;

                deltaZeSrodka = WyznaczDeltaDlaRysowaniaPretow(od1, srodekWypelnienia, TypElementu.BramaPrzesuwna);

                // Signed distance of bar t from the centre of the width, adjusted by
                // deltaZeSrodka. The arc turns it into this bar's length dlF.
                bokKonstrukcji = szKonstrukcji / 2 - o1bis - t * rozstaw + deltaZeSrodka;
                dlF = luk.LiczDlugoscProfiluWPozycji(bokKonstrukcji);

                var zakonczeniePreta = new ZakonczeniePreta(new Point(PktStartBrama.X + wspKier * (DRamy + o1bis + (t * rozstaw)), PktWstaw.Y + H - Hn - Hd - dlF))
                {
                    grot = Grot.AL,
                    szerokoscZaslepki = szerProfilWyp
                };
                zakonczeniePreta = zakonczeniePreta.WybierzZakonczeniePreta();

                KsztaltownikPionowy ret1;

                // Bars at field boundaries are drawn as divider posts: for two fields the middle
                // bar, for three fields the bars at indexes ilePretowPolaBoczne and
                // ilePretowPolaBoczne + ilePretowSrodek + 1. For 8/7/8 these are t = 8 and t = 16.
                if (ilePol == 2 && t == ktoryPretSrodkowy - 1 || ilePol == 3 && (t == ilePretowPolaBoczne || t == ilePretowPolaBoczne + ilePretowSrodek + 1))
                {
                    ret1 = new KsztaltownikPionowy
                    {
                        DlugoscKszt = H1 - wysPG - Hn - Hd,
                        PoprzeczkiKolizyjne = poprzeczkiKolizyjne,
                        RysowacWypelnienie = true,
                        SzerokoscKszt = DRamy * wspKier,
                        XWstaw = PktStartBrama.X + wspKier * (DRamy + o1bis + (t * rozstaw)),
                        YDolnejKrawedziKszt = PktWstaw.Y + H - Hn - Hd,
                        Przekroj = PrzekrojKonstrukcji
                    };
                    if (CzyZakonczenieZamkniete)
                        ret1.DlugoscKszt -= DRamy;

                    // Above the post, a fill-profile piece starting wysPG below the top carries
                    // the rest of dlF, minus the tip shortening. It is omitted for a closed
                    // ending.
                    KsztaltownikPionowy ret2 = new KsztaltownikPionowy
                    {
                        DlugoscKszt = dlF - (H1 - wysPG - Hn - Hd) - zakonczeniePreta.SkrocPretODlugosc(),
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp * wspKier,
                        XWstaw = PktStartBrama.X + wspKier * (DRamy + o1bis + (t * rozstaw)),
                        YDolnejKrawedziKszt = PktWstaw.Y + H - H1 + wysPG,
                        Przekroj = ProfilWypelnienia
                    };
                    if (!CzyZakonczenieZamkniete)
                        elemBP.AddToList(ret2);
                }
                else
                {
                    ret1 = new KsztaltownikPionowy
                    {
                        DlugoscKszt = dlF - zakonczeniePreta.SkrocPretODlugosc(),
                        PoprzeczkiKolizyjne = poprzeczkiKolizyjne,
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp * wspKier,
                        XWstaw = PktStartBrama.X + wspKier * (DRamy + o1bis + (t * rozstaw)),
                        YDolnejKrawedziKszt = PktWstaw.Y + H - Hn - Hd,
                        Przekroj = ProfilWypelnienia
                    };
                    // Matches the end vertical's shortening by DRamy + 5 under a closed ending.
                    if (CzyZakonczenieZamkniete)
                        ret1.DlugoscKszt -= DRamy + 5;
                }

                elemBP.AddToList(ret1);

                // Every bar gets its tip, the divider positions included.
                elemBP.AddToList(zakonczeniePreta);
            }

            if (CzyRysowacZamekKlamkaBramyPrzesuwnej())
            {
                var zamek = new Zamek
                {
                    czyElektrozaczep = CzyElektrozaczep,
                    rodzajKlamki = klamka,
                    rodzajZamka = this.zamek,
                    zamekPoPrawej = wspKier != 1,
                    pktWstawienia = new Point(PktStartBrama.X + wspKier * DRamy, PktWstaw.Y + H - Hk),
                    ZamekBramyPrzesuwnej = true,
                };

                elemBP.AddToList(zamek);
            }

            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                var skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                // Default height is wysPG + DRamy below the top. A closed ending overrides it by
                // band of H, and H up to 1500 keeps the default. For H = 1700, wysPG2 = 250 and
                // DRamy = 60, the mailbox sits 315 below the top.
                var ypoz = PktWstaw.Y + wysPG + DRamy;
                var xpoz = WyznaczXPolozeniaSkrzynka(PktStartBrama.X + wspKier * DRamy, skrzynka.GetSzerokoscSkrzynki, So, RodzajWzoru.pionowy, 0);

                if (CzyZakonczenieZamkniete)
                {
                    if (H > 1500 && H <= 1600)
                        ypoz = PktWstaw.Y + H - 1450;
                    else if (H > 1600 && H <= 1800)
                        ypoz = PktWstaw.Y + DRamy + wysPG2 + 5;
                    else if (H > 1800)
                        ypoz = PktWstaw.Y + H - 1450;
                }

                skrzynka.pktWstawienia = new Point(xpoz,
                    ypoz);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemBP.AddToList(skrzynka);
            }

            return elemBP;
        }

    }
}
