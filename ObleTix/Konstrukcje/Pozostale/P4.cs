/*
 * Draws a fixed outline of hard-coded arcs and lines, places it at the insertion point raised by
 * its height and exposes it as one named Obrazek. The constructor fills the list, then mirrors
 * each item before translating it. GetListaPrymitywow wraps the same list under the name and layer
 * "grot P4". SkrocPretODlugosc reports the height of 100.
 */
using ObleTix.Rysunek;
using System.Collections.Generic;
using System.Windows;

namespace ObleTix.Konstrukcje.Pozostale
{
    public class P4 : ZakonczeniePreta, IZakonczeniePreta
    {
        public double Wysokosc => 100;
        public bool czySkrocPret => true;
        /// <summary>
        /// Only the insertion point varies; every coordinate in the list is fixed.
        /// </summary>
        public P4(Point pktWstawienia)
          :base(pktWstawienia)
        {
            lista = new List<ObiektRysunku>() {new Luk(new Point(-170.579278505073,87.8907763452025),new Point(-15.5918436545094,22.5773914949896),new Point(-2.39314776219925,88.4979236837608),168.187226631958,5.88435863547316,0.00360995700697086,0.402436628713393), new Luk(new Point(-170.579278505073,87.8907763452025),new Point(-10.7280345687006,26.6319290336848),new Point(-1.5404566511279E-11,73.4763285016157),171.187226631958,5.9172240430743,6.19888266349647,0.281658620422171), new Luk(new Point(6,94),6,true) , new Luk(new Point(170.579278505087,87.8907763452135),new Point(2.39314776219499,88.4979236837719),new Point(15.5918436545081,22.5773914949896),168.187226631977,3.13798269658282,3.54041932529624,0.402436628713417), new Luk(new Point(170.579278505087,87.8907763452135),new Point(1.11697318061488E-11,73.4763285016252),new Point(10.7280345686976,26.631929033689),171.187226631977,3.22589529727291,3.50755391769508,0.281658620422172), new Linia(new Point(-10,4),new Point(10,4),false), new Linia(new Point(10,4),new Point(10,0),false), new Linia(new Point(10,0),new Point(-10,0),false), new Linia(new Point(-10,0),new Point(-10,4),false), new Luk(new Point(-12.7300973007482,11.7815747923846),new Point(-8.07043419282147,3.99999999999818),new Point(-7.65277556670035,19.2973030031331),9.0700257182037,5.25193096925206,0.976662375867567,2.0079167137951), new Luk(new Point(12.7300973007773,11.7815747923846),new Point(7.65277556672945,19.2973030031331),new Point(8.07043419285057,3.99999999999818),9.0700257182037,2.16493027772223,4.17284699151732,2.0079167137951), new Linia(new Point(-15.5918436545094,22.5773914949896),new Point(-7.65277556670034,19.2973030031331),false), new Linia(new Point(7.65277556672945,19.2973030031331),new Point(15.5918436545081,22.5773914949896),false) };

            foreach (var item in lista)
            {
                item.OdbicieLustrzaneWzdluzOsiX();
                // Translation follows the mirror, so the offset is applied to mirrored geometry.
                // Insertion (25, 0) shifts each point by (25, 100).
                item.TranslacjaOWektor(pktWstawienia.X, pktWstawienia.Y + Wysokosc);
            }
        }
        public override List<ObiektRysunku> GetListaPrymitywow()
        {
            // A new wrapper is built on each call around the same list, with OdbicieLustrzaneWDXF
            // off because the geometry is already mirrored. Insertion (25, 0) gives the point (25,
            // -100).
            Obrazek _lista = new Obrazek(this.lista, "grot P4")
            {
                OdbicieLustrzaneWDXF = false,
                PunktWstawienia = new Point(pktWstawienia.X, -(pktWstawienia.Y + Wysokosc)),
                NazwaWarstwyDXF = "grot P4"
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
