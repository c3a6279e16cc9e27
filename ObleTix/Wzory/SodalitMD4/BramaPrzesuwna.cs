/*
 * Builds the drawing of a sliding gate for this pattern. The constructor reads XML parameters and
 * then, in a fixed order, derives the dimensions, the number and spacing of infill bars, the
 * number of fields and their widths. It keeps all of these in inherited and private fields.
 * GetElementKonstrukcji later reads that state to assemble the carrier beam, end profiles,
 * diagonal brace, arched bars, field uprights and the optional catcher, lock and mailbox into one
 * ElementKonstrukcji. The sign held in wspKier mirrors most horizontal offsets and widths for the
 * two opening directions.
 */
using netDxf;
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Poprzeczki;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using System;
using System.Collections.Generic;
using System.Windows;

namespace ObleTix.Wzory.SodalitMD4
{
    /// <summary>
    /// Sliding-gate variant of the pattern; all sizing happens once in the constructor, so the
    /// object describes one fixed gate.
    /// </summary>
    class BramaPrzesuwna : SodalitMD4Main
    {
        /// <summary>
        /// Element being assembled; GetElementKonstrukcji replaces it with a fresh instance on each
        /// call.
        /// </summary>
        private ElementKonstrukcji elemBP;

        bool BramaZKlamka = false;
        /// <summary>
        /// Widths of the second and third fields, set only when the gate is split into two or three
        /// fields.
        /// </summary>
        double szerPola2 = 0;
        double szerPola3 = 0;
        /// <summary>
        /// For three fields, the number of ordinary bars in the middle field and in each side
        /// field; the two uprights are not counted.
        /// </summary>
        int ilePretowSrodek = 0;
        int ilePretowPolaBoczne = 0;
        /// <summary>
        /// For two fields, the 1-based index of the bar that becomes the dividing upright.
        /// </summary>
        int ktoryPretSrodkowy = 0;

        /// <summary>
        /// Opening-direction sign: 1 for direction P, -1 otherwise; horizontal offsets and widths
        /// are multiplied by it to mirror the drawing.
        /// </summary>
        int wspKier = 1;

        public BramaPrzesuwna(object xml)
        {
            // Order matters: bar counts need So and rozstaw from LiczParametry, and field widths
            // need ilPret, o1bis and ilePol.
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczPrety();
            PoliczIloscPol();
            PoliczSzerokoscPol();
        }

        private void LiczParametry()
        {
            typMontazuFurtkaBrama = TypMontazuFurtkaBrama.zawiasyTrzpieniowe;
            szerProfilWyp = 40;
            ProfilWypelnienia = "40x80x1.5";
            DRamy = 60;
            ProfilPoprzeczki = "60x60x2.0";
            PrzekrojKonstrukcji = "60x60x2.0";
            rozstaw = 120;
            // The frame height is the full gate height, so H1 and H are interchangeable below.
            H1 = H;
            BramaZKlamka = CzyRysowacZamekKlamkaBramyPrzesuwnej();

            Lc = DRamy;
            So = WyznaczSzerokoscRysowaniaBramaPrzesuwna(L, Lc, BramaZKlamka, NajazdBP.ToString());
            Lprzeciwwaga = WyznaczDlugoscPrzeciwwagi((int)So, Wzor, true);
            PktStartBrama = WyznaczPunktStartowyBramaPrzesuwna(Lc, DRamy, BramaZKlamka);
            Hn = 80;
            Ln = PoliczCalkowitaDlugoscBramyPrzesuwnej();
            Ld = Ln - DRamy;
            Hd = 100;
            // With Hn 80 and Hd 100, the front and end profiles stand on a 180-high carrier.
            Hc = H1 - Hn;
            Hko = H1 - Hn - Hd;
            Lz = 200;
            wysPG = 150;
            wysPD = 100 + DRamy;
            wysPG2 = WariantAgat == WariantWypelnieniaAgat.v15_15 ? 235 : 250;
            // Below 1380 the handle height drops by the same amount as the gate; for H 1200 it
            // becomes 1030 - 180 = 850.
            if (H < 1380)
            {
                Hk = 1030 - (1380 - H1);
            }
            else
            {
                Hk = 1030;
            }
            Hp = H + 100;
            // Without a drive the guide post is 100x100, or 140x140 from a 4500 width upward; with
            // a drive it is always 140x140.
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
            double ww = H - Hd - Hn;
            // Brace angle: rise from the carrier top to the gate top over the counterweight
            // length.
            KatNaciagRadiany = Math.Atan(ww / Lprzeciwwaga);
            KatNaciagStopnie = MathUtils.RadianyNaStopnie(KatNaciagRadiany);
        }

        public void PoliczPrety()
        {
            // Bars sit every 120; a remainder of at least 60 adds one more bar. For So 1000:
            // 1000/120 gives 8, minus 1 is 7, and the remainder 40 adds none.
            ilPret = (int)(So / rozstaw) - 1;
            if (So % rozstaw >= 60)
            {
                ilPret = ilPret + 1;
            }
            // Centres the bar row, so both end gaps are equal; for So 1000 and 7 bars, (1000 -
            // 720) / 2 = 140.
            o1bis = (So - ((ilPret - 1) * rozstaw)) / 2;
        }

        public void PoliczIloscPol()
        {
            // One field below a width of 4500, two from 4500 to below 5000, three from 5000.
            ilePol = 1;
            if (L >= 4500 && L < 5000)
            {
                ilePol = 2;
                return;
            }
            if (L >= 5000)
            {
                ilePol = 3;
            }
        }

        public void PoliczSzerokoscPol()
        {
            // A single field spans the whole infill width.
            if (ilePol == 1)
            {
                szerPola = (int)So;
                return;
            }
            if (ilePol == 2)
            {
                // Picks the middle bar, or the one just right of centre for an even count; 7 bars
                // gives 4 and 8 bars gives 5.
                if (ilPret % 2 != 0)
                {
                    ktoryPretSrodkowy = (ilPret + 1) / 2;
                }
                else
                {
                    ktoryPretSrodkowy = ilPret / 2 + 1;
                }
                // Distance from the infill start to the upright's position, less half the frame
                // depth; the second field takes what is left after the upright.
                szerPola = o1bis + (ktoryPretSrodkowy - 1) * rozstaw - DRamy / 2;
                szerPola2 = So - szerPola - DRamy;
                return;
            }
            if (ilePol == 3)
            {
                // Two bars become uprights, and the rest are split by the remainder mod 3. For 11
                // bars, 9 splits into 3 and 3 and 3. For 12 bars, 10 gives middle 4 and sides 3.
                // For 13 bars, 11 gives middle 3 and sides 4.
                int x = (ilPret - 2) % 3;
                if (x == 0)
                {
                    ilePretowSrodek = (ilPret - 2) / 3;
                    ilePretowPolaBoczne = ilePretowSrodek;
                }
                else if (x == 1)
                {
                    ilePretowSrodek = (ilPret - 2) / 3 + 1;
                    ilePretowPolaBoczne = ((ilPret - 2) - ilePretowSrodek) / 2;
                }
                else if (x == 2)
                {
                    ilePretowSrodek = (ilPret - 2) / 3;
                    ilePretowPolaBoczne = ilePretowSrodek + 1;
                }
                // The first upright is bar number ilePretowPolaBoczne (0-based). The middle field
                // spans the gap to the second upright, ilePretowSrodek + 1 spacings away. The
                // third field is the remainder.
                szerPola = o1bis + ilePretowPolaBoczne * rozstaw - DRamy / 2;
                szerPola2 = (ilePretowSrodek + 1) * rozstaw - DRamy;
                szerPola3 = So - szerPola - szerPola2 - 2 * DRamy;
            }
        }

        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemBP = new ElementKonstrukcji();
            // Records the actual drawn width, infill plus front profile, before validation so that
            // it is present even on the early return.
            DodajWartoscDoSlownikaZmienneElementy(elemBP, ZmienneElementy.RzeczywistaSzerokoscBP, So + Lc);
            // When the parameters fail validation, the element carries only the individual-design
            // drawing and none of the gate parts.
            if (!SprawdzPoprawnosc(ref elemBP))
            {
                elemBP.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemBP;
            }
            // The catcher is drawn only for the front approach when a lock is chosen.
            if (NajazdBP == Najazd.OdCzola && zamek != RodzajZamka.brak)
            {
                ChwytakBramyPS chw = new ChwytakBramyPS
                {
                    pktWstawienia = new Point(kierunekOtwieraniaBP == KierunekOtwieraniaBP.P ? PktStartBrama.X - 20 : PktStartBrama.X - 5, PktStartBrama.Y + H - Hk),
                    SzerChwytak = 25,
                    WysChwytak = 185,
                };
                elemBP.AddToList(chw);
            }
            List<Poprzeczka> poprzeczkiKolizyjne = new List<Poprzeczka>();

            // The carrier beam's length is signed by wspKier so that it extends to the left for
            // the mirrored direction. Its height covers both Hn and Hd.
            ProfilRamy profilNosny = new ProfilNosny
            {
                XWstaw = PktStartBrama.X,
                PrzekrojProfil = "180x80x.40",
                DlugoscProfil = Ln * wspKier,
                RysowacWypelnienie = true,
                SzerokoscProfil = Hn + Hd,
                YDolnejKrawedzi = PktStartBrama.Y + H
            };
            elemBP.AddToList(profilNosny);
            // Slope of the diagonal brace, the same ratio whose arctangent gives KatNaciagRadiany.
            double a1 = (H - Hd - Hn) / (double)Lprzeciwwaga;
            // The horizontal bar runs from the front profile until it meets the brace. The height
            // gap between the carrier top and the bar is divided by the slope to get the
            // horizontal run it loses. With a slope of 0.5, a gap of 300 shortens it by 600.
            double destBram2 = (Ln - DRamy) * wspKier - ((PktStartBrama.Y + H - Hn - Hd) - (PktWstaw.Y + H / 2 + 150)) * wspKier / a1;

            ProfilRamyPoziomy czopPoziomy = new ProfilRamyPoziomy
            {
                XWstaw = PktStartBrama.X + DRamy * wspKier,
                YDolnejKrawedzi = PktWstaw.Y + H / 2 + 150,
                PrzekrojProfil = "80x20x1.5",
                RysowacWypelnienie = true,
                DlugoscProfil = destBram2,
                SzerokoscProfil = 80,
                CieciePrawo = SposobCieciaProfiliPoziomych.Gora,
                CieciePrawoWartosc = 80 * wspKier / a1
            };
            elemBP.AddToList(czopPoziomy);

            ProfilRamy profilCzolowy = new ProfilCzolowy
            {
                XWstaw = PktStartBrama.X,
                PrzekrojProfil = PrzekrojKonstrukcji,

                DlugoscProfil = Hc - Hd,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy * wspKier,
                YDolnejKrawedzi = PktStartBrama.Y + H - Hn - Hd
            };
            elemBP.AddToList(profilCzolowy);
            ZakonczenieKsztaltownikowAluminium zakonczenieLewe = new ZakonczenieKsztaltownikowAluminium
            {
                pktWstawienia = new Point(PktStartBrama.X + wspKier * DRamy / 2, PktWstaw.Y + H - H1),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 4,
            };
            elemBP.AddToList(zakonczenieLewe);

            ProfilRamy profilKoncowy = new ProfilKoncowy
            {
                XWstaw = PktStartBrama.X + (DRamy + (int)So) * wspKier,
                PrzekrojProfil = PrzekrojKonstrukcji,
                DlugoscProfil = Hko,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy * wspKier,
                YDolnejKrawedzi = PktStartBrama.Y + H - Hn - Hd
            };

            // A closed ending lowers the end profile's top by the frame depth plus 5. In that case
            // the right cap below is built but not added.
            if (CzyZakonczenieZamkniete)
            {
                profilKoncowy.DlugoscProfil -= 5 + DRamy;
            }

            elemBP.AddToList(profilKoncowy);

            ZakonczenieKsztaltownikowAluminium zakonczeniePrawe = new ZakonczenieKsztaltownikowAluminium
            {
                pktWstawienia = new Point(PktStartBrama.X + (DRamy + (int)So) * wspKier + (wspKier * DRamy / 2), PktWstaw.Y + H - H1),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 4,
            };
            if (!CzyZakonczenieZamkniete)
            {
                elemBP.AddToList(zakonczeniePrawe);
            }

            // The brace runs from the carrier's far end up to the outer top corner of the end
            // profile, at 2 * DRamy + So from the start.
            ProfilRamy profilNaciag = new ProfilNaciag
            {
                XWstaw = PktStartBrama.X + Ln * wspKier,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = 40,
                YDolnejKrawedzi = PktStartBrama.Y + H - Hn - Hd,
                Xgora = PktStartBrama.X + (2 * DRamy + (int)So) * wspKier,
                Ygora = PktStartBrama.Y,
                katNaciag = KatNaciagRadiany,
                wspK = wspKier
            };
            elemBP.AddToList(profilNaciag);

            double len = So;
            // The bar tops follow an arch 150 high when CzyLuk is set, otherwise a flat line,
            // across the infill width above the carrier.
            LukWzoru luk = CzyLuk ? new LukWzoru(150, len, H - Hn - Hd) : new LukWzoru(0, len, H - Hn - Hd);
            for (int i = 0; i < this.ilPret; i++)
            {
                double xk = 0;
                double wyrownanieListwyWypelnienia = 0;

                // Integer division on the truncated width: So 1001 gives 500.
                double srodekWypelnienia = (int)So / 2;
                double odl = this.o1bis + i * rozstaw;
                wyrownanieListwyWypelnienia = WyznaczDeltaDlaRysowaniaPretow(odl, srodekWypelnienia, TypElementu.BramaPrzesuwna, 0);
                // The arch height is read at the bar's distance from the infill centre, adjusted
                // by the delta for this gate type.
                xk = len / 2.0 - this.o1bis - i * rozstaw + wyrownanieListwyWypelnienia;
                double lpret = luk.LiczDlugoscProfiluWPozycji(xk);
                ZakonczeniePreta zakonczeniePreta = new ZakonczeniePreta(new Point(PktStartBrama.X + wspKier * (DRamy + o1bis + i * rozstaw), PktWstaw.Y + H - Hn - Hd - lpret))
                {
                    grot = Grot.AL,
                    szerokoscZaslepki = szerProfilWyp
                };
                // The chosen bar ending may be a different object, and its shortening is
                // subtracted from the bar length.
                zakonczeniePreta = zakonczeniePreta.WybierzZakonczeniePreta();

                KsztaltownikPionowy pret;
                // Field dividers are the middle bar for two fields, or the bars just after each
                // side field for three. These are drawn as frame-section uprights instead of
                // infill bars.
                if ((ilePol == 2 && i == ktoryPretSrodkowy - 1) || (ilePol == 3 && (i == ilePretowPolaBoczne || i == ilePretowPolaBoczne + ilePretowSrodek + 1)))
                {
                    // The upright stops wysPG below the top. Above it a second infill-profile
                    // piece reaches up to the arch line, and it is added only when the ending is
                    // open.
                    pret = new KsztaltownikPionowy
                    {
                        DlugoscKszt = H1 - wysPG - Hn - Hd,
                        PoprzeczkiKolizyjne = poprzeczkiKolizyjne,
                        RysowacWypelnienie = true,
                        SzerokoscKszt = DRamy * wspKier,
                        XWstaw = PktStartBrama.X + wspKier * (DRamy + o1bis + i * rozstaw),
                        YDolnejKrawedziKszt = PktWstaw.Y + H - Hn - Hd,
                        Przekroj = PrzekrojKonstrukcji
                    };
                    if (CzyZakonczenieZamkniete)
                    {
                        pret.DlugoscKszt -= DRamy;
                    }

                    KsztaltownikPionowy pret2 = new KsztaltownikPionowy
                    {
                        DlugoscKszt = lpret - (H1 - wysPG - Hn - Hd) - zakonczeniePreta.SkrocPretODlugosc(),
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp * wspKier,
                        XWstaw = PktStartBrama.X + wspKier * (DRamy + o1bis + i * rozstaw),
                        YDolnejKrawedziKszt = PktWstaw.Y + H - H1 + wysPG,
                        Przekroj = ProfilWypelnienia
                    };
                    if (!CzyZakonczenieZamkniete)
                    {
                        elemBP.AddToList(pret2);
                    }
                }
                else
                {
                    pret = new KsztaltownikPionowy
                    {
                        DlugoscKszt = lpret - zakonczeniePreta.SkrocPretODlugosc(),
                        PoprzeczkiKolizyjne = poprzeczkiKolizyjne,
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp * wspKier,
                        XWstaw = PktStartBrama.X + wspKier * (DRamy + o1bis + i * rozstaw),
                        YDolnejKrawedziKszt = PktWstaw.Y + H - Hn - Hd,
                        Przekroj = ProfilWypelnienia
                    };
                    if (CzyZakonczenieZamkniete)
                    {
                        // A closed ending shortens ordinary bars by the frame depth plus 5, but
                        // uprights by the frame depth only.
                        pret.DlugoscKszt -= DRamy + 5;
                    }
                }
                elemBP.AddToList(pret);
                // An ending is added for every bar, uprights included.
                elemBP.AddToList(zakonczeniePreta);
            }
            if (CzyRysowacZamekKlamkaBramyPrzesuwnej())
            {
                Zamek zamek = new Zamek
                {
                    czyElektrozaczep = CzyElektrozaczep,
                    rodzajKlamki = klamka,
                    rodzajZamka = this.zamek,
                    zamekPoPrawej = ((wspKier == 1) ? false : true),
                    pktWstawienia = new Point(PktStartBrama.X + wspKier * DRamy, PktWstaw.Y + H - Hk),
                    ZamekBramyPrzesuwnej = true
                };
                elemBP.AddToList(zamek);
            }
            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy skrzynkaPocztowa = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                // By default the mailbox sits just below the top rail, wysPG plus the frame depth
                // down from the top.
                double yStart = PktWstaw.Y + wysPG + DRamy;
                double xStart = WyznaczXPolozeniaSkrzynka(PktStartBrama.X + wspKier * DRamy, skrzynkaPocztowa.GetSzerokoscSkrzynki, So, RodzajWzoru.pionowy);

                // With a closed ending and a height above 1500, the mailbox sits 1450 above the
                // bottom, except between 1600 and 1800, where it sits below the top at DRamy +
                // wysPG2 + 5.
                if (CzyZakonczenieZamkniete)
                {
                    if (H > 1500 && H <= 1600)
                    {
                        yStart = PktWstaw.Y + H - 1450;
                    }
                    else if (H > 1600 && H <= 1800)
                    {
                        yStart = PktWstaw.Y + DRamy + wysPG2 + 5;
                    }
                    else if (H > 1800)
                    {
                        yStart = PktWstaw.Y + H - 1450;
                    }
                }

                skrzynkaPocztowa.pktWstawienia = new Point(xStart, yStart);
                skrzynkaPocztowa.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemBP.AddToList(skrzynkaPocztowa);
            }
            return elemBP;
        }
    }
}
