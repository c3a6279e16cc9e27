/*
 * Stores a circle as its centre, its radius and the two ends of its horizontal diameter, and draws
 * it as two Luk half arcs. Each transform updates these coordinates and then calls PrzeliczLuki,
 * so the public arcs always match them. RysujWPF rebuilds the arcs once more before drawing.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Shapes;

namespace ObleTix.Rysunek
{
    public class Okrag : ObiektRysunkuZlozony
    {
        private double _Xsr;
        private double _Ysr;

        private double _Xstart;
        private double _Ystart;

        private double _Xkoniec;
        private double _Ykoniec;

        private double promien;

        /// <summary>
        /// Both half arcs are replaced by new objects on every transform and draw, so a reference
        /// taken earlier stops following the circle.
        /// </summary>
        public Luk lukPolowka1;
        public Luk lukPolowka2;

        /// <summary>
        /// The circle is stored as two half arcs between its leftmost and rightmost points.
        /// </summary>
        public Okrag(Point srodek, double promien)
        {
            _Xsr = srodek.X;
            _Ysr = srodek.Y;

            // For example, centre (10,5) with radius 3 gives a start of (7,5) and an end of
            // (13,5).
            _Xstart = srodek.X - promien;
            _Ystart = srodek.Y;

            _Xkoniec = srodek.X + promien;
            _Ykoniec = srodek.Y;

            this.promien = promien;

            lukPolowka1 = new Luk(new Point(_Xsr, _Ysr), new Point(_Xstart, _Ystart),
                               new Point(_Xkoniec, _Ykoniec), promien, 0, 0, 0);
            lukPolowka2 = new Luk(new Point(_Xsr, _Ysr), new Point(_Xkoniec, _Ykoniec), new Point(_Xstart, _Ystart), promien, 0, 0, 0);
        }

        public override List<Shape> RysujWPF()
        {
            List<Shape> lstKszt = new List<Shape>();

            // The arcs are rebuilt from the current coordinates so that earlier scaling or
            // mirroring takes effect.
            lukPolowka1 = new Luk(new Point(_Xsr, _Ysr), new Point(_Xstart, _Ystart),
                               new Point(_Xkoniec, _Ykoniec), promien, 0, 0, 0);
            lukPolowka2 = new Luk(new Point(_Xsr, _Ysr), new Point(_Xkoniec, _Ykoniec), new Point(_Xstart, _Ystart), promien, 0, 0, 0);

            lstKszt.Add(lukPolowka1.RysujWPF());
            lstKszt.Add(lukPolowka2.RysujWPF());

            return lstKszt;
        }

        /// <summary>
        /// Rebuilds the half arcs from the current coordinates; Ksztalt draws cut-outs from them.
        /// </summary>
        private void PrzeliczLuki()
        {
            lukPolowka1 = new Luk(new Point(_Xsr, _Ysr), new Point(_Xstart, _Ystart),
                               new Point(_Xkoniec, _Ykoniec), promien, 0, 0, 0);
            lukPolowka2 = new Luk(new Point(_Xsr, _Ysr), new Point(_Xkoniec, _Ykoniec), new Point(_Xstart, _Ystart), promien, 0, 0, 0);
        }

        public override void TranslacjaOWektor(double xt, double yt)
        {
            // The same shift is added to the centre and both endpoints, so the radius stays valid
            // without changing it.
            _Xsr += xt;
            _Ysr += yt;
            _Xstart += xt;
            _Ystart += yt;
            _Xkoniec += xt;
            _Ykoniec += yt;
            PrzeliczLuki();
        }

        public override void TranslacjaOSkale(double skala)
        {
            // The radius is scaled together with the centre and endpoints.
            promien *= skala;
            // Scaling by 2 turns centre (10,5) with radius 3 into centre (20,10) with radius 6.
            // The start moves to (14,10), which is still the centre minus the radius.
            _Xsr *= skala;
            _Ysr *= skala;
            _Xstart *= skala;
            _Ystart *= skala;
            _Xkoniec *= skala;
            _Ykoniec *= skala;
            PrzeliczLuki();
        }

        public override void OdbicieLustrzaneWzdluzOsiX()
        {
            _Ysr = -1 * _Ysr;
            _Ystart = -1 * _Ystart;
            _Ykoniec = -1 * _Ykoniec;
            PrzeliczLuki();
        }
        public override void OdbicieLustrzaneWzdluzOsiY()
        {
            // Negating X swaps the left and right order of the ends. A start of 7 and an end of 13
            // become -7 and -13, so the start ends up to the right of the end.
            _Xsr = -1 * _Xsr;
            _Xstart = -1 * _Xstart;
            _Xkoniec = -1 * _Xkoniec;
            PrzeliczLuki();
        }

    }
}
