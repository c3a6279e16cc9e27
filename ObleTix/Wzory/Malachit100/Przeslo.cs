/*
 * Builds the drawing of one fence span in the same horizontal-profile pattern. As in the wicket,
 * the constructor decodes the XML, sets the fixed sizes and So in LiczParametry and counts the
 * fill profiles, and GetElementKonstrukcji draws from those fields. A span has no posts, hinges or
 * lock. A vertical channel stands at each end of L, with a Lacznik just outside each top corner, a
 * top and a bottom rail run between the channels, and the fill profiles stack upward from the
 * bottom rail. The box cut-out is always added; the mailbox only when one is selected.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using System.Windows;

namespace ObleTix.Wzory.Malachit100
{
    /// <summary>
    /// Fence span between posts: channels at both ends, rails and horizontal fill profiles, plus a
    /// cut-out for an installation box.
    /// </summary>
    public class Przeslo : Malachit100Main
    {
        /// <summary>
        /// Element rebuilt on each GetElementKonstrukcji call and passed by ref to
        /// SprawdzPoprawnosc.
        /// </summary>
        private ElementKonstrukcji elemPrzeslo;

        /// <summary>
        /// Parameters are decoded and sized here; nothing is drawn until GetElementKonstrukcji.
        /// </summary>
        public Przeslo(object xml)
        {

            DekodujParametryXML(xml);
            LiczParametry();
            ilPret = PoliczProfileWypelnienia().Item1;
            ilPretNiestandardowych = PoliczProfileWypelnienia().Item2;
        }

        /// <summary>
        /// No hinge or lock space and no Hk here: the span width is L minus only the two end
        /// channels.
        /// </summary>
        private void LiczParametry()
        {
            szerCeownik = 35;
            odsunYDol = 5;
            odsunYGora = 5;
            szerProfilWyp = 100;
            rozstaw = 20;

            // Clear width between the two end channels. Example: L 2000 gives So = 2000 - 70 =
            // 1930.
            So = L - 2 * szerCeownik;

            // DRamy is the rail width; the span has no posts.
            DRamy = 40;
            DRamyDol = DRamy;

            // The real length of each fill profile exceeds So by twice this value, e.g. 1930 + 60
            // = 1990.
            wsuniecieProfliWyp = 30;
            // The top rail is shortened by this gap on both sides and the channels stop this far
            // below it.
            odstepSlupaDoPoprzeczkiGornej = 10;
        }

        /// <summary>
        /// Same o1 and rozstaw as the wicket, but counted for TypElementu.Przeslo.
        /// </summary>
        private (int, int) PoliczProfileWypelnienia()
        {
            o1 = 30;
            rozstaw = 20;

            return PoliczMalachit_100(o1, rozstaw, TypElementu.Przeslo);
        }

        /// <summary>
        /// Records the profile count before validation and returns the individual-design drawing if
        /// validation fails. Otherwise it draws relative to PktWstaw.X directly, since a span has
        /// no x_dost shift.
        /// </summary>
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemPrzeslo = new ElementKonstrukcji();

            if ((ilPret == 0) && (ilPretNiestandardowych != 0))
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

            Konstrukcje.Rama.ProfilRamy pGora = new Konstrukcje.Rama.ProfilGorny
            {
                XWstaw = PktWstaw.X + szerCeownik + 2 * odstepSlupaDoPoprzeczkiGornej,
                YDolnejKrawedzi = PktWstaw.Y + odsunYGora + DRamy,
                PrzekrojProfil = "40x20x1.5",
                RysowacWypelnienie = true,
                DlugoscProfil = So - 4 * odstepSlupaDoPoprzeczkiGornej,
                SzerokoscProfil = DRamy
            };
            // The top rail is inset 2 * 10 from the left channel and 4 * 10 shorter than So.
            // Example: L 2000 gives XWstaw PktWstaw.X + 55 and length 1890, ending at 1945, 20
            // before the right channel at 1965.
            elemPrzeslo.AddToList(pGora);

            Konstrukcje.Rama.ProfilRamy pDol = new Konstrukcje.Rama.ProfilDolny
            {
                XWstaw = PktWstaw.X + szerCeownik,
                YDolnejKrawedzi = PktWstaw.Y + H - odsunYDol,
                PrzekrojProfil = "40x20x1.5",
                RysowacWypelnienie = true,
                DlugoscProfil = So,
                SzerokoscProfil = DRamyDol
            };
            // The bottom rail runs the full So between the channels, with its lower edge odsunYDol
            // above the bottom.
            elemPrzeslo.AddToList(pDol);

            Konstrukcje.Wypelnienie.CeownikWypelnieniaPionowy pionowy1 = new Konstrukcje.Wypelnienie.CeownikWypelnieniaPionowy
            {
                XWstaw = PktWstaw.X,
                YDolnejKrawedzi = PktWstaw.Y + H,
                Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                SzerokoscRys = szerCeownik,
                DlugoscRys = H - (odsunYGora + DRamy + odstepSlupaDoPoprzeczkiGornej),
                DlugoscRzeczywista = H - (odsunYGora + DRamy + odstepSlupaDoPoprzeczkiGornej),
                RysowacWypelnienie = true
            };
            // The end channels stand on the bottom edge and stop 10 below the top rail. Example: H
            // 1200 gives a length of 1200 - (5 + 40 + 10) = 1145, ending at PktWstaw.Y + 55.
            elemPrzeslo.AddToList(pionowy1);

            Konstrukcje.Rama.Lacznik pLewyGora = new Konstrukcje.Rama.Lacznik
            {
                pktWstawienia = new Point(PktWstaw.X - 5, PktWstaw.Y),
                CzyPrawe = false
            };
            // Lacznik pieces sit 5 outside each end at the top edge; CzyPrawe marks the right one.
            elemPrzeslo.AddToList(pLewyGora);

            Konstrukcje.Wypelnienie.CeownikWypelnieniaPionowy pionowy2 = new Konstrukcje.Wypelnienie.CeownikWypelnieniaPionowy
            {
                XWstaw = PktWstaw.X + L - szerCeownik,
                YDolnejKrawedzi = PktWstaw.Y + H,
                Przekroj = "Ceownik 35x35 + Ceownik 25x20",
                SzerokoscRys = szerCeownik,
                DlugoscRys = H - (odsunYGora + DRamy + odstepSlupaDoPoprzeczkiGornej),
                DlugoscRzeczywista = H - (odsunYGora + DRamy + odstepSlupaDoPoprzeczkiGornej),
                RysowacWypelnienie = true
            };
            elemPrzeslo.AddToList(pionowy2);


            Konstrukcje.Rama.Lacznik pPrawyGora = new Konstrukcje.Rama.Lacznik
            {
                pktWstawienia = new Point(PktWstaw.X + L + 5, PktWstaw.Y),
                CzyPrawe = true
            };
            elemPrzeslo.AddToList(pPrawyGora);

            double yWstaw = 0;
            // Same upward stacking as in the wicket, with pitch 120 starting o1 above the bottom
            // rail.
            for (int i = 0; i < ilPret; i++)
            {
                if (i == 0)
                {
                    yWstaw = (PktWstaw.Y + H) - odsunYDol - DRamyDol - o1;
                }
                else
                {
                    yWstaw = yWstaw - (rozstaw + szerProfilWyp);
                }


                Konstrukcje.Wypelnienie.KsztaltownikPoziomy ksztaltownikWypelnienia = new Konstrukcje.Wypelnienie.KsztaltownikPoziomy();
                // Grey-profile selection follows the same rule as in the wicket.
                if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && ilPret == IloscCeownikow)
                {
                    // Unlike the wicket, the drawn length is the whole So, starting at the inner
                    // face of the left channel.
                    ksztaltownikWypelnienia = new Konstrukcje.Wypelnienie.KsztaltownikPoziomy
                    {
                        XWstaw = PktWstaw.X + szerCeownik,
                        YDolnejKrawedzi = yWstaw,
                        DlugoscKszt = So,
                        DlugoscRzeczywista = So + (2 * wsuniecieProfliWyp),
                        Przekroj = "100x20x1.2",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp,
                        Kolor = System.Windows.Media.Brushes.DarkGray
                    };
                }
                else if (KolorCeownikow != "Brak" && KolorWyrobu != KolorCeownikow && i > ilPret - 2 - IloscCeownikow && i < ilPret - 1)
                {
                    ksztaltownikWypelnienia = new Konstrukcje.Wypelnienie.KsztaltownikPoziomy
                    {
                        XWstaw = PktWstaw.X + szerCeownik,
                        YDolnejKrawedzi = yWstaw,
                        DlugoscKszt = So,
                        DlugoscRzeczywista = So + (2 * wsuniecieProfliWyp),
                        Przekroj = "100x20x1.2",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp,
                        Kolor = System.Windows.Media.Brushes.DarkGray
                    };
                }
                else
                {
                    ksztaltownikWypelnienia = new Konstrukcje.Wypelnienie.KsztaltownikPoziomy
                    {
                        XWstaw = PktWstaw.X + szerCeownik,
                        YDolnejKrawedzi = yWstaw,
                        DlugoscKszt = So,
                        DlugoscRzeczywista = So + (2 * wsuniecieProfliWyp),
                        Przekroj = "100x20x1.2",
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp
                    };
                }
                elemPrzeslo.AddToList(ksztaltownikWypelnienia);
            }

            // The cut-out is always added, even with zero size; whether it fits has already been
            // checked in SprawdzPoprawnosc.
            var wyciecie = new SkrzynkaWyciecie
            {
                pktWstawienia = new Point(XWycieciaPodSkrzynke, PktWstaw.Y + H),
                WyciecieSzerokosc = SzerWycieciaPodSkrzynke,
                WyciecieWysokosc = WysWycieciaPodSkrzynke
            };
            // XWycieciaPodSkrzynke is used as given, without adding PktWstaw.X; the cut-out's Y is
            // the bottom edge.
            elemPrzeslo.AddToList(wyciecie);

            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                Konstrukcje.Pozostale.SkrzynkaNaListy skrzynka = new Konstrukcje.Pozostale.SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);

                double yPunktWstawienia;
                double xPunktWstawienia;
                // The mailbox Y follows the same two cases as in the wicket: under the top rail up
                // to H 1600, otherwise measured up from the bottom.
                if (H <= 1600)
                {
                    yPunktWstawienia = PktWstaw.Y + odsunYGora + DRamy;
                    xPunktWstawienia = yPunktWstawienia;
                }
                else
                {
                    // Tall spans place the mailbox below the ninth profile, as in the wicket.
                    yPunktWstawienia = PktWstaw.Y + H - odsunYDol - DRamy - o1 - (8 * rozstaw) - (9 * szerProfilWyp) - skrzynka.GetWysokoscSkrzynki;
                    xPunktWstawienia = yPunktWstawienia;
                }

                xPunktWstawienia = yPunktWstawienia;
                // The span passes PktWstaw.X as the left bound with So as the width, while the
                // wicket passes the inner frame edge.
                double punktWstawieniaSkrzynki = WyznaczXPolozeniaSkrzynka(PktWstaw.X, skrzynka.GetSzerokoscSkrzynki, So, RodzajWzoru.poziomy);

                skrzynka.pktWstawienia = new Point(punktWstawieniaSkrzynki, yPunktWstawienia);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemPrzeslo.AddToList(skrzynka);

            }

            return elemPrzeslo;
        }

    }
}
