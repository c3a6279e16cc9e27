/*
 * Builds the drawing of a fence span of the Opal pattern: top and bottom frame profiles, a row of
 * vertical bars whose outer two act as side posts, a crossbar under a centred decorative panel,
 * and an optional mailbox. The constructor decodes the XML and then fits the bar count ilPret,
 * spacing rozstaw and edge gap o1 to the full width L. GetElementKonstrukcji only reads those
 * fields, so the fit must run first.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Poprzeczki;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using System.Windows;

namespace ObleTix.Wzory.Opal
{
    /// <summary>
    /// Span variant that uses 25 mm profiles and a single symmetric edge gap o1 on both sides.
    /// </summary>
    public class Przeslo : OpalMain
    {
        ElementKonstrukcji elemPrzeslo;
        public Przeslo(object xml)
        {
            DekodujParametryXML(xml);
            LiczParametry();
            PoliczPrety();

        }

        /// <summary>
        /// The filling width equals the full width L, and o1 must fit between 50 and 102.4.
        /// </summary>
        void LiczParametry()
        {
            szerProfilWyp = 15;
            DRamy = 25;
            rozstaw = 112.2;
            szerWypelnienia = L;
            o1_ZakresMax = 102.4;
            o1_ZakresMin = 50;
            
        }

        /// <summary>
        /// Every call builds a new element; coordinates start at PktWstaw, with PktWstaw.Y + H as
        /// the bottom edge.
        /// </summary>
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemPrzeslo = new ElementKonstrukcji();

            if (!SprawdzPoprawnosc(ref elemPrzeslo))
            {
                elemPrzeslo.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemPrzeslo;
            }

            ProfilDolny profDolny = new ProfilDolny()
            {
                XWstaw = PktWstaw.X,
                YDolnejKrawedzi = PktWstaw.Y + H,
                DlugoscProfil = L,
                PrzekrojProfil = "25x25x1.5",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy


            };
            elemPrzeslo.AddToList(profDolny);

            // Because o1 = (L − (ilPret − 1)·rozstaw) / 2, the length L − 2·o1 − DRamy equals
            // (ilPret − 1)·rozstaw − DRamy, running between the first and the last bar.
            PoprzeczkaGorna poprzeczkaGorna = new PoprzeczkaGorna()
            {
                X = PktWstaw.X + o1 + DRamy / 2,
                Dp = L - 2 * o1 - DRamy,
                Gp = DRamy,
                PrzekrojProfilPoprzeczki = "25x25x1.5",
                RysowacWypelnienie = true,
                wysokoscMontazu = PktWstaw.Y + DRamy + wysPrzestrzenElOzd
            };
            elemPrzeslo.AddToList(poprzeczkaGorna);

            ProfilGorny profGorny = new ProfilGorny()
            {
                XWstaw = this.PktWstaw.X,
                YDolnejKrawedzi = PktWstaw.Y + DRamy,
                DlugoscProfil = L,
                PrzekrojProfil = "25x25x1.5",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy

            };
            elemPrzeslo.AddToList(profGorny);

            for (int i = 0; i < ilPret; i++)
            {
                double dlugoscWypelniania = 0;
                double szerKsztaltownik = szerProfilWyp;
                string przekrojKsztaltownik = ProfilWypelnienia;
                // The first and last bars are full-height 25 mm posts between the frames; inner
                // bars are shorter by one more DRamy and the decorative space, ending under the
                // crossbar.
                if (i == 0 || i == ilPret - 1)
                {
                    dlugoscWypelniania = H - 2 * DRamy;
                    szerKsztaltownik = DRamy;
                    przekrojKsztaltownik = "25x25x1.5";

                }
                else
                {
                    dlugoscWypelniania = H - 3 * DRamy - wysPrzestrzenElOzd;

                }
                KsztaltownikPionowy wypelnienie = new KsztaltownikPionowy()
                {
                    DlugoscKszt = dlugoscWypelniania,
                    RysowacWypelnienie = true,
                    SzerokoscKszt = szerKsztaltownik,
                    XWstaw = PktWstaw.X + o1 + i * rozstaw,
                    YDolnejKrawedziKszt = PktWstaw.Y + H - DRamy,
                    Przekroj = przekrojKsztaltownik
                };
                elemPrzeslo.AddToList(wypelnienie);
            }

            OpalElOzd elemOzd = new OpalElOzd(new Point(PktWstaw.X+L/2, PktWstaw.Y + DRamy + 170.5));
            elemPrzeslo.AddToList(elemOzd);

            ProfilRamyPionowy profilOzd1 = new ProfilRamyPionowy()
            {
                XWstaw = PktWstaw.X + L / 2 - szerPrzestrzenElOzd / 2 - DRamy,
                DlugoscProfil = (int)wysPrzestrzenElOzd,
                YDolnejKrawedzi = PktWstaw.Y + DRamy + wysPrzestrzenElOzd,
                PrzekrojProfil = "25x25x1.5",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy
            };
            elemPrzeslo.AddToList(profilOzd1);

            ProfilRamyPionowy profilOzd2 = new ProfilRamyPionowy()
            {
                XWstaw = PktWstaw.X + L / 2 + szerPrzestrzenElOzd / 2,
                DlugoscProfil = (int)wysPrzestrzenElOzd,
                YDolnejKrawedzi = PktWstaw.Y + DRamy + wysPrzestrzenElOzd,
                PrzekrojProfil = "25x25x1.5",
                RysowacWypelnienie = true,
                SzerokoscProfil = DRamy
            };
            elemPrzeslo.AddToList(profilOzd2);


            // Each filler spans from the outer post to a decor post: the crossbar length minus the
            // decor width and two posts, halved.
            double szPoziomaDlugosc = (L - 2 * o1 - DRamy - szerPrzestrzenElOzd - 2 * DRamy) / 2;



            ProfilRamyPoziomy pp1 = new ProfilRamyPoziomy()
            {
                XWstaw = PktWstaw.X + o1 + DRamy / 2,
                DlugoscProfil = szPoziomaDlugosc,
                PrzekrojProfil = "15x15x1.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = 15,
                YDolnejKrawedzi= PktWstaw.Y+DRamy + 104+15
            };
            elemPrzeslo.AddToList(pp1);

            ProfilRamyPoziomy pp2 = new ProfilRamyPoziomy()
            {
                XWstaw = PktWstaw.X + o1 + DRamy / 2,
                DlugoscProfil = szPoziomaDlugosc,
                PrzekrojProfil = "15x15x1.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = 15,
                YDolnejKrawedzi = PktWstaw.Y + DRamy + 222 + 15
            };
            elemPrzeslo.AddToList(pp2);

            // Starts at the right post and uses a negative length to mirror pp1 leftward.
            ProfilRamyPoziomy pp3 = new ProfilRamyPoziomy()
            {
                XWstaw = PktWstaw.X + L - o1- DRamy / 2,
                DlugoscProfil = -szPoziomaDlugosc,
                PrzekrojProfil = "15x15x1.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = 15,
                YDolnejKrawedzi = PktWstaw.Y + DRamy + 104+15
            };
            elemPrzeslo.AddToList(pp3);

            ProfilRamyPoziomy pp4 = new ProfilRamyPoziomy()
            {
                XWstaw = PktWstaw.X + L - o1-DRamy / 2,
                DlugoscProfil = -szPoziomaDlugosc,
                PrzekrojProfil = "15x15x1.0",
                RysowacWypelnienie = true,
                SzerokoscProfil = 15,
                YDolnejKrawedzi = PktWstaw.Y + DRamy + 222 + 15
            };
            elemPrzeslo.AddToList(pp4);

            // The cutout is added whether or not a mailbox is chosen.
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
                double wysokoscMontazuSkrzynki = PktWstaw.Y + DRamy;

                // Spans taller than 1700 place the mailbox below the decorative space and
                // crossbar; lower ones place it right under the top frame.
                if (H > 1700)
                {
                    wysokoscMontazuSkrzynki = PktWstaw.Y + DRamy + wysPrzestrzenElOzd + DRamy;
                }
                else
                {
                    wysokoscMontazuSkrzynki = PktWstaw.Y + DRamy;

                }

                double XSkrzynki = WyznaczXPolozeniaSkrzynka(PktWstaw.X, skrzynka.GetSzerokoscSkrzynki, L, RodzajWzoru.pionowy);

                skrzynka.pktWstawienia = new Point(XSkrzynki, wysokoscMontazuSkrzynki);
                skrzynka.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemPrzeslo.AddToList(skrzynka);
            }

            return elemPrzeslo;
        }

        /// <summary>
        /// Widens or narrows rozstaw in steps of 1 within about 110.2–114.2 until o1 fits, and adds
        /// a bar and recurses if o1 is still too large; rozstaw keeps its adjusted value across the
        /// recursion.
        /// </summary>
        public void PoliczRozstaw()
        {
            o1 = (szerWypelnienia - (ilPret - 1) * rozstaw) / 2;

            // E.g. L = 2010 with 17 bars gives o1 = 107.4; one step to 113.2 gives (2010 − 16 ×
            // 113.2) / 2 = 99.4, which fits.
            if (o1 > o1_ZakresMax)
            {
                do
                {
                    rozstaw = rozstaw + 1;
                    o1 = (szerWypelnienia - (ilPret - 1) * rozstaw) / 2;


                } while ((o1 > o1_ZakresMax) && (rozstaw < 114.2));
            }

            if (o1 < o1_ZakresMin)
            {
                do
                {
                    rozstaw = rozstaw - 1;
                    o1 = (szerWypelnienia - (ilPret - 1) * rozstaw) / 2;


                } while ((o1 < o1_ZakresMin) && (rozstaw > 110.2));
            }

            // Reached when rozstaw hit its upper limit while o1 was still too large; an extra bar
            // shrinks o1 on the next pass.
            if (o1 > o1_ZakresMax)
            {
                ilPret = ilPret + 1;
                PoliczRozstaw();
            }
        }
        /// <summary>
        /// Starts from the truncated count, e.g. L = 2000 gives 17 bars and o1 = (2000 − 16 ×
        /// 112.2) / 2 = 102.4, exactly the upper limit, so no change.
        /// </summary>
        public void PoliczPrety()
        {
            ilPret = (int)(szerWypelnienia / rozstaw);
            PoliczRozstaw();
        }


    }
}
