/*
 * Builds the drawable model of one fence span for this pattern: two vertical 40-wide posts with
 * parametric end caps, a stack of horizontal filling profiles between them, a cutout for a box
 * and, optionally, a letterbox. The constructor decodes the XML parameters, fixes the dimensions
 * and counts the filling profiles through the inherited PoliczMalachit_100AL.
 * GetElementKonstrukcji then reads those fields to emit the geometry. If SprawdzPoprawnosc rejects
 * the element, only a drawing for individual design is returned instead.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.Wypelnienie;
using System.Windows;
using System.Windows.Media;

namespace ObleTix.Wzory.MalachitAL140
{
    public class Przeslo : MalachitAL140Main
    {
        private ElementKonstrukcji elemPrzeslo;
        /// <summary>
        /// Every filling profile is drawn as a rhomb with a 20-unit bottom bevel.
        /// </summary>
        private readonly bool profilPoziomyWypelnieniaRomb = true;
        private readonly double profilRombDlugoscSciecia = 20;

        public Przeslo(object xml)
        {
            // Order matters here: LiczParametry needs L from the decoded XML to compute So, and
            // the profile count needs the spacing and bevel height that LiczParametry sets.
            DekodujParametryXML(xml);
            LiczParametry();
            ilPret = PoliczProfileWypelnienia().Item1;
            ilPretNiestandardowych = PoliczProfileWypelnienia().Item2;
        }

        private void LiczParametry()
        {
            szerokoscProfilu = 40;
            odsunYDol = 5;
            odsunYGora = 5;
            szerProfilWyp = 140;
            rozstaw = 20;
            // So is the clear width between the two posts; for L = 2000 it is 2000 - 80 = 1920.
            So = L - (2 * szerokoscProfilu);
            DRamy = 40;
            DRamyDol = DRamy;
            wsuniecieProfliWyp = 30;
            wysokoscScietejCzesciProfila = 20;
        }

        private (int ilPret, int ilPretNiestandardowych) PoliczProfileWypelnienia()
        {
            o1 = 30;
            rozstaw = 20;
            // The method resets o1 and rozstaw first, so the count always uses 30 and 20 whatever
            // was set before.
            return PoliczMalachit_100AL(odstepMiedzyProfilemPierwszymDrugim, rozstaw, wysokoscScietejCzesciProfila, TypElementu.Przeslo);
        }

        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemPrzeslo = new ElementKonstrukcji();
            // When the standard count is zero but the nonstandard one is not, the nonstandard
            // count is stored as IlePretow. The loop below runs on ilPret, so in that case no
            // filling profiles are drawn.
            if (ilPret == 0 && ilPretNiestandardowych != 0)
            {
                DodajWartoscDoSlownikaZmienneElementy(elemPrzeslo, ZmienneElementy.IlePretow, ilPretNiestandardowych);
            }
            else
            {
                DodajWartoscDoSlownikaZmienneElementy(elemPrzeslo, ZmienneElementy.IlePretow, ilPret);
            }
            // When validation fails, the method returns early with only the individual-design
            // drawing, and no posts or profiles are added.
            if (!SprawdzPoprawnosc(ref elemPrzeslo))
            {
                elemPrzeslo.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemPrzeslo;
            }
            // Y grows downward, so PktWstaw.Y + H is the bottom edge of the span, and the caps sit
            // at PktWstaw.Y, centred on each post.
            CeownikWypelnieniaPionowy ceownikLewy = new CeownikWypelnieniaPionowy()
            {
                XWstaw = PktWstaw.X,
                YDolnejKrawedzi = PktWstaw.Y + H,
                Przekroj = "Profil 40x40",
                SzerokoscRys = szerokoscProfilu,
                DlugoscRys = H,
                DlugoscRzeczywista = H,
                RysowacWypelnienie = true,
            };
            ZakonczeniePreta lewaZaslepka = new ZakonczeniePreta(new Point(PktWstaw.X + szerokoscProfilu / 2, PktWstaw.Y))
            {
                grot = Grot.ALParametryczne,
                szerokoscZaslepki = szerokoscProfilu,
                wysokoscParametryczna = wysZaslepProfilWypel,
            };
            // WybierzZakonczeniePreta returns the cap variant that is actually used, so the result
            // replaces the configured object before it is added.
            lewaZaslepka = lewaZaslepka.WybierzZakonczeniePreta();
            elemPrzeslo.AddToList(ceownikLewy);
            elemPrzeslo.AddToList(lewaZaslepka);
            CeownikWypelnieniaPionowy ceownikPrawy = new CeownikWypelnieniaPionowy()
            {
                XWstaw = PktWstaw.X + L - szerokoscProfilu,
                YDolnejKrawedzi = PktWstaw.Y + H,
                Przekroj = "Profil 40x40",
                SzerokoscRys = szerokoscProfilu,
                DlugoscRys = H,
                DlugoscRzeczywista = H,
                RysowacWypelnienie = true,
            };
            ZakonczeniePreta prawaZaslepka = new ZakonczeniePreta(new Point(PktWstaw.X + L - szerokoscProfilu / 2, PktWstaw.Y))
            {
                grot = Grot.ALParametryczne,
                szerokoscZaslepki = szerokoscProfilu,
                wysokoscParametryczna = wysZaslepProfilWypel,
            };
            prawaZaslepka = prawaZaslepka.WybierzZakonczeniePreta();
            elemPrzeslo.AddToList(ceownikPrawy);
            elemPrzeslo.AddToList(prawaZaslepka);
            double wyrobY = 0;
            // The drawn profile height excludes the bevelled part: 140 - 20 = 120.
            double wysokoscProfilu = szerProfilWyp - wysokoscScietejCzesciProfila;
            for (int i = 0; i < ilPret; i++)
            {
                if (i == 0)
                {
                    // The first profile's bottom edge sits 20 above the span bottom, and each next
                    // one moves up by rozstaw + wysokoscProfilu = 140. With PktWstaw.Y = 0 and H =
                    // 1500 this gives 1480, 1340, 1200, and so on.
                    wyrobY = PktWstaw.Y + H - wysokoscScietejCzesciProfila;
                }
                else
                {
                    wyrobY -= (rozstaw + wysokoscProfilu);
                }
                KsztaltownikPoziomy profilWypelnienia = new KsztaltownikPoziomy();
                // Colouring applies only when KolorCeownikow is not "Brak" and differs from the
                // product colour. If the profile count equals IloscCeownikow, every profile is
                // DarkGray. Otherwise the second branch picks indices strictly between ilPret - 2
                // - IloscCeownikow and ilPret - 1: with ilPret = 10 and IloscCeownikow = 2, that
                // is i = 7 and 8, while the topmost profile, i = 9, keeps the default colour.
                if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && ilPret == IloscCeownikow)
                {
                    profilWypelnienia = new KsztaltownikPoziomy()
                    {
                        XWstaw = PktWstaw.X + szerokoscProfilu,
                        YDolnejKrawedzi = wyrobY,
                        DlugoscKszt = So,
                        DlugoscRzeczywista = So + (2 * wsuniecieProfliWyp),
                        Przekroj = "104x20x1.6",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = wysokoscProfilu,
                        Kolor = Brushes.DarkGray,
                        czyRomb = profilPoziomyWypelnieniaRomb,
                        dlugoscScieciaDol = profilRombDlugoscSciecia,
                        KolorSciecia = cieniowanieProfilaPoziomego,
                    };
                }
                else if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && i > ilPret - 2 - IloscCeownikow && i < ilPret - 1)
                {
                    profilWypelnienia = new KsztaltownikPoziomy()
                    {
                        XWstaw = PktWstaw.X + szerokoscProfilu,
                        YDolnejKrawedzi = wyrobY,
                        DlugoscKszt = So,
                        DlugoscRzeczywista = So + (2 * wsuniecieProfliWyp),
                        Przekroj = "104x20x1.6",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = wysokoscProfilu,
                        Kolor = Brushes.DarkGray,
                        czyRomb = profilPoziomyWypelnieniaRomb,
                        dlugoscScieciaDol = profilRombDlugoscSciecia,
                        KolorSciecia = cieniowanieProfilaPoziomego,
                    };
                }
                else
                {
                    profilWypelnienia = new KsztaltownikPoziomy()
                    {
                        XWstaw = PktWstaw.X + szerokoscProfilu,
                        YDolnejKrawedzi = wyrobY,
                        DlugoscKszt = So,
                        DlugoscRzeczywista = So + (2 * wsuniecieProfliWyp),
                        Przekroj = "104x20x1.6",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = wysokoscProfilu,
                        czyRomb = profilPoziomyWypelnieniaRomb,
                        dlugoscScieciaDol = profilRombDlugoscSciecia,
                        KolorSciecia = cieniowanieProfilaPoziomego,
                    };
                }
                elemPrzeslo.AddToList(profilWypelnienia);
            }
            // The cutout is added whether or not a letterbox is chosen.
            SkrzynkaWyciecie wyciecie = new SkrzynkaWyciecie()
            {
                pktWstawienia = new Point(XWycieciaPodSkrzynke, PktWstaw.Y + H),
                WyciecieSzerokosc = SzerWycieciaPodSkrzynke,
                WyciecieWysokosc = WysWycieciaPodSkrzynke,
            };
            elemPrzeslo.AddToList(wyciecie);
            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                double tmpx, tmpy;
                // Spans up to 1600 high put the box near the top, 45 below PktWstaw.Y. Taller
                // spans measure up from the bottom past the offset, the frame, o1, eight gaps,
                // nine profile widths and the box height. With PktWstaw.Y = 0, H = 1800 and a box
                // height of 300, that is 1800 - 5 - 40 - 30 - 160 - 1260 - 300 = 5.
                if (H <= 1600)
                {
                    tmpy = PktWstaw.Y + odsunYGora + DRamy;
                    tmpx = tmpy;
                }
                else
                {
                    tmpy = PktWstaw.Y + H - odsunYDol - DRamy - o1 - (8 * rozstaw) - (9 * szerProfilWyp) - skrzynka.GetWysokoscSkrzynki;
                    tmpx = tmpy;
                }
                tmpy = tmpx;
                // The box's X comes from the inherited helper, using the box width and the clear
                // width So for a horizontal pattern.
                double xSkrzynki = WyznaczXPolozeniaSkrzynka(PktWstaw.X, skrzynka.GetSzerokoscSkrzynki, So, RodzajWzoru.poziomy, 0);
                skrzynka.pktWstawienia = new Point(xSkrzynki, tmpy);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemPrzeslo.AddToList(skrzynka);
            }
            return elemPrzeslo;
        }
    }
}
