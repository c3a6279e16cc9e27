/*
 * Builds an Onyks panel with no side posts: the crossbars span the whole width L and the bars are
 * spread across L. The constructor decodes the XML and sets profiles and gaps. It then runs the
 * recursive PoliczRozstaw search for the pair count and edge distance o1 and derives a bar count
 * from them. Finally PoliczPrety lets RozmieszczeniePretow set the count, pitch, edge distances
 * and end count that GetElementKonstrukcji draws with.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Poprzeczki;
using System.Collections.Generic;
using System.Xml.Linq;
using ObleTix.Konstrukcje.Pozostale;

namespace ObleTix.Wzory.Onyks
{
    class Przeslo : OnyksMain
    {

        /// <summary>
        /// End-bar count truncated from RozmieszczeniePretow, e.g. 2.5 becomes 2.
        /// </summary>
        int ileSkrajnymPretowOnyks;
        ElementKonstrukcji elemPrzeslo;
        public Przeslo(object xml)
        {
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczParyPretow();

            if (iloscParPretow > 0)
            {
                // Adds two bars when the margin left after one and a half small gaps is at least
                // 50. For L 2000: 11 pairs, o1 150, 150 - 93 = 57, so 24 bars.
                if (o1 - (rozstawMaly / 2 + rozstawMaly) >= 50)
                {
                    ilPret = (iloscParPretow * 2) + 2;
                }
                else
                {
                    ilPret = iloscParPretow * 2;
                }
            }
            else
            {
                ilPret = 0;
            }
            PoliczPrety();
        }



        /// <summary>
        /// Panel profiles are 25 wide. The o1 range 112 to 164.4 set here drives PoliczRozstaw;
        /// PoliczPrety passes 50 to 102.4 instead.
        /// </summary>
        void LiczParametry()
        {
            DRamy = 25;
            ProfilPoprzeczki = "25x25x1,5";
            szerProfilWyp = 15;
            ProfilWypelnienia = ZakonczeniePretow == Grot.P0 ? "15x15x1.0" : "15x15x1.2";
            o1_ZakresMax = 164.4;
            o1_ZakresMin = 112;
            rozstawMaly = 62;
            rozstawDuzy = 108;
            rozstaw = PoliczRozstawMiedzyParami(rozstawMaly, rozstawDuzy);
            szerWypelnienia = L;
            wysPG = 150;
            wysPG2 = 250;
            wysPD = 100 + DRamy;
            
            if(CzyLuk)
            {
                H1 = H - wysLuku;
            } else
            {
                H1= H;
            }
        }

        /// <summary>
        /// Runs RozmieszczeniePretow over the full width L and copies back count, pitch, both edge
        /// distances and the end count.
        /// </summary>
        public void PoliczPrety()
        {
            RozmieszczeniePretow p = new RozmieszczeniePretow()
            {
                So = szerWypelnienia,
                szerokoscPreta = szerProfilWyp,
                szerokoscPretaWzmocnieniowego = 40,
                o1_ZakresMin = 50,
                o1_ZakresMax = 102.4,
                rozstawKsiazkowy = 62,
                rozstawKsiazkowyMax = 65,
                rozstawKsiazkowyMin = 59,
                rozstawKsiazkowy2 = 108,
                ilePol = 1,
                typElementu = RozmieszczeniePretow.TypElementu.przeslo
            };
            p.PoliczOnyks();
            ilPret = p.iloscPretow;
            rozstaw = p.rozstaw;
            o1 = p.odlegloscDoOsiPierszegoPreta;
            o1bis = p.odlegloscDoOsiOstatniegoPreta;
            ileSkrajnymPretowOnyks = (int)p.ileSkrajnychPretowOnyks;

        }
        public void PoliczParyPretow()
        {
            // Whole pitches that fit in the width, e.g. 2000 / 170 truncates to 11.
            iloscParPretow = (int)(szerWypelnienia / rozstaw);
            PoliczRozstaw();
        }

        /// <summary>
        /// Centers the pairs in the width. A margin above o1_ZakresMax widens both gaps by 1 until
        /// it fits or the pitch reaches 174; if it is still too large, one pair is added and the
        /// search restarts with the widened gaps. A margin below 50 narrows the gaps while it stays
        /// under o1_ZakresMin and the pitch is above 166.
        /// </summary>
        public void PoliczRozstaw()
        {
            o1 = (szerWypelnienia - ((iloscParPretow - 1) * rozstaw)) / 2;

            if (o1 > o1_ZakresMax)
            {
                do
                {
                    rozstawMaly = rozstawMaly + 1;
                    rozstawDuzy = rozstawDuzy + 1;
                    rozstaw = PoliczRozstawMiedzyParami(rozstawMaly, rozstawDuzy);
                    o1 = (szerWypelnienia - ((iloscParPretow - 1) * rozstaw)) / 2;

                } while (o1 > o1_ZakresMax && rozstaw < 174);
            }

            if (o1 < 50)
            {
                do
                {
                    rozstawMaly = rozstawMaly - 1;
                    rozstawDuzy = rozstawDuzy - 1;
                    rozstaw = PoliczRozstawMiedzyParami(rozstawMaly, rozstawDuzy);

                    o1 = (szerWypelnienia - ((iloscParPretow - 1) * rozstaw)) / 2;

                } while (o1 < o1_ZakresMin && rozstaw > 166);
            }

            if (o1 > o1_ZakresMax)
            {
                iloscParPretow++;
                PoliczRozstaw();
            }

            // When the small gap is above 60 and at most 64 and the margin beyond 1.5 small gaps
            // is at most 50, the gaps shrink one step at a time, each step recomputed by
            // recursion. For L 1900: o1 starts at 100, the small gap goes 62 to 59, and the search
            // ends with pitch 164 and o1 130.
            if ((o1 - (rozstawMaly / 2 + rozstawMaly) <= 50 && rozstawMaly > 60 && rozstawMaly <= 64))
            {
                do
                {
                    rozstawMaly = rozstawMaly - 1;
                    rozstawDuzy = rozstawDuzy - 1;
                    rozstaw = PoliczRozstawMiedzyParami(rozstawMaly, rozstawDuzy);
                    PoliczRozstaw();
                } while (rozstawMaly >= 60 && rozstawMaly <= 64 && (o1 - (rozstawMaly / 2 + rozstawMaly)) <= 50);

            }

        }

        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            // IloscPretow is set before validation, so even a failed element carries the bar
            // count.
            elemPrzeslo = new ElementKonstrukcji()
            {
                IloscPretow = ilPret
            };

            if (!SprawdzPoprawnosc(ref elemPrzeslo))
            {
                elemPrzeslo.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemPrzeslo;
            }


            List<Poprzeczka> poprzeczki = new List<Poprzeczka>();

            Poprzeczka poprzeczkaGorna = new Konstrukcje.Poprzeczki.PoprzeczkaGorna()
            {
                Dp = this.L,
                Gp = DRamy,
                X = PktWstaw.X,
                wysokoscMontazu = CzyLuk ? PktWstaw.Y + wysLuku + wysPG : PktWstaw.Y + wysPG,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = ProfilPoprzeczki
            };
            elemPrzeslo.AddToList(poprzeczkaGorna);
            poprzeczki.Add(poprzeczkaGorna);

            Poprzeczka poprzeczkaDolna = new Konstrukcje.Poprzeczki.PoprzeczkaDolna()
            {
                Dp = this.L,
                Gp = DRamy,
                X = PktWstaw.X,
                wysokoscMontazu = PktWstaw.Y + H - wysPD,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = ProfilPoprzeczki
            };
            elemPrzeslo.AddToList(poprzeczkaDolna);
            poprzeczki.Add(poprzeczkaDolna);

            if (H > 1700)
            {
                Poprzeczka poprzeczkaDodatkowa = new Konstrukcje.Poprzeczki.PoprzeczkaDodatkowa()
                {
                    Dp = this.L,
                    Gp = 25,
                    X = PktWstaw.X,
                    wysokoscMontazu = CzyLuk ? PktWstaw.Y + wysLuku + wysPG + wysPG2 : PktWstaw.Y + wysPG + wysPG2,
                    RysowacWypelnienie = true,
                    PrzekrojProfilPoprzeczki = ProfilPoprzeczki
                };
                elemPrzeslo.AddToList(poprzeczkaDodatkowa);
                poprzeczki.Add(poprzeczkaDodatkowa);
            }

            #region Rysowanie prętów 
            // The width between the outer bar axes, less one bar width. It is the arch width, and
            // half of it minus deltaY is each bar's offset from the center.
            double odleglosc = L - 2 * o1 - szerProfilWyp;
            LukWzoru lw = CzyLuk ? new LukWzoru(150, odleglosc, H) : new LukWzoru(0, odleglosc, H);
            double dlUGosc = 0;

            double i = 0;
            double srodekPola = PktWstaw.X + (L / 2);


            double deltaX = 0;
            double deltaY = 0;


            // Same pairing rule as the gate: 46 is added after odd bars for end count 2, or after
            // even bars from index 2 for end count 3. Bars start o1 from the left edge.
            for (int j = 0; j < ilPret; j++)
            {
                WyznaczDeltaDlaRysowaniaPretow(deltaX, srodekPola, TypElementu.Przeslo, 0);

                i = odleglosc / 2 - deltaY;

                dlUGosc = lw.LiczDlugoscProfiluWPozycji(i);
                elemPrzeslo.AddToList(RysujPretWypelnienia(PktWstaw.X + o1 + deltaY, PktWstaw.Y + H, dlUGosc, poprzeczki));
                deltaY += rozstaw;

                if ((j > 1 && j < ilPret - 2 && j % 2 == 0 && ileSkrajnymPretowOnyks == 3))
                {
                    deltaY = deltaY + 46;
                }
                else
                        if ((j > 0 && j < ilPret - 1 && j % 2 == 1 && ileSkrajnymPretowOnyks == 2))
                {
                    deltaY = deltaY + 46;
                }
            }

            #endregion

            // The installation-box cut-out is added to every successfully drawn panel, at
            // XWycieciaPodSkrzynke on the bottom edge.
            Konstrukcje.Pozostale.SkrzynkaWyciecie wyciecie = new Konstrukcje.Pozostale.SkrzynkaWyciecie()
            {
                pktWstawienia = new System.Windows.Point(XWycieciaPodSkrzynke, PktWstaw.Y + H),
                WyciecieSzerokosc = SzerWycieciaPodSkrzynke,
                WyciecieWysokosc = WysWycieciaPodSkrzynke
            };
            elemPrzeslo.AddToList(wyciecie);

            //Rysowanie skrzynki pocztowej
            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                Konstrukcje.Pozostale.SkrzynkaNaListy skrzynka = new Konstrukcje.Pozostale.SkrzynkaNaListy(this.SkrzynkaPocztowa, this.SkrzynkaPocztowaInnaWymiary);
                double Y;
                // Panels up to 1700 put the mailbox where the bars begin, H - H1 below the top
                // edge; taller ones put it just below the top crossbar.
                if (H <= 1700)
                {
                    Y = PktWstaw.Y + H - H1;
                }
                else
                {
                    Y = CzyLuk ? PktWstaw.Y + wysLuku + wysPG + DRamy : PktWstaw.Y + wysPG + DRamy;
                }
                double X = WyznaczXPolozeniaSkrzynka(PktWstaw.X, skrzynka.GetSzerokoscSkrzynki, L, RodzajWzoru.pionowy, 0);
                skrzynka.pktWstawienia = new System.Windows.Point(X, Y);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemPrzeslo.AddToList(skrzynka);
            }
            return elemPrzeslo;
        }
    }
}
