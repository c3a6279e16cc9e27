/*
 * Builds the drawing of a sliding gate in the TrawertynAL200 pattern as one ElementKonstrukcji
 * made of frame profiles, horizontal fill profiles, end caps and an optional lock and mailbox. The
 * constructor decodes the XML parameters, LiczParametry derives every size from H, L, Lc and the
 * inherited frame depth, and then the fill profiles are counted. GetElementKonstrukcji only reads
 * the fields those steps set, so it depends on the constructor having run all three in that order.
 * Horizontal offsets and lengths are multiplied by wspKier, so the same code draws the gate
 * mirrored for right or left opening.
 */
using System;
using System.Windows;
using System.Windows.Media;
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;

using ObleTix.Konstrukcje.PozostaleKonstrukcja;

namespace ObleTix.Wzory.TrawertynAL200
{
    public class BramaPrzesuwna : TrawertynAL200Main
    {
        /// <summary>
        /// Created anew on every GetElementKonstrukcji call; it is a field so the element being
        /// assembled can be passed by ref to SprawdzPoprawnosc.
        /// </summary>
        ElementKonstrukcji elemBP;

        /// <summary>
        /// Set to So + DRamy + Lz, so with So 3000, DRamy 60 and Lz 200 it is 3260 and the top
        /// profile reaches past the drawn width by the frame depth plus 200.
        /// </summary>
        int LGornyProfilRamy; //długość górnego profilu poziomego ramy 80x40x3

        //Parametry odnoszące się do profili 
        int DRamyGornyProfil;
        /// <summary>
        /// Number of small fields the gate width is split into by vertical reinforcing channels: 4
        /// when L exceeds 4990, otherwise 3.
        /// </summary>
        int ilPolMalych;
        /// <summary>
        /// So/2 minus half the 60 wide middle profile, with the half taken in integer arithmetic;
        /// with So 3000 it is 1500 - 30 = 1470.
        /// </summary>
        double XprofilPionowyPosrodku;
        /// <summary>
        /// Width of one small field after one frame depth is taken off szerPola; kept as a double
        /// so dividing by 3 or 4 does not truncate.
        /// </summary>
        double szerPolaMalego;
        int dProfilSrodkowy;
        /// <summary>
        /// Set from CzyRysowacZamekKlamkaBramyPrzesuwnej; it also feeds the width and start point
        /// calculations, not only whether the lock is drawn.
        /// </summary>
        bool BramaZKlamka;

        /// <summary>
        /// With -1 every part is placed and extended to the left of PktStartBrama instead of to the
        /// right.
        /// </summary>
        int wspKier = 1; //wspolczynnik wskazujacy kierunek otwierania 1-prawo -1 lewo

        public BramaPrzesuwna(object xml)
        {

            DekodujParametryXML(xml);
            // Must follow the XML decode, since it reads H, L, Lc and the options, and must
            // precede the count, because it sets rozstaw and the profile sizes the counter uses.
            LiczParametry();
            
            //Obliczanie ilości profili wypełnienia
            ilPret = PoliczProfileWypelnienia().ilPret;
            // The count is run a second time only to take its non-standard part.
            ilPretNiestandardowych = PoliczProfileWypelnienia().ilNiest;
        }



        /// <summary>
        /// Later steps here depend on earlier ones: So needs BramaZKlamka, Hc and Ln need Hn, and
        /// the tension angle needs Lprzeciwwaga.
        /// </summary>
        void LiczParametry()
        {

            szerokoscProfilu = 40;
            szerProfilWyp = 200;
            rozstaw = 20;
            odstepMiedzyProfilemPierwszymDrugim = 20;
            wysokoscScietejCzesciProfila = 20;
            dProfilSrodkowy = 60; //szerokość profilu środkowego
            DRamyGornyProfil = 80; //Szerokość górnego profilu bramy przesuwnej

            BramaZKlamka = CzyRysowacZamekKlamkaBramyPrzesuwnej();
            // Setting this false decides the Hko formula below and which bottom profile
            // GetElementKonstrukcji draws.
            CzyFalbana = false;

            if (zamek != RodzajZamka.brak)
            {
                // Hk is used later as the lock's height above the gate bottom: up to H 1210 it
                // falls with H (H 1000 gives 940 - 210 = 730), between 1210 and 1690 it is 1020,
                // and from 1690 up it is 1110.
                if (H <= 1210)
                    Hk = 940 - (1210 - H);
                else if (H > 1210 && H < 1690)
                    Hk = 1020;
                else Hk = 1110;
            }
            WyznaczPrzekrojKonstrukcjiBramaPrzesuwnaNOF_Poziome();

            // The drawn width depends on the handle choice and on the ramp type, which is passed
            // as text.
            So = WyznaczSzerokoscRysowaniaBramaPrzesuwna(L, Lc, BramaZKlamka, NajazdBP.ToString());
            XprofilPionowyPosrodku = So / 2 - dProfilSrodkowy / 2;
            Lprzeciwwaga = WyznaczDlugoscPrzeciwwagi((int)So, Wzor);
            PktStartBrama = WyznaczPunktStartowyBramaPrzesuwna(Lc, DRamy, BramaZKlamka);

            Hn = 80; //wysokość profilu nośnego
            // Ln is used as the length of the load-bearing, bottom and tension profiles; Ld is
            // that length less one frame depth.
            Ln = PoliczCalkowitaDlugoscBramyPrzesuwnej();
            Ld = Ln - DRamy;
            Hd = 100; //wysokość profilu dolnego

            // With H 1500 this gives Hc 1420 and Hko 1320 (1500 - 80 - 100).
            Hc = H - Hn; //wysokosc profili czolowych
            Hko = H - Hn - Hd;

            if (CzyFalbana)
            {
                Hfalbana = 100;
                HDolZFalbana = Hfalbana + 2 * DRamy;
                // With a skirt, Hko loses the 100 skirt, the two frame depths of its rails and one
                // more frame depth.
                Hko = H - Hn - HDolZFalbana - DRamy;
            }


            Lz = 200;

            LGornyProfilRamy = (int)So + DRamy + Lz;

            Hp = H + 100;

            // The guide post section and its side Lp grow from 80 to 140 when the gate has a
            // drive.
            if (NapedBramy != RodzajNapeduBramy.Naped)
            {
                PrzekrojSlupaProwadzacego = "80x80";
                Lp = 80; //bok priflu dla slupa z ceownikow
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
            else { wspKier = -1; }

            // Tension angle is atan((H - DRamy) / Lprzeciwwaga); a rise of 1440 over a
            // counterweight length of 1440 gives 45 degrees, kept in radians for drawing and in
            // degrees as well.
            double odl = H - DRamy;
            KatNaciagRadiany = Math.Atan(odl / Lprzeciwwaga);
            KatNaciagStopnie = MathUtils.RadianyNaStopnie(KatNaciagRadiany);
            ilePol = 1; //Brama prezwuwna ma tylko jedno pole
            // The cast drops any fractional part of So.
            szerPola = (int)So;

            // E.g. szerPola 3060 with DRamy 60 and L up to 4990 gives three fields of 1000; above
            // 4990 the same width gives four of 750.
            if (L > 4990)
            {
                ilPolMalych = 4;
                szerPolaMalego = (szerPola - DRamy) / 4d;


            }
            else
            {
                ilPolMalych = 3;
                szerPolaMalego = (szerPola - DRamy) / 3d;

            }

        }

        /// <summary>
        /// Sets o1 (15 with a skirt, 25 without) and rozstaw, then counts with the Malachit_100AL
        /// rule; GetElementKonstrukcji reads o1 when placing the mailbox.
        /// </summary>
        private (int ilPret, int ilNiest) PoliczProfileWypelnienia2()
        {
            if (CzyFalbana)
                o1 = 15;
            else { o1 = 25; }
           
            rozstaw = 20;

            return PoliczMalachit_100AL(o1, rozstaw, wysokoscScietejCzesciProfila, TypElementu.BramaPrzesuwna);
        }

        /// <summary>
        /// Counts with the TrawertynALU rule using the rozstaw set in LiczParametry and returns the
        /// standard and non-standard counts.
        /// </summary>
        private (int ilPret, int ilNiest) PoliczProfileWypelnienia()
        {
            return PoliczTrawertynALU(rozstaw, TypElementu.BramaPrzesuwna);
        }

        /// <summary>
        /// Assembles the gate from the fields set by LiczParametry; if validation fails it returns
        /// only the individual-design drawing plus the two values stored first.
        /// </summary>
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemBP = new ElementKonstrukcji();

            // When no standard count fits but a non-standard one does, the non-standard count is
            // stored instead.
            if (ilPret == 0 && ilPretNiestandardowych != 0)
                DodajWartoscDoSlownikaZmienneElementy(elemBP, ZmienneElementy.IlePretow, ilPretNiestandardowych);
            else
                DodajWartoscDoSlownikaZmienneElementy(elemBP, ZmienneElementy.IlePretow, ilPret);

            // The reported real width is the drawn width plus Lc.
            DodajWartoscDoSlownikaZmienneElementy(elemBP, ZmienneElementy.RzeczywistaSzerokoscBP, So + Lc);

            if (!SprawdzPoprawnosc(ref elemBP))
            {
                elemBP.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemBP;
            }
            // The first reinforcing channel sits one small field past the front profile, in the
            // opening direction.
            double pocz = PktStartBrama.X + wspKier * (Lc + szerPolaMalego);

            //Profil ramy pionowy
            for (int i = 1; i < ilPolMalych; i++)
            {
                // The loop runs ilPolMalych - 1 times, giving 2 or 3 channels, each one field plus
                // DRamy further on: with fields of 1000 and DRamy 60 they land 1000 and 2060 past
                // Lc. Each is shortened by the 80 top profile depth.
                ProfilRamyPionowy profilPionowy = new CeownikWzmacniajacyPionowy
                {
                    XWstaw = pocz,
                    YDolnejKrawedzi = !CzyFalbana ?  PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana,
                    PrzekrojProfil = "60x20x3.0",
                    SzerokoscProfil = wspKier * DRamy,
                    DlugoscProfil = Hprofile - DRamyGornyProfil,
                    RysowacWypelnienie = true,
                    RysujPrzerywana = false
                };

                elemBP.AddToList(profilPionowy);
                pocz = pocz + wspKier * (DRamy + szerPolaMalego);
            }

            // Starts at the gate start point with its bottom edge at Y + H and runs the full Ln in
            // the opening direction.
            ProfilRamy profilNosny = new ProfilNosny
            {
                XWstaw = PktStartBrama.X,
                PrzekrojProfil = "80x80",
                DlugoscProfil = Ln * wspKier,
                RysowacWypelnienie = true,
                SzerokoscProfil = Hn,
                YDolnejKrawedzi = PktStartBrama.Y + H,

            };

            elemBP.AddToList(profilNosny);

            // Lc wide and Hc tall, standing on the load-bearing profile whose top is at Y + H -
            // Hn.
            ProfilRamy profilCzolowy = new ProfilCzolowy
            {
                XWstaw = PktStartBrama.X,
                PrzekrojProfil = "60x40x3.0",
                DlugoscProfil = Hc,
                RysowacWypelnienie = true,
                SzerokoscProfil = Lc * wspKier,
                YDolnejKrawedzi = PktStartBrama.Y + H - Hn
            };
            // The cap is centred on the front profile at PktWstaw.Y; WybierzZakonczeniePreta
            // returns the cap that is actually added.
            ZakonczeniePreta zakonczeniePreta = new ZakonczeniePreta(new Point(PktStartBrama.X + Lc * wspKier / 2, PktWstaw.Y))
                { grot = Grot.ALParametryczne, szerokoscZaslepki = Lc, wysokoscParametryczna = wysZaslepProfilWypel };
            zakonczeniePreta = zakonczeniePreta.WybierzZakonczeniePreta();


            elemBP.AddToList(profilCzolowy);
            elemBP.AddToList(zakonczeniePreta);

            // Skirt variant: two bottom rails Hfalbana + DRamy apart, cut at their far ends in
            // opposite ways, plus a 220 long vertical piece at the far end.
            if (CzyFalbana)
            {
                ProfilRamyPoziomy profilDolny = new ProfilDolny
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
                elemBP.AddToList(profilDolny);

                ProfilRamyPoziomy profilDodatkowyFalbana = new ProfilDolny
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
                elemBP.AddToList(profilDodatkowyFalbana);

                ProfilRamyPionowy profilPionowyFalbana = new ProfilRamyPionowy
                {
                    XWstaw = wspKier == 1 ? PktStartBrama.X + Ln - Lc : PktStartBrama.X - Ln,
                    PrzekrojProfil = "60x60x3.0",
                    DlugoscProfil = 220,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy,
                    YDolnejKrawedzi = PktStartBrama.Y + H - Hn,
                    CiecieGora = wspKier == 1 ? SposobCiecieProfiliPionowych.Lewo : SposobCiecieProfiliPionowych.Prawo,
                    CiecieGoraWartosc = wspKier == 1 ? DRamy : -DRamy,
                    CiecieDol = wspKier == 1 ? SposobCiecieProfiliPionowych.Lewo : SposobCiecieProfiliPionowych.Prawo,
                    CiecieDolWartosc = DRamy,

                };
                elemBP.AddToList(profilPionowyFalbana);

            }
            else {
                // Without a skirt one bottom profile, Hd high, runs from the front profile to the
                // end of Ln.
                ProfilRamy profilDolny = new ProfilDolny
                {
                    XWstaw = PktStartBrama.X + Lc * wspKier,
                    PrzekrojProfil = "60x60x3.0",
                    DlugoscProfil = (Ln - Lc) * wspKier,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = Hd,
                    YDolnejKrawedzi = PktStartBrama.Y + H - Hn
                };
                elemBP.AddToList(profilDolny);
            }
            
            

            // Stands at the far edge of the drawn width So and is shortened by the top profile
            // depth.
            ProfilRamy profilKoncowy = new ProfilKoncowy
            {
                XWstaw = PktStartBrama.X + (Lc + (int)So) * wspKier,
                PrzekrojProfil = "60x80x4.0",
                DlugoscProfil = Hko - DRamyGornyProfil,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy * wspKier,
                YDolnejKrawedzi = !CzyFalbana ?  PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana
            };
            elemBP.AddToList(profilKoncowy);

            //Profil ramy pionowy podwojny za uszczelnieniem
            ProfilRamy profilCzolowy2 = new ProfilRamy
            {
                XWstaw = PktStartBrama.X - XprofilPionowyPosrodku,
                PrzekrojProfil = "60x40x2",
                DlugoscProfil = Hko - DRamyGornyProfil,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy * wspKier,
                YDolnejKrawedzi = !CzyFalbana ?  PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana
            };
            ProfilRamyPionowyWzmacniajacy profilCzolowy3 = new ProfilRamyPionowyWzmacniajacy
            {
                XWstaw = PktStartBrama.X - XprofilPionowyPosrodku,
                PrzekrojProfil = "60x40x2",
                DlugoscProfil = Hko - DRamyGornyProfil,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy * wspKier,
                YDolnejKrawedzi = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana
            };

            // Runs LGornyProfilRamy from the front profile, so it overhangs So by DRamy + Lz.
            ProfilRamy profilGorny = new ProfilGorny
            {
                XWstaw = PktStartBrama.X + Lc * wspKier,
                PrzekrojProfil = "80x40x3.0",
                DlugoscProfil = LGornyProfilRamy * wspKier,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamyGornyProfil,
                YDolnejKrawedzi = PktStartBrama.Y + DRamyGornyProfil,
            };
            elemBP.AddToList(profilGorny);

            // Spans from the end of Ln at the fill's bottom up to the top corner just past the end
            // profile, at KatNaciagRadiany, with wspK giving the direction.
            ProfilRamy profilNaciag = new ProfilNaciag
            {
                XWstaw = PktStartBrama.X + Ln * wspKier,
                PrzekrojProfil = "80x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamyGornyProfil,
                YDolnejKrawedzi = !CzyFalbana ?  PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - 2 * DRamy - Hfalbana,
                Xgora = PktStartBrama.X + (Lc + DRamy + (int)So) * wspKier,
                Ygora = PktStartBrama.Y + DRamyGornyProfil,
                katNaciag = KatNaciagRadiany,
                wspK = wspKier
            };
            elemBP.AddToList(profilNaciag);

            // For left opening the start moves a further 40 left, because the side channel is
            // drawn with positive width and must still end against the front profile.
            double pocWyp = wspKier == 1 ? PktStartBrama.X + wspKier * Lc : PktStartBrama.X + wspKier * (Lc + szerokoscProfilu);
            //Wypelnienie lewe
            CeownikWypelnieniaPionowy malachit1 = new CeownikWypelnieniaPionowy
            {

                XWstaw = pocWyp,
                YDolnejKrawedzi = !CzyFalbana ?  PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana,
                Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                SzerokoscRys = szerokoscProfilu,
                DlugoscRys = Hprofile,
                DlugoscRzeczywista = Hprofile,
                RysowacWypelnienie = true
            };
            elemBP.AddToList(malachit1);

            // Each side channel gets its own cap, centred on it and as wide as the channel.
            ZakonczeniePreta zakonczeniePreta1 = new ZakonczeniePreta(new Point(pocWyp + szerokoscProfilu / 2, PktWstaw.Y))
                { grot = Grot.ALParametryczne, szerokoscZaslepki = szerokoscProfilu, wysokoscParametryczna = wysZaslepProfilWypel };
            zakonczeniePreta1 = zakonczeniePreta1.WybierzZakonczeniePreta();
            elemBP.AddToList(zakonczeniePreta1);

            //Wypelnienie prawe
            CeownikWypelnieniaPionowy malachit2 = new CeownikWypelnieniaPionowy
            {

                XWstaw = pocWyp + wspKier * (szerPola - szerokoscProfilu),
                YDolnejKrawedzi =!CzyFalbana ?  PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana,
                Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                SzerokoscRys = szerokoscProfilu,
                DlugoscRys = Hprofile,
                DlugoscRzeczywista = Hprofile,
                RysowacWypelnienie = true
            };
            // Offset by szerPola - 40 from the first channel, so in either direction the two
            // channels bound the field at both ends.
            ZakonczeniePreta zakonczeniePreta2 = new ZakonczeniePreta(new Point(pocWyp + wspKier * (szerPola - szerokoscProfilu) + szerokoscProfilu / 2, PktWstaw.Y))
                { grot = Grot.ALParametryczne, szerokoscZaslepki = szerokoscProfilu, wysokoscParametryczna = wysZaslepProfilWypel };
            zakonczeniePreta2 = zakonczeniePreta2.WybierzZakonczeniePreta();
            elemBP.AddToList(malachit2);
            elemBP.AddToList(zakonczeniePreta2);

            //Profile wypełnienia
            double pocWypY = 0;
            double pocWypX = 0;
            double dlKszt, dlKszRzecz;
            // Profiles are stacked upward: the first sits rozstaw above Y + H - Hn - Hd, each next
            // one rozstaw + szerProfilWyp higher, e.g. 220 with rozstaw 20 and 200 wide profiles.
            for (int i = 0; i < ilPret; i++)
            {
                if (i == 0)
                {
                    pocWypY = PktStartBrama.Y + H - Hn - Hd - rozstaw;
                }
                else { pocWypY = pocWypY - rozstaw - szerProfilWyp; }

                // The drawn length leaves room for the two 40 side channels; the real length adds
                // the insertion depth at both ends.
                dlKszt = szerPola - 2 * szerokoscProfilu;
                dlKszRzecz = dlKszt + 2 * wsuniecieProfliWyp;
                // Right opening starts at the inner edge of the first channel; left opening starts
                // at pocWyp and the negative length runs to the second channel, so the fill lies
                // between the inner channel edges either way.
                pocWypX = wspKier == 1 ? pocWyp + szerokoscProfilu : pocWyp;
                KsztaltownikPoziomy malachit3 = new KsztaltownikPoziomy();
                // Gray is used only when a channel colour is set and differs from the product
                // colour: all profiles when ilPret equals IloscCeownikow, otherwise indices
                // strictly between ilPret - 2 - IloscCeownikow and ilPret - 1 (ilPret 10 and 3
                // channels gives 6, 7 and 8).
                if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && ilPret == IloscCeownikow)
                {
                    malachit3 = new KsztaltownikPoziomy
                    {
                        XWstaw = pocWypX,
                        YDolnejKrawedzi = pocWypY,
                        DlugoscKszt = wspKier * dlKszt,
                        DlugoscRzeczywista = dlKszRzecz,
                        Przekroj = "100x20x1.2",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp,
                        Kolor = Brushes.DarkGray
                };
                }
                else if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && i > ilPret - 2 - IloscCeownikow && i < ilPret - 1)
                {
                    malachit3 = new KsztaltownikPoziomy
                    {
                        XWstaw = pocWypX,
                        YDolnejKrawedzi = pocWypY,
                        DlugoscKszt = wspKier * dlKszt,
                        DlugoscRzeczywista = dlKszRzecz,
                        Przekroj = "100x20x1.2",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp,
                        Kolor = Brushes.DarkGray
                    };
                }
                else
                {
                    malachit3 = new KsztaltownikPoziomy
                    {
                        XWstaw = pocWypX,
                        YDolnejKrawedzi = pocWypY,
                        DlugoscKszt = wspKier * dlKszt,
                        DlugoscRzeczywista = dlKszRzecz,
                        Przekroj = "100x20x1.2",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp,
                    };
                }
                elemBP.AddToList(malachit3);
            }


            pocWyp = pocWyp + wspKier * (szerPola + DRamy);

            double pocZamX = 0;
            double pocZamY = 0;
            if (BramaZKlamka)
            {

                pocZamX = PktStartBrama.X + wspKier * Lc / 2;
                // The lock point is mid front profile and Hk above the gate bottom; zamekPoPrawej
                // is set only for left opening.
                pocZamY = PktStartBrama.Y + H - Hk;
                Zamek zamek1 = new Zamek
                {
                    czyElektrozaczep = CzyElektrozaczep,
                    rodzajKlamki = klamka,
                    rodzajZamka = zamek,
                    zamekPoPrawej = wspKier == 1 ? false : true,
                    pktWstawienia = new Point(pocZamX, pocZamY),
                    ZamekBramyPrzesuwnej = true,
                    bezKlamki = true,
                };

                elemBP.AddToList(zamek1);
            }

            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy skrzynkaNaListy = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                double yPocProfilu = !CzyFalbana ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana;

                // Without the low-gate case the box sits above the fill bottom by o1, eight gaps,
                // nine fill profiles and its own height: with rozstaw 20 and 200 wide profiles
                // that is o1 + 1960 plus the box height.
                double y = yPocProfilu - o1 - 8 * rozstaw - 9 * szerProfilWyp - skrzynkaNaListy.GetWysokoscSkrzynki;
                // Gates up to 1600 high put the box DRamy below PktWstaw.Y instead.
                if (H <= 1600)
                {
                    y = PktWstaw.Y + DRamy;
                }

                // X is chosen across the drawn width So, starting one frame depth into the gate in
                // the opening direction.
                double x = WyznaczXPolozeniaSkrzynka(PktStartBrama.X + wspKier * DRamy, skrzynkaNaListy.GetSzerokoscSkrzynki, So, RodzajWzoru.poziomy);
                skrzynkaNaListy.pktWstawienia = new Point(x, y);
                skrzynkaNaListy.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemBP.AddToList(skrzynkaNaListy);
            }
            //Profil górny rama na wierzchu
            ProfilRamyPoziomy prfilGorny = new ProfilRamyPoziomy
            {
                XWstaw = PktStartBrama.X + Lc * wspKier,
                PrzekrojProfil = "80x40x3.0",
                DlugoscProfil = LGornyProfilRamy * wspKier,
                RysowacWypelnienie = false,
                SzerokoscProfil = DRamyGornyProfil,
                YDolnejKrawedzi = PktStartBrama.Y + DRamyGornyProfil,
                RysujPrzerywanaDolna = true
            };
            // Added after every other part, without fill and with a dashed lower edge.
            elemBP.AddToList(prfilGorny);

            return elemBP;
        }
    }
    
}
