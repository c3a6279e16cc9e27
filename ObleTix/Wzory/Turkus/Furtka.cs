/*
 * Builds the drawing of a single-leaf wicket gate from decoded XML parameters. The constructor
 * sets sizes, then the bar count and margin, then the lock height, in that order, because each
 * step reads the fields set before it. GetElementKonstrukcji checks validity, places the frame
 * after the hinge-side or lock-side clearance according to the opening direction, and draws the
 * horizontal bars. It skips the lock row and redraws it shortened beside a vertical pocket bar,
 * then adds the mounting channels, hinges, anchors, lock, catch and an optional mailbox to one
 * ElementKonstrukcji.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using System;
using System.Windows;

namespace ObleTix.Wzory.Turkus
{
    class Furtka : TurkusMain
    {
        private ElementKonstrukcji elemFurtka;

        /// <summary>
        /// PoliczPrety needs wysWypelnienia from LiczParametry, and LiczPolozenieZamka needs o1 and
        /// ilPret from PoliczPrety.
        /// </summary>
        public Furtka(object xml)
        {
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczPrety();
            LiczPolozenieZamka();
        }

        /// <summary>
        /// For example, H = 1400 gives a fill height of 1330, 13 bars and o1 = (1330 - 1200) / 2 =
        /// 65, the distance from the fill bottom to the first bar centre.
        /// </summary>
        private void PoliczPrety()
        {
            ilPret = (int)(wysWypelnienia / rozstaw);
            o1 = (wysWypelnienia - (ilPret - 1) * rozstaw) / 2;
        }

        private void LiczParametry()
        {
            odsunYDol = 5;
            odsunYGora = 5;
            szerProfilWyp = 25;
            ProfilWypelnienia = "25x25x1.5";

            DRamy = 30;
            ProfilRamy = "50x30x1.5";
            rozstaw = 100;
            // The fill lies between the bottom and top frame profiles, each inset by its gap of 5.
            wysWypelnienia = H - odsunYDol - odsunYGora - (2 * DRamy);

            WyznaczRodzajZawiasowFurtkaWzoryPionowe();

            DZawias = GetPrzestrzenNaZawias();
            DZamek = GetPrzestrzenNaZderzakFurtka();
            // So is the clear width between the two verticals; for example, L = 1000, DZawias = 50
            // and DZamek = 30 give 1000 - 140 = 860, and channel mounting removes another 20 for
            // the channel strips.
            So = L - (DZawias + DZamek + 2 * DRamy);

            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                So -= 20;

        }

        private void LiczPolozenieZamka()
        {
            // Measured up from the bottom of the gate, 20 above the centre of the 0-based bar
            // ilPret - 2 or bar 9; these are the 1-based rows ilPret - 1 and 10, which are the
            // rows the drawing treats as the lock row.
            if (H < 1200)
                Hk = DRamy + odsunYDol + o1 + ((ilPret - 2) * rozstaw) + 20;
            else
                Hk = DRamy + odsunYDol + o1 + (9 * rozstaw) + 20;
        }


        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemFurtka = new ElementKonstrukcji();
            if (!SprawdzPoprawnosc(ref elemFurtka))
            {
                elemFurtka.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemFurtka;
            }


            // P_PO and L_UL leave the hinge clearance on the left; L_PO and P_UL leave the lock
            // clearance there, plus 20 for a channel strip. Any other value starts at PktWstaw.X.
            double XstartProfileRamyPionowe = PktWstaw.X;
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                XstartProfileRamyPionowe = PktWstaw.X + DZawias;
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                XstartProfileRamyPionowe = (PktWstaw.X + DZamek);
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                    XstartProfileRamyPionowe += 20;
            }

            // Both verticals run the full height H down to the ground line at Y + H.
            ProfilRamy ramaPionowa = new ProfilLewy
            {
                XWstaw = XstartProfileRamyPionowe,
                DlugoscProfil = H,
                SzerokoscProfil = DRamy,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y + H,
                PrzekrojProfil = PrzekrojKonstrukcji
            };
            elemFurtka.AddToList(ramaPionowa);

            ProfilRamy ramaPionowa2 = new ProfilPrawy
            {
                XWstaw = XstartProfileRamyPionowe + DRamy + So,
                DlugoscProfil = H,
                SzerokoscProfil = DRamy,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y + H,
                PrzekrojProfil = PrzekrojKonstrukcji
            };
            elemFurtka.AddToList(ramaPionowa2);

            // The bottom profile is raised by odsunYDol and spans So between the inner edges of
            // the verticals.
            ProfilRamy ramaDolna = new ProfilDolny
            {
                XWstaw = XstartProfileRamyPionowe + DRamy,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol,
                DlugoscProfil = So,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy
            };
            elemFurtka.AddToList(ramaDolna);

            ProfilRamy ramaGorna = new ProfilGorny
            {
                XWstaw = XstartProfileRamyPionowe + DRamy,
                YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy,
                DlugoscProfil = So,
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy
            };
            elemFurtka.AddToList(ramaGorna);

            // ilpret is the 1-based lock row, and the loop skips it; for example, H = 1400 gives
            // 10, and H = 1100 gives a fill height of 1030, 10 bars and row 9.
            int ilpret = H < 1200 ? ilPret - 1 : 10;
            for (int p = 0; p < ilPret; p++)
            {
                if (p + 1 != ilpret)
                {
                    //Za zamkiem
                    KsztaltownikPoziomy ksztaltownikPoziomAfterLock = new KsztaltownikPoziomy
                    {
                        XWstaw = XstartProfileRamyPionowe + DRamy,
                        YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol - DRamy - (o1 - (szerProfilWyp / 2)) - (p * rozstaw),
                        DlugoscKszt = So,
                        DlugoscRzeczywista = So,
                        RysowacWypelnienie = true,
                        Przekroj = ProfilWypelnienia,
                        SzerokoscKszt = szerProfilWyp
                    };

                    elemFurtka.AddToList(ksztaltownikPoziomAfterLock);
                }
            }

            // The shortened bar starts at the frame's inner edge when the lock side is on the
            // right, and after the gap and the pocket bar when it is on the left.
            double wspX = 0;
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                wspX = XstartProfileRamyPionowe + DRamy;
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                wspX = XstartProfileRamyPionowe + DRamy + szerProfilWyp + szerokoscPrzestrzeniNaZamek;
            }
            // Placed on the 0-based row ilpret - 1, which is the row the loop skipped; for
            // example, So = 860, a bar of 25 and a gap of 100 give a length of 735.
            KsztaltownikPoziomy ksztaltownikPoziomBeforeLock = new KsztaltownikPoziomy
            {
                XWstaw = wspX,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol - DRamy - (o1 - (szerProfilWyp / 2)) - ((ilpret - 1) * rozstaw),
                DlugoscKszt = So - szerProfilWyp - szerokoscPrzestrzeniNaZamek,
                DlugoscRzeczywista = So - szerProfilWyp - szerokoscPrzestrzeniNaZamek,
                RysowacWypelnienie = true,
                Przekroj = ProfilWypelnienia,
                SzerokoscKszt = szerProfilWyp
            };

            elemFurtka.AddToList(ksztaltownikPoziomBeforeLock);

            double wspX1 = 0;
            // The top edge of the bar below the lock row; the length 2 * rozstaw minus one bar
            // width reaches the bottom edge of the bar above it.
            double wspY1 = PktWstaw.Y + H - odsunYDol - DRamy - (o1 - (szerProfilWyp / 2)) - ((ilpret - 2) * rozstaw) - szerProfilWyp;
            double wspYB1 = (rozstaw * 2) - szerProfilWyp;

            // The pocket bar stands at the lock-side end of the shortened bar, half a bar width
            // past the lock gap.
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                wspX1 = XstartProfileRamyPionowe + DRamy + So - (szerProfilWyp / 2) - szerokoscPrzestrzeniNaZamek;
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                wspX1 = XstartProfileRamyPionowe + DRamy + (szerProfilWyp / 2) + szerokoscPrzestrzeniNaZamek;
            }

            KsztaltownikPionowy ksztaltownikPionowyLock = new KsztaltownikPionowy
            {
                XWstaw = wspX1,
                YDolnejKrawedziKszt = wspY1,
                DlugoscKszt = wspYB1,
                DlugoscRzeczywista = wspYB1,
                RysowacWypelnienie = true,
                Przekroj = ProfilWypelnienia,
                SzerokoscKszt = szerProfilWyp
            };

            elemFurtka.AddToList(ksztaltownikPionowyLock);

            // Channel mounting adds a 20-wide strip at each outer edge of L, which matches the 20
            // taken off So and added to the start X.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                CeownikMontazowyZawias ceownikLewy = new CeownikMontazowyZawias()
                {
                    XWstaw = PktWstaw.X,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemFurtka.AddToList(ceownikLewy);

                CeownikMontazowyZawias ceownikPrawy = new CeownikMontazowyZawias()
                {
                    XWstaw = PktWstaw.X + L - 20,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };
                elemFurtka.AddToList(ceownikPrawy);
            }


            //************Umieszczenie chwytaka i zawiasów

            Point pktWstZawa = new Point(0, 0);
            Point pktWstZawb = new Point(0, 0);
            bool zawPrawe = false;
            // The hinge X is taken from the outer edge on the hinge side, moved in past a channel
            // strip or by DZawias for 180 hinges. The two hinges sit 200 below the top and 200
            // above the bottom.
            double wspXZaw = PktWstaw.X;
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                {
                    wspXZaw += 20;
                }
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                {
                    wspXZaw += DZawias;
                }
                pktWstZawa = new Point(wspXZaw, PktWstaw.Y + 200);
                pktWstZawb = new Point(wspXZaw, PktWstaw.Y + H - 200);
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                wspXZaw = PktWstaw.X + L;
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                {
                    wspXZaw -= 20;
                }
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                {
                    wspXZaw -= DZawias;
                }
                zawPrawe = true;
                pktWstZawa = new Point(wspXZaw, PktWstaw.Y + 200);
                pktWstZawb = new Point(wspXZaw, PktWstaw.Y + H - 200);
            }


            Zawias zaw = new Zawias
            {
                pktWstawienia = pktWstZawa,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = zawPrawe,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias
            };
            elemFurtka.AddToList(zaw);

            Zawias zaw1 = new Zawias
            {
                pktWstawienia = pktWstZawb,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = zawPrawe,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180(),
                PrzestrzenNaZawias = DZawias
            };
            elemFurtka.AddToList(zaw1);

            //********************Kotwy
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                Kotwa kotwa = new Kotwa()
                {
                    PktWstawienia = pktWstZawa,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = zawPrawe
                };
                elemFurtka.AddToList(kotwa);

                Kotwa kotwa1 = new Kotwa()
                {
                    PktWstawienia = pktWstZawb,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = zawPrawe
                };
                elemFurtka.AddToList(kotwa1);
            }

            Point pktWstZam = new Point(0, 0); //wstawienie zamka
            Point pktWstChw = new Point(0, 0); //wstawienie chwytaka           
            bool zamPrawe = false;
            double przestrzenNaZamek = GetPrzestrzenNaZderzakFurtka();

            // The catch lands on the outer edge of the opening: for the right lock, DZawias + 2 *
            // DRamy + So + DZamek adds up to L, or to L - 20 with channels, which is the inner
            // edge of the channel strip.
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                zamPrawe = true;
                pktWstZam = new Point(XstartProfileRamyPionowe + DRamy + So, PktWstaw.Y + H - Hk);
                pktWstChw = new Point(XstartProfileRamyPionowe + DRamy + DRamy + So + przestrzenNaZamek, pktWstZam.Y);
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                pktWstZam = new Point(XstartProfileRamyPionowe + DRamy, PktWstaw.Y + H - Hk);
                pktWstChw = new Point(XstartProfileRamyPionowe - przestrzenNaZamek, pktWstZam.Y);
            }

            // Both the lock and the catch share zamPrawe and the lock height Hk.
            Zamek zm1 = new Zamek
            {
                czyElektrozaczep = CzyElektrozaczep,
                rodzajKlamki = klamka,
                rodzajZamka = zamek,
                zamekPoPrawej = zamPrawe,
                pktWstawienia = pktWstZam
            };
            elemFurtka.AddToList(zm1);

            ChwytakFurtki chwyt = new ChwytakFurtki
            {
                czyElektrozaczep = CzyElektrozaczep,
                rodzajZamka = zamek,
                zamekPoPrawej = zamPrawe,
                pktWstawienia = pktWstChw
            };
            elemFurtka.AddToList(chwyt);

            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);

                // Starts ten spacings above the first bar's top edge, measured from the fill
                // bottom, and moves up by the box height.
                double wspRzednejRysowaniaSkrzynki =
                        PktWstaw.Y + H - odsunYDol - DRamy - o1 - (szerProfilWyp / 2) - 10 * rozstaw - skrzynka.GetWysokoscSkrzynki;

                double y = PktWstaw.Y + odsunYGora + DRamy;

                // Y grows downward, so Max keeps the lower position; up to H = 1500 the box is
                // pinned just under the top profile.
                wspRzednejRysowaniaSkrzynki = H > 1500 ? Math.Max(wspRzednejRysowaniaSkrzynki, y) : y;

                // The X position is found across the clear width So, starting at the inner edge of
                // the left vertical.
                double deltaDlaSkrzynki =
                        WyznaczXPolozeniaSkrzynka(XstartProfileRamyPionowe + DRamy, skrzynka.GetSzerokoscSkrzynki,
                        So, RodzajWzoru.poziomy);

                skrzynka.pktWstawienia = new Point(deltaDlaSkrzynki, wspRzednejRysowaniaSkrzynki);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;

                elemFurtka.AddToList(skrzynka);
            }

            return elemFurtka;
        }
    }
}
