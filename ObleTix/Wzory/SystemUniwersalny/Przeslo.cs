/*
 * Builds a drawable panel from XML parameters: a top and a bottom crossbar, evenly spaced vertical
 * bars between them, a cut-out and an optional letterbox. The constructor fills the fixed frame
 * and profile values, then computes the bar count, spacing and first-bar offset into ilPret,
 * rozstaw and o1. GetElementKonstrukcji reads those fields to place every vertical bar, so the
 * spacing step has to run before it.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Poprzeczki;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.Wypelnienie;
using System.Collections.Generic;
using System.Windows;

namespace ObleTix.Wzory.SystemUniwersalny
{
    public class Przeslo : SystemUniwersalnyMain
    {
        ElementKonstrukcji elemPrzeslo;

        public Przeslo(object xml)
        {
            // Order matters: LiczParametry copies L into szerWypelnienia, and PoliczRozstaw needs
            // that width.
            DekodujParametryXML(xml);
            LiczParametry();
            if (CzyPoprawneWymiary())
            {
                PoliczRozstaw();
            }
        }

        void LiczParametry()
        {
            UstawProfilWypelnienia();
            DRamy = 35;
            ProfilPoprzeczki = "35x35x1.5";
            // This starting spacing equals the upper bound set below and is only a preference;
            // PoliczRozstaw overwrites it.
            rozstaw = 107.8;
            szerWypelnienia = L;
            o1_ZakresMax = 107.8;
            o1_ZakresMin = 50;
        }

        public void PoliczRozstaw()
        {
            // The solver gets the allowed spacing range (50 to 107.8), the preferred spacing and
            // the fill width. Its three results replace ilPret, rozstaw and o1.
            VerticalSpacing vspacing = new VerticalSpacing(o1_ZakresMin, o1_ZakresMax, rozstaw, 2);
            vspacing.SetWidth(szerWypelnienia);
            ilPret = vspacing.BarCount;
            rozstaw = vspacing.BarSpacing;
            o1 = vspacing.SpacingToFirstBar;
        }

        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemPrzeslo = new ElementKonstrukcji();
            // When validation fails, the element holds only the individual-design drawing instead
            // of real geometry.
            if (!SprawdzPoprawnosc(ref elemPrzeslo))
            {
                elemPrzeslo.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemPrzeslo;
            }
            List<Poprzeczka> listaPoprzeczek = new List<Poprzeczka>();
            Poprzeczka poziomaGorna = new PoprzeczkaGorna
            {
                Dp = L, 
                Gp = DRamy, 
                X = PktWstaw.X, 
                wysokoscMontazu = PktWstaw.Y,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = ProfilPoprzeczki
            };
            elemPrzeslo.AddToList(poziomaGorna);
            listaPoprzeczek.Add(poziomaGorna);

            // The bottom crossbar's band ends exactly at PktWstaw.Y + H. For example, Y=0, H=1000
            // and DRamy=35 give a mounting height of 965.
            Poprzeczka poziomaDolna = new PoprzeczkaDolna
            {
                Dp = L,
                Gp = DRamy,
                X = PktWstaw.X,
                wysokoscMontazu = PktWstaw.Y + H - DRamy,
                RysowacWypelnienie = true,
                PrzekrojProfilPoprzeczki = ProfilPoprzeczki
            };
            elemPrzeslo.AddToList(poziomaDolna);
            listaPoprzeczek.Add(poziomaDolna);

            double szerWypBezProfili = L - (2*o1) - szerProfilWyp;

            #region Rysuj wypelnienie
            if (!CzyLuk)
            {
                var luk = new LukWzoru(0, szerWypBezProfili, H);
            }
            else
            {
                var luk = new LukWzoru(150, szerWypBezProfili, H);
            }

            for (int i = 0; i < ilPret; i++)
            {
                // The bars fill the gap between the two crossbars. With H=1000 and DRamy=35, each
                // bar is 930 long.
                double dlugoscPionowych = H - 2 * DRamy;
                // Bar i starts at X + o1 + i*rozstaw. With o1=50 and rozstaw=100, the bar with i=2
                // sits at X+250. Its lower edge rests on top of the bottom crossbar.
                KsztaltownikPionowy wypelnienie = new KsztaltownikPionowy
                {
                    DlugoscKszt = dlugoscPionowych,
                    RysowacWypelnienie = true,
                    SzerokoscKszt = szerProfilWyp,
                    XWstaw = PktWstaw.X + o1 + i * rozstaw,
                    YDolnejKrawedziKszt = PktWstaw.Y + H - DRamy,
                    Przekroj = ProfilWypelnienia
                };
                elemPrzeslo.AddToList(wypelnienie);
            }
            #endregion

            // The cut-out is added every time, with its top placed directly under the top
            // crossbar.
            SkrzynkaWyciecie wyciecie = new SkrzynkaWyciecie
            {
                pktWstawienia = new Point(XWycieciaPodSkrzynke, PktWstaw.Y + DRamy),
                WyciecieSzerokosc = SzerWycieciaPodSkrzynke,
                WyciecieWysokosc = WysWycieciaPodSkrzynke,
            };
            elemPrzeslo.AddToList(wyciecie);

            // A letterbox is added only when one is selected. It hangs just below the top
            // crossbar, and its X comes from its own width and the panel length.
            if (SkrzynkaPocztowa != SkrzynkaListy.brak)
            {
                SkrzynkaNaListy skrzynkaList = new SkrzynkaNaListy(SkrzynkaPocztowa, SkrzynkaPocztowaInnaWymiary);

                double polozenieY = PktWstaw.Y + DRamy;
                double polozenieX = WyznaczXPolozeniaSkrzynka(PktWstaw.X, skrzynkaList.GetSzerokoscSkrzynki, L, 
                    RodzajWzoru.pionowy, 0);

                skrzynkaList.pktWstawienia = new Point(polozenieX, polozenieY);
                skrzynkaList.TekstWarstwaJezykowa = StringSkrzynkaPocztowa;
                elemPrzeslo.AddToList(skrzynkaList);
            }
            return elemPrzeslo;
        }
    }
}
