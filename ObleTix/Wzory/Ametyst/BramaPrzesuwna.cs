/*
 * Builds the drawing model of a sliding gate. The constructor reads parameters from the XML object
 * and derives frame dimensions. It chooses one, two or three infill fields from the length L,
 * distributes bars across the drawn infill width So, then splits So into field widths. These steps
 * must stay in order: bar placement needs ilePol and So, and field widths need the bar count,
 * spacing and end offset. GetElementKonstrukcji reads this shared state to emit the frame, rails,
 * bars, reinforcing posts and optional catcher, lock and mailbox. Horizontal offsets and lengths
 * are multiplied by wspKier, so the same code draws either opening direction.
 */
using netDxf.Entities;
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Poprzeczki;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using ObleTix.Wzory.Ametyst;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Xml.Linq;

namespace ObleTix.Wzory.Ametyst
{
    internal class BramaPrzesuwna : AmetystMain
    {
        /// <summary>
        /// Direction multiplier: 1 for opening direction P, -1 otherwise. Horizontal offsets and
        /// lengths in the drawing are multiplied by it to mirror the gate.
        /// </summary>
        private int wspKier = 1;
        private ElementKonstrukcji elemBP;
        /// <summary>
        /// Cached lock/handle flag, used when computing So and the start point;
        /// GetElementKonstrukcji calls CzyRysowacZamekKlamkaBramyPrzesuwnej again instead of
        /// reading it.
        /// </summary>
        private bool BramaZKlamka;
        /// <summary>
        /// Widths of the second and third infill fields, written by PoliczSzerokoscPol only when
        /// ilePol is 2 or 3.
        /// </summary>
        private double szerPola2;
        private double szerPola3;
        /// <summary>
        /// For three fields, the bar counts of the middle field and of the left field; they place
        /// the two posts at loop indices ilePretowPolaBoczne and ilePretowPolaBoczne +
        /// ilePretowSrodek + 1.
        /// </summary>
        private int ilePretowSrodek;
        private int ilePretowPolaBoczne;
        /// <summary>
        /// 1-based index of the bar replaced by the reinforcing post when ilePol is 2; the drawing
        /// loop compares it as ktoryPretSrodkowy - 1.
        /// </summary>
        private int ktoryPretSrodkowy;
        /// <summary>
        /// Extra gap from RozmieszczeniePretow, added on both sides of each reinforcing post.
        /// </summary>
        private double dodatkowy_odstep_do_srodkowego_preta;

        public BramaPrzesuwna(Object xml)
        {
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczIloscPol();
            PoliczPrety();
            PoliczSzerokoscPol();
        }

        private void LiczParametry()
        {
            szerProfilWyp = 15;
            // Short bars reach half the straight height, with the arc excluded first; e.g. H 1800
            // and wysLuku 150 give 825.
            DlugoscPretowKrotkichBezGrota = CzyLuk ? (H - wysLuku) / 2 : H / 2;
            ProfilWypelnienia = "15x15";

            // Starting spacing and the allowed range for the distance from the inner frame edge to
            // the first bar axis; PoliczPrety may replace rozstaw.
            rozstaw = 75;
            o1_ZakresMin = 50;
            o1_ZakresMax = 75;

            // H1 is the height of the straight, non-arched part; most vertical dimensions below
            // derive from it.
            if (CzyLuk)
            {
                H1 = H - wysLuku;
            }
            else
            {
                H1 = H;
            }
            // Lock/handle presence affects both So and the start point, so it is evaluated before
            // them.
            BramaZKlamka = CzyRysowacZamekKlamkaBramyPrzesuwnej();
            WyznaczPrzekrojKonstrukcjiBramaPrzesuwnaNOF_Pionowe();
            So = WyznaczSzerokoscRysowaniaBramaPrzesuwna(L, Lc, BramaZKlamka, NajazdBP.ToString());
            Lprzeciwwaga = WyznaczDlugoscPrzeciwwagi((int)So, Wzor, false, "");
            PktStartBrama = WyznaczPunktStartowyBramaPrzesuwna(Lc, DRamy, BramaZKlamka);
            ProfilPoprzeczkaDodatkowa = PrzekrojKonstrukcji;
            DPoprzeczkaDodatkowa = DRamy;
            // Hn is the carrier profile height and Ln the total length including the
            // counterweight; the bottom rail (Hd = DRamy) starts one frame depth in, so its length
            // Ld is Ln - DRamy.
            Hn = 80;
            Ln = PoliczCalkowitaDlugoscBramyPrzesuwnej(false, "");
            Ld = Ln - DRamy;
            Hd = DRamy;
            // Hc is the front post height above the carrier, Hko the rear post height above the
            // bottom rail.
            Hc = H1 - Hn;
            Hko = H1 - Hn - Hd;
            Lz = 200;
            wysPG = 150;
            wysPD = 100 + DRamy;
            // Height of the middle rail above the bottom rail. Without a decorative reference
            // height it is the short bar length minus 150, Hn and Hd; otherwise it comes from
            // LiczPolozeniePoprzeczki, measured down from H1.
            wysPSr = wysPrzesloOdniesieniaElementOzdobny == 0 ? DlugoscPretowKrotkichBezGrota - 150 - Hn - Hd : H1 - LiczPolozeniePoprzeczki() - Hn - Hd;

            // Handle height above the bottom edge is 1030, lowered one-for-one when H1 is below
            // 1380; e.g. H1 1200 gives Hk 850.
            if (H1 < 1380)
            {
                Hk = 1030 - (1380 - H1);
            }
            else
            {
                Hk = 1030;
            }

            Hp = H + 100;

            // The guide post section and its width Lp grow from 80 to 140 when a drive is fitted.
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

            // oblicz nachylenie
            double przeciwprostokatna_trojkta = H1 - wysPG - (2 * DRamy) - Hn;
            // Brace angle is the arctangent of the vertical span H1 - wysPG - 2*DRamy - Hn over
            // the counterweight length; e.g. H1 1500 and DRamy 40 give 1190, so a 1190
            // counterweight yields 45 degrees.
            KatNaciagRadiany = Math.Atan(przeciwprostokatna_trojkta / Lprzeciwwaga);
            KatNaciagStopnie = MathUtils.RadianyNaStopnie(KatNaciagRadiany);
        }

        public void PoliczPrety()
        {
            // Bar layout is delegated to RozmieszczeniePretow with bar width 15, reinforcement
            // width 40 and spacing kept within 73..77 around 75. A wider gap is allowed at middle
            // bars, and the drawing loop applies it through dodatkowy_odstep_do_srodkowego_preta.
            RozmieszczeniePretow obliczPrety = new RozmieszczeniePretow()
            {
                So = this.So,
                szerokoscPreta = this.szerProfilWyp,
                szerokoscPretaWzmocnieniowego = 40,
                o1_ZakresMin = o1_ZakresMin,
                o1_ZakresMax = o1_ZakresMax,
                rozstawKsiazkowy = 75,
                rozstawKsiazkowyMax = 77,
                rozstawKsiazkowyMin = 73,
                dopuszczamySzerszyRozstawNaSrodkowymPrecie = true,
                ilePol = this.ilePol,
                ileElementowOzdobnych = 0,
                wymuszonaLiczbaPretow = RozmieszczeniePretow.WymuszonaLiczbaPretow.dowolna,
                typElementu = RozmieszczeniePretow.TypElementu.bramaP
            };

            obliczPrety.Policz();

            // Results overwrite the defaults from LiczParametry; o1 and o1bis are distances from
            // the inner frame edges to the first and last bar axes, and the drawing loop starts
            // from o1bis.
            this.ilPret = obliczPrety.iloscPretow;
            this.rozstaw = obliczPrety.rozstaw;
            this.dodatkowy_odstep_do_srodkowego_preta = obliczPrety.dodatkoweRozsuniecieNaSrodkowymPrecie;
            this.o1 = obliczPrety.odlegloscDoOsiPierszegoPreta;
            this.o1bis = obliczPrety.odlegloscDoOsiOstatniegoPreta;
        }

        /// <summary>
        /// Spacing search for a fixed bar count: it centres the bars so o1 falls within
        /// o1_ZakresMin..o1_ZakresMax, moving rozstaw one unit at a time. On success o1bis equals
        /// o1; on failure ilPret becomes 0 and rozstaw keeps the last value tried.
        /// </summary>
        public void PoliczRozstaw()
        {
            double? o1 = null;
            bool spełnilemWarunek = false;
            // Example: So 1000, 13 bars and spacing 75 give (1000 - 900) / 2 = 50, already in
            // range.
            this.o1 = Math.Round((So - ((ilPret - 1) * rozstaw)) / 2, 2);
            if (this.o1 >= o1_ZakresMin && this.o1 <= o1_ZakresMax)
            {
                spełnilemWarunek = true;
            }
            if (!spełnilemWarunek && this.o1 > o1_ZakresMax)
            {
                // The check precedes the increment, so the last spacing tried is 78; e.g. So 1100
                // with 13 bars yields 94, 88 and 82 for 76..78, and the search fails.
                while (rozstaw <= 77)
                {
                    rozstaw = rozstaw + 1;
                    o1 = Math.Round((So - ((ilPret - 1) * rozstaw)) / 2, 2);
                    if (o1 >= o1_ZakresMin && o1 <= o1_ZakresMax)
                    {
                        spełnilemWarunek = true;
                        this.o1 = (double)o1;
                        break;
                    }
                }
            }
            // A failed upward search leaves this.o1 above the maximum, so this block runs only
            // when the initial offset was below the minimum.
            if (!spełnilemWarunek && this.o1 < o1_ZakresMin)
            {
                // Mirror of the upward search; the last spacing tried is 72.
                while (rozstaw >= 73)
                {
                    rozstaw = rozstaw - 1;
                    o1 = Math.Round((So - ((ilPret - 1) * rozstaw)) / 2, 2);
                    if (o1 >= o1_ZakresMin && o1 <= o1_ZakresMax)
                    {
                        spełnilemWarunek = true;
                        this.o1 = (double)o1;
                        break;
                    }
                }
            }
            if (spełnilemWarunek)
            {
                this.o1bis = this.o1;
            }
            if (!spełnilemWarunek)
            {
                this.ilPret = 0;
            }
        }

        /// <summary>
        /// Field count from the gate length: below 4500 one field, 4500..4999 two, 5000 and above
        /// three.
        /// </summary>
        public void PoliczIloscPol()
        {
            ilePol = 1;
            if (L >= 4500 && L < 5000)
            {
                ilePol = 2;
                return;
            }
            if (L >= 5000)
            {
                ilePol = 3;
                return;
            }
        }

        /// <summary>
        /// Splits So into field widths separated by posts of width DRamy and records which bars
        /// become posts; it needs ilPret, rozstaw and o1bis from PoliczPrety.
        /// </summary>
        public void PoliczSzerokoscPol()
        {
            if (ilePol == 1)
            {
                // A single field spans the whole drawn width, truncated to an integer.
                szerPola = (int)So;
                return;
            }
            if (ilePol == 2)
            {
                // Takes the bar just past the middle, e.g. 13 bars give 7 and 14 bars give 8.
                if (ilPret % 2 != 0)
                {
                    ktoryPretSrodkowy = (ilPret + 1) / 2;
                }
                else
                {
                    ktoryPretSrodkowy = ilPret / 2 + 1;
                }
                
                // The index is forced even so the post lands on an odd loop index, where tall bars
                // are drawn; 13 bars thus give bar 6.
                if (ktoryPretSrodkowy % 2 != 0)
                {
                    ktoryPretSrodkowy = ktoryPretSrodkowy - 1;
                }
                // The first field ends half a post before the post axis; e.g. o1bis 60, bar 6,
                // spacing 75 and DRamy 40 give 60 + 375 - 20 = 415, and with So 1000 the second
                // field is 1000 - 415 - 40 = 545.
                szerPola = o1bis + (ktoryPretSrodkowy - 1) * rozstaw - DRamy / 2;
                szerPola2 = So - szerPola - DRamy; 
                return;
            }
            if (ilePol == 3)
            {
                // Bars are split by the remainder of (ilPret - 2) / 3, the 2 being the posts, and
                // by parity. Each branch sets the left and middle counts, and the right field
                // takes the rest; e.g. 17 bars (remainder 0, odd) give 5 and 5, with posts at loop
                // indices 5 and 11.
                int reszta = (ilPret - 2) % 3;
                bool parzyste = ilPret % 2 == 0;

                if (reszta == 0)
                {
                    if (!parzyste)
                    {
                        ilePretowSrodek = (ilPret - 2) / 3;
                        ilePretowPolaBoczne = ilePretowSrodek;
                    }
                    else if (parzyste)
                    {
                        // Example: 20 bars give 9 in the middle and 5 on the left, leaving 4 on
                        // the right, with posts at indices 5 and 15.
                        ilePretowSrodek = ((ilPret - 2) / 3) + 3 ;
                        ilePretowPolaBoczne = ilePretowSrodek - 4;
                    }
                }
                else if (reszta == 1)
                {
                    if (!parzyste)
                    {
                        // Example: 15 bars are divisible by 3, so the middle gets 13 / 3 - 1 = 3
                        // and the left (15 - 2 - 3) / 2 = 5.
                        ilePretowSrodek = ilPret % 3 != 0 ? (ilPret - 2) / 3 + 2 : (ilPret - 2) / 3 - 1;
                        ilePretowPolaBoczne = (ilPret - 2 - ilePretowSrodek) / 2;
                    }
                    else if (parzyste)
                    {
                        ilePretowSrodek = (ilPret - 2) / 3;
                        ilePretowPolaBoczne = ilePretowSrodek;
                    }
                }
                else if (reszta == 2)
                {
                    if (!parzyste)
                    {
                        ilePretowSrodek = (ilPret - 2) / 3 - 2;
                        ilePretowPolaBoczne = ilePretowSrodek + 4;
                    }
                    else if (parzyste)
                    {
                        ilePretowSrodek = ((ilPret - 2) / 3) + 1;
                        ilePretowPolaBoczne = ilePretowSrodek;
                    }                        
                }
                
                // The middle field spans one spacing more than its bar count minus a full post,
                // and the third field is what remains after two posts. E.g. 17 bars, o1bis 60,
                // spacing 75, DRamy 40 and So 1300 give 415, 410 and 395.
                szerPola = o1bis + ilePretowPolaBoczne * rozstaw - DRamy / 2;
                szerPola2 = (ilePretowSrodek + 1) * rozstaw - DRamy;
                szerPola3 = So - szerPola - szerPola2 - (2 * DRamy);
                return;
            }
        }

        /// <summary>
        /// Assembles the drawing element from state computed in the constructor. When
        /// SprawdzPoprawnosc rejects the configuration, only an individual-design placeholder is
        /// added.
        /// </summary>
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemBP = new ElementKonstrukcji()
            {
                IloscPretow = this.ilPret
            };

            // Real width is So plus Lc and is recorded before validation, so it is present in both
            // outcomes.
            DodajWartoscDoSlownikaZmienneElementy(elemBP, ZmienneElementy.RzeczywistaSzerokoscBP, So + Lc);

            if (SprawdzPoprawnosc(ref elemBP))
            {
                #region Wstawianie elementow
                //zamek
                if (NajazdBP == Najazd.OdCzola && this.zamek != RodzajZamka.brak)
                {
                    // The catcher is added only for front-end running with a lock. Its X offset
                    // from the start point is 20 for direction P and 5 otherwise, and it sits Hk
                    // above the bottom edge with height 185.
                    ChwytakBramyPS chwytak = new ChwytakBramyPS()
                    {
                        pktWstawienia = new Point(kierunekOtwieraniaBP == KierunekOtwieraniaBP.P ? PktStartBrama.X - 20 : PktStartBrama.X - 5, PktStartBrama.Y + H - Hk),
                        SzerChwytak = 25,
                        WysChwytak = (float)1.85 * 100
                    };

                    elemBP.AddToList(chwytak);
                }

                // Order matters: the top rail is added first and the middle rail second, because
                // short bars take only the entry at index 1.
                List<ObleTix.Konstrukcje.Poprzeczki.Poprzeczka> poprzeczki = new List<ObleTix.Konstrukcje.Poprzeczki.Poprzeczka>(); //lista poprzeczek z ktorej maja sie pytac wypelnienia czy maja sie podzielic

                #region Stelaż
                //profPionowyL
                ProfilRamy profPionowyL = new ProfilNosny()
                {
                    XWstaw = this.PktStartBrama.X,
                    PrzekrojProfil = "80x80",
                    DlugoscProfil = Ln * wspKier,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = Hn,
                    YDolnejKrawedzi = PktStartBrama.Y + H
                };

                //profPoziomyD
                elemBP.AddToList(profPionowyL);
                // Y grows downward, with the bottom edge at PktStartBrama.Y + H, so the bottom
                // rail lies on the Hn-high carrier and starts one frame depth in from the front.
                ProfilRamy profPoziomyD = new ProfilDolny()
                {
                    XWstaw = PktStartBrama.X + DRamy * wspKier,
                    PrzekrojProfil = PrzekrojKonstrukcji,
                    DlugoscProfil = (Ln - DRamy) * wspKier,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = Hd,
                    YDolnejKrawedzi = PktStartBrama.Y + H - Hn
                };

                //profPionowyD
                elemBP.AddToList(profPoziomyD);
                // The front post stands on the carrier and rises Hc, up to the top of the straight
                // part.
                ProfilRamy profPionowyD = new ProfilCzolowy()
                {
                    XWstaw = PktStartBrama.X,
                    PrzekrojProfil = PrzekrojKonstrukcji,
                    DlugoscProfil = Hc,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy * wspKier,
                    YDolnejKrawedzi = PktStartBrama.Y + H - Hn
                };

                //profCzolowypionowy
                elemBP.AddToList(profPionowyD);
                // End caps are centred on each post at the top of the straight part, H - H1 below
                // the insertion point.
                ZakonczenieKsztaltownikowNOFPionowe zakonczeniePionowe = new ZakonczenieKsztaltownikowNOFPionowe()
                {
                    pktWstawienia = new Point(PktStartBrama.X + (wspKier * DRamy / 2), PktWstaw.Y + H - H1),
                    SzerokoscZakonczenia = DRamy,
                    WysokoscZakonczenia = 15
                };

                //profPionowyPr
                elemBP.AddToList(zakonczeniePionowe);
                // The rear post stands on the bottom rail one infill width So past the front post,
                // so its height is Hko rather than Hc.
                ProfilRamy profPionowyPr = new ProfilKoncowy()
                {
                    XWstaw = this.PktStartBrama.X + (DRamy + (int)So) * wspKier,
                    PrzekrojProfil = PrzekrojKonstrukcji,
                    DlugoscProfil = Hko,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy * wspKier,
                    YDolnejKrawedzi = PktStartBrama.Y + H - Hn - Hd
                };

                //procCzolowypionowy
                elemBP.AddToList(profPionowyPr);
                ZakonczenieKsztaltownikowNOFPionowe zakonczeniePionowePr = new ZakonczenieKsztaltownikowNOFPionowe()
                {
                    pktWstawienia = new Point(PktStartBrama.X + (DRamy + (int)So) * wspKier + (wspKier * DRamy / 2), PktWstaw.Y + H - H1),
                    SzerokoscZakonczenia = DRamy,
                    WysokoscZakonczenia = 15
                };

                //profNaciaggorny
                elemBP.AddToList(zakonczeniePionowePr);
                // The counterweight brace runs from the far end of the carrier at Ln up to the
                // outer face of the rear post, one frame depth below the top rail's mount height,
                // at the angle from LiczParametry.
                ProfilRamy profPrzeciwwaga = new ProfilNaciag()
                {
                    XWstaw = this.PktStartBrama.X + Ln * wspKier,
                    PrzekrojProfil = PrzekrojKonstrukcji,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = 40,
                    YDolnejKrawedzi = this.PktStartBrama.Y + H - Hn - Hd,
                    Xgora = this.PktStartBrama.X + (2 * DRamy + (int)So) * wspKier,
                    Ygora = this.PktStartBrama.Y + H - H1 + wysPG + DRamy,
                    katNaciag = this.KatNaciagRadiany,
                    wspK = wspKier
                };

                elemBP.AddToList(profPrzeciwwaga);
                #endregion

                #region Poprzeczki

                //GORNA
                ObleTix.Konstrukcje.Poprzeczki.Poprzeczka PD = new PoprzeczkaGorna()
                {
                    X = PktStartBrama.X + DRamy * wspKier,
                    PrzekrojProfilPoprzeczki = PrzekrojKonstrukcji,
                    RysowacWypelnienie = true,
                    Gp = DRamy,
                    Dp = (int)So * wspKier,
                    wysokoscMontazu = CzyLuk ? PktStartBrama.Y + wysLuku + wysPG : PktStartBrama.Y + wysPG
                };

                elemBP.AddToList(PD);
                poprzeczki.Add(PD);
                // A horizontal profile extends Lz beyond the rear post at the same height as the
                // brace's upper end.
                ProfilRamy profPionowyKar = new ProfilRamyPoziomy()
                {
                    XWstaw = PktStartBrama.X + (2 * DRamy + (int)So) * wspKier,
                    YDolnejKrawedzi = CzyLuk ? PktStartBrama.Y + wysLuku + wysPG + DRamy : PktStartBrama.Y + wysPG + DRamy,
                    DlugoscProfil = Lz * wspKier,
                    PrzekrojProfil = PrzekrojKonstrukcji,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy,
                };

                elemBP.AddToList(profPionowyKar);
                // The middle rail sits wysPSr above the top of the bottom rail and spans So like
                // the top rail.
                ObleTix.Konstrukcje.Poprzeczki.Poprzeczka przDodatkowa = new PoprzeczkaSrodkowa()
                {
                    X = PktStartBrama.X + DRamy * wspKier,
                    PrzekrojProfilPoprzeczki = ProfilPoprzeczkaDodatkowa,
                    RysowacWypelnienie = true,
                    Gp = DPoprzeczkaDodatkowa,
                    Dp = (int)So * wspKier,
                    wysokoscMontazu = PktStartBrama.Y + H - Hn - Hd - wysPSr
                };

                elemBP.AddToList(przDodatkowa);
                poprzeczki.Add(przDodatkowa);
                #endregion

                #region Wypelnienie
                double szerokosc = this.So;
                double cale_o1 = o1bis;
                // Bar positions are measured from the inner face of the front post, starting at
                // o1bis. The pattern arc is 150 high when arched and flat otherwise, over height H
                // - Hn - Hd.
                LukWzoru lukWzoru = CzyLuk
                    ? new LukWzoru(150, szerokosc, this.H - Hn - Hd)
                    : new LukWzoru(0, szerokosc, this.H - Hn - Hd);

                double odleglosc_od_lewego_bocznego_precika = 0;

                // Bars alternate: odd indices are tall bars following the arc and collide with
                // both rails, even indices are short bars meeting only the middle rail.
                for (int i = 0; i < ilPret; i++)
                {
                    double odleglosc_od_gornej_krawedzi = 0;
                    double delta = 0;
                    double wys;

                    if (i % 2 != 0)
                    {
                        double polowaSzerokosciBramy = (int)this.So / 2;
                        double pozycja = cale_o1 + odleglosc_od_lewego_bocznego_precika;
                        delta = WyznaczDeltaDlaRysowaniaPretow(pozycja, polowaSzerokosciBramy, TypElementu.BramaPrzesuwna, 0);
                        // The arc is sampled at the bar's signed distance from the gate centre,
                        // So/2 - pozycja, corrected by delta.
                        odleglosc_od_gornej_krawedzi = szerokosc / 2 - cale_o1 - odleglosc_od_lewego_bocznego_precika + delta;
                        wys = lukWzoru.LiczDlugoscProfiluWPozycji(odleglosc_od_gornej_krawedzi);
                    }
                    else
                    {
                        // Short bars are 150 longer than the middle rail's height above the bottom
                        // rail.
                        wys = wysPSr + 150;
                    }

                    double wysZakonczeniaPreta = 0;
                    if (i % 2 != 0)
                    {
                        wysZakonczeniaPreta = ZwrocWymiarWysokosciZakonczeniaPreta(ZakonczeniePretow);
                    }
                    else
                    {
                        wysZakonczeniaPreta = ZwrocWymiarWysokosciZakonczeniaPreta(ZakonczeniePretowDolnych);
                    }

                    var zakonczenie = new ZakonczeniePreta();
                    double dlugoscPreta = 0;
                    // Tall bars are shortened by the end-piece height so the piece stays within
                    // the arc; short bars keep full length and the end piece sits on top of them.
                    if (i % 2 != 0)
                    {
                        dlugoscPreta = wys - wysZakonczeniaPreta;
                        zakonczenie = new ZakonczeniePreta(new Point(PktStartBrama.X + wspKier * (DRamy + cale_o1 + odleglosc_od_lewego_bocznego_precika), PktWstaw.Y + H - Hn - Hd - wys))
                        {
                            grot = ZakonczeniePretow
                        };
                    }
                    else
                    {
                        dlugoscPreta = wys;
                        zakonczenie = new ZakonczeniePreta(new Point(PktStartBrama.X + wspKier * (DRamy + cale_o1 + odleglosc_od_lewego_bocznego_precika), PktWstaw.Y + H - Hn - Hd - wys - wysZakonczeniaPreta))
                        {
                            grot = ZakonczeniePretowDolnych
                        };
                    }
                    zakonczenie = zakonczenie.WybierzZakonczeniePreta();

                    KsztaltownikPionowy KP;

                    // At post positions the bar becomes a 40x40x2.0 post from the bottom rail to
                    // the top rail. A normal-section bar continues above the top rail for the
                    // remaining height, minus the end piece's shortening.
                    if ((ilePol == 2 && i == ktoryPretSrodkowy - 1) || (ilePol == 3 && (i == ilePretowPolaBoczne || i == ilePretowPolaBoczne + ilePretowSrodek + 1)))
                    {
                        KP = new KsztaltownikPionowy
                        {
                            DlugoscKszt = H1 - wysPG - Hn - Hd,
                            PoprzeczkiKolizyjne = i % 2 != 0 ? poprzeczki : poprzeczki.GetRange(1, 1),
                            RysowacWypelnienie = true, 
                            SzerokoscKszt = DRamy * wspKier,
                            XWstaw = PktStartBrama.X + wspKier * (DRamy + cale_o1 + odleglosc_od_lewego_bocznego_precika),
                            YDolnejKrawedziKszt = PktWstaw.Y + H - Hn - Hd,
                            Przekroj = "40x40x2.0"
                        };

                        KsztaltownikPionowy pretPozaBokiem = new KsztaltownikPionowy
                        {
                            DlugoscKszt = wys - (H1 - wysPG - Hn - Hd) - zakonczenie.SkrocPretODlugosc(),
                            RysowacWypelnienie = true, 
                            SzerokoscKszt = szerProfilWyp * wspKier,
                            XWstaw = PktStartBrama.X + wspKier * (DRamy + cale_o1 + odleglosc_od_lewego_bocznego_precika),
                            YDolnejKrawedziKszt = PktWstaw.Y + H - H1 + wysPG,
                            Przekroj = ProfilWypelnienia
                        };

                        elemBP.AddToList(pretPozaBokiem);
                    }
                    else
                    {
                        KP = new KsztaltownikPionowy
                        {
                            DlugoscKszt = dlugoscPreta,
                            PoprzeczkiKolizyjne = i % 2 != 0 ? poprzeczki : poprzeczki.GetRange(1, 1),
                            RysowacWypelnienie = true,
                            SzerokoscKszt = szerProfilWyp * wspKier,
                            XWstaw = PktStartBrama.X + wspKier * (DRamy + cale_o1 + odleglosc_od_lewego_bocznego_precika),
                            YDolnejKrawedziKszt = PktWstaw.Y + H - Hn - Hd,
                            Przekroj = ProfilWypelnienia
                        };
                    }

                    elemBP.AddToList(KP);
                    elemBP.AddToList(zakonczenie);

                    // The gap before a post and the gap after it both get the extra spacing; e.g.
                    // with the post at bar 6 of two fields, the steps after indices 4 and 5 add
                    // rozstaw + dodatkowy_odstep_do_srodkowego_preta.
                    if ((ilePol == 2 && i == ktoryPretSrodkowy - 2) ||
                       (ilePol == 3 && (i == ilePretowPolaBoczne - 1 || i == ilePretowPolaBoczne + ilePretowSrodek)) ||
                       (ilePol == 2 && i == ktoryPretSrodkowy - 1) || (ilePol == 3 && (i == ilePretowPolaBoczne || i == ilePretowPolaBoczne + ilePretowSrodek + 1)))
                    {
                        odleglosc_od_lewego_bocznego_precika += rozstaw + dodatkowy_odstep_do_srodkowego_preta;
                    }
                    else
                    {
                        odleglosc_od_lewego_bocznego_precika += rozstaw;
                    }
                }

                #endregion

                //Wstaw zamek
                if (CzyRysowacZamekKlamkaBramyPrzesuwnej())
                {
                    // The lock goes on the inner face of the front post, Hk above the bottom edge,
                    // and is flagged right-hand when the direction is not P.
                    Zamek zamek = new Zamek()
                    {
                        czyElektrozaczep = this.CzyElektrozaczep,
                        rodzajKlamki = this.klamka,
                        rodzajZamka = this.zamek,
                        zamekPoPrawej = !(wspKier == 1),
                        pktWstawienia = new Point(PktStartBrama.X + wspKier * DRamy, PktWstaw.Y + H - Hk),
                        ZamekBramyPrzesuwnej = true
                    };

                    elemBP.AddToList(zamek);
                }

                //skrzynka
                if (SkrzynkaPocztowa != SkrzynkaListy.brak)
                {
                    SkrzynkaNaListy skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);

                    // The mailbox hangs one frame depth below the top rail's mount height, shifted
                    // by the arc height. Its X is chosen within So by WyznaczXPolozeniaSkrzynka.
                    double ySkrzynki = CzyLuk ? PktWstaw.Y + wysLuku + wysPG + DRamy : PktWstaw.Y + wysPG + DRamy;
                    double xSkrzynki;
                    xSkrzynki = WyznaczXPolozeniaSkrzynka(PktStartBrama.X + wspKier * DRamy, skrzynka.GetSzerokoscSkrzynki, this.So, RodzajWzoru.pionowy, 0);

                    skrzynka.pktWstawienia = new Point(xSkrzynki, ySkrzynki);
                    skrzynka.TekstWarstwaJezykowa = this.StringSkrzynkaPocztowa;
                    elemBP.AddToList(skrzynka);
                }
                #endregion

            }
            else
            {
                // On failed validation the element carries only the individual-design primitives,
                // plus the bar count and real width set above.
                elemBP.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
            }
            return elemBP;
        }
    }
} 
