/*
 * Draws a fixed outline of hard-coded arcs and lines, shifts it to the insertion point and offers
 * it as one named Obrazek. The constructor mirrors each primitive and then moves it by the
 * insertion point plus 100 in Y. GetListaPrymitywow wraps that list under the name and layer "grot
 * P2". SkrocPretODlugosc reports the height of 100.
 */
using ObleTix.Rysunek;
using System.Collections.Generic;
using System.Windows;

namespace ObleTix.Konstrukcje.Pozostale
{
    public class P2 : ZakonczeniePreta, IZakonczeniePreta
    {
        public double Wysokosc => 100;
        public bool czySkrocPret => true;

        public P2(Point pktWstawienia)
           :base(pktWstawienia)
        {
            lista = new List<ObiektRysunku>() {new Luk(new Point(7.980000000014552,92.0200000000004),7.98,true), new Linia(new Point(-4.4544508545514,85.3989526822206),new Point(-19.7960426138307,38.393284945234),false), new Linia(new Point(1.45519152283669E-11,74.9350633424856),new Point(-11.288327191869,40.348342119958),false), new Luk(new Point(-54.3829248218483,6.150660337858),new Point(-7.49999999999999,7.105427357601E-15),new Point(-19.796042613813,38.3932849452046),47.2846620210273,6.15273838318311,0.750334358473408,0.880781282469885), new Luk(new Point(-52.8253034833056,7.59810374271232),new Point(1.84030568561866E-12,10.3157911967414),new Point(-11.2883271918514,40.3483421199287),52.895165310275,0.0514013812348275,0.667664551578344,0.616263170343517), new Linia(new Point(4.4544508545805,85.3989526822188),new Point(19.7960426138452,38.393284945234),false), new Linia(new Point(1.45519152283669E-11,74.9350633424856),new Point(11.2883271918981,40.348342119958),false), new Luk(new Point(53.7996913961882,6.33744985232578),new Point(19.7960426138712,38.3932849452046),new Point(7.49999999999999,1.77635683940025E-15),46.731410143639,2.38567170355806,3.27762616914184,0.891954465583781), new Luk(new Point(52.8253034829786,7.59810374278032),new Point(11.2883271919096,40.3483421199287),new Point(1.27045041153906E-11,10.3157911967414),52.8951653099304,2.47392810200795,3.09019127235592,0.616263170347968), new Linia(new Point(-7.49999999999999,7.105427357601E-15),new Point(7.49999999999999,1.77635683940025E-15),false) };

            foreach (var item in lista)
            {
                item.OdbicieLustrzaneWzdluzOsiX();
                // The literal 100 equals Wysokosc, which GetListaPrymitywow uses for the same
                // offset, so keep the two equal when changing either.
                item.TranslacjaOWektor(pktWstawienia.X, pktWstawienia.Y + 100);
            }
        }
        public override List<ObiektRysunku> GetListaPrymitywow()
        {
            // Wraps the already mirrored primitives with OdbicieLustrzaneWDXF off. For insertion
            // (0, 30) the point is (0, -130): the height is added, then the sum is negated.
            Obrazek _lista = new Obrazek(this.lista, "grot P2")
            {
                OdbicieLustrzaneWDXF = false,
                PunktWstawienia = new Point(pktWstawienia.X, -(pktWstawienia.Y + Wysokosc)),
                NazwaWarstwyDXF = "grot P2"
            };
            return new List<ObiektRysunku>() { _lista };
        }
        public override double SkrocPretODlugosc()
        {
            // The shortening length equals the full height, 100.
            return Wysokosc;
        }
    }
}
