/*
 * Draws a low fixed outline of hard-coded lines and arcs at the insertion point and exposes it as
 * one Obrazek named "grot P6". Unlike P1 to P5, no height is added to the offset in either the
 * constructor or GetListaPrymitywow. SkrocPretODlugosc defers to the base class, and czySkrocPret
 * is false.
 */
using ObleTix.Rysunek;
using System.Collections.Generic;
using System.Windows;

namespace ObleTix.Konstrukcje.Pozostale
{
    public class P6 : ZakonczeniePreta, IZakonczeniePreta
    {
        public double Wysokosc => 5.65;
        public bool czySkrocPret => false;
        public P6(Point pktWstawienia)
           :base(pktWstawienia) {
            lista = new List<ObiektRysunku>() {new Linia(new Point(-8,0),new Point(8.00000000001455,0),false), new Linia(new Point(-7.99999999998545,3.31745054572002),new Point(8.00000000001455,3.31745054572002),false), new Linia(new Point(8.00000000001455,0),new Point(8.00000000001455,3.31745054572002),false), new Luk(new Point(7.4352941176571,3.31745054571393),new Point(8.00000000001455,3.31745054572002),new Point(7.56463397669722,3.86714494666103),0.564705882357449,1.0781653347805E-11,1.33970565960978,1.339705659599), new Linia(new Point(7.56463397669722,3.86714494666103),new Point(1.45519152283669E-11,5.64705882353064),false), new Linia(new Point(1.45519152283669E-11,5.64705882353064),new Point(-7.56463397668267,3.86714494666103),false), new Luk(new Point(-7.43529411764255,3.31745054571393),new Point(-7.56463397668267,3.86714494666103),new Point(-8,3.31745054572002),0.564705882357449,1.80188699398001,3.14159265357901,1.339705659599), new Linia(new Point(-8,3.31745054572002),new Point(-8,0),false) };

            foreach (var item in lista)
            {
                item.OdbicieLustrzaneWzdluzOsiX();
                // Only the insertion point is added, so the mirrored outline stays at the
                // insertion level.
                item.TranslacjaOWektor(pktWstawienia.X, pktWstawienia.Y);
            }
        }
        public override List<ObiektRysunku> GetListaPrymitywow()
        {
            // The point only negates Y, matching the constructor's offset; insertion (40, 12)
            // gives (40, -12).
            Obrazek _lista = new Obrazek(this.lista, "grot P6")
            {
                OdbicieLustrzaneWDXF = false,
                PunktWstawienia = new Point(pktWstawienia.X, -pktWstawienia.Y),
                NazwaWarstwyDXF = "grot P6"
            };
            return new List<ObiektRysunku>() { _lista };
        }
        public override double SkrocPretODlugosc()
        {
            // Wysokosc of 5.65 is not returned here; the base class decides the shortening length.
            return base.SkrocPretODlugosc();
        }

    }
}
