/*
 * Builds the drawing of a sliding gate from decoded XML parameters. The constructor runs a fixed
 * chain of steps, and each step reads fields set by the one before it: sizes and frame, bar count
 * and margin, lock height, field count and width, and finally the lock row. GetElementKonstrukcji
 * then turns those fields into profiles, bars, posts, a tension strut and an optional catch, lock
 * and mailbox, all added to one ElementKonstrukcji. Every X offset and horizontal length is
 * multiplied by wspKier, so the same code draws a gate that opens to either side.
 */
using System;
using System.Linq;
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using System.Windows;
using ObleTix.Konstrukcje.Pozostale;

namespace ObleTix.Wzory.Turkus
{
    class BramaPrzesuwna : TurkusMain
    {
        private ElementKonstrukcji elemBP;
        /// <summary>
        /// Computed once in LiczParametry, where it feeds the drawing width and the start point;
        /// the drawing code calls CzyRysowacZamekKlamkaBramyPrzesuwnej again rather than reading
        /// this flag.
        /// </summary>
        private bool BramaZKlamka;
        private int LGornyProfilRamy;
        /// <summary>
        /// 1-based row of the horizontal bar that is cut short in the first field to leave room for
        /// the lock.
        /// </summary>
        private int numerPretaPoziomegoPrzyZamku;
        /// <summary>
        /// +1 when the opening direction is P, -1 otherwise; X positions and signed lengths are
        /// multiplied by it to mirror the drawing.
        /// </summary>
        private int wspKier = 1; //wspolczynnik kierunku

        /// <summary>
        /// The order matters: PoliczPrety needs wysWypelnienia and rozstaw from LiczParametry,
        /// LiczPolozenieZamka needs o1 and ilPret, PoliczIloscPol needs So, and the lock row needs
        /// ilPret.
        /// </summary>
        public BramaPrzesuwna(object xml)
        {
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczPrety();
            LiczPolozenieZamka();
            PoliczIloscPol();
            PoliczNumerPretaPoziomegoPrzyZamku();
        }

        private void LiczParametry()
        {
            odsunYGora = 5;

            szerProfilWyp = 25;
            ProfilWypelnienia = "25x25x1.5";

            BramaZKlamka = CzyRysowacZamekKlamkaBramyPrzesuwnej();
            WyznaczPrzekrojKonstrukcjiBramaPrzesuwnaNOF_Pionowe();

            // So is the width of the filled part between the front and end profiles; the lock flag
            // and the approach side change it.
            So = WyznaczSzerokoscRysowaniaBramaPrzesuwna(L, Lc, BramaZKlamka, NajazdBP.ToString());
            Lprzeciwwaga = WyznaczDlugoscPrzeciwwagi((int)So, Wzor, false);

            PktStartBrama = WyznaczPunktStartowyBramaPrzesuwna(Lc, DRamy, BramaZKlamka);

            // Height of the 80x80 carrier profile that runs along the bottom of the whole gate.
            Hn = 80;

            Ln = PoliczCalkowitaDlugoscBramyPrzesuwnej(false);
            Ld = Ln - DRamy;

            Hd = DRamy;

            // Hc is the front profile's height above the carrier; Hko leaves out the carrier, the
            // bottom profile and the top profile, and becomes the fill height.
            Hc = H - Hn;
            Hko = H - Hn - Hd - DRamy;

            rozstaw = 100;
            wysWypelnienia = Hko;
            Lz = 200; //odległość od końca ramy do zawiasu

            // The top profile covers the fill, the end profile and Lz beyond it; for example So =
            // 3000 and DRamy = 40 give 3240.
            LGornyProfilRamy = (int)So + DRamy + Lz;

            Hp = H + 100;

            // The 140x140 guide post section is used only when the gate has a drive.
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

            //Wyznacza kierunek otwierania bramy
            if (kierunekOtwieraniaBP == KierunekOtwieraniaBP.P)
            {
                wspKier = 1;
            }
            else
            {
                wspKier = -1;
            }

            // The strut rises from the carrier to just below the top profile; for example, H =
            // 1500 and DRamy = 40 give 1455, and if Lprzeciwwaga is also 1455 the angle is
            // atan(1), which is 45 degrees.
            double wysNaciag = H - DRamy - odsunYGora;
            KatNaciagRadiany = Math.Atan(wysNaciag / Lprzeciwwaga);
            KatNaciagStopnie = MathUtils.RadianyNaStopnie(KatNaciagRadiany);
        }

        public void PoliczPrety()
        {
            // The count is truncated and the leftover height is split between top and bottom, so
            // bar centres sit symmetrically; for example, 1290 with spacing 100 gives 12 bars and
            // o1 = (1290 - 1100) / 2 = 95.
            ilPret = (int)(wysWypelnienia / rozstaw);
            o1 = (wysWypelnienia - (ilPret - 1) * rozstaw) / 2;
        }

        /// <summary>
        /// Liczy pozycje zamka na bramie
        /// </summary>
        private void LiczPolozenieZamka()
        {
            // Hk is measured up from the bottom of the gate: Hn + Hd reaches the bottom of the
            // fill, o1 + k * rozstaw is the centre of the 0-based bar k, and the lock sits 20
            // above it. Bar k = ilPret - 3 is the 1-based bar ilPret - 2, and k = 8 is bar 9,
            // which is the same row that PoliczNumerPretaPoziomegoPrzyZamku picks.
            if (H <= 1300)
                Hk = Hn + Hd + o1 + ((ilPret - 3) * rozstaw) + 20;
            else
                Hk = Hn + Hd + o1 + (8 * rozstaw) + 20;
        }

        /// <summary>
        /// Liczy ilość pól bramy i ich szerokość
        /// </summary>
        public void PoliczIloscPol()
        {
            // The field count follows the nominal length L, while the field width below is taken
            // from So.
            if (L < 3750)
            {
                ilePol = 2;
            }
            else if (L >= 3750 && L < 5000)
            {
                ilePol = 3;
            }
            else if (L >= 5000)
            {
                ilePol = 4;
            }
            // The posts between fields take up (ilePol - 1) frame widths; for example, So = 4000,
            // DRamy = 40 and 3 fields give (4000 - 80) / 3, about 1306.7 per field.
            szerPola = (So - (ilePol - 1) * DRamy) / ilePol;
        }

        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemBP = new ElementKonstrukcji();
            // Records the real width of the gate, So plus Lc, on the element before the validity
            // check, so it is present even when the check fails.
            DodajWartoscDoSlownikaZmienneElementy(elemBP, ZmienneElementy.RzeczywistaSzerokoscBP, So+Lc);

            // When the parameters fail the check, only the placeholder drawing is returned and no
            // profiles are added.
            if (!SprawdzPoprawnosc(ref elemBP))
            {
                elemBP.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemBP;
            }

            // The catch is added only for the front approach and only when a lock is chosen.
            if (NajazdBP == Najazd.OdCzola && zamek != RodzajZamka.brak)
            {
                // The catch X offset differs by direction: 20 back from the start for P, 5 back
                // otherwise.
                ChwytakBramyPS ch = new ChwytakBramyPS
                {
                    pktWstawienia = new Point(kierunekOtwieraniaBP == KierunekOtwieraniaBP.P ? PktStartBrama.X - 20 : PktStartBrama.X - 5, PktStartBrama.Y + H - Hk),
                    SzerChwytak = 25,
                    WysChwytak = 185
                };
                elemBP.AddToList(ch);
            }

            // The carrier runs along the ground with its bottom at Y + H; its signed length makes
            // it extend left when wspKier is -1.
            ProfilNosny sw1 = new ProfilNosny
            {
                XWstaw = PktStartBrama.X,
                PrzekrojProfil = "80x80",
                DlugoscProfil = Ln * wspKier,
                RysowacWypelnienie = true,
                SzerokoscProfil = Hn,
                YDolnejKrawedzi = PktStartBrama.Y + H
            };
            elemBP.AddToList(sw1);

            // The bottom profile sits on top of the carrier and starts one frame width in from the
            // front, where the front profile stands.
            ProfilDolny ty1 = new ProfilDolny
            {
                XWstaw = PktStartBrama.X + DRamy * wspKier,
                PrzekrojProfil = PrzekrojKonstrukcji,
                DlugoscProfil = (Ln - DRamy) * wspKier,
                RysowacWypelnienie = true,
                SzerokoscProfil = Hd,
                YDolnejKrawedzi = PktStartBrama.Y + H - Hn
            };
            elemBP.AddToList(ty1);

            // The front profile rises Hc from the top of the carrier to the top of the gate; its
            // signed width puts it on the correct side of the start point.
            ProfilCzolowy s2 = new ProfilCzolowy
            {
                XWstaw = PktStartBrama.X,
                PrzekrojProfil = PrzekrojKonstrukcji,
                DlugoscProfil = Hc,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy * wspKier,
                YDolnejKrawedzi = PktStartBrama.Y + H - Hn
            };
            elemBP.AddToList(s2);

            // The end profile closes the fill at DRamy + So and stands on the bottom profile, so
            // it is only Hko tall.
            ProfilKoncowy k1 = new ProfilKoncowy
            {
                XWstaw = PktStartBrama.X + (DRamy + (int)So) * wspKier,
                PrzekrojProfil = PrzekrojKonstrukcji,
                DlugoscProfil = Hko,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy * wspKier,
                YDolnejKrawedzi = PktStartBrama.Y + H - Hn - Hd
            };
            elemBP.AddToList(k1);

            // The top profile starts at Lc rather than at the front, and runs LGornyProfilRamy
            // from there.
            ProfilGorny ty13 = new ProfilGorny
            {
                XWstaw = PktStartBrama.X + Lc * wspKier,
                PrzekrojProfil = PrzekrojKonstrukcji,
                DlugoscProfil = LGornyProfilRamy * wspKier,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktStartBrama.Y + DRamy
            };
            elemBP.AddToList(ty13);

            // The strut goes from the far end of the carrier up to a point odsunYGora below the
            // top profile, at the angle computed in LiczParametry.
            ProfilNaciag n1 = new ProfilNaciag
            {
                XWstaw = PktStartBrama.X + Ln * wspKier,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktStartBrama.Y + H - Hn - Hd,
                Xgora = PktStartBrama.X + (Lc + DRamy + (int)So) * wspKier,
                Ygora = PktStartBrama.Y + DRamy + odsunYGora,
                katNaciag = KatNaciagRadiany,
                wspK = wspKier
            };
            elemBP.AddToList(n1);

            // X where the current field's bars start; the loop moves it forward by one field plus
            // one post.
            double XPoczKszt = PktStartBrama.X + wspKier * DRamy;
            // For each field, all bars, then a vertical post to the right of the field. p <
            // ilePol - 1 fails on the last pass, so a post follows every field but the last, where
            // the end profile stands.
            for (int p = 0; p < ilePol; p++)
            {
                for (int z = 0; z < ilPret; z++)
                {
                    // The bottom edge is set so the bar centre lies o1 + z * rozstaw above the
                    // bottom of the fill; on the lock row of field 1, the helpers shorten and
                    // shift the bar.
                    KsztaltownikPoziomy kszt = new KsztaltownikPoziomy
                    {
                        XWstaw = ProfilWypelnieniaXWstaw(p + 1, z + 1, szerokoscPrzestrzeniNaZamek, XPoczKszt),
                        YDolnejKrawedzi = PktStartBrama.Y + H - Hn - Hd - (o1 - (szerProfilWyp / 2)) - (z * rozstaw),
                        DlugoscKszt = wspKier * ProfilWypelnieniaDlugosc(p + 1, z + 1, szerokoscPrzestrzeniNaZamek),
                        DlugoscRzeczywista = szerPola,
                        RysowacWypelnienie = true,
                        Przekroj = ProfilWypelnienia,
                        SzerokoscKszt = szerProfilWyp
                    };
                    elemBP.AddToList(kszt);
                }

                if ((ilePol > 1) && (p < (ilePol - 1)))
                {
                    // After moving on, the post is drawn one frame width back, so it fills the gap
                    // just after the field that was finished.
                    XPoczKszt += wspKier * (szerPola + DRamy);

                    ProfilRamyPionowy dp = new ProfilRamyPionowy()
                    {
                        XWstaw = XPoczKszt - wspKier * DRamy,
                        YDolnejKrawedzi = PktStartBrama.Y + H - Hn - Hd,
                        DlugoscProfil = wysWypelnienia,
                        PrzekrojProfil = ProfilRamy,
                        RysowacWypelnienie = true,
                        SzerokoscProfil = wspKier * DRamy
                    };
                    elemBP.AddToList(dp);
                }
            }

            if (CzyRysowacZamekKlamkaBramyPrzesuwnej())
            {
                // This vertical bar closes the lock pocket: its Y is the top edge of the bar below
                // the shortened row, and its length 2 * rozstaw minus one bar width is the clear
                // gap up to the bar above; for example, 100 and 25 give 175.
                KsztaltownikPionowy kp1 = new KsztaltownikPionowy()
                {
                    XWstaw = PktStartBrama.X + wspKier * (DRamy + szerokoscPrzestrzeniNaZamek + szerProfilWyp / 2),
                    YDolnejKrawedziKszt = PktStartBrama.Y + H - Hn - Hd - (o1 - (szerProfilWyp / 2)) - ((numerPretaPoziomegoPrzyZamku - 2) * rozstaw) - szerProfilWyp,
                    DlugoscKszt = (rozstaw * 2) - szerProfilWyp,
                    DlugoscRzeczywista = (rozstaw * 2) - szerProfilWyp,
                    RysowacWypelnienie = true,
                    Przekroj = ProfilWypelnienia,
                    SzerokoscKszt = szerProfilWyp
                };
                elemBP.AddToList(kp1);
            }

            //Rysuje Zamek tylko dla odpowiednich parametrów
            if (CzyRysowacZamekKlamkaBramyPrzesuwnej())
            {
                // When wspKier is -1 the lock is marked as being on the right.
                Zamek zm1 = new Zamek
                {
                    czyElektrozaczep = CzyElektrozaczep,
                    rodzajKlamki = klamka,
                    rodzajZamka = zamek,
                    zamekPoPrawej = !(wspKier == 1),
                    pktWstawienia = new Point(PktStartBrama.X + wspKier * DRamy, PktWstaw.Y + H - Hk),
                    ZamekBramyPrzesuwnej = true
                };
                elemBP.AddToList(zm1);
            }

            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);

                // Starts ten spacings above the first bar's top edge and moves up by the box
                // height.
                double wspRzednejRysowaniaSkrzynki = PktWstaw.Y + H - odsunYDol - Hn - DRamy - o1 - (szerProfilWyp / 2) - 10 * rozstaw - skrzynka.GetWysokoscSkrzynki;

                double h = PktWstaw.Y + odsunYGora + DRamy;
                // Y grows downward here, since bottom edges use Y + H, so Max keeps the lower of
                // the two positions; up to H = 1500 the box is pinned just under the top profile.
                wspRzednejRysowaniaSkrzynki = H > 1500 ? Math.Max(wspRzednejRysowaniaSkrzynki, h) : h;

                double deltaDlaSkrzynki =
                        WyznaczXPolozeniaSkrzynka(PktStartBrama.X + wspKier * DRamy, skrzynka.GetSzerokoscSkrzynki,
                        So, RodzajWzoru.poziomy);

                skrzynka.pktWstawienia = new Point(deltaDlaSkrzynki, wspRzednejRysowaniaSkrzynki);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemBP.AddToList(skrzynka);
            }

            return elemBP;
        }

        /// <summary>
        /// Only the lock row of field 1 is shortened, by the lock gap plus one bar width; for
        /// example, 1306 with a gap of 100 and a bar of 25 gives 1181.
        /// </summary>
        private double ProfilWypelnieniaDlugosc(int numerPola, int numerPreta, double szerokoscPrzestrzeniNaZamek)
        {
            if (CzyRysowacZamekKlamkaBramyPrzesuwnej())
            {
                if (numerPola == 1 && numerPreta == numerPretaPoziomegoPrzyZamku)
                    return szerPola - szerokoscPrzestrzeniNaZamek - szerProfilWyp;
                else
                    return szerPola;
            }
            return szerPola;
        }

        /// <summary>
        /// Moves the shortened bar past the lock gap and the vertical bar so that it ends at the
        /// field's far side.
        /// </summary>
        private double ProfilWypelnieniaXWstaw(int numerPola, int numerPreta, double szerokoscPrzestrzeniNaZamek, double XPoczKszt)
        {
            if (CzyRysowacZamekKlamkaBramyPrzesuwnej())
            {
                if (numerPreta == numerPretaPoziomegoPrzyZamku && numerPola == 1)
                    return XPoczKszt + wspKier * (szerokoscPrzestrzeniNaZamek + szerProfilWyp);
                else
                    return XPoczKszt;
            }
            return XPoczKszt;
        }


        /// <summary>
        /// Must pick the same row as LiczPolozenieZamka: ilPret - 2 up to H = 1300, and row 9 above
        /// that.
        /// </summary>
        private void PoliczNumerPretaPoziomegoPrzyZamku()
        {
            if (H <= 1300)
                numerPretaPoziomegoPrzyZamku = ilPret - 2;
            else
                numerPretaPoziomegoPrzyZamku = 9;
        }

    }
}
