/*
 * Builds the drawing of a single aluminium wicket gate as one ElementKonstrukcji. The constructor
 * decodes the XML parameters and then LiczParametry sets the profile sizes, the mounting type, the
 * hinge and lock clearances, the infill width So and the handle height Hk. The horizontal infill
 * profiles are counted only after that, because the count uses the spacing values LiczParametry
 * has just set. GetElementKonstrukcji reads this shared state and adds primitives in a fixed
 * sequence: mounting channels, hinges, frame and end caps, infill, lock and handle, cover angle,
 * mailbox and wall posts. kierunekOtwierania decides the left or right placement throughout.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using System.Windows;
using System.Windows.Media;

namespace ObleTix.Wzory.MalachitAL100
{
    public class Furtka : MalachitAL100Main
    {
        /// <summary>
        /// Result object, created anew on every GetElementKonstrukcji call and passed by ref to the
        /// validation.
        /// </summary>
        ElementKonstrukcji elemFurtka;

        /// <summary>
        /// Set in LiczParametry when the XML mounting type was the wall post, because that type is
        /// then rewritten to a hinge type.
        /// </summary>
        private bool slupekMurkowy;


        // Stałe właściwości
        private readonly int slupekMurkowySzer = 40;

        // Zmienne parametryczne
        int wysokosScietejCzesciProfila;
        /// <summary>
        /// Hinge offsets: the upper hinge sits 180 below the top edge and the lower one 185 above
        /// the bottom edge.
        /// </summary>
        int odsuniecieZawiasDolny;
        int odsuniecieZawiasGorny;

        /// <summary>
        /// Horizontal infill profiles are drawn as rhombus sections, with the lower bevel 20 long.
        /// </summary>
        private readonly bool profilPoziomyWypelnieniaRomb = true;
        private readonly double profilRombDlugoscSciecia = 20;

        /// <summary>
        /// Stile widths: 80 on the handle side and 180 on the hinge side. They are assigned to left
        /// or right by opening direction.
        /// </summary>
        private int DRamyProfiPrzyKlamce;
        private int DRamyProfiPrzyZawiasie;

        /// <summary>
        /// End-cap heights for the left and right stiles, copied from the hinge-side or handle-side
        /// base value by direction.
        /// </summary>
        double wysokoscZaslepkiProfilLewy;
        double wysokoscZaslepkiProfilPrawy;

        /// <summary>
        /// Width of the angle covering the strike. The angle is shifted outward by 2.
        /// </summary>
        private readonly int szerokoscMaskownicyZderzaka = 60;
        private readonly double przesuniecieMaskownicyX = 2;
        private readonly Brush kolorAntaby = Brushes.Gray;

        /// <summary>
        /// Horizontal inset of the lock from the frame edge on the handle side.
        /// </summary>
        private readonly int przesuniecieZamkaX = 20;

        //PUBLICZNE
        public Furtka(object xml)
        {
            // Order matters: the XML must be decoded before the parameters are derived, and the
            // derived spacing must exist before the profiles are counted.
            DekodujParametryXML(xml);
            LiczParametry();
            // Item1 is the count of standard profiles and Item2 the count of non-standard
            // profiles.
            ilPret = PoliczProfileWypelnienia().Item1;
            ilPretNiestandardowych = PoliczProfileWypelnienia().Item2;
        }


        //PRIVATE
        private void LiczParametry()
        {
            // Właściwości
            szerokoscProfilu = 40;
            // Top and bottom gaps of 5, used to place the mailbox.
            odsunYDol = 5;
            odsunYGora = 5;
            // The bevelled part is 20 high. Counting and positioning take this away from the
            // 100-wide profile, so each profile covers 80.
            wysokosScietejCzesciProfila = 20;
            odstepMiedzyProfilemPierwszymDrugim = 20;
            szerProfilWyp = 100;
            rozstaw = 20;

            // Zawias w zależności od kierunku otwierania
            WyznaczRodzajZawiasowFurtkaWzoryPoziome();
            // A wall post becomes zawiasy180 and then, on the next check, zawiasyTrzpieniowe. Only
            // the flag slupekMurkowy remembers it.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.slupekMurkowy)
            {
                slupekMurkowy = true;
                typMontazuFurtkaBrama = TypMontazuFurtkaBrama.zawiasy180;
            }
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                typMontazuFurtkaBrama = TypMontazuFurtkaBrama.zawiasyTrzpieniowe;

            // Opening toward the street switches to the glued pin hinges.
            if (GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180() == Zawias.KierunkiOtwierania.NaUlice)
                typMontazuFurtkaBrama = TypMontazuFurtkaBrama.zawiasyTrzpienioweWklejane;


            // Ramy wypelnienie
            DRamy = 180;
            // The bottom rail takes the same 180 as DRamy.
            DRamyProfiPrzyZawiasie = 180;
            DRamyProfiPrzyKlamce = 80;
            DRamyDol = DRamy;

            // Miejsca na zawiasy i zamek   
            DZawias = GetPrzestrzenNaZawias();

            // Only L_UL and P_UL keep the hinge clearance from GetPrzestrzenNaZawias. Every other
            // direction uses a fixed 30.
            if (kierunekOtwierania != KierunekOtwieraniaFurtka.L_UL && kierunekOtwierania != KierunekOtwieraniaFurtka.P_UL)
                DZawias = 30;
            DZamek = GetPrzestrzenNaZderzakFurtka();
            // A wall post adds its 40 to both side clearances, so the infill narrows by 80.
            if (slupekMurkowy)
            {
                DZawias += slupekMurkowySzer;
                DZamek += slupekMurkowySzer;
            }

            // Szerokosc wypelnienia
            So = L - (DZamek + DZawias + DRamyProfiPrzyZawiasie + DRamyProfiPrzyKlamce);

            wsuniecieProfliWyp = 30;
            odsuniecieZawiasDolny = 185;
            odsuniecieZawiasGorny = 180;
            // Handle height from the bottom: H 1000 gives 940 - 210 = 730, H 1210 gives 940, H
            // 1500 gives 1020, and H 1690 or more gives 1110.
            if (H <= 1210)
                Hk = 940 - (1210 - H);
            else if ((H > 1210) && (H < 1690))
                Hk = 1020;
            else
                Hk = 1110;

        }

        private (int, int) PoliczProfileWypelnienia()
        {
            // o1 is the first offset passed to the shared counting routine. It is also used later
            // to place the mailbox on tall gates.
            o1 = 30;
            return PoliczMalachit_100AL(o1, rozstaw, wysokosScietejCzesciProfila, TypElementu.Furtka);
        }


        //METHOD OVERRIDE
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            // These stay 0 if kierunekOtwierania matches none of the four handled directions.
            int DRamyLewy = 0;
            int DRamyPrawy = 0;
            int szerSlupekMurkowy = 0;

            elemFurtka = new ElementKonstrukcji();

            //jezeli ilosc pretow to 0, a występuje wypełnienie niestandardowe wstawia do zmiennych ilość wypełnienia niestadardowego
            if (ilPret == 0 && ilPretNiestandardowych != 0)
                DodajWartoscDoSlownikaZmienneElementy(elemFurtka, ZmienneElementy.IlePretow, ilPretNiestandardowych);
            else
                DodajWartoscDoSlownikaZmienneElementy(elemFurtka, ZmienneElementy.IlePretow, ilPret);


            // If validation fails, only the placeholder drawing for individual handling is added,
            // and the object is returned with the error code set by SprawdzPoprawnosc.
            if (!SprawdzPoprawnosc(ref elemFurtka))
            {
                elemFurtka.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemFurtka;
            }


            // Smiennieczające slupek murkowy 
            if (slupekMurkowy)
                szerSlupekMurkowy = slupekMurkowySzer;

            //Wyznaczanie odsuniecie slupka od lewej krawędzi wzoru
            double odsunLewaStrona = PktWstaw.X;               //L

            // For P_PO and L_UL the hinges are on the left: the frame starts after the hinge
            // clearance, and the wide stile and the hinge-side cap height go to the left. The
            // other pair mirrors this. Any other direction leaves both stile widths at 0.
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                odsunLewaStrona = PktWstaw.X + DZawias;
                DRamyLewy = DRamy;
                DRamyPrawy = DRamyProfiPrzyKlamce;
                wysokoscZaslepkiProfilLewy = wysZaslepProfilOdZawias;
                wysokoscZaslepkiProfilPrawy = wysZaslepProfilOdKlam;
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                odsunLewaStrona = PktWstaw.X + DZamek;
                // With channel mounting, the frame moves a further 20, the width of each mounting
                // channel drawn below.
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
                    odsunLewaStrona += 20;
                DRamyLewy = DRamyProfiPrzyKlamce;
                DRamyPrawy = DRamy;
                wysokoscZaslepkiProfilLewy = wysZaslepProfilOdKlam;
                wysokoscZaslepkiProfilPrawy = wysZaslepProfilOdZawias;
            }


            //Rysowanie
            //Rysowanie slupków montażowych
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.listwyCeownikowe)
            {
                // One 20-wide channel is drawn at each outer edge. The right one starts at X + L -
                // 20, so it ends flush at X + L.
                var lewySlupekMontazowy = new CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };

                elemFurtka.AddToList(lewySlupekMontazowy);

                var prawySlupekMontazowy = new CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X + L - 20,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = 20,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x20",
                    RysowacWypelnienie = true
                };

                elemFurtka.AddToList(prawySlupekMontazowy);
            }

            // Rysowanie zawiasów


            Point pktWstZawGorny = new Point(0, 0);
            Point pktWstZawDolny = new Point(0, 0);

            bool rysujPoPrawejStrony = false;
            double odsuniecieOsZawiasow = PktWstaw.X;

            // Hinge axis: on the left it sits at X, plus 40 with a wall post. On the right it sits
            // at X + L, minus 40 with a wall post, and the hinges are drawn mirrored.
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                if (slupekMurkowy)
                    odsuniecieOsZawiasow += 40;
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                    odsuniecieOsZawiasow += DZawias;
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                odsuniecieOsZawiasow = PktWstaw.X + L;
                if (slupekMurkowy)
                    odsuniecieOsZawiasow -= 40;
                if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasy180)
                    odsuniecieOsZawiasow -= DZawias;
                rysujPoPrawejStrony = true;

            }

            // Both hinges share the same axis X. Upper at Y + 180, lower at Y + H - 185.
            pktWstZawGorny = new Point(odsuniecieOsZawiasow, PktWstaw.Y + odsuniecieZawiasGorny);
            pktWstZawDolny = new Point(odsuniecieOsZawiasow, PktWstaw.Y + H - odsuniecieZawiasDolny);

            var zawiasGorny = new Zawias
            {
                pktWstawienia = pktWstZawGorny,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = rysujPoPrawejStrony,
                PrzestrzenNaZawias = DZawias,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180()
            };

            elemFurtka.AddToList(zawiasGorny);



            var zawiasDolny = new Zawias
            {
                pktWstawienia = pktWstZawDolny,
                typMontazu = typMontazuFurtkaBrama,
                rodzajZawiasu = rodzajZawiasow,
                ZawiasyPrawe = rysujPoPrawejStrony,
                PrzestrzenNaZawias = DZawias,
                KierunekOtwierania = GetKierunekOtwieraniaBramyDSFurtkiDlaZawiasu180()

            };

            elemFurtka.AddToList(zawiasDolny);

            // Anchors are drawn only for glued hinges, at the same points as the hinges.
            if (typMontazuFurtkaBrama == TypMontazuFurtkaBrama.zawiasyWklejane)
            {
                var kotwaGora = new Kotwa
                {
                    PktWstawienia = pktWstZawGorny,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = rysujPoPrawejStrony
                };

                elemFurtka.AddToList(kotwaGora);

                var kotwaDol = new Kotwa
                {
                    PktWstawienia = pktWstZawDolny,
                    RodzajZawiasu = rodzajZawiasow,
                    ZawiasyPrawe = rysujPoPrawejStrony
                };

                elemFurtka.AddToList(kotwaDol);
            }

            //RAMA

            //Rama lewo
            var ramaPrawo = new ProfilLewy
            {
                XWstaw = odsunLewaStrona,
                DlugoscProfil = H,
                SzerokoscProfil = DRamyLewy,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y + H,
                PrzekrojProfil = DRamyLewy == DRamyProfiPrzyKlamce ? "80x40x2.0" : "180x40x2.5"
            };

            elemFurtka.AddToList(ramaPrawo);

            // The cap sits centred over the stile at the top edge. WybierzZakonczeniePreta returns
            // the object to add, so its result must replace the variable.
            var cieniowanieProfilaLewego = new ZakonczeniePreta(new Point(odsunLewaStrona + DRamyLewy / 2, PktWstaw.Y))
            {
                grot = Grot.ALParametryczne,
                szerokoscZaslepki = DRamyLewy,
                wysokoscParametryczna = wysokoscZaslepkiProfilLewy
            };
            cieniowanieProfilaLewego = cieniowanieProfilaLewego.WybierzZakonczeniePreta();

            elemFurtka.AddToList(cieniowanieProfilaLewego);


            //Rama prawo
            var ramaLewa = new ProfilPrawy
            {

                XWstaw = odsunLewaStrona + DRamyLewy + So,
                DlugoscProfil = H,
                SzerokoscProfil = DRamyPrawy,
                RysowacWypelnienie = true,
                YDolnejKrawedzi = PktWstaw.Y + H,
                PrzekrojProfil = DRamyPrawy == DRamy ? "180x40x2.5" : "80x40x2.0"
            };

            elemFurtka.AddToList(ramaLewa);

            var cieniowanieProfilaPrawego = new ZakonczeniePreta(new Point(odsunLewaStrona + DRamyLewy + So + DRamyPrawy / 2, PktWstaw.Y))
            {
                grot = Grot.ALParametryczne,
                szerokoscZaslepki = DRamyPrawy,
                wysokoscParametryczna = wysokoscZaslepkiProfilPrawy
            };
            cieniowanieProfilaPrawego = cieniowanieProfilaPrawego.WybierzZakonczeniePreta();

            elemFurtka.AddToList(cieniowanieProfilaPrawego);

            //Rama dół
            var ramaDol = new ProfilDolny
            {
                XWstaw = odsunLewaStrona + DRamyLewy,
                DlugoscProfil = So,
                PrzekrojProfil = "40x40x2.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamyDol,
                YDolnejKrawedzi = PktWstaw.Y + H
            };

            elemFurtka.AddToList(ramaDol);

            //Wypelnienie
            //Z lewej
            var lewyElement = new CeownikWypelnieniaPionowy
            {
                XWstaw = odsunLewaStrona + DRamyLewy,
                YDolnejKrawedzi = PktWstaw.Y + H - DRamyDol,
                Przekroj = "Profil 40x40",
                SzerokoscRys = szerokoscProfilu,
                DlugoscRys = Hprofile,
                DlugoscRzeczywista = Hprofile,
                RysowacWypelnienie = true
            };

            var cieniowanieProfilaLewego2 = new ZakonczeniePreta(new Point(odsunLewaStrona + DRamyLewy + szerokoscProfilu / 2, PktWstaw.Y))
            {
                grot = Grot.ALParametryczne,
                szerokoscZaslepki = szerokoscProfilu,
                wysokoscParametryczna = wysZaslepProfilWypel
            };
            cieniowanieProfilaLewego2 = cieniowanieProfilaLewego2.WybierzZakonczeniePreta();

            elemFurtka.AddToList(lewyElement);
            elemFurtka.AddToList(cieniowanieProfilaLewego2);

            // Z prawej
            var prawyElement = new CeownikWypelnieniaPionowy
            {
                XWstaw = odsunLewaStrona + DRamyLewy + So - szerokoscProfilu,
                YDolnejKrawedzi = PktWstaw.Y + H - DRamyDol,
                Przekroj = "Profil 40x40",
                SzerokoscRys = szerokoscProfilu,
                DlugoscRys = Hprofile,
                DlugoscRzeczywista = Hprofile,
                RysowacWypelnienie = true
            };

            elemFurtka.AddToList(prawyElement);

            var cieniowanieProfilaPrawego2 = new ZakonczeniePreta(new Point(odsunLewaStrona + DRamyLewy + So - szerokoscProfilu / 2, PktWstaw.Y))
            {
                grot = Grot.ALParametryczne,
                szerokoscZaslepki = szerokoscProfilu,
                wysokoscParametryczna = wysZaslepProfilWypel
            };
            cieniowanieProfilaPrawego2 = cieniowanieProfilaPrawego2.WybierzZakonczeniePreta();

            elemFurtka.AddToList(cieniowanieProfilaPrawego2);

            //Środek
            double sumaScietych = szerProfilWyp - wysokosScietejCzesciProfila;
            double pozycjaYOtworuPierwszego = 0;


            //dodawanie profili poziomych
            for (int i = 0; i < ilPret; i++)
            {
                if (i == 0)
                    pozycjaYOtworuPierwszego = PktWstaw.Y + H - DRamyDol - wysokosScietejCzesciProfila;
                else if (i == 1)
                    pozycjaYOtworuPierwszego -= odstepMiedzyProfilemPierwszymDrugim + sumaScietych;
                else
                    pozycjaYOtworuPierwszego -= rozstaw + sumaScietych;

                var wypelnienie = new KsztaltownikPoziomy();


                // When the profile count equals IloscCeownikow and a distinct channel colour is
                // set, every profile is drawn dark grey with the "104x20x1.2" section.
                if ((KolorCeownikow != "Brak") && (KolorWyrobu != KolorCeownikow) && (ilPret == IloscCeownikow))
                {
                    wypelnienie = new KsztaltownikPoziomy
                    {
                        XWstaw = odsunLewaStrona + DRamyLewy + szerokoscProfilu,
                        YDolnejKrawedzi = pozycjaYOtworuPierwszego,
                        DlugoscKszt = So - 2 * szerokoscProfilu,
                        DlugoscRzeczywista = So - 2 * szerokoscProfilu + 2 * wsuniecieProfliWyp,
                        Przekroj = "104x20x1.2",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = sumaScietych,
                        Kolor = Brushes.DarkGray,
                        czyRomb = profilPoziomyWypelnieniaRomb,
                        dlugoscScieciaDol = profilRombDlugoscSciecia,
                        KolorSciecia = cieniowanieProfilaPoziomego
                    };
                }
                else if ((KolorCeownikow != "Brak") && (KolorWyrobu != KolorCeownikow) && (i > ilPret - 2 - IloscCeownikow && i < ilPret - 1))
                {
                    wypelnienie = new KsztaltownikPoziomy
                    {
                        XWstaw = odsunLewaStrona + DRamyLewy + szerokoscProfilu,
                        YDolnejKrawedzi = pozycjaYOtworuPierwszego,
                        DlugoscKszt = So - 2 * szerokoscProfilu,
                        DlugoscRzeczywista = So - 2 * szerokoscProfilu + 2 * wsuniecieProfliWyp,
                        Przekroj = "100x20x1.2",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = sumaScietych,
                        Kolor = Brushes.DarkGray,
                        czyRomb = profilPoziomyWypelnieniaRomb,
                        dlugoscScieciaDol = profilRombDlugoscSciecia,
                        KolorSciecia = cieniowanieProfilaPoziomego
                    };
                }
                else
                {
                    wypelnienie = new KsztaltownikPoziomy
                    {
                        XWstaw = odsunLewaStrona + DRamyLewy + szerokoscProfilu,
                        YDolnejKrawedzi = pozycjaYOtworuPierwszego,
                        DlugoscKszt = So - 2 * szerokoscProfilu,
                        DlugoscRzeczywista = So - 2 * szerokoscProfilu + 2 * wsuniecieProfliWyp,
                        Przekroj = "100x20x1.2",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = sumaScietych,
                        czyRomb = profilPoziomyWypelnieniaRomb,
                        dlugoscScieciaDol = profilRombDlugoscSciecia,
                        KolorSciecia = cieniowanieProfilaPoziomego
                    };
                }

                elemFurtka.AddToList(wypelnienie);
            }
            //Zamek i klamka

            Point ukladWspolrzednychZamekKlamka = new Point(0, 0);
            Point ukladWspolrzednychZderzak = new Point(0, 0);

            bool zamekPoPrawej = false;

            // Obliczanie metryki zderzaka
            GetPrzestrzenNaZderzakFurtka();

            // With hinges on the left, the lock goes at the right frame edge minus 20 and at
            // height Hk above the bottom.
            if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
            {
                zamekPoPrawej = true;
                ukladWspolrzednychZamekKlamka = new Point(PktWstaw.X + DZawias + DRamyLewy + DRamyPrawy + So - przesuniecieZamkaX, PktWstaw.Y + H - Hk);
            }
            else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
            {
                // On the other side, the lock X is X + post + 60 - 2 + 20, which is X + 78 without
                // a wall post.
                ukladWspolrzednychZamekKlamka = new Point(PktWstaw.X + szerSlupekMurkowy + szerokoscMaskownicyZderzaka + przesuniecieZamkaX - przesuniecieMaskownicyX, PktWstaw.Y + H - Hk);
                zamekPoPrawej = false;
            }


            var zamekFurtki = new Zamek
            {
                czyElektrozaczep = CzyElektrozaczep,
                rodzajKlamki = klamka,
                rodzajZamka = zamek,
                zamekPoPrawej = zamekPoPrawej,
                pktWstawienia = ukladWspolrzednychZamekKlamka,
                aluminium = true
            };

            elemFurtka.AddToList(zamekFurtki);

            // The pull handle is drawn from the top edge. On gates above 1600 it starts lower, so
            // H 1800 gives Y + 200.
            if ((klamka == RodzajKlamki.Antaba) || (klamka == RodzajKlamki.Antaba800) || (klamka == RodzajKlamki.Antaba1400))
            {
                double offset = PktWstaw.Y;

                if (H > 1600)
                {
                    offset = PktWstaw.Y + H - 1600;
                }

                if (kierunekOtwierania == KierunekOtwieraniaFurtka.P_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.L_UL)
                    ukladWspolrzednychZamekKlamka = new Point(PktWstaw.X + DZawias + DRamyLewy + DRamyPrawy + So, offset);
                else if (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL)
                    ukladWspolrzednychZamekKlamka = new Point(PktWstaw.X + szerSlupekMurkowy + szerokoscMaskownicyZderzaka - przesuniecieMaskownicyX + przesuniecieZamkaX, offset);

                var antabaAl = new Antaba
                {
                    pktWstawienia = ukladWspolrzednychZamekKlamka,
                    antabaPoPrawej = zamekPoPrawej,
                    antaba = ZwrocRodzajAntabyAL(klamka),
                    kolorAntaby = kolorAntaby,
                    rysuOdZeraPoY = true
                };

                elemFurtka.AddToList(antabaAl);
            }

            // ukladWspolrzednychZderzak is still (0, 0) here, and the strike object is configured
            // but not added to the result.
            ChwytakFurtki chwytak = new ChwytakFurtki();
            chwytak.czyElektrozaczep = CzyElektrozaczep;
            chwytak.rodzajZamka = zamek;
            chwytak.zamekPoPrawej = zamekPoPrawej;
            chwytak.pktWstawienia = ukladWspolrzednychZderzak;

            // The cover angle is placed at the left edge for L_PO and P_UL. Otherwise it sits at the right
            // end of the frame, shifted out by 2.
            if (CzyRysowacKatownikMaskujacyZderzakFurtka())
            {
                var katownikMaskujacyZderzak = new MaskownicaZawiasow
                {
                    XWstaw = (kierunekOtwierania == KierunekOtwieraniaFurtka.L_PO || kierunekOtwierania == KierunekOtwieraniaFurtka.P_UL) ? PktWstaw.X + szerSlupekMurkowy - przesuniecieMaskownicyX : DRamyLewy + DRamyPrawy + So + odsunLewaStrona - szerokoscMaskownicyZderzaka + przesuniecieMaskownicyX,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    DlugoscCeownik = H,
                    PrzekrojCeownik = $"{szerokoscMaskownicyZderzaka}x30x2.0",
                    SzerokoscCeownik = szerokoscMaskownicyZderzaka,
                    RysowacWypelnienie = true
                };

                elemFurtka.AddToList(katownikMaskujacyZderzak);
            }

            // Mailbox top: for H up to 1600 it is Y + 5 + 180. Above that it is Y + H - 5 - 180 -
            // 30 - 160 - 900 minus the box height, so H 1800 gives Y + 525 minus the height.
            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                var skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);


                // podstawa 
                double poczatekPionowy, poczatekPionowyCzopa;
                if (H <= 1600)
                {
                    poczatekPionowyCzopa = PktWstaw.Y + odsunYGora + DRamy;
                    poczatekPionowy = poczatekPionowyCzopa;
                }
                else
                {
                    poczatekPionowyCzopa = PktWstaw.Y + H - odsunYDol - DRamy - o1 - 8 * rozstaw - 9 * szerProfilWyp;
                    poczatekPionowyCzopa = poczatekPionowyCzopa - skrzynka.GetWysokoscSkrzynki;
                    poczatekPionowy = poczatekPionowyCzopa;
                }
                poczatekPionowy = poczatekPionowyCzopa;

               // The X position is chosen within the So span that starts at the inner face of the
               // left stile.
               double xSkrzynki = WyznaczXPolozeniaSkrzynka(odsunLewaStrona + DRamyLewy, skrzynka.GetSzerokoscSkrzynki, So, RodzajWzoru.poziomy, 0);

                skrzynka.pktWstawienia = new Point(xSkrzynki, poczatekPionowy);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemFurtka.AddToList(skrzynka);
            }

            //Slupek murkowy
            if (slupekMurkowy == true)
            {

                // Wall-post channels are 40 wide, at X and at X + L - 40. They are added last,
                // after all other primitives.
                var lewySlupekMontazowy = new CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = slupekMurkowySzer,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x40",
                    RysowacWypelnienie = true
                };

                elemFurtka.AddToList(lewySlupekMontazowy);


                var prawySlupekMontazowy = new CeownikMontazowyZawias
                {
                    XWstaw = PktWstaw.X + L - 40,
                    DlugoscCeownik = H,
                    SzerokoscCeownik = slupekMurkowySzer,
                    YDolnejKrawedzi = PktWstaw.Y + H,
                    PrzekrojCeownik = "60x40",
                    RysowacWypelnienie = true
                };

                elemFurtka.AddToList(prawySlupekMontazowy);


            }


            return elemFurtka;
        }
    }
}
