/*
 * Builds the P0 bar-end tip as a single closed triangle on the "grot P0" layer. The triangle is
 * transformed once in the constructor and handed out on every request.
 */
using System.Collections.Generic;
using System.Windows;
using ObleTix.Rysunek;

namespace ObleTix.Konstrukcje.Pozostale
{
    /// <summary>
    /// Grot P0
    /// </summary>
    public class P0 : ZakonczeniePreta, IZakonczeniePreta
    {
        /// <summary>
        /// wysokosc P0
        /// </summary>
        public double Wysokosc
        {
            get
            {
                // Matches the apex of the triangle drawn in the constructor at (0, 8).
                return 8;
            }
        }

        public bool czySkrocPret
        {
            get
            {
                // Fixed false, in line with SkrocPretODlugosc returning the base value of 0.
                return false;
            }
        }

        private readonly Ksztalt k = new Ksztalt(true, false, 2);

        public P0(Point pktWstawienia) : base(pktWstawienia)
        {
            // The triangle is 15 wide at the base (-7.5 to 7.5) and 8 tall, built around the local
            // origin before the transform below.
            k.DodajDoObwiedni(new Linia(new Point(-7.5, 0), new Point(7.5, 0)));
            k.DodajDoObwiedni(new Linia(new Point(7.5, 0), new Point(0, 8)));
            k.DodajDoObwiedni(new Linia(new Point(0, 8), new Point(-7.5, 0)));
            k.NazwaWarstwyDXF = "grot P0";

            k.OdbicieLustrzaneWzdluzOsiX();
            k.TranslacjaOWektor(pktWstawienia.X, pktWstawienia.Y);
        }

        public override List<ObiektRysunku> GetListaPrymitywow()
        {
            // A new list on each call, but always holding the same k instance.
            return new List<ObiektRysunku>() { k };
        }

        public override double SkrocPretODlugosc()
        {
            return base.SkrocPretODlugosc();
        }
    }
}
