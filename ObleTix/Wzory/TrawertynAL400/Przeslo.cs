/*
 * Draws a fence panel for the TrawertynAL400 pattern. The constructor decodes the XML parameters,
 * fixes the profile dimensions and counts the standard and nonstandard fill profiles through the
 * base class calculation. GetElementKonstrukcji records the count and validates. On failure it
 * returns only the individual-design drawing. Otherwise it adds two posts with end caps,
 * horizontal fill profiles stacked upward from the bottom, an installation-box cut-out and an
 * optional letterbox.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.Wypelnienie;
using System.Windows;

namespace ObleTix.Wzory.TrawertynAL400
{
    public class Przeslo : TrawertynAL400Main
    {
        ElementKonstrukcji elemPrzeslo;

        public Przeslo(object xml)
        {
            DekodujParametryXML(xml);
            LiczParametry();
            ilPret = PoliczProfileWypelnienia().Pola;
            ilPretNiestandardowych = PoliczProfileWypelnienia().NiestandardIlosc;
        }
        /// <summary>
        /// So is the clear span between the two 40-wide posts: for L = 2000 it is 2000 - 80 = 1920.
        /// DRamy is the frame allowance used when placing the letterbox, and it equals the post
        /// width.
        /// </summary>
        void LiczParametry()
        {
            szerokoscProfilu = 40;
            odsunYDol = 5;
            odsunYGora = 5;
            szerProfilWyp = 200;
            rozstaw = 20;
            So = L - (szerokoscProfilu * 2);
            DRamy = szerokoscProfilu;// Dlugosc ramy
            DRamyDol = DRamy;
            wsuniecieProfliWyp = 30;
                        

        }
        (int Pola, int NiestandardIlosc) PoliczProfileWypelnienia()
        {
            // Sets the first offset and the gap before delegating. The constructor calls this
            // twice with the same inputs, once for each tuple field.
            o1 = 30;
            rozstaw = 20;
            return PoliczTrawertyn400ALU(rozstaw, TypElementu.Przeslo);

        }

        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemPrzeslo = new ElementKonstrukcji();
            // When there is no standard count but there is a nonstandard one, the nonstandard
            // count is recorded. Otherwise ilPret is recorded, even when it is zero. This happens
            // before validation, so a rejected element still carries the count.
            if (ilPret == 0 && ilPretNiestandardowych!=0)
            {
                DodajWartoscDoSlownikaZmienneElementy(elemPrzeslo, ZmienneElementy.IlePretow, ilPretNiestandardowych);

            }
            else
            {
                DodajWartoscDoSlownikaZmienneElementy(elemPrzeslo, ZmienneElementy.IlePretow, ilPret);
            }

            if (!SprawdzPoprawnosc(ref elemPrzeslo))
            {
                elemPrzeslo.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemPrzeslo;
            }
            CeownikWypelnieniaPionowy slupRamyL;
            ZakonczeniePreta zp;
            // The lower edge is at PktWstaw.Y + H, so the post spans the full height up to
            // PktWstaw.Y. The cap is centred on the post top.
            slupRamyL = new CeownikWypelnieniaPionowy()//slup lewy ramy
            {
                XWstaw = PktWstaw.X,
                YDolnejKrawedzi = PktWstaw.Y + H,
                Przekroj = "Profil 40x40",
                SzerokoscRys=szerokoscProfilu,
                DlugoscRys=H,
                DlugoscRzeczywista = H,
                RysowacWypelnienie = true,

            };
            zp = new ZakonczeniePreta(new Point(PktWstaw.X + szerokoscProfilu / 2, PktWstaw.Y))
            {
                grot = Grot.ALParametryczne,
                szerokoscZaslepki = szerokoscProfilu,
                wysokoscParametryczna = wysZaslepProfilWypel
            };
            // The left cap gets wysZaslepProfilWypel as its parametric height; the right cap gets
            // the same height.
            zp = zp.WybierzZakonczeniePreta();

            elemPrzeslo.AddToList(slupRamyL);
            elemPrzeslo.AddToList(zp);

            // The right post starts at L - 40, so its outer edge meets the panel width. Its cap is
            // centred at L - 20.
            slupRamyL = new CeownikWypelnieniaPionowy()//slup prawy ramy
            {
                XWstaw = PktWstaw.X + L - szerokoscProfilu,
                YDolnejKrawedzi = PktWstaw.Y + H,
                Przekroj = "Profil 40x40",
                SzerokoscRys = szerokoscProfilu,
                DlugoscRys = H,
                DlugoscRzeczywista = H,
                RysowacWypelnienie = true,
            };
            zp = new ZakonczeniePreta(new Point(PktWstaw.X + L - szerokoscProfilu / 2, PktWstaw.Y))
            {
                grot = Grot.ALParametryczne,
                szerokoscZaslepki = szerokoscProfilu,
                wysokoscParametryczna = wysZaslepProfilWypel
            };
            zp = zp.WybierzZakonczeniePreta();
            elemPrzeslo.AddToList(slupRamyL);
            elemPrzeslo.AddToList(zp);


            double Ys = 0;
            // Dkt is the drawn height of one fill profile and also the base step between profiles.
            double Dkt = szerProfilWyp - wysokoscScietejCzesciProfila;
            // parzystoscStartowa flips with the parity of the slat count, so the pattern of which
            // gaps get the extra rozstaw stays fixed relative to the bottom slat.
            int parzystoscStartowa = (ilPret % 2 == 0) ? 1 : 0;
            for (int n = 0; n < ilPret; n++)
            {
                // The step up to profile n includes rozstaw only when mnoznikOdstepu is 1. For
                // ilPret = 4, parzystoscStartowa is 1 and the multipliers for n = 1, 2 and 3 are
                // 0, 1 and 0. With Dkt = 200 the lower edges then sit 0, 200, 420 and 620 above
                // the first, giving two touching pairs with a gap of 20 between them.
                int mnoznikOdstepu = ((n % 2 != parzystoscStartowa) ? 1 : 0);
                if (n == 0)
                {
                    Ys = PktWstaw.Y + H - wysokoscScietejCzesciProfila;
                }
                else
                {
                    Ys -= rozstaw * mnoznikOdstepu + Dkt;
                }
                KsztaltownikPoziomy ks = new KsztaltownikPoziomy();

                // Grey profiles appear only when a channel colour other than "Brak" differs from
                // the product colour. If every profile is a channel, all are grey. With one fewer
                // channel than profiles, all but the top one are grey. Otherwise the third branch
                // greys the IloscCeownikow profiles just below the top two. For example, with
                // ilPret = 6 and IloscCeownikow = 2, n must be above 1 and below 4, which gives 2
                // and 3.
                if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && ilPret == IloscCeownikow)
                {
                    ks = new KsztaltownikPoziomy()
                {
                    XWstaw = PktWstaw.X + szerokoscProfilu,
                    YDolnejKrawedzi = Ys,
                    DlugoscKszt = So,
                    DlugoscRzeczywista = So + 2 * wsuniecieProfliWyp,
                    Przekroj = "200x20x1.9",
                    RysowacWypelnienie = true,
                    SzerokoscKszt = Dkt,
                    Kolor = System.Windows.Media.Brushes.DarkGray,
                };

                }
                else if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && ilPret - 1 == IloscCeownikow && n == ilPret - 2)
                {
                    ks = new KsztaltownikPoziomy()
                    {
                        XWstaw = PktWstaw.X + szerokoscProfilu,
                        YDolnejKrawedzi = Ys,
                        DlugoscKszt = So,
                        DlugoscRzeczywista = So + 2 * wsuniecieProfliWyp,
                        Przekroj = "200x20x1.9",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = Dkt,
                        Kolor = System.Windows.Media.Brushes.DarkGray,
                    };
                }
                else if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && n > ilPret - 2 - IloscCeownikow -1 && n < ilPret - 2)
                {
                    ks = new KsztaltownikPoziomy()
                    {
                        XWstaw = PktWstaw.X + szerokoscProfilu,
                        YDolnejKrawedzi = Ys,
                        DlugoscKszt = So,
                        DlugoscRzeczywista = So + 2 * wsuniecieProfliWyp,
                        Przekroj = "200x20x1.9",
                        RysowacWypelnienie = true,
                        SzerokoscKszt= Dkt,
                        Kolor = System.Windows.Media.Brushes.DarkGray,
                    };
                }
                else
                {
                    // The real length adds the 30 that the profile slides into each post: with So
                    // = 1920 it is 1980, while only So is drawn.
                    ks = new KsztaltownikPoziomy()
                    {
                        XWstaw = PktWstaw.X + szerokoscProfilu,
                        YDolnejKrawedzi = Ys,
                        DlugoscKszt = So,
                        DlugoscRzeczywista = So + 2 * wsuniecieProfliWyp,
                        Przekroj = "200x20x1.9",
                        SzerokoscKszt = Dkt,
                        RysowacWypelnienie = true,
                    };
                }

                elemPrzeslo.AddToList(ks);
            }
            //wyciecie
            SkrzynkaWyciecie wyciecie = new SkrzynkaWyciecie()
            {
                pktWstawienia = new Point(XWycieciaPodSkrzynke, PktWstaw.Y + H),
                WyciecieSzerokosc = SzerWycieciaPodSkrzynke,
                WyciecieWysokosc = WysWycieciaPodSkrzynke
            };
            // The cut-out is added unconditionally, on the panel's lower edge at
            // XWycieciaPodSkrzynke.
            elemPrzeslo.AddToList(wyciecie);

            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy sn = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                double yWst;
                // Panels up to 1600 high place the letterbox 45 below PktWstaw.Y, which is the 5
                // offset plus the frame allowance. Taller panels measure up from the bottom past
                // the offsets, eight gaps, nine profile widths and the box height.
                if (H <= 1600)
                {

                    yWst = PktWstaw.Y + odsunYGora + DRamy;
                }
                else
                {

                    yWst = PktWstaw.Y + H - odsunYDol - DRamy - o1 - 8 * rozstaw - 9 * szerProfilWyp - sn.GetWysokoscSkrzynki;
                }
                // The horizontal position comes from the shared helper, given the box width and
                // the clear span So.
                double xWst = WyznaczXPolozeniaSkrzynka(PktWstaw.X, sn.GetSzerokoscSkrzynki, So, RodzajWzoru.poziomy, 0);

                sn.pktWstawienia = new Point(xWst, yWst);
                sn.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemPrzeslo.AddToList(sn);
            }

            return elemPrzeslo;
        }

    }
}
