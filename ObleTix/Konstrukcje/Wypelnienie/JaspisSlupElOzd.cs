/*
 * Builds a fixed ornament at a given point: a diamond ring and a short stub below it. The ring is
 * an outer diamond with a half-diagonal of 77.78 and a cut-out diamond of 49.50. Both shapes are
 * drawn around the origin, then put on layer "PROFILE", mirrored and moved to the insertion point.
 */
using ObleTix.Rysunek;
using System.Collections.Generic;
using System.Windows;

namespace ObleTix.Konstrukcje.Wypelnienie
{
    public class JaspisSlupElOzd : ElementWypelnienia
    {
        Point pWstaw;

        public JaspisSlupElOzd(Point pktWstawienia) : base()
        {
            pWstaw = new Point(pktWstawienia.X, pktWstawienia.Y);
        }

        public override List<ObiektRysunku> GetListaPrymitywow()
        {
            return RysujElementOzdobny();
        }
 

        private List<ObiektRysunku> RysujElementOzdobny()
        {
            List<ObiektRysunku> wynik = new List<ObiektRysunku>();

            Ksztalt k = new Ksztalt(true, false, 2);
            k.DodajDoObwiedni(new Linia(new Point(-77.7817, 0), new Point(0, 77.7817), false));
            k.DodajDoObwiedni(new Linia(new Point(0, 77.7817), new Point(77.7817, 0), false));
            k.DodajDoObwiedni(new Linia(new Point(77.7817, 0), new Point(0, -77.7817), false));
            k.DodajDoObwiedni(new Linia(new Point(0, -77.7817), new Point(-77.7817, 0), false));

            Ksztalt kw = new Ksztalt(true, false, 2);
            kw.DodajDoObwiedni(new Linia(new Point(-49.4981, 0), new Point(0, 49.4981), false));
            kw.DodajDoObwiedni(new Linia(new Point(0, 49.4981), new Point(49.4981, 0), false));
            kw.DodajDoObwiedni(new Linia(new Point(49.4981, 0), new Point(0, -49.4981), false));
            kw.DodajDoObwiedni(new Linia(new Point(0, -49.4981), new Point(-49.4981, 0), false));

            k.DodajDoWyciecia(kw);

            wynik.Add(k);

            // A 20-wide stub running down to y = -107.78. Its top corners at (±10, -67.78) lie on
            // the ring's lower edges (77.78 - 10 = 67.78), and its notch at (0, -77.78) meets the
            // bottom tip, so the stub's end follows the ring's outline.
            Ksztalt kx = new Ksztalt(true, false, 2);
            kx.DodajDoObwiedni(new Linia(new Point(-10, -107.780000000000), new Point(-10, -67.780000000000), false));
            kx.DodajDoObwiedni(new Linia(new Point(-10, -67.780000000000), new Point(0, -77.780000000000), false));
            kx.DodajDoObwiedni(new Linia(new Point(0, -77.780000000000), new Point(10, -67.780000000000), false));
            kx.DodajDoObwiedni(new Linia(new Point(10, -67.780000000000), new Point(10, -107.780000000000), false));
            kx.DodajDoObwiedni(new Linia(new Point(10, -107.780000000000), new Point(-10, -107.780000000000), false));


            wynik.Add(kx);

            // Ring and stub get the same layer, mirror and translation, so their positions
            // relative to each other are kept.
            foreach (var prym in wynik)
            {
                prym.NazwaWarstwyDXF = "PROFILE";
                prym.OdbicieLustrzaneWzdluzOsiX();
                prym.TranslacjaOWektor(pWstaw.X, pWstaw.Y);
            }

            return wynik;
        }
    }
}
