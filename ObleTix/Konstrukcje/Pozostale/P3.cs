/*
 * Draws a fixed outline of hard-coded lines and arcs, places it at the insertion point raised by
 * its height and exposes it as one named Obrazek. The constructor builds the list, then mirrors
 * and translates every primitive in that order. GetListaPrymitywow wraps the same list under the
 * name and layer "grot P3" on each call. SkrocPretODlugosc reports the full height of 100.
 */
using ObleTix.Rysunek;
using System.Collections.Generic;
using System.Windows;

namespace ObleTix.Konstrukcje.Pozostale
{
    public class P3 : ZakonczeniePreta, IZakonczeniePreta
    {
        public double Wysokosc => 100;
        public bool czySkrocPret => true;
        /// <summary>
        /// Takes only the insertion point; the shape and its height are fixed.
        /// </summary>
        public P3(Point pktWstawienia)
            :base(pktWstawienia) {
            lista = new List<ObiektRysunku>() {new Linia(new Point(-10.9303759446701,18.9999999999991),new Point(10.9303759446701,18.9999999999991),false), new Linia(new Point(-13.5,8.99999999999909),new Point(13.5,8.99999999999909),false), new Linia(new Point(13.5,8.99999999999909),new Point(13.5,9.09383679470466E-13),false), new Linia(new Point(13.5,9.09383679470466E-13),new Point(-13.5,9.09494701772928E-13),false), new Linia(new Point(-13.5,9.09494701772928E-13),new Point(-13.5,8.99999999999909),false), new Linia(new Point(-11,11.9999999999991),new Point(11,11.9999999999991),false), new Linia(new Point(11,11.9999999999991),new Point(11,8.99999999999909),false), new Linia(new Point(-11,11.9999999999991),new Point(-11,8.99999999999909),false), new Luk(new Point(-12.8934232223047,15.5465165380408),new Point(-9.99999999995702,12.000000000052),new Point(-9.88957078321417,18.9999999999991),4.57708176656797,5.39671972338147,0.854916996002344,1.74138257980046), new Luk(new Point(12.8934232223047,15.5465165380408),new Point(9.88957078321417,18.9999999999991),new Point(9.99999999995701,12.000000000052),4.57708176656797,2.28667565758745,4.02805823738791,1.74138257980046), new Linia(new Point(-10.9303759446701,18.9999999999991),new Point(-2.73496591771681,97.7609130193961),false), new Linia(new Point(10.9303759446701,18.9999999999991),new Point(2.73496591771681,97.7609130193961),false), new Luk(new Point(-1.46540246073855E-10,97.2101242190505),new Point(2.73496591742656,97.760913019633),new Point(-2.73496591766178,97.7609130199203),2.78987578095039,0.198729637115445,2.9428630163693,2.74413337925385), new Linia(new Point(-1.10218211923274E-15,24.9999999999984),new Point(-1.10218211923274E-15,80.0000000000009),false) };

            foreach (var item in lista)
            {
                item.OdbicieLustrzaneWzdluzOsiX();
                // Each primitive is mirrored before this shift, so the offset is applied after
                // mirroring. Insertion (10, 5) moves every point by (10, 105).
                item.TranslacjaOWektor(pktWstawienia.X, pktWstawienia.Y + Wysokosc);
            }
        }
        public override List<ObiektRysunku> GetListaPrymitywow()
        {
            // OdbicieLustrzaneWDXF is false because mirroring already happened in the constructor.
            // The point adds Wysokosc and then negates Y, so (10, 5) becomes (10, -105).
            Obrazek _lista = new Obrazek(this.lista, "grot P3")
            {
                OdbicieLustrzaneWDXF = false,
                PunktWstawienia = new Point(pktWstawienia.X, -(pktWstawienia.Y + Wysokosc)),
                NazwaWarstwyDXF = "grot P3"
            };
            return new List<ObiektRysunku>() { _lista };
        }
        public override double SkrocPretODlugosc()
        {
            // The shortening length is the whole height, 100.
            return Wysokosc;
        }
    }
}
