/*
 * Holds a straight segment as two endpoint coordinate pairs and draws it as a solid or dashed WPF
 * Line, or as a DXF line on the layer named by NazwaWarstwyDXF. The transform methods and the two
 * extension methods change the stored coordinates, and every later draw reads them again.
 */
using netDxf;
using netDxf.Entities;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using Point = System.Windows.Point;
using Shape = System.Windows.Shapes.Shape;

namespace ObleTix.Rysunek
{
    public class Linia : ObiektRysunkuProsty
    {
        private double _X1;
        private double _Y1;

        private double _X2;
        private double _Y2;

        /// <summary>
        /// When true, RysujWPF applies StrokeDashArray. WPF measures the pattern in multiples of
        /// the stroke thickness, so the default 3 and 4 at thickness 2 gives 6‑unit dashes and
        /// 8‑unit gaps.
        /// </summary>
        public bool liniaPrzerywana;

        private readonly DoubleCollection StrokeDashArray = new DoubleCollection() { 3, 4 };

        public Point PktPocz
        {
            get
            {
                return new Point(_X1, _Y1);
            }
        }
        public Point PktKon
        {
            get
            {
                return new Point(_X2, _Y2);
            }
        }

        public Linia(Point pktPocz, Point pktKon, bool czyPrzerywana = false)
        {
            _X1 = pktPocz.X;
            _Y1 = pktPocz.Y;
            _X2 = pktKon.X;
            _Y2 = pktKon.Y;

            liniaPrzerywana = czyPrzerywana;
        }

        /// <summary>
        /// A null pattern gives a solid line; any other collection replaces the default pattern and
        /// turns dashing on.
        /// </summary>
        public Linia(Point pktPocz, Point pktKon, DoubleCollection StrokeDashArray)
        {
            _X1 = pktPocz.X;
            _Y1 = pktPocz.Y;
            _X2 = pktKon.X;
            _Y2 = pktKon.Y;

            if (StrokeDashArray != null)
            {
                this.StrokeDashArray = StrokeDashArray;
                liniaPrzerywana = true;
            }
            else
            {
                liniaPrzerywana = false;
            }
        }

        public override Shape RysujWPF()
        {
            System.Windows.Shapes.Line line = new System.Windows.Shapes.Line
            {
                X1 = _X1,
                Y1 = _Y1,
                X2 = _X2,
                Y2 = _Y2,
                Stroke = Brushes.Black,
                StrokeThickness = 2,
            };
            if (liniaPrzerywana)
            {
                line.StrokeDashArray = StrokeDashArray;
            }

            return line;
        }
        public override void TranslacjaOWektor(double xt, double yt)
        {
            _X1 += xt;
            _Y1 += yt;

            _X2 += xt;
            _Y2 += yt;
        }
        /// <summary>
        /// Scales both ends about the origin: a line from (10,0) to (20,0) with skala 2 runs from
        /// (20,0) to (40,0).
        /// </summary>
        public override void TranslacjaOSkale(double skala)
        {
            _X1 *= skala;
            _Y1 *= skala;

            _X2 *= skala;
            _Y2 *= skala;
        }
        public override void OdbicieLustrzaneWzdluzOsiX()
        {
            _Y1 = -1 * _Y1;
            _Y2 = -1 * _Y2;
        }
        public override void OdbicieLustrzaneWzdluzOsiY()
        {
            _X1 = -1 * _X1;
            _X2 = -1 * _X2;
        }
        public override List<EntityObject> RysujDXF(DxfDocument DxfDoc)
        {
            List<EntityObject> lstEntityObject = new List<EntityObject> { }; 
            List <netDxf.Entities.Line> lstLinie = new List<netDxf.Entities.Line> { };

            // The layer is taken from the document's layer table by the name in NazwaWarstwyDXF.
            // The coordinates go in as stored.
            netDxf.Entities.Line line = new netDxf.Entities.Line(new Vector2(_X1, _Y1), new Vector2(_X2, _Y2))
            {
                Layer = DxfDoc.Layers[NazwaWarstwyDXF]
            };

            lstLinie.Add(line);

            // The returned list holds just this one line.
            lstEntityObject = lstLinie.ConvertAll(x => (EntityObject)x);
            return lstEntityObject;
        }

        /// <summary>
        /// Moves only the start X. A horizontal line from (0,0) to (100,0) extended by 10 runs from
        /// (−10,0) to (100,0). On a sloped line the slope changes too, since Y stays put.
        /// </summary>
        public void WydluzLinieWLewo(double wydluzenie)
        {
            _X1 -= wydluzenie;
        }

        /// <summary>
        /// Moves only the end X outward by the given amount; Y is untouched.
        /// </summary>
        public void WydluzLinieWPrawo(double wydluzenie)
        {
            _X2 += wydluzenie;
        }
    }
}
