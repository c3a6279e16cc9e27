using System;
using System.Collections.Generic;
using System.Windows;
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.Poprzeczki;
using netDxf;

namespace ObleTix.Wzory.SodalitMD8
{
    class BramaPrzesuwna : SodalitMD8Main
    {
        private ElementKonstrukcji elemBP;
        /// <summary>
        /// Every horizontal offset is multiplied by this value, so a gate opening to the left is
        /// drawn as a mirror image.
        /// </summary>
        private int wspKier = 1;//regulowany zwrot bramy zaleznie od kierunku otwierania
        private bool BramaZKlamka; //czy rysować zamek z klamką

        //paramatry liczone poza metoda GetElementKonstrukcji
        private double szerPola2; //szerokosc dla 2 pola  bramy przesuwnej
        private double szerPola3; //szerokosc dla 3 pola bramy przesuwnej
        private int ilePretowSrodek; //ile pretow w srodkowym polu bramy przesuwnej
        private int ilePretowPolaBoczne; //ile pretow w polach bocznych bramy przesuwnej
        private int ktoryPretSrodkowy; //numer ostatniego pretu w 1 polu bramy przesuwnej

        public BramaPrzesuwna(object xml)
        {
            DekodujParametryXML(xml);

            // The order matters here. Bar counts need So, and the field widths need both the bar
            // counts and the number of fields.
            LiczParametry();//liczy niezbedne parametry do rysowania bramy
            PoliczPrety();//oblicza ile pretow bedzie w bramie przesuwnej
            PoliczIloscPol();//sprawdza czy brama bedzie z jednego czy wielu pol
            PoliczSzerokoscPol();//liczy szerokosc pol bramy przesuwnej
        }

        //Metoda licząca niezbędne parametry do rysowania bramy
        private void LiczParametry()
        {
            // The mounting type and the fixed profile sizes below must be set before So and the
            // bar counts are derived from them.
            typMontazuFurtkaBrama = TypMontazuFurtkaBrama.zawiasyTrzpieniowe;

            //parametry sztywne
            szerProfilWyp = 40; //szerokosc profilu w kazdej ramie
            ProfilWypelnienia = "40x80x1.5"; //przekroj profilu pionowego w wypelnieniu
            DRamy = 60;
            ProfilPoprzeczki = "60x60x2.0";
            PrzekrojKonstrukcji = "60x60x2.0"; //profil ramy
            rozstaw = 120; //odstep pomiędzy poszczegolnymi prętami

            H1 = H;

            BramaZKlamka = CzyRysowacZamekKlamkaBramyPrzesuwnej();

            //parametry pośrednie
            this.Lc = this.DRamy;

            // The drawing width depends on the handle and on the type of runner, so it has to be
            // known before the counterweight and start point are worked out.
            this.So = WyznaczSzerokoscRysowaniaBramaPrzesuwna(L, Lc, BramaZKlamka, NajazdBP.ToString());
            //parametry pośrednie
            this.Lprzeciwwaga = WyznaczDlugoscPrzeciwwagi((int)this.So, this.Wzor, true, "");
            this.PktStartBrama = WyznaczPunktStartowyBramaPrzesuwna(this.Lc, this.DRamy, BramaZKlamka);
            // metoda oblicza caly pkt startowy dla bramy przesuwnej uwzlgnia szerokosc
            // slupka prowadzacego i przypadek kiedy nie rysujemy klamki

            Hn = 80;

            Ln = PoliczCalkowitaDlugoscBramyPrzesuwnej(true, "");
            Ld = Ln - DRamy;
            Hd = 100; //wysokosc polowki profilu kieta
            Hc = H1 - Hn;
            Hko = H1 - Hn - Hd; //wysokosc slupka koncowego lewej ramy rozsuwnej
            Lz = 200; //szerokosc zakonczenia ostatniego pręta
            wysPG = 150; //od góry do uchwytu zaczepowego
            wysPD = 100 + DRamy; //wysokość od dołu do uchwytu
            wysPG2 = WariantAgat == WariantWypelnieniaAgat.v15_15 ? 235 : 250; //odleglosc uchwytu zaczepowego od dolu (pierwszy zaczep dla bramy z listwami) 
            // For gates lower than 1380 the handle is moved down by the height difference.
            // Example: H1 = 1200 gives a handle height of 850.
            if (H < 1380) Hk = 1030 - (1380 - H1); else Hk = 1030; //liczymy wysokosc klamki
            Hp = H + 100; //wysokosc slupka prowadzacego

            //ustalenie odpowiedniego przekroju slupka prowadzacego
            if (this.NapedBramy != RodzajNapeduBramy.Naped)
            {
                PrzekrojSlupaProwadzacego = "100x100";
                Lp = 100;

                //przypadek kiedy (w pewnych rozmiarach) przekroj slupka przesuwnego trzeba powiekszyc
                if (this.L >= 4500)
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

            //okreslenie zwrotu bramy
            if (kierunekOtwieraniaBP == KierunekOtwieraniaBP.P) wspKier = 1;
            else wspKier = -1; // w lewo

            // Only the height between the bottom of the top beam and the frame is used for the
            // brace slope, and it is measured across the counterweight length.
            double c = H - Hd - Hn;
            KatNaciagRadiany = System.Math.Atan(c / Lprzeciwwaga);
            KatNaciagStopnie = MathUtils.RadianyNaStopnie(KatNaciagRadiany);
        }

        /// <summary>
        /// Metoda oblicza ilosc pretow bramy przesuwnej i odleglosc do pierwszego preta
        /// </summary>
        public void PoliczPrety()
        {
            // Bar count is the number of whole spacings that fit in So, minus one. Example: So =
            // 2000 with rozstaw 120 gives 16 - 1 = 15 bars.
            ilPret = (int)(So / rozstaw) - 1; //ilosc pretow na bramie

            // If the part of a spacing left over is at least 60, one more bar goes in. For So =
            // 2000 the leftover is 2000 % 120 = 80, so the count becomes 16.
            if (So % rozstaw >= 60) ilPret++; //jesli po prawej wychodzi wiecej niz 60mm dodaj 1 wypelnienie

            // The span the bars cover is centred, so the same margin is left at both ends. For So
            // = 2000 and 16 bars the margin is (2000 - 15 * 120) / 2 = 100.
            o1bis = (So - ((ilPret - 1) * rozstaw)) / 2; // odleglosc z lewej strony do pierwszego wypelnienia    
        }

        /// <summary>
        /// Metoda okreslajaca ile pol w konstrukcji
        /// </summary>
        public void PoliczIloscPol()
        {
            this.ilePol = 1; //ile pol mamy w przesuwnej
            // Gates from 4500 up to but not including 5000 get two fields, and gates of 5000 and
            // more get three. This matches the point where the guide post is made larger.
            if ((this.L >= 4500) && (this.L < 5000))
            {
                this.ilePol = 2;
            }
            else if (this.L >= 5000)
            {
                this.ilePol = 3;
            }
        }

        /// <summary>
        /// Metoda liczaca szerokości pol bramy przesuwnej
        /// </summary>
        public void PoliczSzerokoscPol()
        {
            if (ilePol == 1)
            {
                szerPola = (int)So;
                return;
            }
            if (ilePol == 2)
            {
                // The bar picked here becomes the post that divides the two fields. With 15 bars
                // this is bar 8, and with 16 bars it is bar 9, the first bar of the right half.
                if (ilPret % 2 != 0)
                    ktoryPretSrodkowy = ((ilPret + 1) / 2);
                else
                    ktoryPretSrodkowy = (ilPret / 2) + 1;

                // The left field runs up to the centre line of the dividing post, less half the
                // post width. Example: o1bis 100, post 9, rozstaw 120, DRamy 60 gives 100 + 960 -
                // 30 = 1030.
                szerPola = o1bis + (ktoryPretSrodkowy - 1) * rozstaw - DRamy / 2; //lewa szerokosc
                // The right field is what remains after the left field and one post. With So =
                // 2000 this is 2000 - 1030 - 60 = 910.
                szerPola2 = So - szerPola - DRamy;//prawa szerokosc
                return;
            }
            if (ilePol == 3)
            {
                // Two bars turn into dividing posts. The other bars are split across three fields,
                // and the remainder from dividing by 3 decides which field gets an extra bar.
                int ilPrzyrostow = (ilPret - 2) % 3; //ile przyrostow 
                if (ilPrzyrostow == 0)
                {
                    ilePretowSrodek = (ilPret - 2) / 3;
                    ilePretowPolaBoczne = ilePretowSrodek;
                }
                else if (ilPrzyrostow == 1)
                {
                    ilePretowSrodek = ((ilPret - 2) / 3) + 1;
                    // When the remainder is 1 the middle field takes the extra bar. Example: 18
                    // bars leaves 16, so the middle gets 6 and each side gets (16 - 6) / 2 = 5.
                    ilePretowPolaBoczne = ((ilPret - 2) - ilePretowSrodek) / 2;
                }
                else if (ilPrzyrostow == 2)
                {
                    ilePretowSrodek = (ilPret - 2) / 3;
                    // When the remainder is 2 both side fields take one extra bar. Example: 19
                    // bars leaves 17, so the middle gets 5 and each side gets 6.
                    ilePretowPolaBoczne = ilePretowSrodek + 1;
                }
                szerPola = o1bis + ilePretowPolaBoczne * rozstaw - DRamy / 2; //lewa szerokosc
                // The middle field spans one more spacing than it has bars, which takes it from
                // one dividing post to the next, less one post width.
                szerPola2 = (ilePretowSrodek + 1) * rozstaw - DRamy; //srodek szerokosc

                // The right field takes whatever is left, so the three fields and the two posts
                // add up to exactly So.
                szerPola3 = So - szerPola - szerPola2 - 2 * DRamy; //prawa szerokosc
                return;
            }
        }

        /// <summary>
        /// Metoda wykorzystujaca parametry liczone w metodzie LiczParametry do rysowania bramy
        /// </summary>
        /// <returns>Element Konstukcji z bramą</returns>
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemBP = new ElementKonstrukcji();

            DodajWartoscDoSlownikaZmienneElementy(elemBP, ZmienneElementy.RzeczywistaSzerokoscBP, this.So + this.Lc);

            // If the parameters fail the check, only a placeholder for individual design is drawn
            // and the usual geometry is skipped.
            if (!SprawdzPoprawnosc(ref elemBP))
            {
                elemBP.AddToListaPrymitywow(this.RysujDoIndywidualnegoOpracowania());
                return this.elemBP;
            }

            // The catch is only drawn with the front approach and a lock chosen. Its X offset
            // depends on the direction of opening.
            if (this.NajazdBP == Najazd.OdCzola && this.zamek != RodzajZamka.brak)
            {
                //rysujemy zaczep
                ChwytakBramyPS zaczep = new ChwytakBramyPS();
                zaczep.pktWstawienia = new Point(this.kierunekOtwieraniaBP == KierunekOtwieraniaBP.P ? this.PktStartBrama.X - 20 : this.PktStartBrama.X - 5, this.PktStartBrama.Y + this.H - this.Hk);
                zaczep.SzerChwytak = 25;
                zaczep.WysChwytak = 185;
                this.elemBP.AddToList(zaczep);
            }

            List<Poprzeczka> poprzeczkiLewa = new List<Poprzeczka>(); //dla sprawdzania kolizji pretow z poprzeczka

            // rysujemy slupek prowadzacy bramy
            ProfilRamy slup_prowadzacy = new ProfilNosny()
            {
                XWstaw = this.PktStartBrama.X,
                PrzekrojProfil = "180x80x.40",
                DlugoscProfil = this.Ln * wspKier,
                RysowacWypelnienie = true,
                SzerokoscProfil = this.Hn + this.Hd,
                YDolnejKrawedzi = this.PktStartBrama.Y + this.H
            };
            this.elemBP.AddToList(slup_prowadzacy);

            double dx1 = (double)(this.H - this.Hd - this.Hn) / this.Lprzeciwwaga;
            // The guide beam is cut short where the slanted brace meets the height of the profile
            // above the catch. dx1 is the rise per unit of run, so the vertical gap divided by dx1
            // gives the run to remove.
            double dlProfilu = ((this.Ln - this.DRamy) * wspKier) - (((this.PktStartBrama.Y + this.H - this.Hn - this.Hd) - (PktWstaw.Y + this.H / 2 + 150)) * wspKier) / dx1;

            // rysujemy poziomy profil w ramie prowadzacej (powyzej uchwytu zaczepowego)
            ProfilRamyPoziomy pionowy_ponad_zaczep = new ProfilRamyPoziomy()
            {
                XWstaw = this.PktStartBrama.X + this.DRamy * wspKier,
                YDolnejKrawedzi = PktWstaw.Y + this.H / 2 + 150,
                PrzekrojProfil = "80x20x1.5",
                RysowacWypelnienie = true,
                DlugoscProfil = dlProfilu,
                SzerokoscProfil = 80,
                CieciePrawo = SposobCieciaProfiliPoziomych.Gora,
                CieciePrawoWartosc = 80 * wspKier / dx1
            };
            this.elemBP.AddToList(pionowy_ponad_zaczep);

            // lewy slupek bramy z zaczepem

            ProfilRamy lewy_slupek_bramy = new ProfilCzolowy()
            {
                XWstaw = this.PktStartBrama.X,
                PrzekrojProfil = this.PrzekrojKonstrukcji,
                DlugoscProfil = this.Hc - this.Hd,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy * wspKier,
                YDolnejKrawedzi = this.PktStartBrama.Y + this.H - this.Hn - this.Hd
            };
            this.elemBP.AddToList(lewy_slupek_bramy);

            // zakonczenie na lewym slupku bramy
            ZakonczenieKsztaltownikowAluminium zakonczenie_g_left = new ZakonczenieKsztaltownikowAluminium()
            {
                pktWstawienia = new System.Windows.Point(this.PktStartBrama.X + wspKier * DRamy / 2, PktWstaw.Y + this.H - H1),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 4
            };

            this.elemBP.AddToList(zakonczenie_g_left);

            //wyliczenie z zrodlowej szerokosci bramy
            // prawy slupek bramy

            ProfilRamy prawy_slupek_bramy = new ProfilKoncowy()
            {
                XWstaw = this.PktStartBrama.X + (this.DRamy + (int)this.So) * wspKier, // DRamy + So
                PrzekrojProfil = this.PrzekrojKonstrukcji,
                DlugoscProfil = this.Hko,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy * wspKier,
                YDolnejKrawedzi = this.PktStartBrama.Y + this.H - this.Hn - this.Hd
            };
            //jesli zakonczenie zamkniete skorzystaj z ustawien DRAMY
            if (this.CzyZakonczenieZamkniete)
                prawy_slupek_bramy.DlugoscProfil -= 5 + DRamy;


            this.elemBP.AddToList(prawy_slupek_bramy);

            // zakonczenie
            ZakonczenieKsztaltownikowAluminium zakonczenie_g_right = new ZakonczenieKsztaltownikowAluminium()
            {
                pktWstawienia = new System.Windows.Point(this.PktStartBrama.X + (this.DRamy + (int)this.So) * wspKier + wspKier * DRamy / 2, PktWstaw.Y + this.H - H1),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 4,
            };

            // With a closed ending the right cap is not drawn, and the right post is shortened to
            // match.
            if (!this.CzyZakonczenieZamkniete)
                this.elemBP.AddToList(zakonczenie_g_right);

            //rysujemy naciag bramy
            ProfilRamy naciag_5 = new ProfilNaciag()
            {
                XWstaw = this.PktStartBrama.X + Ln * wspKier,
                PrzekrojProfil = this.PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = 40,
                YDolnejKrawedzi = this.PktStartBrama.Y + this.H - this.Hn - this.Hd,
                Xgora = this.PktStartBrama.X + (2 * this.DRamy + (int)this.So) * wspKier,
                Ygora = this.PktStartBrama.Y,
                katNaciag = this.KatNaciagRadiany,
                wspK = wspKier
            };
            this.elemBP.AddToList(naciag_5);

            //rysujemy ramki     
            double szerLuku = So;

            // With no arc, the rise of 0 leaves every bar at the full height from the frame.
            LukWzoru luk = CzyLuk ? new LukWzoru(150, szerLuku, H - Hn - Hd) : new LukWzoru(0, szerLuku, H - Hn - Hd);

            for (int i = 0; i < this.ilPret; i++)
            {
                double dlPret = 0;//długość pręta, zależy od wzoru 
                // LICZYMY DELTE
                double dw = 0;
                double wartoscDl = 0;

                double wartosc = 0;

                // Half of So rounded down is used as the reference point for the pattern delta.
                double srodekWypelnienia = (int)So / 2;
                double wartoscPreta = o1bis + i * rozstaw;//pozycja poczatkowa pretow
                wartoscDl = WyznaczDeltaDlaRysowaniaPretow(wartoscPreta, srodekWypelnienia, TypElementu.BramaPrzesuwna);

                // The position is measured from the middle of the gate, so the arc length is the
                // same for bars placed symmetrically.
                wartosc = ((szerLuku / 2) - o1bis - i * rozstaw) + wartoscDl;
                dlPret = luk.LiczDlugoscProfiluWPozycji(wartosc);
                // koniec liczenia delty
                ZakonczeniePreta zakonczPreta = new ZakonczeniePreta(new System.Windows.Point(PktStartBrama.X + wspKier * (this.DRamy + this.o1bis + i * rozstaw), PktWstaw.Y + this.H - this.Hn - this.Hd - dlPret))
                {
                    grot = Grot.AL,
                    szerokoscZaslepki = this.szerProfilWyp
                };
                zakonczPreta = zakonczPreta.WybierzZakonczeniePreta();

                KsztaltownikPionowy pret;
                // These bar indices stand where the field dividers go. They match
                // ktoryPretSrodkowy for two fields, and for three fields they come right after the
                // left group and right after the middle group.
                if ((ilePol == 2 && i == ktoryPretSrodkowy - 1) ||
                    (ilePol == 3 && (i == ilePretowPolaBoczne || i == ilePretowPolaBoczne + ilePretowSrodek + 1)))
                {
                    pret = new KsztaltownikPionowy()
                    {
                        DlugoscKszt = (this.H1 - this.wysPG) - this.Hn - this.Hd,
                        PoprzeczkiKolizyjne = poprzeczkiLewa,
                        RysowacWypelnienie = true,
                        SzerokoscKszt = DRamy * wspKier,
                        XWstaw = this.PktStartBrama.X + wspKier * (this.DRamy + this.o1bis + i * rozstaw),
                        YDolnejKrawedziKszt = this.PktWstaw.Y + this.H - this.Hn - this.Hd,
                        Przekroj = this.PrzekrojKonstrukcji
                    };

                    if (CzyZakonczenieZamkniete)
                        pret.DlugoscKszt -= DRamy;
                    KsztaltownikPionowy pret2 = new KsztaltownikPionowy()
                    {
                        DlugoscKszt = (dlPret - ((H1 - this.wysPG) - this.Hn - this.Hd)) - zakonczPreta.SkrocPretODlugosc(),
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp * wspKier,
                        XWstaw = this.PktStartBrama.X + wspKier * (this.DRamy + this.o1bis + i * rozstaw),
                        YDolnejKrawedziKszt = this.PktWstaw.Y + this.H - this.H1 + wysPG,
                        Przekroj = this.ProfilWypelnienia
                    };
                    // With a closed ending the upper piece is left out, and the divider stays a
                    // frame profile that is shortened by DRamy.
                    if (!CzyZakonczenieZamkniete)
                        this.elemBP.AddToList(pret2);
                }
                else
                {
                    pret = new KsztaltownikPionowy()
                    {
                        DlugoscKszt = dlPret - zakonczPreta.SkrocPretODlugosc(),
                        PoprzeczkiKolizyjne = poprzeczkiLewa,
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp * wspKier,
                        XWstaw = this.PktStartBrama.X + wspKier * (this.DRamy + this.o1bis + i * rozstaw),
                        YDolnejKrawedziKszt = this.PktWstaw.Y + this.H - this.Hn - this.Hd,
                        Przekroj = this.ProfilWypelnienia
                    };

                    // With a closed ending, plain bars are shortened by the top frame profile and
                    // a 5 gap.
                    if (CzyZakonczenieZamkniete)
                        pret.DlugoscKszt -= DRamy + 5;
                }

                this.elemBP.AddToList(pret);
                this.elemBP.AddToList(zakonczPreta);
            }

            #region bykozamek
            if (CzyRysowacZamekKlamkaBramyPrzesuwnej())
            {
                // rysowanie bykoZamka
                Zamek bykoZamka = new Zamek()
                {
                    czyElektrozaczep = this.CzyElektrozaczep,
                    rodzajKlamki = this.klamka,
                    rodzajZamka = this.zamek,
                    zamekPoPrawej = wspKier == 1 ? false : true,
                    pktWstawienia = new System.Windows.Point(PktStartBrama.X + wspKier * DRamy, this.PktWstaw.Y + this.H - Hk),
                    ZamekBramyPrzesuwnej = true
                };
                this.elemBP.AddToList(bykoZamka);
            }
            #endregion

            #region rysowanie skrzynki
            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                double DostosowaneY = PktWstaw.Y + wysPG + DRamy;
                double DostosowaneX = WyznaczXPolozeniaSkrzynka(PktStartBrama.X + wspKier * DRamy, (skrzynka as SkrzynkaNaListy).GetSzerokoscSkrzynki, this.So, RodzajWzoru.pionowy);


                if (CzyZakonczenieZamkniete)
                {
                    // With a closed ending, the mailbox height is taken from fixed bands of H. For
                    // H of 1500 or less, the default under the catch is kept.
                    if (H > 1500 && H <= 1600)
                        DostosowaneY = PktWstaw.Y + this.H - 1450;
                    else if (H > 1600 && H <= 1800)
                        DostosowaneY = PktWstaw.Y + DRamy + wysPG2 + 5;
                    else if (H > 1800)
                        DostosowaneY = PktWstaw.Y + this.H - 1450;
                }

                skrzynka.pktWstawienia = new Point(DostosowaneX, DostosowaneY);/*dostosowane y i x*/
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                this.elemBP.AddToList(skrzynka);
            }
            #endregion

            return this.elemBP;
        }
    }
}
