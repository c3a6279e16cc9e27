/*
 * Represents a circular arc, or a full circle, by its centre, radius, end points and start and end
 * angles in degrees, and draws it both as a WPF Path and as netDxf entities. The three
 * constructors fill these fields in different ways. The first derives angles symmetric about the
 * vertical through the centre from the start point. The second builds a circle and derives its
 * points from angles. The third takes everything ready-made, with angles in radians. The move,
 * scale and mirror methods change the shared fields in place; the WPF arc is drawn from the end
 * points and a sweep direction, while the DXF arc is drawn from the centre and angles, which is
 * why the mirrors update both.
 */
using netDxf;
using netDxf.Entities;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Shapes;
using Point = System.Windows.Point;
using Shape = System.Windows.Shapes.Shape;

namespace ObleTix.Rysunek
{
    public class Luk : ObiektRysunkuProsty
    {
        private double _Xsr;
        private double _Ysr;
        private double _Xstart;
        private double _Ystart;
        private double _Xkoniec;
        private double _Ykoniec;
        private double _r;
        private double _KatStart;
        private double _KatKoniec;
        /// <summary>
        /// Angle swept between start and end, in degrees; it sets IsLargeArc in RysujWPF and no
        /// transform changes it, since none of them alters the size of the sweep.
        /// </summary>
        private readonly double _katCalkowity;
        /// <summary>
        /// Vertical offset added to the centre only in the DXF arc; only the first constructor sets
        /// it, it is zero otherwise, and it is scaled and negated along with the geometry.
        /// </summary>
        private double _wysLuku;
        public bool CzyOkrag { get; set; }

        public Point PktSr
        {
            get
            {
                return new Point(_Xsr, _Ysr);
            }
        }

        public Point PktPocz
        {
            get
            {
                return new Point(_Xstart, _Ystart);
            }
        }

        public Point PktKon
        {
            get
            {
                return new Point(_Xkoniec, _Ykoniec);
            }
        }

        public double PromienLuku
        {
            get
            {
                return _r;
            }
        }

        /// <summary>
        /// Direction in which the WPF ArcSegment runs from the start point to the end point; each
        /// mirror flips it.
        /// </summary>
        private SweepDirection kierunekLuku = SweepDirection.Clockwise;

        public Luk(Point pktSrodka, Point pktPoczLuku, Point pktKonLuku, double promien, double wysLuku)
        {
            _Xsr = pktSrodka.X;
            _Ysr = pktSrodka.Y;
            _Xstart = pktPoczLuku.X;
            _Ystart = pktPoczLuku.Y;
            _Xkoniec = pktKonLuku.X;
            _Ykoniec = pktKonLuku.Y;
            _r = promien;
            _wysLuku = wysLuku;

            CzyOkrag = false;

            // The start angle comes from the horizontal distance between centre and start point:
            // with centre (0,0), start x -5 and r 10, acos(0.5) gives 60°, so the end is 120° and
            // the sweep is 60°. That distance must not exceed r, or Acos returns NaN.
            _KatStart = MathUtils.RadianyNaStopnie(Math.Acos(Math.Abs(_Xsr - _Xstart) / _r));
            // The end angle mirrors the start about 90°, making the arc symmetric about the
            // vertical through the centre.
            _KatKoniec = 180 - _KatStart;

            _katCalkowity = Math.Abs(_KatKoniec - _KatStart);
        }

        public Luk(Point pktSrodka, double promien, bool czyOkrag = true)
        {
            _Xsr = pktSrodka.X;
            _Ysr = pktSrodka.Y;
            _r = promien;

            CzyOkrag = true;
            // A circle runs from 0° to 350°; these angles only feed the derived start and end
            // points, since both drawing methods draw circles from the centre and radius.
            _KatStart = MathUtils.RadianyNaStopnie(0);
            _KatKoniec = 350;
            PrzeliczParametry();
        }

        public Luk(Point pktSrodka, Point pktPoczLuku, Point pktKonLuku, double promien, double katStart, double katKoniec, double katCalkowity) 
        {
            _Xsr = pktSrodka.X;
            _Ysr = pktSrodka.Y;
            _Xstart = pktPoczLuku.X;
            _Ystart = pktPoczLuku.Y;
            _Xkoniec = pktKonLuku.X;
            _Ykoniec = pktKonLuku.Y;
            _r = promien;

            // All three angles arrive in radians and are stored in degrees, which is what the DXF
            // Arc and the 180° test in RysujWPF work in.
            _katCalkowity = MathUtils.RadianyNaStopnie(katCalkowity);

            CzyOkrag = false;

            _KatStart = MathUtils.RadianyNaStopnie(katStart);
            _KatKoniec = MathUtils.RadianyNaStopnie(katKoniec);
        }

        public override Shape RysujWPF()
        {
            Path wsk = new Path
            {
                Stroke = Brushes.Black,
                StrokeThickness = 2
            };

            PathGeometry PG = new PathGeometry();
            PathFigureCollection PFC = new PathFigureCollection();
            PathFigure geo = new PathFigure
            {
                StartPoint = new Point(_Xstart, _Ystart)
            };

            if (CzyOkrag)
            {
                // A circle is drawn as an ellipse with equal radii about the centre; the start
                // point plays no part.
                PG = PathGeometry.CreateFromGeometry((Geometry)new EllipseGeometry(new Point(_Xsr, _Ysr), _r, _r));
            }
            else
            {
                // The arc goes from the start point to the end point with radius r; a sweep over
                // 180° sets the large-arc flag, which picks the longer of the two possible arcs.
                ArcSegment arsg = new ArcSegment
                {
                    SweepDirection = kierunekLuku,
                    Point = new Point(_Xkoniec, _Ykoniec),
                    IsLargeArc = _katCalkowity > 180 || this.CzyOkrag,
                    Size = new Size(_r, _r)
                };
                geo.Segments.Add(arsg);
                PFC.Add(geo);
                PG.Figures = PFC;
            }

            wsk.Data = PG;

            return wsk;
        }

        private void PrzeliczParametry()
        {
            // Start and end points are the centre minus the PolarPoint offsets for radius r at
            // each angle.
            PolarPoint pps = new PolarPoint(_r, _KatStart);
            PolarPoint ppk = new PolarPoint(_r, _KatKoniec);

            _Xstart = _Xsr - pps.X;
            _Ystart = _Ysr - pps.Y;
            _Xkoniec = _Xsr - ppk.X;
            _Ykoniec = _Ysr - ppk.Y;
        }

        public override void TranslacjaOWektor(double xt, double yt)
        {
            // Angles stay as they are, because a shift does not change the arc's orientation.
            _Xsr += xt;
            _Ysr += yt;
            _Xstart += xt;
            _Ystart += yt;
            _Xkoniec += xt;
            _Ykoniec += yt;
        }

        /// <summary>
        /// Scales coordinates about the origin, and the radius and arc height with them.
        /// </summary>
        public override void TranslacjaOSkale(double skala)
        {
            // Angles stay unchanged, because uniform scaling keeps them.
            _r = _r * skala;
            _wysLuku = _wysLuku * skala;
            _Xsr = _Xsr * skala;
            _Ysr = _Ysr * skala;
            _Xstart = _Xstart * skala;
            _Ystart = _Ystart * skala;
            _Xkoniec = _Xkoniec * skala;
            _Ykoniec = _Ykoniec * skala;
        }

        /// <summary>
        /// The DXF angles follow the points: θ becomes -θ, and start and end swap, as DXF arcs run
        /// counter-clockwise. The sweep direction turns, as a mirror reverses the arc's way round.
        /// </summary>
        public override void OdbicieLustrzaneWzdluzOsiX()
        {
            _Ysr = -1 * _Ysr;
            _Ystart = -1 * _Ystart;
            _Ykoniec = -1 * _Ykoniec;
            // The DXF centre offset is vertical, so it flips with the Y coordinates; an arc from
            // 60° to 120° becomes one from -120° to -60°.
            _wysLuku = -1 * _wysLuku;
            (_KatStart, _KatKoniec) = (-_KatKoniec, -_KatStart);
            this.kierunekLuku = kierunekLuku == SweepDirection.Clockwise ? SweepDirection.Counterclockwise : SweepDirection.Clockwise;
        }

        /// <summary>
        /// The DXF angles become 180° - θ, start and end swapped, and the sweep direction turns.
        /// </summary>
        public override void OdbicieLustrzaneWzdluzOsiY()
        {
            // _wysLuku is vertical, so a mirror across the Y axis leaves it alone; a symmetric arc
            // from 60° to 120° keeps the same angles.
            _Xsr = -1 * _Xsr;
            _Xstart = -1 * _Xstart;
            _Xkoniec = -1 * _Xkoniec;
            (_KatStart, _KatKoniec) = (180 - _KatKoniec, 180 - _KatStart);
            this.kierunekLuku = kierunekLuku == SweepDirection.Clockwise ? SweepDirection.Counterclockwise : SweepDirection.Clockwise;
        }

        public override List<EntityObject> RysujDXF(DxfDocument DxfDoc)
        {
            List<EntityObject> entities = new List<EntityObject>();

            if (!CzyOkrag)
            {
                // The DXF arc takes the centre raised by _wysLuku and the start and end angles in
                // degrees, on the layer looked up by NazwaWarstwyDXF.
                EntityObject arc = new Arc(new Vector2(_Xsr, _Ysr + _wysLuku), _r, _KatStart, _KatKoniec)
                {
                    Layer = DxfDoc.Layers[NazwaWarstwyDXF]
                };
                entities.Add(arc);
            }
            else
            {
                EntityObject arc = new Circle(new Vector2(_Xsr, _Ysr), _r)
                {
                    Layer = DxfDoc.Layers[NazwaWarstwyDXF]
                };
                entities.Add(arc);
            }

            return entities;
        }
    }
}
