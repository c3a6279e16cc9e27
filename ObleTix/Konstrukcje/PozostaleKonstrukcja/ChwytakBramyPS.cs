/*
 * Draws one closed rectangle, as the only item of the returned list, on layer "0". Its left edge
 * lies on pktWstawienia.X, it extends SzerChwytak to the right, and it is centred vertically on
 * pktWstawienia.Y with total height WysChwytak.
 */
using ObleTix.Rysunek;
using System.Collections.Generic;
using System.Windows;

namespace ObleTix.Konstrukcje.PozostaleKonstrukcja
{
    class ChwytakBramyPS : ElementyKonstrukcjiInny
    {
        public Point pktWstawienia;
        /// <summary>
        /// Halved in floating point, so an odd height like 45 gives edges at Y ± 22.5.
        /// </summary>
        public float WysChwytak;
        public int SzerChwytak;
        private readonly string nazwaWarstwy = "0";

        public override List<ObiektRysunku> GetListaPrymitywow()
        {
            var detale = new List<ObiektRysunku>();

            var detalePodstawowy = new Ksztalt(true);
            // Edges run down the left side, right along the bottom, up the right side and back
            // left along the top; e.g. point (0,0), WysChwytak 100, SzerChwytak 40 gives corners
            // (0,50), (0,-50), (40,-50), (40,50).
            detalePodstawowy.DodajDoObwiedni(new Linia(new Point(pktWstawienia.X, pktWstawienia.Y + WysChwytak / 2),
                new Point(pktWstawienia.X, pktWstawienia.Y - WysChwytak / 2), false));
            detalePodstawowy.DodajDoObwiedni(new Linia(new Point(pktWstawienia.X, pktWstawienia.Y - WysChwytak / 2),
                new Point(pktWstawienia.X + SzerChwytak, pktWstawienia.Y - WysChwytak / 2), false));
            detalePodstawowy.DodajDoObwiedni(new Linia(new Point(pktWstawienia.X + SzerChwytak, pktWstawienia.Y - WysChwytak / 2),
                new Point(pktWstawienia.X + SzerChwytak, pktWstawienia.Y + WysChwytak / 2), false));
            detalePodstawowy.DodajDoObwiedni(new Linia(new Point(pktWstawienia.X + SzerChwytak, pktWstawienia.Y + WysChwytak / 2),
                new Point(pktWstawienia.X, pktWstawienia.Y + WysChwytak / 2), false));
            detalePodstawowy.NazwaWarstwyDXF = nazwaWarstwy;

            detale.Add(detalePodstawowy);

            return detale;
        }

    }
}
