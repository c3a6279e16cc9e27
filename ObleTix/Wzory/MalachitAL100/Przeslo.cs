/*
 * Builds the drawing model of one panel from XML parameters. The constructor decodes the
 * parameters, fixes the profile dimensions and counts the horizontal infill profiles.
 * GetElementKonstrukcji then uses those fields to build an ElementKonstrukcji holding the bar
 * count, two full-height edge profiles with caps, the stacked horizontal profiles, a cutout and,
 * when one is chosen, a mailbox. If the validity check fails, only the bar count and a substitute
 * drawing are returned. Y grows downward, so PktWstaw.Y is the top edge and PktWstaw.Y + H is the
 * bottom.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.Wypelnienie;
using System.Windows;
using System.Windows.Media;
using System.Xml.Linq;

namespace ObleTix.Wzory.MalachitAL100
{
    public class Przeslo : MalachitAL100Main
    {
        private ElementKonstrukcji elemPrzeslo;
        /// <summary>
        /// Every horizontal infill profile gets this rhombus flag, with profilRombDlugoscSciecia as
        /// its bottom cut length.
        /// </summary>
        private readonly bool profilPoziomyWypelnieniaRomb = true;
        private readonly double profilRombDlugoscSciecia = 20;
        public Przeslo(object xml)
        {
            DekodujParametryXML(xml);

            // Must run before the count, because PoliczProfileWypelnienia passes
            // wysokoscScietejCzesciProfila, which is set here.
            LiczParametry();

            // Item1 of the returned pair goes to ilPret and Item2 to ilPretNiestandardowych; only
            // ilPret drives the drawing loop.
            ilPret = PoliczProfileWypelnienia().Item1;
            ilPretNiestandardowych = PoliczProfileWypelnienia().Item2;
        }

        private void LiczParametry()
        {
            szerokoscProfilu = 40;

            odsunYDol = 5; 
            odsunYGora = 5; 

            szerProfilWyp = 100;
            rozstaw = 20;
            // So is the clear width between the two 40-wide edge profiles, e.g. L = 2000 gives So
            // = 1920.
            So = L - 2 * szerokoscProfilu;
            DRamy = 40; 
            DRamyDol = DRamy;
            // Each horizontal profile goes 30 into each edge profile, so its real length is So +
            // 60, e.g. 1980 for So = 1920.
            wsuniecieProfliWyp = 30;

            wysokoscScietejCzesciProfila = 20;
        }       

        /************************************
        Policz liczbe profili ceownikowych w wypelnieniu
        *************************************/
        private (int, int) PoliczProfileWypelnienia()
        {
            // o1 and rozstaw are set here before the base count and are used again when
            // GetElementKonstrukcji places the profiles and the mailbox.
            o1 = 30;

            rozstaw = 20;

            return (PoliczMalachit_100AL(odstepMiedzyProfilemPierwszymDrugim, rozstaw, wysokoscScietejCzesciProfila, TypElementu.Przeslo));

        }

        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemPrzeslo = new ElementKonstrukcji();
            // The non-standard count is stored only when there are no standard bars; otherwise
            // ilPret is stored, even when it is zero.
            if (ilPret == 0 && ilPretNiestandardowych != 0)
            {
                DodajWartoscDoSlownikaZmienneElementy(elemPrzeslo, ZmienneElementy.IlePretow, ilPretNiestandardowych);
            }
            else
            {
                DodajWartoscDoSlownikaZmienneElementy(elemPrzeslo, ZmienneElementy.IlePretow, ilPret);
            }

            // On a failed check the element keeps only the bar count and the substitute drawing,
            // and none of the geometry below is added.
            if (!SprawdzPoprawnosc(ref elemPrzeslo))
            {
                elemPrzeslo.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemPrzeslo;
            }

            CeownikWypelnieniaPionowy profilZewnetrznyLewy = new CeownikWypelnieniaPionowy()
            {
                XWstaw = PktWstaw.X,
                YDolnejKrawedzi = PktWstaw.Y + H,
                Przekroj = "Profil 40x40",
                SzerokoscRys = szerokoscProfilu,
                DlugoscRys = H,
                DlugoscRzeczywista = H,
                RysowacWypelnienie = true
            };

            // The cap is centred on the profile (X + 20) at the top edge PktWstaw.Y.
            // WybierzZakonczeniePreta returns the variant that replaces this instance.
            ZakonczeniePreta zaslepkaProfilZewnetrznyLewy = new ZakonczeniePreta(new Point(PktWstaw.X + szerokoscProfilu / 2, PktWstaw.Y))
            {
                grot = Grot.ALParametryczne,
                szerokoscZaslepki = szerokoscProfilu,
                wysokoscParametryczna = wysZaslepProfilWypel
            };
            zaslepkaProfilZewnetrznyLewy = zaslepkaProfilZewnetrznyLewy.WybierzZakonczeniePreta();

            elemPrzeslo.AddToList(profilZewnetrznyLewy);
            elemPrzeslo.AddToList(zaslepkaProfilZewnetrznyLewy);

            // The right profile's left edge is at X + L - 40, so its outer edge lines up with the
            // panel width L.
            CeownikWypelnieniaPionowy profilZewnetrznyPrawy = new CeownikWypelnieniaPionowy()
            {
                XWstaw = PktWstaw.X + L - szerokoscProfilu,
                YDolnejKrawedzi = PktWstaw.Y + H,
                Przekroj = "Profil 40x40",
                SzerokoscRys = szerokoscProfilu,
                DlugoscRys = H,
                DlugoscRzeczywista = H,
                RysowacWypelnienie = true
            };

            ZakonczeniePreta zaslepkaProfilZewnetrznyPrawy = new ZakonczeniePreta(new Point(PktWstaw.X + L - szerokoscProfilu / 2, PktWstaw.Y))
            {
                grot = Grot.ALParametryczne,
                szerokoscZaslepki = szerokoscProfilu,
                wysokoscParametryczna = wysZaslepProfilWypel
            };
            zaslepkaProfilZewnetrznyPrawy = zaslepkaProfilZewnetrznyPrawy.WybierzZakonczeniePreta();

            elemPrzeslo.AddToList(profilZewnetrznyPrawy);
            elemPrzeslo.AddToList(zaslepkaProfilZewnetrznyPrawy);

            double pktY = 0;
            // Each profile shows 100 - 20 = 80 units, and that value is used as its drawn width.
            double wysokoscCzesciWystajacej = szerProfilWyp - wysokoscScietejCzesciProfila;

            for (int i = 0; i < ilPret; i++)
            {
                if (i == 0)
                {
                    // The first profile sits lowest, 20 above the bottom edge. Each later one
                    // moves up by rozstaw + 80 = 100, e.g. H = 1000 gives bottom edges at Y+980,
                    // Y+880, Y+780 and so on.
                    pktY = PktWstaw.Y + H - wysokoscScietejCzesciProfila;
                }
                else
                {
                    pktY = pktY - (rozstaw + wysokoscCzesciWystajacej);
                }

                KsztaltownikPoziomy ksztaltownikWypelnienia = new KsztaltownikPoziomy();
                // When the colour is set and differs from the product colour, and every profile is
                // to be coloured, all of them are drawn dark grey.
                if (KolorCeownikow != "Brak" && KolorCeownikow != KolorWyrobu && ilPret == IloscCeownikow)
                {
                    ksztaltownikWypelnienia = new KsztaltownikPoziomy()
                    {
                        XWstaw = PktWstaw.X + szerokoscProfilu,
                        YDolnejKrawedzi = pktY,
                        DlugoscKszt = So,
                        DlugoscRzeczywista = So + 2 * wsuniecieProfliWyp,
                        Przekroj = "104x20x1.6",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = wysokoscCzesciWystajacej,
                        Kolor = Brushes.DarkGray,
                        czyRomb = profilPoziomyWypelnieniaRomb,
                        dlugoscScieciaDol = profilRombDlugoscSciecia,
                        KolorSciecia = cieniowanieProfilaPoziomego,
                    };
                }
                else if (KolorCeownikow != "Brak" && KolorCeownikow != KolorWyrobu && i > ilPret - 2 - IloscCeownikow && i < ilPret - 1)
                {
                    ksztaltownikWypelnienia = new KsztaltownikPoziomy()
					{
                        XWstaw = PktWstaw.X + szerokoscProfilu,
                        YDolnejKrawedzi = pktY,
                        DlugoscKszt = So,
                        DlugoscRzeczywista = So + 2 * wsuniecieProfliWyp,
                        Przekroj = "104x20x1.6",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = wysokoscCzesciWystajacej,
                        Kolor = Brushes.DarkGray,
                        czyRomb = profilPoziomyWypelnieniaRomb,
                        dlugoscScieciaDol = profilRombDlugoscSciecia,
                        KolorSciecia = cieniowanieProfilaPoziomego,
                    };
				}
                else 
                {
                    // The default profile has the same geometry but no Kolor.
                    ksztaltownikWypelnienia = new KsztaltownikPoziomy()
                    {
                        XWstaw = PktWstaw.X + szerokoscProfilu,
                        YDolnejKrawedzi = pktY,
                        DlugoscKszt = So,
                        DlugoscRzeczywista = So + 2 * wsuniecieProfliWyp,
                        Przekroj = "104x20x1.6",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = wysokoscCzesciWystajacej,
                        czyRomb = profilPoziomyWypelnieniaRomb,
                        dlugoscScieciaDol = profilRombDlugoscSciecia,
                        KolorSciecia = cieniowanieProfilaPoziomego,
                    };

                }
                elemPrzeslo.AddToList(ksztaltownikWypelnienia);
            }

            // The cutout is always added, anchored at the bottom edge, with its position and size
            // taken from the base fields.
            SkrzynkaWyciecie wyciecie = new SkrzynkaWyciecie()
            {
                pktWstawienia = new Point(
                    XWycieciaPodSkrzynke,
                    PktWstaw.Y + H),
                WyciecieSzerokosc = SzerWycieciaPodSkrzynke,
                WyciecieWysokosc = WysWycieciaPodSkrzynke,
            };
            elemPrzeslo.AddToList(wyciecie);

            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);

                double ypoz;
                // Panels up to 1600 high take the mailbox at the top, 5 + 40 below the top edge.
                if (H <= 1600)
                {
                    ypoz = PktWstaw.Y + odsunYGora + DRamy;
                }
                else
                {
                    // Taller panels place it from the bottom, with the box's top at Y + H - 1135 -
                    // box height. For example, H = 1800 and a 300-high box give Y + 365.
                    ypoz = PktWstaw.Y + H - odsunYDol - DRamy - o1 - 8 * rozstaw - 9 * szerProfilWyp - skrzynka.GetWysokoscSkrzynki;
                }

                // X is chosen for a horizontal pattern across the inner width So, with 0 as the
                // last argument.
                double xpoz = WyznaczXPolozeniaSkrzynka(PktWstaw.X, skrzynka.GetSzerokoscSkrzynki, So, RodzajWzoru.poziomy, new double());

                skrzynka.pktWstawienia = new Point(xpoz, ypoz);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemPrzeslo.AddToList(skrzynka);
            }

            return elemPrzeslo;
        }
    }
}
