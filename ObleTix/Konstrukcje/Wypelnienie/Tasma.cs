/*
 * Variant of KsztaltownikPoziomy that replaces only the computed path. It draws the outline with
 * its closing bottom edge moved PrzeslonietaNaWysokosc toward smaller Y. When that value is
 * positive, it adds a separate line along the true bottom edge. The line-list constructor passes
 * the list on to the base class, which then uses that list and skips this override.
 */
using ObleTix.Rysunek;
using System.Collections.Generic;
using System.Windows;

namespace ObleTix.Konstrukcje.Wypelnienie
{
    internal class Tasma : KsztaltownikPoziomy
    {
        public bool DolnaLiniaPrzerywana = false;
        /// <summary>
        /// Distance by which the closing edge is moved toward the top edge. Zero keeps that edge on
        /// the true bottom.
        /// </summary>
        public int PrzeslonietaNaWysokosc = 0;

        public Tasma() { }

        public Tasma(List<Linia> listaLinii) :base(listaLinii)
        {
        }

        protected override List<ObiektRysunku> RysujProfilPoziomy()
        {
            WyznaczPktCharakterystyczne();
            List<ObiektRysunku> lista = new List<ObiektRysunku>();


            if (Kolor != null)
            {
                Ksztalt ksztaltBrama = new Ksztalt(Kolor);
                ksztaltBrama.DodajDoObwiedni(new Linia(LDol, LGora, false));
                ksztaltBrama.DodajDoObwiedni(new Linia(LGora, PGora, false));
                ksztaltBrama.DodajDoObwiedni(new Linia(PGora, PDol, false));
                // Example: with LDol.Y=500 and PrzeslonietaNaWysokosc=20, the closing edge runs
                // from PDol.X to LDol.X at Y=480.
                ksztaltBrama.DodajDoObwiedni(new Linia(new Point(PDol.X, PDol.Y - PrzeslonietaNaWysokosc),
                    new Point(LDol.X, LDol.Y - PrzeslonietaNaWysokosc), false));
                ksztaltBrama.NazwaWarstwyDXF = nazwaWarstwy;
                lista.Add(ksztaltBrama);
            }
            else
            {
                // Without Kolor, RysowacWypelnienie decides the fill flag. StrokeDashArray and the
                // czyRomb strips are not used here.
                Ksztalt ksztaltBrama = new Ksztalt(RysowacWypelnienie);
                ksztaltBrama.DodajDoObwiedni(new Linia(LDol, LGora, false));
                ksztaltBrama.DodajDoObwiedni(new Linia(LGora, PGora, false));
                ksztaltBrama.DodajDoObwiedni(new Linia(PGora, PDol, false));
                ksztaltBrama.DodajDoObwiedni(new Linia(new Point(PDol.X, PDol.Y - PrzeslonietaNaWysokosc),
                    new Point(LDol.X, LDol.Y - PrzeslonietaNaWysokosc), false));
                ksztaltBrama.NazwaWarstwyDXF = nazwaWarstwy;
                lista.Add(ksztaltBrama);
            }

            
            // At zero the closing edge already lies on the bottom, so no extra line is added.
            if(PrzeslonietaNaWysokosc > 0)
            {
                // DolnaLiniaPrzerywana is passed as Linia's flag argument for this bottom edge
                // only.
                lista.Add(new Linia(PDol,LDol, DolnaLiniaPrzerywana));
            }

            return lista;
        }

    }
}
