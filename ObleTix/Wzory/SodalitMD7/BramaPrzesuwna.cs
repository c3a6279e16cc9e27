/*
 * Works out the geometry of a sliding gate from parameters decoded out of XML, then builds its
 * drawing as a list of construction elements. The constructor runs the calculation steps in a
 * fixed order, and each step reads fields written by the one before. The steps set the profiles
 * and heights, count the vertical bars across the drawing width So, choose one to three fields
 * from the length L, and split So into field widths. GetElementKonstrukcji then uses those shared
 * values to place the beam, roof, posts, brace, bars and the optional catcher, lock and mailbox.
 * Every horizontal offset is multiplied by wspKier.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Poprzeczki;
using ObleTix.Konstrukcje.Wypelnienie;
using System;
using System.Collections.Generic;
using System.Windows;

namespace ObleTix.Wzory.SodalitMD7
{
    /// <summary>
    /// Most values written here, such as So, DRamy, ilPret or o1bis, are not declared in this
    /// class; the drawing code below reads them back.
    /// </summary>
    class BramaPrzesuwna : SodalitMD7Main
    {
        /// <summary>
        /// Recreated on every GetElementKonstrukcji call, so each call returns a fresh element.
        /// </summary>
        private ElementKonstrukcji elemBP = null;
        /// <summary>
        /// Cached result of the lock/handle check, passed to the width and start-point helpers so
        /// both use the same answer.
        /// </summary>
        private bool BramaZKlamka;
        /// <summary>
        /// Widths of the second and third field. They stay 0 when the gate has fewer fields.
        /// </summary>
        private double szerPola2 = 0;
        private double szerPola3 = 0;
        /// <summary>
        /// Bar counts for the three-field layout: bars in the middle field and bars in each side
        /// field, with the two divider bars not counted.
        /// </summary>
        private int ilePretowSrodek = 0;
        private int ilePretowPolaBoczne = 0;
        /// <summary>
        /// 1-based index of the bar that divides a two-field gate.
        /// </summary>
        private int ktoryPretSrodkowy = 0;
        /// <summary>
        /// +1 for opening direction P, otherwise −1. Every X offset and width is multiplied by it,
        /// so the gate is drawn to the right or left of PktStartBrama.X.
        /// </summary>
        private int wspKier = 1;
        #region Constructors
        public BramaPrzesuwna(object xml)
        {
            // The order is required: PoliczPrety needs So from LiczParametry, and
            // PoliczSzerokoscPol needs ilPret, o1bis and ilePol from the two calls before it.
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczPrety();
            PoliczIloscPol();
            PoliczSzerokoscPol();
        }
        #endregion
        #region Metody
        /// <summary>
        /// Metoda licząca parametry konstrukcyjne bramy przesuwnej
        /// </summary>
        private void LiczParametry()
        {
            // Profile sizes are fixed for this pattern; DRamy (60) is reused below as the frame
            // profile width in nearly every offset.
            typMontazuFurtkaBrama = TypMontazuFurtkaBrama.zawiasyTrzpieniowe;
            szerProfilWyp = 40;
            ProfilWypelnienia = "40x60x1.5";
            DRamy = 60;
            ProfilPoprzeczki = "60x60x2.0";
            PrzekrojKonstrukcji = "60x60x2.0";
            rozstaw = 100;
            H1 = H; // Wysokosc ramy
            BramaZKlamka = CzyRysowacZamekKlamkaBramyPrzesuwnej();
            Lc = DRamy; // Szerokosc poczatkowa slupka czolowego

            // So is the width across which the bars are spread. It must exist before the
            // counterweight length and the bar count, which both depend on it.
            So = WyznaczSzerokoscRysowaniaBramaPrzesuwna(L, Lc, BramaZKlamka, NajazdBP.ToString());
            Lprzeciwwaga = WyznaczDlugoscPrzeciwwagi((int)So, Wzor, true, "");
            PktStartBrama = WyznaczPunktStartowyBramaPrzesuwna(Lc, DRamy, BramaZKlamka);

            Hn = 80; // wysokosc rygla górnego i wysokości otworu prowadzącego kółko konstrukcji nośnej
            Ln = PoliczCalkowitaDlugoscBramyPrzesuwnej(true, "");
            Ld = Ln - DRamy;
            Hd = 100; //Wysokosc wneki
            Hc = H1 - Hn; // wysokosc slupka czolowego
            Hko = H1 - Hn - Hd; // Wysokosc slupka przeciwnego
            Lz = 200; //Dlugosc zaczepu zaslepki
            wysPG = 150; //Wysokosc uchwytu rownoleglego górnego
            wysPD = 100 + DRamy; // Wysokosc uchwytu na czesci przeciwnej
            wysPG2 = WariantAgat == WariantWypelnieniaAgat.v15_15 ? 235 : 250;

            // Lock height Hk is 1030 for gates of 1380 and up; lower gates lose the shortfall,
            // e.g. H = 1200 gives 1030 − 180 = 850.
            if (H < 1380)
                Hk = 1030 - (1380 - H1);
            else
                Hk = 1030;

            Hp = H + 100;


            // A driven gate always gets the 140 guide post; without a drive it is 100 unless L is
            // at least 4500.
            if (NapedBramy == RodzajNapeduBramy.Naped)
            {
                PrzekrojSlupaProwadzacego = "140x140";
                Lp = 140;
            }
            else
            {
                PrzekrojSlupaProwadzacego = "100x100";
                Lp = 100;

                if (this.L >= 4500)
                {
                    PrzekrojSlupaProwadzacego = "140x140";
                    Lp = 140;
                }
            }
            
            if (kierunekOtwieraniaBP == KierunekOtwieraniaBP.P)
                wspKier = 1;
            else
                wspKier = -1;

            // Hm is the frame height left above the beam and recess. The brace angle is atan(Hm /
            // Lprzeciwwaga), e.g. 1000 over 1000 gives 45°.
            double Hm = H - Hd - Hn;
            KatNaciagRadiany = Math.Atan(Hm / Lprzeciwwaga);
            KatNaciagStopnie = MathUtils.RadianyNaStopnie(this.KatNaciagRadiany);
        }
        /// <summary>
        /// Metoda wyliczająca ilości prętów
        /// </summary>
        public void PoliczPrety()
        {
            // One bar per full 100 of So minus one, plus one more when the remainder is at least
            // 60. E.g. So = 1870 gives 18 − 1 = 17, and remainder 70 makes it 18.
            ilPret = (int)(So / 100) - 1;
            if (So % 100 >= 60) // gdy wypada pol pretka to dajemy wiecej
                ilPret++;
            
            // Centres the bar run in So: with 18 bars, (1870 − 17·100) / 2 = 85, so the bars sit
            // from 85 to 1785 with 85 spare at each end.
            o1bis = (So - (ilPret - 1) * rozstaw) / 2; // srodek
        }
        /// <summary>
        /// Metoda wyliczająca ilość pól
        /// </summary>
        public void PoliczIloscPol()
        {
            // One field below 4500, two for 4500 up to 5000, three from 5000.
            ilePol = 1;
            if (L >= 4500 && L < 5000)
            {
                ilePol = 2;
                return;
            }
            if(L>=5000)
            {
                ilePol = 3;
            }
        }
        /// <summary>
        /// Metoda wyliczająca szerkość pół
        /// </summary>
        public void PoliczSzerokoscPol()
        {
            if (ilePol == 1)
            {
                // A single field spans the whole of So, truncated to a whole number.
                szerPola = (int)So;
                return;
            }
            if(ilePol == 2)
            {
                // Picks the dividing bar: 17 bars gives bar 9, the exact middle; 18 bars gives bar
                // 10, one past the centre.
                if (ilPret % 2 != 0)
                    ktoryPretSrodkowy = (ilPret + 1) / 2;
                else
                    ktoryPretSrodkowy = (ilPret / 2) + 1;
                // The first field runs from the start to the divider's centre minus half a frame
                // profile. E.g. o1bis 85 and bar 10 give 85 + 900 − 30 = 955; the second field
                // takes what is left after one more frame width.
                szerPola = o1bis + (ktoryPretSrodkowy-1) * rozstaw - DRamy / 2;
                szerPola2 = So - szerPola - DRamy;
                return;
            }
            if(ilePol==3)
            {
                // Two bars become dividers and the rest are split in thirds. Remainder 1 goes to
                // the middle and remainder 2 to the sides: 18 bars gives sides 5, middle 6
                // (5+1+6+1+5), and 19 bars gives sides 6, middle 5.
                int r = (ilPret-2)%3;
                if(r==0)
                {
                    ilePretowSrodek = (ilPret - 2) / 3;
                    ilePretowPolaBoczne = ilePretowSrodek;
                }
                else if(r==1)
                {
                    ilePretowSrodek = (ilPret - 2) / 3 + 1;
                    ilePretowPolaBoczne = (ilPret - 2 - ilePretowSrodek) / 2;
                }
                else if(r==2)
                {
                    ilePretowSrodek = (ilPret - 2) / 3;
                    ilePretowPolaBoczne = ilePretowSrodek + 1;
                }
                // The first divider has 0-based index ilePretowPolaBoczne, so it sits at o1bis +
                // ilePretowPolaBoczne·rozstaw, which is the same index the bar loop tests.
                szerPola = o1bis + ilePretowPolaBoczne * rozstaw - DRamy / 2;
                // The middle field spans ilePretowSrodek + 1 spacings between the two divider
                // centres, minus one frame width; the third field gets the remainder of So.
                szerPola2 = (ilePretowSrodek+1) * rozstaw - DRamy; // ponieważ srodkowych pretow moze byc od 1 do ..
                szerPola3 = So - szerPola - szerPola2 - 2*DRamy;
            }
        }
        /// <summary>
        /// Metoda rysujaca brame przesuwna
        /// </summary>
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemBP = new ElementKonstrukcji();
            // The real width So + Lc is recorded before the validity check, so it is stored even
            // for a gate that fails it.
            DodajWartoscDoSlownikaZmienneElementy(elemBP, ZmienneElementy.RzeczywistaSzerokoscBP, (So + Lc));

            // When the check fails, only the individual-design drawing is added and the method
            // returns early with none of the construction.
            if (!SprawdzPoprawnosc(ref elemBP))
            {
                elemBP.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemBP;
            }
            // The catcher is added only for the front approach when a lock is chosen. Its X
            // offset depends on the opening direction.
            if (NajazdBP == Najazd.OdCzola && zamek != RodzajZamka.brak)
            {
                ChwytakBramyPS el1 = new ChwytakBramyPS()
                {
                    pktWstawienia = new Point(
                    kierunekOtwieraniaBP == KierunekOtwieraniaBP.P ? PktStartBrama.X - 20 : PktStartBrama.X - 5,
                    PktStartBrama.Y + H - Hk),
                    SzerChwytak = 25,
                    WysChwytak = 185
                };
                elemBP.AddToList(el1);
            }


            List<Poprzeczka> PoprzeczkiWBramie = new List<Poprzeczka>();

            #region Slupek czolowy [Profil RAMY]

            // The carrying beam runs the full length Ln in the opening direction; it is Hn + Hd
            // tall and its bottom edge is at the gate bottom, since Y grows downward.
            ObleTix.Konstrukcje.Rama.ProfilRamy slup1 = new ProfilNosny()
            {
                XWstaw = PktStartBrama.X,
                PrzekrojProfil = "180x80x.40",
                DlugoscProfil = Ln*wspKier,
                RysowacWypelnienie = true,
                SzerokoscProfil = Hn + Hd,
                YDolnejKrawedzi = PktStartBrama.Y + H,
            };

            elemBP.AddToList(slup1);

            #endregion

            #region Daszek [Profil RAMY]

            double katNachylenia = (H- Hd - Hn) / Lprzeciwwaga;
            double pozPoczUkosu = (PktStartBrama.X + Lp);
            // The beam length minus the horizontal run the brace slope covers over the vertical
            // gap between the roof and the post tops. This makes the roof stop where it meets the
            // brace; both terms carry wspKier, so the sign follows the direction.
            double dlugoscDaszka = ((Ln - DRamy)*wspKier) - ((((PktStartBrama.Y + H - Hn - Hd) - (PktWstaw.Y + H / 2 + 150)))* wspKier / katNachylenia);

            ObleTix.Konstrukcje.Rama.ProfilRamyPoziomy slup2 = new ProfilRamyPoziomy()
            {
                XWstaw = PktStartBrama.X + (DRamy*wspKier),
                YDolnejKrawedzi = PktWstaw.Y + H / 2 + 150,
                PrzekrojProfil = "80x20x1.5",
                RysowacWypelnienie = true,
                DlugoscProfil = dlugoscDaszka,
                SzerokoscProfil = 80,
                CieciePrawo = SposobCieciaProfiliPoziomych.Gora,
                CieciePrawoWartosc = 80 * wspKier / katNachylenia
                
            };
            elemBP.AddToList(slup2);

            #endregion

            #region Slupek przedni [Profil RAMY]

            // The front post stands on top of the beam and recess and rises Hc − Hd, which equals
            // H − Hn − Hd.
            ObleTix.Konstrukcje.Rama.ProfilRamy slup3 = new ProfilCzolowy()
            {
                XWstaw = PktStartBrama.X,
                PrzekrojProfil = PrzekrojKonstrukcji,
                DlugoscProfil = Hc - Hd,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy*wspKier,
                YDolnejKrawedzi = (PktStartBrama.Y + H) - Hn - Hd
            };
            elemBP.AddToList(slup3);

            #endregion

            #region Zakonczenie

            ZakonczenieKsztaltownikowAluminium zakonczenie1 = new ZakonczenieKsztaltownikowAluminium()
            {
                pktWstawienia = new Point(PktStartBrama.X + ((double)DRamy*wspKier / 2), PktWstaw.Y + H - H1),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 4
            };
            elemBP.AddToList(zakonczenie1);

            #endregion

            #region Slupek przeciwny [Profil RAMY]

            ObleTix.Konstrukcje.Rama.ProfilRamy slup4 = new ProfilKoncowy()
            {
                XWstaw = PktStartBrama.X + ((DRamy + (int)So))*wspKier,
                PrzekrojProfil = PrzekrojKonstrukcji,
                DlugoscProfil = Hko ,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy*wspKier,
                YDolnejKrawedzi = (PktStartBrama.Y + H) - Hn - Hd
            };
            if (CzyZakonczenieZamkniete)
            {
                slup4.DlugoscProfil -= 5 + DRamy;
            }
            elemBP.AddToList(slup4);

            #endregion

            #region Zakonczenie
            ZakonczenieKsztaltownikowAluminium zakonczenie2 = new ZakonczenieKsztaltownikowAluminium()
            {
                pktWstawienia = new Point(PktStartBrama.X + ((DRamy + (int)So)) * wspKier + (double)DRamy * wspKier / 2, PktWstaw.Y + H - H1),
                SzerokoscZakonczenia = DRamy,
                WysokoscZakonczenia = 4
            };
            if(!CzyZakonczenieZamkniete)
                elemBP.AddToList(zakonczenie2);
            #endregion

            #region Naciagi [Profil RAMY]

            // The brace runs from the far end of the beam (Ln) up to the top outer edge of the end
            // post (2·DRamy + So), using the angle from LiczParametry.
            ObleTix.Konstrukcje.Rama.ProfilRamy naciag = new ProfilNaciag()
            {
                XWstaw = PktStartBrama.X + (Ln * wspKier),
                PrzekrojProfil = PrzekrojKonstrukcji,
                RysowacWypelnienie = true,
                SzerokoscProfil = 40,
                YDolnejKrawedzi = PktStartBrama.Y + H - Hn - Hd,
                Xgora = PktStartBrama.X + (2 * DRamy + (int)So) * wspKier,
                Ygora = PktStartBrama.Y,
                katNaciag = KatNaciagRadiany,
                wspK = wspKier
            };
            elemBP.AddToList(naciag);

            #endregion

            /* ---------- Rysowanie pretow -------------- */
            double dlPret = 0;
            double po = 0;

            double odleglosc = So;
            LukWzoru lukWzoru;
            // With an arc, bar heights follow a 150 rise over So; otherwise every bar gets the
            // flat height H − Hn − Hd.
            if (CzyLuk == true)
                lukWzoru = new LukWzoru(150, odleglosc, H - Hn - Hd);
            else
                lukWzoru = new LukWzoru(0, odleglosc, H - Hn - Hd);

            for (int i = 0; i < ilPret; i++)
            {
                double wyk = 0;
                double roznica = 0;
                po = 0;
                double srodekWypelnienia = (int)So / 2;
                double lewaKrawedz = o1bis + i * rozstaw;
                roznica = WyznaczDeltaDlaRysowaniaPretow(lewaKrawedz, srodekWypelnienia, TypElementu.BramaPrzesuwna);
                // wyk is the bar's distance from the centre of So, corrected by the helper's
                // delta. The arc turns it into that bar's length.
                wyk = (odleglosc / 2) - o1bis - (i * rozstaw) + roznica;
                dlPret = lukWzoru.LiczDlugoscProfiluWPozycji(wyk);

                // The bar cap sits at the top of the bar, its bottom Y minus dlPret.
                ZakonczeniePreta zakPretu = new ZakonczeniePreta(new Point(PktStartBrama.X + wspKier * (DRamy + o1bis + (i * rozstaw)),
                    PktWstaw.Y + H - Hn - Hd - dlPret))
                {
                    grot = Grot.AL,
                    szerokoscZaslepki = (int)szerProfilWyp
                };
                zakPretu = zakPretu.WybierzZakonczeniePreta();

                KsztaltownikPionowy wyp1;
                // Divider bars are drawn as a frame profile up to wysPG below the top, with a
                // short infill bar above it that is left out for a closed ending. All other bars
                // are single infill profiles.
                if ((ilePol == 2 && i == ktoryPretSrodkowy - 1)||(ilePol==3 && (i == ilePretowPolaBoczne || i == ilePretowPolaBoczne + ilePretowSrodek + 1)))
                {
                    wyp1 = new KsztaltownikPionowy()
                    {
                        DlugoscKszt = (H1 - wysPG - Hn - Hd),
                        PoprzeczkiKolizyjne = PoprzeczkiWBramie,
                        RysowacWypelnienie = true,
                        SzerokoscKszt = DRamy * wspKier,
                        XWstaw = PktStartBrama.X + wspKier * (DRamy + o1bis + (i * rozstaw)),
                        YDolnejKrawedziKszt = PktWstaw.Y + H - Hn - Hd,
                        Przekroj = PrzekrojKonstrukcji
                    };
                    if (CzyZakonczenieZamkniete)
                    {
                        wyp1.DlugoscKszt -= DRamy;
                    }
                    KsztaltownikPionowy wyp2 = new KsztaltownikPionowy()
                    {
                        DlugoscKszt = dlPret - (H1 - wysPG - Hn - Hd) - zakPretu.SkrocPretODlugosc(),
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp * wspKier,
                        XWstaw = PktStartBrama.X + wspKier * (DRamy + o1bis + (i * rozstaw)),
                        YDolnejKrawedziKszt = PktWstaw.Y + H - H1 + wysPG,
                        Przekroj = ProfilWypelnienia
                    };
                    if (!CzyZakonczenieZamkniete)
                        elemBP.AddToList(wyp2);
                }
                else
                {
                    
                    wyp1 = new KsztaltownikPionowy()
                    {
                        DlugoscKszt = (dlPret - zakPretu.SkrocPretODlugosc()),
                        PoprzeczkiKolizyjne = PoprzeczkiWBramie,
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp*wspKier,
                        XWstaw = PktStartBrama.X + wspKier * (DRamy + o1bis + (i * rozstaw)),
                        YDolnejKrawedziKszt = PktWstaw.Y + H - Hn - Hd,
                        Przekroj = ProfilWypelnienia
                    };
                    if(CzyZakonczenieZamkniete)
                    {
                        // A closed ending shortens ordinary bars by DRamy + 5, where divider frame
                        // profiles lose only DRamy.
                        wyp1.DlugoscKszt -= DRamy+5;
                    }
                    
                }
                elemBP.AddToList(wyp1);
                elemBP.AddToList(zakPretu);
            }


            #region Zamek
            // The lock sits Hk above the gate bottom, on the right side when wspKier is −1.
            if (CzyRysowacZamekKlamkaBramyPrzesuwnej())
            {
                Zamek zamki = new Zamek()
                {
                    czyElektrozaczep = CzyElektrozaczep,
                    rodzajKlamki = klamka,
                    rodzajZamka = zamek,
                    zamekPoPrawej = wspKier == 1 ? false : true,
                    pktWstawienia = new Point(PktStartBrama.X + DRamy * wspKier, PktWstaw.Y + H - Hk),
                    ZamekBramyPrzesuwnej = true
                };
                elemBP.AddToList(zamki);
            }
            #endregion
            #region Skrzynka
            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy sl = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                // By default the mailbox sits wysPG + DRamy below the top edge.
                double WysPoz = PktWstaw.Y + wysPG + DRamy;
                double Xpoz = WyznaczXPolozeniaSkrzynka(
                    PktStartBrama.X + wspKier * DRamy,
                    sl.GetSzerokoscSkrzynki,
                    So,
                    RodzajWzoru.pionowy);
                // With a closed ending the height goes by bands of H. Gates over 1500 up to 1600,
                // and gates over 1800, put it 1450 above the bottom; 1600 to 1800 uses DRamy +
                // wysPG2 + 5 below the top; 1500 and under keep the default.
                if(CzyZakonczenieZamkniete)
                {
                    if (H > 1500 && H <= 1600)
                        WysPoz = PktWstaw.Y + H - 1450;
                    else if (H > 1600 && H <= 1800)
                        WysPoz = PktWstaw.Y + DRamy + wysPG2 + 5;
                    else if (H > 1800)
                        WysPoz = PktWstaw.Y + H - 1450;
                }
                sl.pktWstawienia = new Point(Xpoz, WysPoz);
                sl.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemBP.AddToList(sl);
            }
            #endregion
            return elemBP;
        }
        #endregion
    }
}
