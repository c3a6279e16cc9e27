/*
 * Draws a fixed outline of hard-coded arcs and lines, moves it to the insertion point and exposes
 * it as one named Obrazek. The constructor mirrors each primitive and then translates it. The
 * vertical offset depends on the inherited skorygujPunktWstawienia flag. GetListaPrymitywow builds
 * a new wrapper around the same list on each call, and SkrocPretODlugosc reports the fixed height
 * of 80.
 */
using ObleTix.Rysunek;
using System.Collections.Generic;
using System.Windows;

namespace ObleTix.Konstrukcje.Pozostale
{
    public class P1 : ZakonczeniePreta, IZakonczeniePreta
    {
        public double Wysokosc => 80;

        public bool czySkrocPret => true;

        public P1(Point pktWstawienia)
            :base(pktWstawienia) {
            lista = new List<ObiektRysunku>() {
                new Luk(new Point(-2.68350089417313E-15,74.3323773338337),new Point(3.6,78),new Point(-3.6,78),5.13920772312004,0.794702542265662,2.34689011132413,1.55218756905847),
                new Linia(new Point(10,8.20485699857753E-17),new Point(-10,-8.20485699857753E-17),false),
                new Linia(new Point(-10,-8.20485699857753E-17),new Point(-10,3.99999999999942),false),
                new Linia(new Point(10,3.99999999999942),new Point(10,8.20485699857753E-17),false),
                new Linia(new Point(-10,3.99999999999942),new Point(10,3.99999999999942),false),
                new Linia(new Point(-7.40000000000001,7.9999999999976),new Point(7.39999999999999,7.9999999999976),false),
                new Linia(new Point(-3.6,78),new Point(-7.40000000000001,7.9999999999976),false),
                new Linia(new Point(7.39999999999999,7.9999999999976),new Point(3.6,78),false),
                new Linia(new Point(-7.49999999999271,4.99999999999926),new Point(7.49999999999271,4.99999999999926),false),
                new Linia(new Point(-7.49999999999271,4.99999999999926),new Point(-7.49999999999271,3.99999999999942),false),
                new Linia(new Point(7.49999999999271,4.99999999999926),new Point(7.4999999999927,3.99999999999942),false),
                new Linia(new Point(-5.5,4.99999999999926),new Point(-5.5,7.9999999999976),false),
                new Linia(new Point(5.49999999999999,4.99999999999926),new Point(5.5,7.9999999999976),false)
            };
            foreach (var item in lista)
            {
                item.OdbicieLustrzaneWzdluzOsiX();
                // When skorygujPunktWstawienia is true, only the insertion point is used.
                // Otherwise the outline is also raised by Wysokosc, so insertion (50, 20) gives an
                // offset of (50, 100).
                item.TranslacjaOWektor(pktWstawienia.X, skorygujPunktWstawienia ? pktWstawienia.Y : pktWstawienia.Y + Wysokosc);
            }

        }
        public override List<ObiektRysunku> GetListaPrymitywow()
        {
            // The primitives were already mirrored in the constructor, and OdbicieLustrzaneWDXF is
            // false. The insertion Y has the height added and is then negated, so (50, 20) becomes
            // (50, -100).
            Obrazek _lista = new Obrazek(this.lista, "grot P1")
            {
                OdbicieLustrzaneWDXF = false,
                PunktWstawienia = new Point(pktWstawienia.X, -(pktWstawienia.Y + Wysokosc)),
                NazwaWarstwyDXF = "grot P1"
            };
            return new List<ObiektRysunku>() { _lista };
        }

        public override double SkrocPretODlugosc()
        {
            // The shortening length is the full height, 80.
            return Wysokosc;
        }

    }
}
