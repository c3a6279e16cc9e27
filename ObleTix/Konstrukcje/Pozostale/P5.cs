/*
 * Draws a fixed outline of hard-coded lines and one arc, 35 high, at the insertion point raised by
 * that height. The outline is exposed as one Obrazek named "grot P5", and its height is reported
 * as the shortening length.
 */
using ObleTix.Rysunek;
using System.Collections.Generic;
using System.Windows;

namespace ObleTix.Konstrukcje.Pozostale
{
    public class P5 : ZakonczeniePreta, IZakonczeniePreta
    {
        public double Wysokosc => 35;
        public bool czySkrocPret => true;

        public P5(Point pktWstawienia)
           :base(pktWstawienia) {
            lista = new List<ObiektRysunku>() {new Luk(new Point(2.18278728425503E-11,19.0038528519362),new Point(5.55668144419838,3.99974370384187),new Point(-5.55668144415473,3.99974370384187),15.9999999999995,5.06707142205411,4.35770653871527,5.57382042384075), new Linia(new Point(7.50000000002183,0),new Point(-7.50000000002183,0),false), new Linia(new Point(-10.0000000000073,4),new Point(9.99999999997817,4),false), new Linia(new Point(9.99999999997817,4),new Point(9.99999999997817,0),false), new Linia(new Point(9.99999999997817,0),new Point(-10.0000000000073,0),false), new Linia(new Point(-10.0000000000073,0),new Point(-10.0000000000073,4),false) };

            foreach (var item in lista)
            {
                item.OdbicieLustrzaneWzdluzOsiX();
                // Mirroring runs first, so insertion (0, 10) moves every mirrored point by (0,
                // 45).
                item.TranslacjaOWektor(pktWstawienia.X, pktWstawienia.Y + Wysokosc);
            }
        }
        public override List<ObiektRysunku> GetListaPrymitywow()
        {
            // The point adds the height and then negates Y: (0, 10) becomes (0, -45).
            Obrazek _lista = new Obrazek(this.lista, "grot P5")
            {
                OdbicieLustrzaneWDXF = false,
                PunktWstawienia = new Point(pktWstawienia.X, -(pktWstawienia.Y + Wysokosc)),
                NazwaWarstwyDXF = "grot P5"
            };
            return new List<ObiektRysunku>() { _lista };
        }
        public override double SkrocPretODlugosc()
        {
            // The shortening length is the height, 35.
            return Wysokosc;
        }
    }
}
