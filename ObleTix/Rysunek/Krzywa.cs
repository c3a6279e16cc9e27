/*
 * Draws a smooth curve through a list of points, either as a WPF path or as a DXF spline. For WPF,
 * MakeCurvePoints turns each pair of neighbouring points into a cubic Bézier segment. Its control
 * points follow the direction from the point before to the point after, and MakeBezierPath feeds
 * them into one PolyBezierSegment. For DXF the same points become the fit points of a spline with
 * start and end tangents. Translation, scaling and mirroring rewrite the stored points in place,
 * so they affect both outputs.
 */
using netDxf;
using netDxf.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using Point = System.Windows.Point;
using Shape = System.Windows.Shapes.Shape;

namespace ObleTix.Rysunek
{
    internal class Krzywa : ObiektRysunkuProsty
    {
        readonly bool czyRysowacWypelnienie;
        readonly Brush kolor;
        /// <summary>
        /// Tangents used only for the DXF spline and the mirror methods; the first constructor
        /// leaves both at (0,0).
        /// </summary>
        Point StartFitTangent;
        Point EndFitTangent;

        List<ObiektRysunku> lst = new List<ObiektRysunku>();
        List<Point> lstPoints = new List<Point>();
        /// <summary>
        /// Keeps the caller's list itself rather than a copy, so the transform methods below also
        /// change that list.
        /// </summary>
        public Krzywa(List<Point> lstPoints, bool wypelnijKolorem = true)
        {
            this.lstPoints = lstPoints;
            czyRysowacWypelnienie = wypelnijKolorem;
            kolor = Brushes.Green;
        }

        public Krzywa(List<Point> lstPoints, double StartFitTangentX, double StartFitTangentY, double EndFitTangentX, double EndFitTangentY, bool wypelnijKolorem = true)
        {
            this.lstPoints = lstPoints;
            czyRysowacWypelnienie = wypelnijKolorem;
            kolor = Brushes.Green;

            StartFitTangent = new Point(StartFitTangentX, StartFitTangentY);
            EndFitTangent = new Point(EndFitTangentX, EndFitTangentY);
        }


        public void DodajDoObwiedni(ObiektRysunku o)
        {
            lst.Add(o);
        }

        public override Shape RysujWPF()
        {
            Path path1 = MakeCurve(lstPoints.ToArray(), tension: 0.5);

            path1.Stroke = Brushes.Black;
            path1.StrokeThickness = 2;
            if (czyRysowacWypelnienie)
            {
                path1.Fill = kolor;
            }

            return path1;
        }

        /// <summary>
        /// Builds the point list for a PolyBezierSegment: the first point, then two control points
        /// and an end point for each segment.
        /// </summary>
        Point[] MakeCurvePoints(Point[] points, double tension)
        {
            if (points.Length < 2) return null;

            // Both callers in this class pass tension 0.5, which gives scale 0.175; tension 1
            // would give 0.35.
            double scale = tension / 0.5 * 0.175;

            var pts = new List<Point>
            {
                points[0]
            };

            // Segment i runs from points[i] to points[i+1]. At the first and last segment the
            // missing neighbour is clamped to the end point itself. Example with scale 0.175:
            // p0=(0,0), p1=(10,0), p2=(20,10) give cp1 = (10+0.175·20, 0+0.175·10) = (13.5, 1.75).
            for (var i = 0; i < points.Length - 1; i++)
            {
                var p0 = points[Math.Max(i - 1, 0)];
                var p1 = points[i];
                var p2 = points[i + 1];
                var p3 = points[Math.Min(i + 2, points.Length - 1)];

                var cp3 = p2;

                var diffX = p2.X - p0.X;
                var diffY = p2.Y - p0.Y;

                var cp1 = new Point(p1.X + scale * diffX, p1.Y + scale * diffY);

                diffX = p3.X - p1.X;
                diffY = p3.Y - p1.Y;

                var cp2 = new Point(p2.X - scale * diffX, p2.Y - scale * diffY);

                // Each segment appends three points, so pts ends with 1 + 3·(n−1) points for n
                // input points.
                pts.Add(cp1);
                pts.Add(cp2);
                pts.Add(cp3);
            }
            // The first and last segments are dropped: the three points after the start and the
            // last three are removed, so the curve runs from points[1] to points[n-2]. At least
            // three input points are needed for this removal to leave any points; with only two
            // input points the single segment is kept.
            if (points.Length > 2)
            {
                // Example: 4 input points give 10 points, and removing six leaves points[1], two
                // control points and points[2], which is one Bézier segment.
                pts.RemoveAt(0);
                pts.RemoveAt(0);
                pts.RemoveAt(0);
                pts.RemoveAt(pts.Count - 1);
                pts.RemoveAt(pts.Count - 1);
                pts.RemoveAt(pts.Count - 1);
            }

            return pts.ToArray();
        }

        Path MakeBezierPath(Point[] points)
        {
             var path = new Path();

            var pathGeometry = new PathGeometry();

            path.Data = pathGeometry;

            var pathFigure = new PathFigure();

            pathGeometry.Figures.Add(pathFigure);

            // PolyBezierSegment reads the points after the start in groups of three (two control
            // points, then an end point), which matches the layout from MakeCurvePoints.
            pathFigure.StartPoint = points[0];

            var pathSegmentCollection = new PathSegmentCollection();

            pathFigure.Segments = pathSegmentCollection;

            var pointCollection = new PointCollection(points.Length - 1);

            for (var i = 1; i < points.Length; i++)
                pointCollection.Add(points[i]);

            var polyBezierSegment = new PolyBezierSegment
            {
                Points = pointCollection
            };

            pathSegmentCollection.Add(polyBezierSegment);

            return path;
        }
        Path MakeCurve(Point[] points, double tension)
        {
            // Fewer than two points yields null instead of a path.
            if (points.Length < 2) return null;

            var pts = MakeCurvePoints(points, tension);

            return MakeBezierPath(pts.ToArray());
        }
        public PointCollection GetCurvePoints()
        {
            // Returns the same Bézier points the WPF path is built from, start point included.
            var pts = MakeCurvePoints(lstPoints.ToArray(), tension: 0.5);

            var pointCollection = new PointCollection(pts.Length - 1);
            for (var i = 0; i < pts.Length; i++)
                pointCollection.Add(pts[i]);

            return pointCollection;
        }

        public override void TranslacjaOWektor(double xt, double yt)
        {
            for (int i = 0; i < lstPoints.Count; i++)
            {
                // Point is a struct, so each element is replaced as a whole rather than changed
                // through the indexer.
                lstPoints[i] = new Point(lstPoints[i].X + xt, lstPoints[i].Y + yt);
            }
        }
        public override void TranslacjaOSkale(double skala)
        {
            for (int i = 0; i < lstPoints.Count; i++)
            {
                // Scales about the origin, not about the curve itself: (10,20) with skala 2
                // becomes (20,40). The tangents are left unchanged.
                lstPoints[i] = new Point(lstPoints[i].X * skala, lstPoints[i].Y * skala); 
            }
        }
        public override void OdbicieLustrzaneWzdluzOsiX()
        {
            for (int i = 0; i < lstPoints.Count; i++)
            {
                lstPoints[i] = new Point(lstPoints[i].X, -lstPoints[i].Y);
            }
            // The tangents are mirrored along with the points.
            StartFitTangent = new Point(StartFitTangent.X, -StartFitTangent.Y);
            EndFitTangent = new Point(EndFitTangent.X, -EndFitTangent.Y);
        }
        public override void OdbicieLustrzaneWzdluzOsiY()
        {
            for (int i = 0; i < lstPoints.Count; i++)
            {
                lstPoints[i] = new Point(-lstPoints[i].X, lstPoints[i].Y);
            }
            StartFitTangent = new Point(-StartFitTangent.X, StartFitTangent.Y);
            EndFitTangent = new Point(-EndFitTangent.X, EndFitTangent.Y);
        }

        public override List<EntityObject> RysujDXF(DxfDocument DxfDoc)
        {
            List<EntityObject> lstEntityObject = new List<EntityObject> { };

            var vertFit = new List<Vector3> { };
            for (int i = 0; i < lstPoints.Count; i++)
            {
                var p = lstPoints[i];
                // Fit points get Y negated, while the tangents below are written as stored.
                vertFit.Add(new Vector3(p.X, -p.Y, 0));
            }

            // FitUniform spaces the knots evenly between the fit points.
            var splineFit = new Spline(vertFit)
            {
                StartTangent = new Vector3(StartFitTangent.X, StartFitTangent.Y, 0),
                EndTangent = new Vector3(EndFitTangent.X, EndFitTangent.Y, 0),
                KnotParameterization = SplineKnotParameterization.FitUniform
            };

            lstEntityObject.Add(splineFit);

            return lstEntityObject;
        }

    }
}
