/*
 * Builds a fence panel in the Rubin2 pattern. The constructor decodes the XML, sets a fixed frame
 * of 25 and filling of 15, puts the ornament height at mid-panel, then lays out bars over the
 * whole width L. GetElementKonstrukcji uses those stored results to draw the top and bottom rails,
 * heavier outer bars, inner bars split around one ornament on the middle bar, a mailbox cutout and
 * an optional mailbox. The outer-bar squeeze computed in PoliczPrety reaches the drawing through a
 * field.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using System;
using System.Windows;
using Pozostale = ObleTix.Konstrukcje.Pozostale;

namespace ObleTix.Wzory.Rubin2
{
    class Przeslo : Rubin2Main
    {
        ElementKonstrukcji elemPrzeslo;
        /// <summary>
        /// How far the outer bars are pulled inward when the computed outer gap falls below
        /// o1_ZakresMin; zero otherwise.
        /// </summary>
        double scisnieciePomiedzySkrajnymiPretami;

        public Przeslo(object xml)
        {
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczPrety();
        }

        void LiczParametry()
        {
            szerProfilWyp = 15;
            ProfilWypelnienia = "15x15x1.0";
            DRamy = 25;
            PrzekrojKonstrukcji = "25x25x1.5";

            // The ornament height is half the inner height, measured up from the bottom rail; for
            // example, H = 1200 gives 575.
            wysPolozeniaElemOzd = (H - 2 * DRamy) / 2;

            rozstaw = 112.2;
            // Bars fill the whole panel width; no side profiles are drawn for this panel.
            szerWypelnienia = L;

            // PoliczRozstaw reads these limits; PoliczPrety passes the same values directly.
            o1_ZakresMax = 102.4;
            o1_ZakresMin = 50;
        }



        public void PoliczPrety()
        {
            //nowa wersja liczenia pretow i rozstawu dla przesla
            RozmieszczeniePretow rozmieszczeniePretow = new RozmieszczeniePretow
            {
                So = szerWypelnienia,
                szerokoscPreta = szerProfilWyp,
                szerokoscPretaWzmocnieniowego = 40,
                o1_ZakresMin = 50,
                o1_ZakresMax = 102.4,
                rozstawKsiazkowy = 112.2,
                ileSzywnoRazyRozstawKsiazkowy = 2,
                rozstawKsiazkowyMax = 114.2,
                rozstawKsiazkowyMin = 110.2,
                dopuszczamySzerszyRozstawNaSrodkowymPrecie = false,
                ilePol = 1,
                ileElementowOzdobnych = 1,
                odlegloscDoOsiPretaOdKlamki = 0,
                wymuszonaLiczbaPretow = RozmieszczeniePretow.WymuszonaLiczbaPretow.priorytetNieparzysta,
                typElementu = RozmieszczeniePretow.TypElementu.przeslo
            };

            rozmieszczeniePretow.Policz();
            ilPret = rozmieszczeniePretow.iloscPretow;
            rozstaw = rozmieszczeniePretow.rozstaw;
            o1 = rozmieszczeniePretow.odlegloscDoOsiPierszegoPreta;
            o1bis = rozmieszczeniePretow.odlegloscDoOsiOstatniegoPreta;
            // For example, with o1 = 42 and a minimum of 50, the outer bars are drawn 8 further
            // in.
            scisnieciePomiedzySkrajnymiPretami = o1 < rozmieszczeniePretow.o1_ZakresMin ? rozmieszczeniePretow.o1_ZakresMin - o1 : 0;
        }

        public void PoliczRozstaw()
        {
            // Alternative layout: VerticalSpacing works on the doubled spacing, and further bars
            // go halfway between its bars. So 6 bars at 224.4 become 11 bars at 112.2.
            double rozstawKsiazkowy = rozstaw * 2;
            VerticalSpacing vs = new VerticalSpacing(o1_ZakresMin, o1_ZakresMax, rozstawKsiazkowy, 4);
            vs.SetWidth(szerWypelnienia);
            ilPret = vs.BarCount * 2 - 1;
            rozstaw = vs.BarSpacing / 2;
            o1 = vs.SpacingToFirstBar;
        }

        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            // IloscPretow is set before validation, so the count is reported even when only the
            // placeholder is drawn.
            elemPrzeslo = new ElementKonstrukcji
            {
                IloscPretow = ilPret
            };

            if (!SprawdzPoprawnosc(ref elemPrzeslo))
            {
                elemPrzeslo.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemPrzeslo;
            }

            //rama
            ProfilRamyPoziomy profilDolnyRama = new ProfilDolny()
            {
                XWstaw = PktWstaw.X,
                YDolnejKrawedzi = PktWstaw.Y + H,
                DlugoscProfil = L,
                PrzekrojProfil = "25x25x1.5",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy
            };
            elemPrzeslo.AddToList(profilDolnyRama);

            ProfilRamyPoziomy profilGornyRama = new ProfilGorny
            {
                XWstaw = PktWstaw.X,
                YDolnejKrawedzi = PktWstaw.Y + DRamy,
                DlugoscProfil = L,
                PrzekrojProfil = "25x25x1.5",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy
            };
            elemPrzeslo.AddToList(profilGornyRama);

            //rozstaw
            int indexSrodkowegoPreta = ilPret / 2;

            // Default piece lengths leave 124.7 free above and below the ornament height, inside
            // the rails.
            double Yodleglosc = wysPolozeniaElemOzd - 124.7;
            double YGlodleglosc = H - 2 * DRamy - wysPolozeniaElemOzd - 124.7;
            double H1 = 0;
            double H2 = 0;
            // Left limit of the ornament field, used to derive the ornament's left width.
            double XPoczatekWypelnienia = PktWstaw.X + o1 + 12 + scisnieciePomiedzySkrajnymiPretami;
            double XkOffset = 0;

            for (int i = 0; i < ilPret; i++) //dodanie pretow do rozstawu
            {
                // Outer bars are 25 wide and span the full inner height. They are moved inward by
                // the squeeze: to the right for the first bar and, after the sign flip, to the
                // left for the last.
                if (i == 0 || i == ilPret - 1) //skrajne prety - dodane oddzielnie aby przy złych wymiarach brak było Rubino2
                {
                    if (i == ilPret - 1)
                    {
                        // This flips the field itself, so the squeeze applies in the opposite
                        // direction to the last bar.
                        scisnieciePomiedzySkrajnymiPretami *= -1;
                    }

                    KsztaltownikPionowy ksztaltownikPrzeslo = new KsztaltownikPionowy()
                    {
                        DlugoscKszt = H - 2 * DRamy,
                        RysowacWypelnienie = true,
                        SzerokoscKszt = 25,
                        XWstaw = PktWstaw.X + o1 + XkOffset + scisnieciePomiedzySkrajnymiPretami,
                        YDolnejKrawedziKszt = PktWstaw.Y + H - DRamy,
                        Przekroj = "25x25x1.5"
                    };
                    elemPrzeslo.AddToList(ksztaltownikPrzeslo);
                }
                else
                {
                    if (i == indexSrodkowegoPreta)
                    {
                        Point PktStartRubin2 = new Point(PktWstaw.X + (o1bis + XkOffset), PktWstaw.Y + H - DRamy - wysPolozeniaElemOzd);
                        // Ornament field width: L minus both outer gaps, 25 and twice the squeeze.
                        // The left width is the distance from XPoczatekWypelnienia to the start
                        // point, and the right width is the rest.
                        szerPola = (L - 2 * o1 - 25 - 2 * scisnieciePomiedzySkrajnymiPretami);

                        double szerRubin2 = Math.Abs(PktStartRubin2.X - XPoczatekWypelnienia);
                        double szerRubin2bis = szerPola - szerRubin2;


                        Rubin2ElOzd rubinDwaPrzeslo = new Rubin2ElOzd(PktStartRubin2, szerRubin2, szerRubin2bis);
                        elemPrzeslo.AddToList(rubinDwaPrzeslo);
                        elemPrzeslo.AddToList(rubinDwaPrzeslo.GetProfilePrzyRubin2());
                        // The ornament bar uses half the real ornament height instead of 124.7 for
                        // its pieces.
                        double Ysodleglosc = wysPolozeniaElemOzd - rubinDwaPrzeslo.wysRubin2 / 2;
                        double YGsodleglosc = H - 2 * DRamy - wysPolozeniaElemOzd - rubinDwaPrzeslo.wysRubin2 / 2;
                        H1 = Ysodleglosc;
                        H2 = YGsodleglosc;
                    }
                    else
                    {
                        H1 = Yodleglosc;
                        H2 = YGlodleglosc;
                    }

                    // The upper piece is anchored at the top rail inner edge with a negative
                    // length; the lower piece is anchored at the bottom rail inner edge with a
                    // positive length.
                    KsztaltownikPionowy ksztaltownikPrzeslo1 = new KsztaltownikPionowy()
                    {
                        DlugoscKszt = -H1,
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp,
                        XWstaw = PktWstaw.X + o1 + XkOffset,
                        YDolnejKrawedziKszt = PktWstaw.Y + DRamy,
                        Przekroj = ProfilWypelnienia
                    };
                    elemPrzeslo.AddToList(ksztaltownikPrzeslo1);

                    KsztaltownikPionowy ksztaltownikPrzeslo2 = new KsztaltownikPionowy()
                    {
                        DlugoscKszt = H2,
                        RysowacWypelnienie = true,
                        SzerokoscKszt = szerProfilWyp,
                        XWstaw = PktWstaw.X + o1 + XkOffset,
                        YDolnejKrawedziKszt = PktWstaw.Y + H - DRamy,
                        Przekroj = ProfilWypelnienia
                    };
                    elemPrzeslo.AddToList(ksztaltownikPrzeslo2);
                }
                // The steps into and out of the ornament bar are 2 × 56.1 = 112.2; all others use
                // rozstaw.
                if (i == indexSrodkowegoPreta || i + 1 == indexSrodkowegoPreta)
                { XkOffset += 2 * 56.1; }
                else
                {
                    XkOffset += rozstaw;
                }
            }

            //wyciecie pod skrzynke
            Pozostale.SkrzynkaWyciecie wyciecie = new Pozostale.SkrzynkaWyciecie
            {
                pktWstawienia = new Point(XWycieciaPodSkrzynke, PktWstaw.Y + H),
                WyciecieSzerokosc = SzerWycieciaPodSkrzynke,
                WyciecieWysokosc = WysWycieciaPodSkrzynke
            };
            elemPrzeslo.AddToList(wyciecie);

            //skrzynka wstawka
            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                Pozostale.SkrzynkaNaListy skrzynka = new Pozostale.SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                double Yp = H > 1700
                    ? PktWstaw.Y + H - skrzynka.GetWysokoscSkrzynki - 1250 //1250 - min odleglosc dolnej krawedzi
                    : PktWstaw.Y + odsunYGora + DRamy;

                double Xp = WyznaczXPolozeniaSkrzynka(
                            PktWstaw.X,
                    skrzynka.GetSzerokoscSkrzynki,
                    L,
                    RodzajWzoru.pionowy,
                    0);

                skrzynka.pktWstawienia = new Point(Xp, Yp);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemPrzeslo.AddToList(skrzynka);
            }

            return elemPrzeslo;
        }
    }
}
