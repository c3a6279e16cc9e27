/*
 * Builds one part's drawing as a single Obrazek block. The block holds a closed 26 by 502 outline
 * on the "PROFILE" layer plus a fixed set of lines and arcs given in local coordinates.
 * GetListaPrymitywow passes straight through RysujChwytak to RysujChwytakBramySystemUniwersalny,
 * which creates every primitive anew on each call. The primitives are mirrored, mirrored again
 * unless zamekPoPrawej is set, and then moved by pktWstawienia plus a vertical offset. The block
 * gets its own insertion point, with Y negated, and a DXF mirror flag that follows the same
 * zamekPoPrawej choice.
 */
using ObleTix.Rysunek;
using System.Collections.Generic;
using System.Windows;

namespace ObleTix.Konstrukcje.PozostaleKonstrukcja
{
    class ChwytakBramyDS : ElementyKonstrukcjiInny
    {

        public RodzajZamka rodzajZamka;
        /// <summary>
        /// Drawing position of the part: the details are moved by it, and the block's insertion
        /// point is built from it with Y negated.
        /// </summary>
        public Point pktWstawienia;
        /// <summary>
        /// When false, every detail also gets OdbicieLustrzaneWzdluzOsiY and the block is flagged
        /// for DXF mirroring, so both stay in step.
        /// </summary>
        public bool zamekPoPrawej;
        /// <summary>
        /// Overwritten with 32 on every draw call and added to Y both in the detail translation and
        /// in the block insertion point.
        /// </summary>
        private double deltaY;
        private readonly string nazwaWarstwy = "0";
        /// <summary>
        /// Set to 0.5 on every draw call and added only to the block insertion X, not to the
        /// translated details.
        /// </summary>
        private double deltaX;
        public bool czyElektrozaczep;


        public override List<ObiektRysunku> GetListaPrymitywow()
        {
            return RysujChwytak();
        }

        private List<ObiektRysunku> RysujChwytak()
        {
            return RysujChwytakBramySystemUniwersalny();
        }

        private List<ObiektRysunku> RysujChwytakBramySystemUniwersalny()
        {
            var ksztaltPodstawowy = new Rysunek.Ksztalt(true, true);
            // The four edges are chained end to start, from (-26,-251) clockwise back to the
            // start, giving a 26 wide by 502 tall rectangle whose right edge sits on x = 0.
            ksztaltPodstawowy.DodajDoObwiedni(new Linia(new Point(-26, -251), new Point(0, -251), false));
            ksztaltPodstawowy.DodajDoObwiedni(new Linia(new Point(0, -251), new Point(0, 251), false));
            ksztaltPodstawowy.DodajDoObwiedni(new Linia(new Point(0, 251), new Point(-26, 251), false));
            ksztaltPodstawowy.DodajDoObwiedni(new Linia(new Point(-26, 251), new Point(-26, -251), false));
            ksztaltPodstawowy.NazwaWarstwyDXF = "PROFILE";

            // Reset on each call, so the offsets do not depend on anything set before drawing.
            deltaY = 32;
            deltaX = 0.5;

            // Detail geometry in local coordinates spans x from -50 to 0 and y from -250 to 250,
            // inside the outline's height but reaching 24 units further left.
            var GrupaDetaliA = new List<ObiektRysunku> 
            {          
                new Rysunek.Linia(new Point(0, -250.045774156351), new Point(-18.7724342340371, -250.045774156351),false),//Linia
                new Rysunek.Linia(new Point(-18.7724342340371, 250), new Point(0, 250),false),//Linia
                new Rysunek.Luk(new Point(-34.9999999999854, 134.819347291981), new Point(-49.9999999999854, 134.819347291981), new Point(-36.7999999999162, 119.927738916784), 15, 3.14159265358979, 4.59209909799455, 1.45050644440476),//Luk
                new Rysunek.Luk(new Point(-34.9999999999854, -134.819347291981), new Point(-36.7999999999163, -119.927738916784), new Point(-49.9999999999854, -134.819347291981), 15, 1.69108620918504, 3.14159265358979, 1.45050644440476),//Luk
                new Rysunek.Luk(new Point(-37.9999999999854, 110), new Point(-27.9999999999855, 110), new Point(-36.8000000000316, 119.927738916798), 9.99999999999999, 0, 1.45050644440475, 1.45050644440475),//Luk
                new Rysunek.Luk(new Point(-37.9999999999854, -110), new Point(-36.8000000000316, -119.927738916798), new Point(-27.9999999999855, -110), 9.99999999999996, 4.83267886277483, 0, 1.45050644440475),//Luk
                new Rysunek.Linia(new Point(-27.9999999999854, 110), new Point(-27.9999999999854, -110),false),//Linia
                new Rysunek.Luk(new Point(-32.4999999999854, -237.5), 5, true),
                new Rysunek.Luk(new Point(-32.4999999999854, 237.5), 5, true),
                new Rysunek.Linia(new Point(-49.9999999999854, 235), new Point(-49.9999999999854, 134.819347291981),false),//Linia
                new Rysunek.Linia(new Point(-5.99999999998545, 250), new Point(-34.9999999999854, 250),false),//Linia
                new Rysunek.Linia(new Point(-49.9999999999854, -134.819347291981), new Point(-49.9999999999854, -235),false),//Linia
                new Rysunek.Linia(new Point(-5.99999999998545, -250), new Point(-34.9999999999854, -250),false),//Linia
                new Rysunek.Luk(new Point(-34.9999999999854, 235), new Point(-34.9999999999854, 250), new Point(-49.9999999999854, 235), 15, 1.5707963267949, 3.14159265358979, 1.5707963267949),//Luk
                new Rysunek.Luk(new Point(-34.9999999999854, -235), new Point(-49.9999999999854, -235), new Point(-34.9999999999854, -250), 15, 3.14159265358979, 4.71238898038469, 1.5707963267949),//Luk
                new Rysunek.Linia(new Point(-5.99999999998545, 250), new Point(0, 250),false),//Linia
                new Rysunek.Linia(new Point(-5.99999999998545, -250), new Point(0, -250),false),//Linia
                new Rysunek.Linia(new Point(0, 250), new Point(0, -250),false)//Linia
            };



            // Put first so the outline goes through the same mirrors and translation as the
            // details and comes first in the block's list.
            GrupaDetaliA.Insert(0, ksztaltPodstawowy);

            // Mirrors run while the details are still in local coordinates, before the move; e.g.
            // pktWstawienia (100, 200) shifts everything by (100, 232).
            foreach (var det in GrupaDetaliA)
            {
                det.OdbicieLustrzaneWzdluzOsiX();
                if (!zamekPoPrawej)
                {
                    det.OdbicieLustrzaneWzdluzOsiY();
                }
                det.TranslacjaOWektor(pktWstawienia.X, pktWstawienia.Y + deltaY);
            }

            var grupaDetalow = new List<ObiektRysunku>
            {
                 new Rysunek.Obrazek(GrupaDetaliA, "Kątownik 50x43x3 1500 Widok")
                {
                    // For pktWstawienia (100, 200) the block insertion point is (100.5, -232):
                    // deltaX added to X, and Y plus deltaY negated.
                    OdbicieLustrzaneWDXF = !zamekPoPrawej,
                    PunktWstawienia = new Point(pktWstawienia.X + deltaX, -(pktWstawienia.Y + deltaY)),
                    NazwaWarstwyDXF = nazwaWarstwy
                }
            };

            return grupaDetalow;


        }


    }
}
