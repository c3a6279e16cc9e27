/*
 * Builds the drawing model of a Malachit80 sliding gate. The constructor decodes the XML
 * parameters, derives every dimension in LiczParametry and counts the horizontal filling bars.
 * GetElementKonstrukcji later turns these fields into frame profiles, channels, bars and fittings
 * on a fresh ElementKonstrukcji. All positions are offsets from PktStartBrama with Y growing
 * downward, so the carrier's bottom edge is at Y + H and the top frame at Y + DRamy. Horizontal
 * offsets and lengths are multiplied by wspKier, so one code path mirrors the gate for either
 * opening direction. GetElementKonstrukcji relies on o1, rozstaw, ilPret, ProfilZamek and the
 * dimensions the constructor leaves behind.
 */
using System;
using System.Windows;
using System.Windows.Media;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Pozostale;

namespace ObleTix.Wzory.Malachit80
{
    /// <summary>
    /// Holds the computed gate geometry between construction and drawing; GetElementKonstrukcji can
    /// be called repeatedly because it rebuilds its output each time.
    /// </summary>
    public class BramaPrzesuwna:Malachit80Main
    {
        /// <summary>
        /// Output container, replaced by a new instance at the start of every GetElementKonstrukcji
        /// call.
        /// </summary>
        ElementKonstrukcji elemBP;
        /// <summary>
        /// Top frame length: gate width So plus one frame depth plus the Lz overhang, so it reaches
        /// beyond the gate end.
        /// </summary>
        int LGornyProfilRamy;
        /// <summary>
        /// Count of small sub-fields, 4 only when L exceeds 3500; otherwise it keeps its default 0
        /// and the sub-field loop in GetElementKonstrukcji draws nothing.
        /// </summary>
        int ilPolMalych;
        /// <summary>
        /// Width of one sub-field, half of a field minus one frame depth, so two sub-fields and one
        /// DRamy divider fill a field.
        /// </summary>
        double szerPolaMalego;
        /// <summary>
        /// +1 when opening to P, -1 otherwise; positions are computed as start plus wspKier times
        /// an offset, so the gate extends right or left of PktStartBrama.
        /// </summary>
        int wspKier = 1;
        /// <summary>
        /// Index of the filling bar that sits inside the handle field; assigned only when a lock is
        /// selected, otherwise it stays 0.
        /// </summary>
        int ProfilZamek;
        bool BramaZKlamka;

        /// <summary>
        /// Order matters: the decoded parameters feed LiczParametry, and the bar counts need Hko
        /// and the profile sizes it sets.
        /// </summary>
        public BramaPrzesuwna(object xml)
        {
            DekodujParametryXML(xml);
            //Oblicz parametry bramy  
            LiczParametry();
            // PoliczProfileWypelnienia runs twice, each time resetting o1 and rozstaw; the first
            // result gives the standard bar count, the second the non-standard one.
            ilPret = PoliczProfileWypelnienia().ilosc;
            ilPretNiestandardowych = PoliczProfileWypelnienia().ilNieStand;
        }

        /// <summary>
        /// Fills the shared dimension fields read later by GetElementKonstrukcji: profile sizes,
        /// lock bar index, gate width, total length, frame heights, tie angle and the split into
        /// fields and sub-fields.
        /// </summary>
        private void LiczParametry()
        {
            szerCeownik = 35; //grubość profila pionowego wypełnienia
            szerProfilWyp = 80;//grubosc profila kwadratowego wypełnienia
            rozstaw = 40;
            szerDolnyProfilWypelnienia = szerProfilWyp;
            //wierzemy, ze brama nie będzie Falbana, chyba ze...
            CzyFalbana = false;
            // The thresholds step by 120, which is rozstaw plus szerProfilWyp, one bar pitch; e.g.
            // H = 1000 falls below 1090 and gives ProfilZamek = 4.
            if (zamek != RodzajZamka.brak)
            { // jeśli brama jest z zamkiem, obliczamy wysokość ramy od podłogi, na której znajduje się zamek
                if (H <= 850)
                {
                    ProfilZamek = 2;
                }
                else if (H < 970)
                {
                    ProfilZamek = 3;
                }
                else if (H < 1090)
                {
                    ProfilZamek = 4;
                }
                else if (H < 1210)
                {
                    ProfilZamek = 5;
                }
                else if (H >= 1210)
                {
                    ProfilZamek = 6;
                }
            }
            // najpierw sprawdzamy czy brama ma być z klamką - w przypadku bramy z klamką mamy wyższą ramę dolną i prawy profil ramy jest przesunięty w dół
            BramaZKlamka = CzyRysowacZamekKlamkaBramyPrzesuwnej();
            // The cross-section must be set before the widths, and BramaZKlamka before So and
            // PktStartBrama, since both calls take it as input.
            WyznaczPrzekrojKonstrukcjiBramaPrzesuwnaNOF_Poziome();
            So = WyznaczSzerokoscRysowaniaBramaPrzesuwna(L, Lc, BramaZKlamka, NajazdBP.ToString());
            Lprzeciwwaga = WyznaczDlugoscPrzeciwwagi((int)So, Wzor);
            PktStartBrama = WyznaczPunktStartowyBramaPrzesuwna(Lc, DRamy, BramaZKlamka);
            // Hn and Hd are fixed at 80 before Hc and Hko are derived from them.
            Hn = 80;//wysokość profila poziomego ze strony przeciwwagi - pod spodem
            Ln = PoliczCalkowitaDlugoscBramyPrzesuwnej(false, "");
            Ld = Ln - DRamy; //długość dolnego profila ramy
            Hd = 80;//wysokosc profila poziomego z dolnej strony lewego
            Hc = H - Hn;//wysokość pionowego profila ramy
            //wysokość kolejnego profila poziomego
            Hko = H - Hn - Hd - DRamy;
            // With this option the lower band becomes two DRamy profiles Hfalbana apart, so the
            // filling height shrinks by HDolZFalbana instead of Hd.
            if (CzyFalbana)
            {
                Hfalbana = 100;
                HDolZFalbana = Hfalbana + 2 * DRamy;
                Hko = H - Hn - HDolZFalbana - DRamy;
            }

            Lz = 200;//dlugosc profila gornego ponad bramą
            // The top profile spans the gate width, one frame depth and the Lz overhang.
            LGornyProfilRamy = (int)So + DRamy + Lz;
            Hp = H + 100;//wysokość profila słupa prowadzącego/ bramowego

            // Only a driven gate gets the larger 140 guide post; any other drive type uses 80.
            if(NapedBramy != RodzajNapeduBramy.Naped)
            {
                PrzekrojSlupaProwadzacego = "80x80";
                Lp = 80; //przekrój profila słupa prowadzącego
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
            // Vertical leg of the tie triangle, from the top frame to the lower profile; the
            // horizontal leg is the counterweight length.
            double bokTrojkataPrzeciwwaga = H - DRamy;//przerwa pomiędzy dolnym poprzecznym profilem ramy a naciągiem
            //liczymy kąt w którym znajduje się naciąg do ramy
            KatNaciagRadiany = Math.Atan(bokTrojkataPrzeciwwaga / Lprzeciwwaga);
            KatNaciagStopnie = MathUtils.RadianyNaStopnie(KatNaciagRadiany);

            // One field spanning the whole width by default; from L = 3000 the width is halved
            // less half a frame depth, so two fields plus the divider add back to So. E.g. So =
            // 3200 and DRamy = 60 give 1570 + 60 + 1570.
            ilePol = 1;
            szerPola = (int)So;
            if (L >= 3000)
            {
                ilePol = 2;
                szerPola = (int)So / 2 - DRamy / 2;
            }
            // Above 3500 each of the two fields is split again into two sub-fields around a DRamy
            // divider.
            if (L > 3500)
            {
                ilPolMalych = 4;
                szerPolaMalego = (szerPola - DRamy) / 2;
            }

        }

        /// <summary>
        /// Sets Hprofile to Hko and counts whole 120 pitches in the height less two o1 margins. It
        /// returns that count plus one only when exactly 80 is left over; any other remainder
        /// returns 0. E.g. 990 - 70 = 920 gives 7 pitches, remainder 80, result 8.
        /// </summary>
        private int PoliczProfileWypelnienia2()
        {
            Hprofile = Hko;
            if (CzyFalbana)
            {
                o1 = 25;
            }
            else
            {
                o1 = 35; // to jako przerwa od ramy do pierwszego profila "nie kwadratowego" - ma być jednakowa w pionie jak i poziomie i stała
            }
            ilPret = (int)((Hprofile - 2 * o1) / (rozstaw + szerProfilWyp));
            if ((Hprofile - 2 * o1) % (rozstaw + szerProfilWyp) == 80)
            {
                ilPret = ilPret + 1;
            }
            else
            {
                ilPret = 0;
            }
            return ilPret;
        }

        /// <summary>
        /// Resets o1 to 25 or 35 depending on CzyFalbana and rozstaw to 40, then delegates the
        /// counting to the shared Malachit routine. o1 and rozstaw stay set afterwards and are
        /// reused for the handle and mailbox positions.
        /// </summary>
        private (int ilosc, int ilNieStand) PoliczProfileWypelnienia()
        {
            if (CzyFalbana)
            {
                o1 = 25;
            }
            else
            {
                o1 = 35; // to jako przerwa od ramy do pierwszego profila "nie kwadratowego" - ma być jednakowa w pionie jak i poziomie i stała
            }
            rozstaw = 40;
            return PoliczMalachit_60_80(o1, rozstaw, TypElementu.BramaPrzesuwna);
        }

        /// <summary>
        /// Returns a new element filled in this order: dictionary values, frame, reinforcements,
        /// handle field, channels and bars per field, then lock, catcher and mailbox. If
        /// SprawdzPoprawnosc rejects the element, only the dictionary values and the
        /// individual-drawing primitive are returned.
        /// </summary>
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemBP = new ElementKonstrukcji();
            // When no standard bars fit but non-standard ones do, the non-standard count is
            // stored, so the view still shows bars.
            if (ilPret == 0 && ilPretNiestandardowych != 0)//wpisujemy wartosc ilosci pretów tak aby uzyskac prawidlowy widok
            {
                DodajWartoscDoSlownikaZmienneElementy(elemBP, ZmienneElementy.IlePretow, ilPretNiestandardowych);
            }
            else
            {
                DodajWartoscDoSlownikaZmienneElementy(elemBP, ZmienneElementy.IlePretow, ilPret);
            }
            //przesyłamy rzeczywistą szerokość naszej bramy
            DodajWartoscDoSlownikaZmienneElementy(elemBP, ZmienneElementy.RzeczywistaSzerokoscBP, So + Lc);
            // Early exit: nothing below is drawn for an element that fails validation.
            if (!SprawdzPoprawnosc(ref elemBP))
            {
                elemBP.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemBP;
            }
            #region "Profele Ramy"
            // Carrier profile along the whole length Ln with its bottom edge at ground level Y +
            // H; a negative length draws it leftward.
            ProfilRamy ProfN = new ProfilNosny()
            {
                XWstaw = PktStartBrama.X,
                PrzekrojProfil = "80x80",
                DlugoscProfil = Ln * wspKier,
                RysowacWypelnienie = true,
                SzerokoscProfil = Hn,
                YDolnejKrawedzi = PktStartBrama.Y + H,
            };
            elemBP.AddToList(ProfN);

            // Front vertical profile of width Lc standing on the carrier; every later X offset
            // starts after this Lc.
            ProfilRamy Pko = new ProfilCzolowy()
            {
                XWstaw = PktStartBrama.X,
                PrzekrojProfil = "60x40x3.0",
                DlugoscProfil = Hc,
                RysowacWypelnienie = true,
                SzerokoscProfil = Lc * wspKier,
                YDolnejKrawedzi = PktStartBrama.Y + H - Hn,
            };
            elemBP.AddToList(Pko);

            // Both branches end with the top of the lower band at Y + H - Hn - Hd or Y + H - Hn -
            // HDolZFalbana; the remaining profiles repeat this choice to start there.
            if (CzyFalbana)
            {
                #region Ramy Falbana

                // The two horizontals form the band's lower and upper edges, Hfalbana apart, with
                // opposite end-cut directions so their cut ends face each other.
                ProfilRamyPoziomy Pd = new ProfilDolny()
                {
                    XWstaw = PktStartBrama.X + Lc * wspKier,
                    PrzekrojProfil = "60x60x3.0",
                    DlugoscProfil = (Ln - Lc) * wspKier ,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy,
                    YDolnejKrawedzi = PktStartBrama.Y + H - Hn,

                    CieciePrawo = SposobCieciaProfiliPoziomych.Gora,
                    CieciePrawoWartosc = wspKier * DRamy,
                };
                elemBP.AddToList(Pd);
                ProfilRamyPoziomy Pd2 = new ProfilDolny()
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
                elemBP.AddToList(Pd2);
                // Vertical closing the band at the counterweight end; when opening to P it is
                // placed at Ln - Lc, otherwise at -Ln.
                ProfilRamyPionowy PrfLR = new ProfilRamyPionowy()
                {
                    XWstaw = wspKier == 1 ? PktStartBrama.X + Ln - Lc : PktStartBrama.X - Ln,
                    PrzekrojProfil = "60x60x3.0",
                    DlugoscProfil = 220,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy,
                    YDolnejKrawedzi = PktStartBrama.Y + H - Hn,

                    CiecieGora = wspKier == 1 ? SposobCiecieProfiliPionowych.Prawo : SposobCiecieProfiliPionowych.Lewo,
                    CiecieGoraWartosc = wspKier == 1 ? DRamy : -DRamy,
                    CiecieDol = wspKier == 1 ? SposobCiecieProfiliPionowych.Prawo : SposobCiecieProfiliPionowych.Lewo,
                    CiecieDolWartosc = DRamy
                };
                elemBP.AddToList(PrfLR);
                #endregion
            }
            else
            {
                #region Ramy zwykła
                // Single bottom profile of height Hd resting on the carrier, from after the front
                // profile to the end of Ln.
                ProfilRamy Pd = new ProfilDolny()
                {
                    XWstaw = PktStartBrama.X + Lc * wspKier,
                    PrzekrojProfil = "60x60x3.0",
                    DlugoscProfil = (Ln - Lc) * wspKier,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = Hd,
                    YDolnejKrawedzi = PktStartBrama.Y + H - Hn
                };
                elemBP.AddToList(Pd);
                #endregion
            }

            // End profile closing the gate at Lc + So, as tall as the filling.
            ProfilRamy Pk1 = new ProfilKoncowy()
            {
                XWstaw = PktStartBrama.X + (Lc + (int)So) * wspKier,
                PrzekrojProfil = "60x60x3.0",
                DlugoscProfil = Hko,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy * wspKier,
                YDolnejKrawedzi = CzyFalbana == false ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana,
            };
            elemBP.AddToList(Pk1);

            // Top profile hanging from Y + DRamy, starting after the front profile and running
            // LGornyProfilRamy.
            ProfilRamy Pg = new ProfilGorny()
            {
                XWstaw = PktStartBrama.X + Lc * wspKier,
                PrzekrojProfil = "60x60x3.0",
                DlugoscProfil = LGornyProfilRamy * wspKier,
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = PktStartBrama.Y + DRamy,
            };
            elemBP.AddToList(Pg);

            // Diagonal tie from the counterweight end at the lower band up to just past the gate
            // end at the top frame, drawn with the slope computed in LiczParametry.
            ProfilRamy Prprz = new ProfilNaciag()
            {
                XWstaw = PktStartBrama.X + Ln * wspKier,
                PrzekrojProfil = "60x60x3.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy,
                YDolnejKrawedzi = CzyFalbana == false ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - 2 * DRamy - Hfalbana,

                Xgora = PktStartBrama.X + (Lc + DRamy + (int)So) * wspKier,
                Ygora = PktStartBrama.Y + DRamy,
                katNaciag = KatNaciagRadiany,
                wspK = wspKier
            };
            elemBP.AddToList(Prprz);
            #endregion
            #region Profile przeciwnacięcia i pola klamek
            // With two fields a reinforcing vertical of DRamy width divides them at Lc + szerPola.
            if (ilePol > 1)
            {
                ProfilRamy Prprzd = new ProfilRamyPionowyWzmacniajacy()
                {
                    XWstaw = PktStartBrama.X + (Lc + szerPola) * wspKier,
                    DlugoscProfil = Hko,
                    PrzekrojProfil = "60x60x3.0",
                    RysowacWypelnienie = true,
                    SzerokoscProfil = DRamy * wspKier,
                    YDolnejKrawedzi = CzyFalbana == false ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana
                };
                elemBP.AddToList(Prprzd);
            }

            //tutaj liczymy jak bardzo mają być przesunięte pionowe ceowniki, żeby były wyrównane 
            double CxOd = PktStartBrama.X + wspKier * (Lc + szerPolaMalego);

            // CxOd starts one sub-field in and advances by a sub-field plus a divider. With width
            // S and divider D its positions are Lc+S, Lc+2S+D, Lc+3S+2D and Lc+4S+3D. The even
            // steps fall in the middle of each field, the odd ones on the field divider and the
            // end profile.
            for (int idxCeowDo = 0; idxCeowDo < ilPolMalych; idxCeowDo++)
            {
                // Only the mid-field positions, indices 0 and 2, get a dashed reinforcing channel.
                if (idxCeowDo % 2 == 0)
                {
                    ProfilRamyPionowy CeowDo = new CeownikWzmacniajacyPionowy()
                    {
                        XWstaw = CxOd,
                        YDolnejKrawedzi = CzyFalbana == false ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana,
                        PrzekrojProfil = "60x20x3.0",
                        SzerokoscProfil = wspKier * DRamy,
                        DlugoscProfil = Hprofile,
                        RysowacWypelnienie = true,

                        RysujPrzerywana = true
                    };
                    elemBP.AddToList(CeowDo);
                }
                // jako że tu może być falbana, tworzymy profile pionowe ze zwykłego aluminium 60
                if (CzyFalbana)
                {
                    // Each position also gets a short vertical in the lower band, and a band
                    // section filling the sub-field behind it, measured back by szerPolaMalego.
                    ProfilRamyPionowy PrfOp = new ProfilRamyPionowy()
                    {
                        XWstaw = CxOd,
                        YDolnejKrawedzi = PktStartBrama.Y + H - Hn - DRamy,
                        PrzekrojProfil = "60x60x3.0",
                        SzerokoscProfil = wspKier * DRamy,
                        DlugoscProfil = 100,
                        RysowacWypelnienie = true
                    };
                    elemBP.AddToList(PrfOp);

                    Falbana FalbanaProf = new Falbana()
                    {
                        XWstaw = CxOd - (wspKier * szerPolaMalego),
                        YDolnejKrawedzi = PktStartBrama.Y + H - Hn - DRamy,
                        DostepnaPrzestrzenNaFalbane = szerPolaMalego,
                        WysokoscFalbany = Hfalbana,
                        RysujOdLewejDoPrawej = wspKier == 1 ? true : false
                    };
                    elemBP.AddToList(FalbanaProf);
                }

                // Step past one divider and one sub-field in the opening direction.
                CxOd += (wspKier * (DRamy + szerPolaMalego));
            }

            double XklPoziomeProf = 0;
            double YklPoziomeProf = 0;


            // The handle frame is drawn in the first field next to the front profile, from three
            // 250 by 155 profiles of 40 depth.
            if (BramaZKlamka)
            {
                XklPoziomeProf = PktStartBrama.X + wspKier * Lc;
                YklPoziomeProf = CzyFalbana == false ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana;
                // Lifts the frame 15 above the top of bar ProfilZamek - 1. E.g. ProfilZamek 3 and
                // o1 35: 35 + 2*40 + 3*80 = 355, plus 15 gives 370 above the lower band, below
                // bars 3 and 4.
                YklPoziomeProf = YklPoziomeProf - (o1 + (ProfilZamek - 1) * rozstaw + ProfilZamek * szerProfilWyp) - 15;

                ProfilRamyPoziomy Prvz1 = new ProfilRamyPoziomy()
                {
                    XWstaw = XklPoziomeProf,
                    YDolnejKrawedzi = YklPoziomeProf,
                    DlugoscProfil = wspKier * 155,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = 40,
                    PrzekrojProfil = "60x40x2.0",
                    CieciePrawo = SposobCieciaProfiliPoziomych.Gora,
                    CieciePrawoWartosc = wspKier * 40
                };
                elemBP.AddToList(Prvz1);


                // Upper horizontal placed 210 higher, so with its 40 depth the frame spans 250 in
                // total.
                ProfilRamyPoziomy Prvz2 = new ProfilRamyPoziomy()
                {
                    XWstaw = XklPoziomeProf,
                    YDolnejKrawedzi = YklPoziomeProf - 250 + 40,
                    DlugoscProfil = wspKier * 155,
                    RysowacWypelnienie = true,
                    SzerokoscProfil = 40,
                    PrzekrojProfil = "60x40x2.0",
                    CieciePrawo = SposobCieciaProfiliPoziomych.Dolem,
                    CieciePrawoWartosc = wspKier * 40,
                };
                elemBP.AddToList(Prvz2);

                // Closing vertical at the far end of the 155 frame; when opening to P its 40 width
                // is subtracted so it stays inside the frame.
                ProfilRamyPionowy KVz = new ProfilRamyPionowy()
                {
                    XWstaw = wspKier == 1 ? XklPoziomeProf + 155 - 40 : XklPoziomeProf + wspKier * 155,
                    YDolnejKrawedzi = YklPoziomeProf,
                    DlugoscProfil = 250,
                    SzerokoscProfil = 40,
                    PrzekrojProfil = "60x40x2.0",
                    RysowacWypelnienie = true,

                    CiecieGora = wspKier == 1 ? SposobCiecieProfiliPionowych.Prawo : SposobCiecieProfiliPionowych.Lewo,
                    CiecieGoraWartosc = wspKier * 40,
                    CiecieDol = wspKier == 1 ? SposobCiecieProfiliPionowych.Prawo : SposobCiecieProfiliPionowych.Lewo,
                    CiecieDolWartosc = 40,
                };
                elemBP.AddToList(KVz);
            }
            #endregion

            // Left edge of the first vertical channel; when opening leftward the channel width is
            // subtracted, because channels are drawn with positive width from XWstaw.
            double xSzyby = wspKier == 1 ? PktStartBrama.X + wspKier * Lc : PktStartBrama.X + wspKier * (Lc + szerCeownik);

            for (int zz = 0; zz < ilePol; zz++)
            {
                #region "Ceownik pionowy"
                // The first field of a gate with a handle gets its inner channel split around the
                // handle frame; every other field gets one full-height channel.
                if (!BramaZKlamka || zz > 0)
                {
                    CeownikWypelnieniaPionowy CeowPion = new CeownikWypelnieniaPionowy()
                    {
                        XWstaw = xSzyby,
                        YDolnejKrawedzi = CzyFalbana == false ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana,
                        Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                        SzerokoscRys = szerCeownik,
                        DlugoscRys = Hprofile,
                        DlugoscRzeczywista = Hprofile,
                        RysowacWypelnienie = true
                    };
                    elemBP.AddToList(CeowPion);
                }
                else
                {
                    //ceownik przerwany na wysokości pola klamki
                    double YDolCeownika = CzyFalbana == false ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana;
                    // Lower piece runs from the lower band up to the bottom of the handle frame.
                    CeownikWypelnieniaPionowy CeowPionDol = new CeownikWypelnieniaPionowy()
                    {
                        XWstaw = xSzyby,
                        YDolnejKrawedzi = YDolCeownika,
                        Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                        SzerokoscRys = szerCeownik,
                        DlugoscRys = YDolCeownika - YklPoziomeProf,
                        DlugoscRzeczywista = YDolCeownika - YklPoziomeProf,
                        RysowacWypelnienie = true
                    };
                    elemBP.AddToList(CeowPionDol);

                    // Short piece shifted 155 so it borders the handle frame's far side over its
                    // 250 height.
                    CeownikWypelnieniaPionowy CeowPionKlamka = new CeownikWypelnieniaPionowy()
                    {
                        XWstaw = xSzyby + wspKier * 155,
                        YDolnejKrawedzi = YklPoziomeProf,
                        Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                        SzerokoscRys = szerCeownik,
                        DlugoscRys = 250,
                        DlugoscRzeczywista = 250,
                        RysowacWypelnienie = true
                    };
                    elemBP.AddToList(CeowPionKlamka);

                    // Upper piece from the top of the handle frame to the top frame, measured from
                    // PktWstaw.Y + DRamy.
                    CeownikWypelnieniaPionowy CeowPionGora = new CeownikWypelnieniaPionowy()
                    {
                        XWstaw = xSzyby,
                        YDolnejKrawedzi = YklPoziomeProf - 250,
                        Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                        SzerokoscRys = szerCeownik,
                        DlugoscRys = YklPoziomeProf - (PktWstaw.Y + DRamy) - 250,
                        DlugoscRzeczywista = YklPoziomeProf - (PktWstaw.Y + DRamy) - 250,
                        RysowacWypelnienie = true
                    };
                    elemBP.AddToList(CeowPionGora);
                }

                // Second channel on the opposite edge of the field, one channel width in from
                // szerPola.
                CeownikWypelnieniaPionowy CeowPionDrugi = new CeownikWypelnieniaPionowy()
                {
                    XWstaw = xSzyby + wspKier * (szerPola - szerCeownik),
                    YDolnejKrawedzi = CzyFalbana == false ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana,
                    Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                    SzerokoscRys = szerCeownik,
                    DlugoscRys = Hprofile,
                    DlugoscRzeczywista = Hprofile,
                    RysowacWypelnienie = true
                };
                elemBP.AddToList(CeowPionDrugi);
                #endregion
                double SdCx;
                SdCx = 0;

                // Bars stack upward from o1 above the lower band, each next bottom edge one
                // rozstaw plus one bar higher. With 80 bars the pitch is 120: offsets 35, 155, 275
                // and so on when o1 is 35.
                for (int i = 0; i < ilPret; i++)
                {
                    if (i == 0)
                    {
                        SdCx = CzyFalbana == false ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana;
                        SdCx = SdCx - o1;

                    }
                    else if (i == 1)
                    {
                        SdCx = SdCx - (rozstaw + szerDolnyProfilWypelnienia);
                    }
                    else
                    {
                        SdCx = SdCx - (rozstaw + szerProfilWyp);
                    }

                    // Drawn length spans between the two channels; the real length adds the
                    // insertion into each channel.
                    double SdDx = szerPola - 2 * szerCeownik;
                    double SdRx = SdDx + 2 * wsuniecieProfliWyp;

                    double sdX = 0;


                    if (BramaZKlamka && zz == 0)
                    {
                        // The two bars crossing the handle frame are 155 shorter, start after the
                        // frame, and count only one channel insertion.
                        if (i == ProfilZamek || i == ProfilZamek + 1)
                        {
                            SdDx = szerPola - 2 * szerCeownik - 155;
                            SdRx = SdDx + wsuniecieProfliWyp;
                            sdX = wspKier == 1 ? xSzyby + szerCeownik + 155 : xSzyby - 155;
                        }
                        else
                        {
                            SdDx = szerPola - 2 * szerCeownik;
                            SdRx = SdDx + 2 * wsuniecieProfliWyp;
                            sdX = wspKier == 1 ? xSzyby + szerCeownik : xSzyby;
                        }
                    }
                    else
                    {
                        SdDx = szerPola - 2 * szerCeownik;
                        SdRx = SdDx + 2 * wsuniecieProfliWyp;
                        sdX = wspKier == 1 ? xSzyby + szerCeownik : xSzyby;
                    }

                    KsztaltownikPoziomy ksztaltownikWypelnienia;
                    #region małe pręty dla Malachitu
                    //stosuje sie to gdy kolor ceowników i ceowników jest inny niż kolor profili malachitu
                    if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && (ilPret == IloscCeownikow))
                    {
                        // Every bar is gray when the channel colour differs from the product
                        // colour and the bar count equals IloscCeownikow.
                        ksztaltownikWypelnienia = new KsztaltownikPoziomy()
                        {
                            XWstaw = sdX,
                            YDolnejKrawedzi = SdCx,
                            DlugoscKszt = wspKier * SdDx,
                            DlugoscRzeczywista = SdRx,
                            Przekroj = "80x20x1.2",
                            RysowacWypelnienie = true,
                            SzerokoscKszt = i == 0 ? szerDolnyProfilWypelnienia : szerProfilWyp,
                            Kolor = System.Windows.Media.Brushes.DarkGray
                        };
                    }
                    else if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && (i > ilPret - 2 - IloscCeownikow && i < ilPret - 1))
                    {
                        // Otherwise, with the colour condition, the bars with index strictly
                        // between ilPret - 2 - IloscCeownikow and ilPret - 1 are gray. E.g. ilPret
                        // 10 and IloscCeownikow 2 give indices 7 and 8.
                        ksztaltownikWypelnienia = new KsztaltownikPoziomy()
                        {
                            XWstaw = sdX,
                            YDolnejKrawedzi = SdCx,
                            DlugoscKszt = wspKier * SdDx,
                            DlugoscRzeczywista = SdRx,
                            Przekroj = "80x20x1.2",
                            RysowacWypelnienie = true,
                            SzerokoscKszt = i == 0 ? szerDolnyProfilWypelnienia : szerProfilWyp,
                            Kolor = System.Windows.Media.Brushes.DarkGray
                        };
                    }

                    #endregion
                    else
                    {
                        ksztaltownikWypelnienia = new KsztaltownikPoziomy()
                        {
                            XWstaw = sdX,
                            YDolnejKrawedzi = SdCx,
                            DlugoscKszt = wspKier * SdDx,
                            DlugoscRzeczywista = SdRx,
                            Przekroj = "80x20x1.2",
                            RysowacWypelnienie = true,
                            SzerokoscKszt = i == 0 ? szerDolnyProfilWypelnienia : szerProfilWyp
                        };

                    }

                    elemBP.AddToList(ksztaltownikWypelnienia);
                }



                // Moves to the next field, skipping the field width and the dividing vertical.
                xSzyby += wspKier * (szerPola + DRamy);
            }
            #region "Zamek + Klamka Bramy Przesuwnej"
            if (BramaZKlamka)
            {
                // Lock inserted 105 below the handle frame's top edge, on the side opposite to P
                // opening.
                Zamek zamekBramy = new Zamek()
                {
                    czyElektrozaczep = CzyElektrozaczep,
                    rodzajKlamki = klamka,
                    rodzajZamka = zamek,
                    zamekPoPrawej = kierunekOtwieraniaBP == KierunekOtwieraniaBP.P ? false : true,
                    pktWstawienia = new Point(XklPoziomeProf, YklPoziomeProf - 250 + 105),
                    ZamekBramyPrzesuwnej = true
                };
                elemBP.AddToList(zamekBramy);
            }
            #endregion

            // The catcher shares the lock's height; when opening to P it is placed its own 20
            // width before the start point.
            if (NajazdBP == Najazd.OdCzola)
            {
                //rysuje chwytak zamka przy najeździe od czoła
                if (zamek != RodzajZamka.brak)
                {
                    ChwytakBramyPS chwytak = new ChwytakBramyPS()
                    {

                        pktWstawienia = new Point(
                            kierunekOtwieraniaBP == KierunekOtwieraniaBP.P ? PktStartBrama.X - 20 : PktStartBrama.X,
                            YklPoziomeProf - 250 + 105),
                        SzerChwytak = 20,
                        WysChwytak = 185
                    };
                    elemBP.AddToList(chwytak);
                }
            }


            // The mailbox's vertical position depends on gate height, and the horizontal one is
            // centred by the shared helper over width So.
            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                //wyznaczam YWstaw - pierwszego pionowego profila - żeby nie wkraczać w zone falbany          
                double YWstaw = CzyFalbana == false ? PktStartBrama.Y + H - Hn - Hd : PktStartBrama.Y + H - Hn - HDolZFalbana;

                double Ysk;
                //jeżeli wysokość rozpoczęcia profila malachitu poziomego jest mniejsza niż 1600 to skrzynka wylądowałaby na ramie
                if (H <= 1600)
                {
                    // Adding and then subtracting the box height leaves Ysk just under the top
                    // frame.
                    Ysk = PktWstaw.Y + DRamy + skrzynka.GetWysokoscSkrzynki;
                    Ysk = Ysk - skrzynka.GetWysokoscSkrzynki;
                }
                else// umieszczamy skrzynkę w miejcu,gdzie zaczyna się profil na 8 polu pionowym od dłu
                {
                    // Offsets by the box height from the top edge of bar index 8, since o1 +
                    // 8*rozstaw + 9*szerProfilWyp is that edge's distance above the lower band.
                    Ysk = YWstaw - o1 - (8 * rozstaw) - (9 * szerProfilWyp) - skrzynka.GetWysokoscSkrzynki;
                }
                // Horizontal placement starts one frame depth from the start point and uses So,
                // the gate width without Lc.
                double Xsk = WyznaczXPolozeniaSkrzynka(PktStartBrama.X + wspKier * DRamy, skrzynka.GetSzerokoscSkrzynki, So, RodzajWzoru.poziomy, 0);//na szerokości brama ma podaną wartość surową z kalnulatora -Lc
                skrzynka.pktWstawienia = new Point(Xsk, Ysk);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;

                elemBP.AddToList(skrzynka);
            }

            return elemBP;
        }


    }
}
