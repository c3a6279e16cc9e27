/*
 * Lays out one Jantar panel of vertical bars between three crossbars. The constructor decodes the
 * XML, sets fixed profiles and spacing, then fits the bar count and end gap, in that order,
 * because each step reads fields the one before it wrote. GetElementKonstrukcji uses those fields
 * to add the crossbars, the arch-shaped bars with their end pieces, X pieces between bars, the box
 * cut-out and an optional letterbox. If validation fails it adds only a fallback drawing.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Poprzeczki;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.Wypelnienie;
using System.Collections.Generic;
using System.Windows;

namespace ObleTix.Wzory.Jantar
{
    class Przeslo : JantarMain
    {
        Konstrukcje.ElementKonstrukcji elemPrzeslo;

        public Przeslo(dynamic xml)
        {
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczPrety();
        }

        /// <summary>
        /// The fill profile is "15x15x1.0" only when ZakonczeniePretow is Grot.P0. The crossbar
        /// profile is "25x25x1.2" up to L = 1000 and "25x25x1.5" above that. wysPG2 works out to
        /// 122 and wysPD to 125.
        /// </summary>
        void LiczParametry()
        {
            szerProfilWyp = 15;
            ProfilWypelnienia = ZakonczeniePretow == Grot.P0 ? "15x15x1.0" : "15x15x1.2";
            ProfilPoprzeczki = L <= 1000 ? "25x25x1.2" : "25x25x1.5";
            DRamy = 25;
            ProfilPoprzeczkaDodatkowa = "25x25x1.5";
            DPoprzeczkaDodatkowa = 25;

            rozstaw = 112.2;
            szerWypelnienia = L;

            o1_ZakresMax = 102.4;
            o1_ZakresMin = 50;

            wysPG = 150;
            wysPG2 = DRamy + 97;
            wysPD = 100 + DRamy;

            if (CzyLuk)
                H1 = H - wysLuku;
            else
                H1 = H;
        }
        public void PoliczPrety()
        {
            // The cast truncates, so the count is the most bars that fit at 112.2. For L = 2000,
            // 2000 / 112.2 = 17.8 gives 17 bars, and PoliczRozstaw finds o1 = (2000 - 16 × 112.2)
            // / 2 = 102.4, already in range.
            ilPret = (int)(szerWypelnienia / rozstaw);
            PoliczRozstaw();
        }
        /// <summary>
        /// Fits o1, the distance from the panel edge to the first bar's centre, into 50 to 102.4 by
        /// moving rozstaw 1 at a time between about 110.2 and 114.2. For L = 1000, 8 bars give o1 =
        /// 107.3, then rozstaw 113.2 gives 103.8 and 114.2 gives 100.3. rozstaw is a field, so each
        /// change carries over.
        /// </summary>
        public void PoliczRozstaw()
        {
            o1 = (szerWypelnienia - ((ilPret - 1) * rozstaw)) / 2;
            if (o1 > o1_ZakresMax)
            {
                do
                {
                    rozstaw++;
                    o1 = (szerWypelnienia - ((ilPret - 1) * rozstaw)) / 2;
                } while (o1 > o1_ZakresMax && rozstaw < 114.2);
            }

            if (o1 < 50)
            {
                do
                {
                    rozstaw--;
                    o1 = (szerWypelnienia - ((ilPret - 1) * rozstaw)) / 2;
                } while (o1 < o1_ZakresMin && rozstaw > 110.2);
            }

            // When widening the spacing is not enough, one more bar is added and the fit runs
            // again from the current rozstaw.
            if (o1 > o1_ZakresMax)
            {
                ilPret++;
                PoliczRozstaw();
            }
        }

        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemPrzeslo = new ElementKonstrukcji();

            // On failure the element holds only the error from SprawdzPoprawnosc and the fallback
            // drawing, with no bars or crossbars.
            if (!SprawdzPoprawnosc(ref elemPrzeslo))
            {
                elemPrzeslo.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemPrzeslo;
            }

            // Every bar below gets this same list holding the three crossbars.
            List<Poprzeczka> ListaPoprzeczekKolizyjnych = new List<Poprzeczka>();

            Poprzeczka poprzeczkaGorna = new PoprzeczkaGorna()
            {
                Dp = L,
                Gp = DRamy,

                X = PktWstaw.X,
                wysokoscMontazu = CzyLuk ? PktWstaw.Y + wysLuku + wysPG : PktWstaw.Y + wysPG,

                RysowacWypelnienie = true,

                PrzekrojProfilPoprzeczki = ProfilPoprzeczki,
            };
            elemPrzeslo.AddToList(poprzeczkaGorna);
            ListaPoprzeczekKolizyjnych.Add(poprzeczkaGorna);

            Poprzeczka poprzeczkaSrodkowa = new PoprzeczkaSrodkowa()
            {
                Dp = H > 1700 ? L : L - (2 * o1) + szerProfilWyp + 50,
                Gp = DPoprzeczkaDodatkowa,

                X = H > 1700 ? PktWstaw.X : PktWstaw.X + o1 - (szerProfilWyp / 2) - 25,
                wysokoscMontazu = CzyLuk ? PktWstaw.Y + wysLuku + wysPG + wysPG2 : PktWstaw.Y + wysPG + wysPG2,

                RysowacWypelnienie = true,

                PrzekrojProfilPoprzeczki = ProfilPoprzeczkaDodatkowa,
            };
            elemPrzeslo.AddToList(poprzeczkaSrodkowa);
            ListaPoprzeczekKolizyjnych.Add(poprzeczkaSrodkowa);

            Poprzeczka poprzeczkaDolna = new PoprzeczkaDolna()
            {
                Dp = L,
                Gp = DRamy,

                X = PktWstaw.X,
                wysokoscMontazu = PktWstaw.Y + H - wysPD,

                RysowacWypelnienie = true,

                PrzekrojProfilPoprzeczki = ProfilPoprzeczki,
            };
            elemPrzeslo.AddToList(poprzeczkaDolna);
            ListaPoprzeczekKolizyjnych.Add(poprzeczkaDolna);


            // This is the span from the inner edge of the first bar to the inner edge of the last,
            // used as the arch chord.
            double szerWysokosciaUzyskiwanaLuku = L - (2 * o1) - szerProfilWyp;
            LukWzoru lc;
            if (CzyLuk)
            {
                lc = new LukWzoru(150, szerWysokosciaUzyskiwanaLuku, H);
            }   
            else
            {
                lc = new LukWzoru(0, szerWysokosciaUzyskiwanaLuku, H);
            }
                

            for (int i = 0; i < ilPret; i++)
            {
                double wysokoscElementu;
                double deltaRozstPretWypelnieniaOdSrodka = 0.0;

                double XSrodkaKrawedziWstawienia;
                double SrodekKrawedzi = 0.0;

                double delta = 0.0;

                SrodekKrawedzi = PktWstaw.X + L / 2;

                double szerPretaWypelnienia = PktWstaw.X + o1 + i * rozstaw;
                XSrodkaKrawedziWstawienia = szerPretaWypelnienia;

                delta = WyznaczDeltaDlaRysowaniaPretow(szerPretaWypelnienia, SrodekKrawedzi, TypElementu.Przeslo);

                // This is the horizontal offset of bar i from the chord's middle, falling by one
                // rozstaw per bar, plus the delta correction. The arch turns this offset into the
                // bar's height.
                deltaRozstPretWypelnieniaOdSrodka = szerWysokosciaUzyskiwanaLuku / 2 - i * rozstaw + delta;

                wysokoscElementu = lc.LiczDlugoscProfiluWPozycji(deltaRozstPretWypelnieniaOdSrodka);


                
                /// TWORZENIE GROTU
                ZakonczeniePreta zp = new ZakonczeniePreta(
                    new Point(
                        PktWstaw.X + o1 + i * rozstaw,
                        PktWstaw.Y + H - wysokoscElementu))
                {
                    grot = ZakonczeniePretow,
                };
                // The top point is PktWstaw.Y + H minus the height, because Y grows downward. The
                // returned end piece is the one both added to the element and used to shorten the
                // bar.
                zp = zp.WybierzZakonczeniePreta();
                
                /// TWORZENIE PRETA
                KsztaltownikPionowy kp = new KsztaltownikPionowy()
                {
                    DlugoscKszt = wysokoscElementu - zp.SkrocPretODlugosc(),

                    PoprzeczkiKolizyjne = ListaPoprzeczekKolizyjnych,

                    RysowacWypelnienie = true,

                    SzerokoscKszt = szerProfilWyp,

                    XWstaw = XSrodkaKrawedziWstawienia,
                    YDolnejKrawedziKszt = PktWstaw.Y + H,

                    Przekroj = ProfilWypelnienia,
                };

                elemPrzeslo.AddToList(kp);
                elemPrzeslo.AddToList(zp);
            }
            // Each X piece fills the clear gap between neighbouring bars, so there are ilPret - 1
            // of them; at rozstaw 112.2 the gap is 97.2. Each sits midway between bar i and bar i
            // + 1, and its height of 97 equals wysPG2 minus DRamy.
            double odlPomiedzyPretami = rozstaw - szerProfilWyp;
            for (int i = 0; i < ilPret - 1; i++)
            {
                ElementOzdobnyX eoX = new ElementOzdobnyX()
                {
                    pktWstawienia = new Point(
                        PktWstaw.X + o1 + (szerProfilWyp / 2) + (odlPomiedzyPretami / 2) + i * rozstaw,
                        CzyLuk ? PktWstaw.Y + wysLuku + wysPG + DRamy + 48 : PktWstaw.Y + wysPG + DRamy + 48),

                    szerX = odlPomiedzyPretami,
                    wysX = 97,
                    profil = ""
                };
                elemPrzeslo.AddToList(eoX);
            }
            // The cut-out is always added, with its insertion point on the bottom line PktWstaw.Y
            // + H.
            SkrzynkaWyciecie wyciecie = new SkrzynkaWyciecie()
            {
                pktWstawienia = new Point(XWycieciaPodSkrzynke, PktWstaw.Y + H),
                WyciecieSzerokosc = SzerWycieciaPodSkrzynke,
                WyciecieWysokosc = WysWycieciaPodSkrzynke
            };
            elemPrzeslo.AddToList(wyciecie);


            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy skrzynka = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);
                double ySkrzynki;


                // Up to H = 1700 the letterbox sits at PktWstaw.Y + H - H1, which is PktWstaw.Y
                // plus wysLuku with an arch. Taller panels place it wysPG plus DRamy down, under
                // the top crossbar.
                if (H <= 1700)
                {
                    ySkrzynki = PktWstaw.Y + H - H1;
                }
                else
                {
                    ySkrzynki = CzyLuk ? PktWstaw.Y + wysLuku + wysPG + DRamy : PktWstaw.Y + wysPG + DRamy;
                }

                double xSkrzynki = WyznaczXPolozeniaSkrzynka(PktWstaw.X, skrzynka.GetSzerokoscSkrzynki, L, RodzajWzoru.pionowy);

                skrzynka.pktWstawienia = new Point(xSkrzynki, ySkrzynki);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemPrzeslo.AddToList(skrzynka);
            }

            return elemPrzeslo;
        }
    }
}
