/*
 * Builds the drawing of a BerylAL panel. It has two 40‑wide vertical profiles with end caps,
 * horizontal filling profiles stacked upward from the bottom between them, a SkrzynkaWyciecie, and
 * a SkrzynkaNaListy when SkrzynkaPocztowa is set. The constructor decodes the XML parameters, sets
 * fixed dimensions in LiczParametry and counts the profiles. GetElementKonstrukcji then reads
 * these shared fields, so it depends on the constructor having run. If SprawdzPoprawnosc rejects
 * the element, only a replacement drawing is returned.
 */
using System.Windows;

using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Wypelnienie;
using ObleTix.Konstrukcje.Pozostale;

namespace ObleTix.Wzory.BerylAL
{
    public class Przeslo : BerylALMain
    {
        private ElementKonstrukcji elemPrzeslo;
        /// <summary>
        /// Every horizontal profile here is drawn with czyRomb true.
        /// </summary>
        readonly bool profilPoziomyWypelnieniaRomb = true;

        public Przeslo(object xml)
        {
            // The order matters: the profile count uses the decoded parameters and the dimensions
            // set by LiczParametry.
            DekodujParametryXML(xml);
            LiczParametry();

            // PoliczProfileWypelnienia runs twice, and each run resets o1 and rozstaw before
            // calling PoliczMalachit_100AL.
            ilPret = PoliczProfileWypelnienia().Item1;
            ilPretNiestandardowych = PoliczProfileWypelnienia().Item2;
        }
        void LiczParametry()
        {
            szerokoscProfilu = 40;
            odsunYDol = 5; //odsun profili do dolu
            odsunYGora = 5; //odsun profili do gory
            szerProfilWyp = 100;
            rozstaw = 0;
            // Clear width between the two vertical profiles: L 2000 gives So 1920.
            So = L - 2 * szerokoscProfilu;
            DRamy = 40;
            DRamyDol = DRamy;
            wsuniecieProfliWyp = 30; //wsunięcie profila poziomego w skos do ram
            odstepMiedzyProfilemPierwszymDrugim = 12;
            wysokoscScietejCzesciProfila = 46;
        }
        (int, int) PoliczProfileWypelnienia()
        {
            o1 = 30;
            rozstaw = 0;

            return PoliczMalachit_100AL(odstepMiedzyProfilemPierwszymDrugim, rozstaw, wysokoscScietejCzesciProfila, TypElementu.Przeslo);
        }

        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemPrzeslo = new ElementKonstrukcji();

            // ilPretNiestandardowych is recorded only when ilPret is 0 and it is not; otherwise
            // ilPret is recorded, even when it is 0.
            if (ilPret == 0 && ilPretNiestandardowych != 0)
                DodajWartoscDoSlownikaZmienneElementy(elemPrzeslo, ZmienneElementy.IlePretow, ilPretNiestandardowych);
            else
                DodajWartoscDoSlownikaZmienneElementy(elemPrzeslo, ZmienneElementy.IlePretow, ilPret);

            // On failure the element carries only the drawing from
            // RysujDoIndywidualnegoOpracowania and none of the profiles below.
            if (!SprawdzPoprawnosc(ref elemPrzeslo))
            {
                elemPrzeslo.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemPrzeslo;
            }

            //profil pionowy
            CeownikWypelnieniaPionowy cwpp = new CeownikWypelnieniaPionowy
            {
                XWstaw = PktWstaw.X,
                YDolnejKrawedzi = PktWstaw.Y + H,
                Przekroj = "Profil 40x40",
                SzerokoscRys = szerokoscProfilu,
                DlugoscRys = H,
                DlugoscRzeczywista = H,
                RysowacWypelnienie = true
            };

            // The cap sits at the top edge, centred on the profile. Y grows downward here, since
            // the bottom edge is PktWstaw.Y + H.
            ZakonczeniePreta zakonczeniePoczatekWypelnieniaPret = new ZakonczeniePreta
            (
                new Point(PktWstaw.X + szerokoscProfilu / 2, PktWstaw.Y)
            )
            {
                grot = Grot.ALParametryczne,
                szerokoscZaslepki = szerokoscProfilu,
                wysokoscParametryczna = wysZaslepProfilWypel
            };

            // WybierzZakonczeniePreta returns the cap to use, replacing the one built above. Only
            // this start cap sets wysokoscParametryczna.
            zakonczeniePoczatekWypelnieniaPret = zakonczeniePoczatekWypelnieniaPret.WybierzZakonczeniePreta();

            //Dodanie profila pionowego
            elemPrzeslo.AddToList(cwpp);
            elemPrzeslo.AddToList(zakonczeniePoczatekWypelnieniaPret);

            //profil pionowy
            CeownikWypelnieniaPionowy cwpk = new CeownikWypelnieniaPionowy
            {
                XWstaw = PktWstaw.X + L - szerokoscProfilu,
                YDolnejKrawedzi = PktWstaw.Y + H,
                Przekroj = "Profil 40x40",
                SzerokoscRys = szerokoscProfilu,
                DlugoscRys = H,
                DlugoscRzeczywista = H,
                RysowacWypelnienie = true
            };

            ZakonczeniePreta zakonczenieKoniecWypelnieniaPret = new ZakonczeniePreta
            (
                new Point(PktWstaw.X + L - szerokoscProfilu / 2, PktWstaw.Y)
            )
            {
                grot = Grot.ALParametryczne,
                szerokoscZaslepki = szerokoscProfilu

            };
            zakonczenieKoniecWypelnieniaPret = zakonczenieKoniecWypelnieniaPret.WybierzZakonczeniePreta();

            //Dodanie profila pionowego
            elemPrzeslo.AddToList(cwpk);
            elemPrzeslo.AddToList(zakonczenieKoniecWypelnieniaPret);

            //Rysuj wypełnienie poziomo
            double PocztakowyYKrawedziKszt = 0;
            // Drawn height of each horizontal profile: 100 − 46 = 54.
            double wysKszt = szerProfilWyp - wysokoscScietejCzesciProfila;

            
            for (int i = 0; i < ilPret; i++)
            {
                // Profiles stack upward. With PktWstaw.Y 0, H 1000 and rozstaw 0, the bottom edges
                // are 954, 854, 754 and so on.
                if (i == 0)
                    PocztakowyYKrawedziKszt = PktWstaw.Y + H - wysokoscScietejCzesciProfila;
                else
                    PocztakowyYKrawedziKszt = PocztakowyYKrawedziKszt - rozstaw - szerProfilWyp;

                KsztaltownikPoziomy ksztq = new KsztaltownikPoziomy();

                // DarkGray is used only when KolorCeownikow is not "Brak" and differs from
                // KolorWyrobu. In addition, either ilPret equals IloscCeownikow, or i falls in the
                // next branch's range.
                if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && ilPret == IloscCeownikow)
                {
                    // DlugoscRzeczywista adds wsuniecieProfliWyp at both ends, so So 1920 gives
                    // 1980.
                    ksztq = new KsztaltownikPoziomy
                    {
                        XWstaw = PktWstaw.X + szerokoscProfilu,
                        YDolnejKrawedzi = PocztakowyYKrawedziKszt,
                        DlugoscKszt = So,
                        DlugoscRzeczywista = So + 2 * wsuniecieProfliWyp,
                        Przekroj = "104x20x1.6",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = wysKszt,
                        Kolor = System.Windows.Media.Brushes.DarkGray,
                        czyRomb = profilPoziomyWypelnieniaRomb,
                        dlugoscScieciaDol = wysokoscScietejCzesciProfila,
                        KolorSciecia = cieniowanieProfilaPoziomego
                    };
                }
                else if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && i > ilPret - 2 - IloscCeownikow && i < ilPret - 1) 
                {
                    // i runs from ilPret − 1 − IloscCeownikow to ilPret − 2. With ilPret 10 and
                    // IloscCeownikow 3, profiles 6, 7 and 8 are DarkGray, and the top one, 9, is
                    // not.
                    ksztq = new KsztaltownikPoziomy
                    {
                        XWstaw = PktWstaw.X + szerokoscProfilu,
                        YDolnejKrawedzi = PocztakowyYKrawedziKszt,
                        DlugoscKszt = So,
                        DlugoscRzeczywista = So + 2 * wsuniecieProfliWyp,
                        Przekroj = "104x20x1.6",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = wysKszt,
                        Kolor = System.Windows.Media.Brushes.DarkGray,
                        czyRomb = profilPoziomyWypelnieniaRomb,
                        dlugoscScieciaDol = wysokoscScietejCzesciProfila,
                        KolorSciecia = cieniowanieProfilaPoziomego
                    };
                }
                else
                {
                    // No Kolor is set here, so KsztaltownikPoziomy keeps its default.
                    ksztq = new KsztaltownikPoziomy
                    {
                        XWstaw = PktWstaw.X + szerokoscProfilu,
                        YDolnejKrawedzi = PocztakowyYKrawedziKszt,
                        DlugoscKszt = So,
                        DlugoscRzeczywista = So + 2 * wsuniecieProfliWyp,
                        Przekroj = "104x20x1.6",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = wysKszt,
                        czyRomb = profilPoziomyWypelnieniaRomb,
                        dlugoscScieciaDol = wysokoscScietejCzesciProfila,
                        KolorSciecia = cieniowanieProfilaPoziomego
                    };
                }

                //Dodanie każdego profila poziomego
                elemPrzeslo.AddToList(ksztq);
            }

            //Dodaj wycięcie na skrzynke
            SkrzynkaWyciecie wyciecie = new SkrzynkaWyciecie
            {
                pktWstawienia = new Point(XWycieciaPodSkrzynke, PktWstaw.Y + H),
                WyciecieSzerokosc = SzerWycieciaPodSkrzynke,
                WyciecieWysokosc = WysWycieciaPodSkrzynke
            };
            // The SkrzynkaWyciecie is added whether or not SkrzynkaPocztowa is set.
            elemPrzeslo.AddToList(wyciecie);

            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy skrzynka = new SkrzynkaNaListy
                (
                    SkrzynkaPocztowa,
                    SkrzynkaPocztowaInnaWymiary
                );

                double ySkrzynki;
                // Above H 1600 the SkrzynkaNaListy sits above nine profiles and eight gaps counted
                // up from the bottom. With PktWstaw.Y 0, H 1800, rozstaw 0 and a height of 300:
                // 1800 − 5 − 40 − 30 − 900 − 300 = 525. Otherwise it sits near the top at
                // PktWstaw.Y + 45.
                if (H > 1600)
                    ySkrzynki = PktWstaw.Y + H - odsunYDol - DRamy - o1 - 8 * rozstaw - 9 * szerProfilWyp - skrzynka.GetWysokoscSkrzynki;
                else
                    ySkrzynki = PktWstaw.Y + odsunYGora + DRamy;

                // X comes from WyznaczXPolozeniaSkrzynka with the clear width So and the
                // horizontal pattern.
                double xSkrzynki = WyznaczXPolozeniaSkrzynka(PktWstaw.X, skrzynka.GetSzerokoscSkrzynki, So, RodzajWzoru.poziomy);

                skrzynka.pktWstawienia = new Point(xSkrzynki, ySkrzynki);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemPrzeslo.AddToList(skrzynka);
            }
            return elemPrzeslo;
        }
    }
}
