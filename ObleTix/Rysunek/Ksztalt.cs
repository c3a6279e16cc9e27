/*
 * Builds one outline from ordered drawing segments plus cut-out shapes, and renders it either as a
 * WPF Path or as a list of netDxf entities. Segments are added with DodajDoObwiedni and holes with
 * DodajDoWyciecia. Segment order matters for WPF, because each segment continues from the previous
 * one's end. Translate, scale and mirror calls are passed to each segment by exact type, then to
 * each cut-out, so holes move with the outline. RysujWPF puts the outline and each cut-out into
 * separate figures of one PathGeometry, while RysujDXF flattens all segments into entities after
 * setting their layers; fill, dash pattern and stroke thickness affect only the WPF output.
 */
using netDxf;
using netDxf.Collections;
using netDxf.Entities;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using Point = System.Windows.Point;
using Shape = System.Windows.Shapes.Shape;

namespace ObleTix.Rysunek
{
    /// <summary>
    /// Outline built from Linia, Luk and Krzywa segments, plus cut-out shapes that become holes in
    /// the same path.
    /// </summary>
    public class Ksztalt : ObiektRysunkuProsty
    {
        /// <summary>
        /// Outline segments in drawing order. RysujWPF joins them end to end, so each segment must
        /// start where the previous one ended.
        /// </summary>
        private readonly List<ObiektRysunku> lst = new List<ObiektRysunku>();
        /// <summary>
        /// Shapes whose segments become holes. Drawing and export read only their lst, so their
        /// fill, dash settings and nested cut-outs have no effect there, though transforms still
        /// reach nested cut-outs.
        /// </summary>
        private readonly List<Ksztalt> lstWyciecia = new List<Ksztalt>();
        /// <summary>
        /// When false the Path gets no Fill, so only strokes are drawn and cut-outs show only as
        /// outlines.
        /// </summary>
        private readonly bool czyRysowacWypelnienie;
        /// <summary>
        /// Every constructor sets it, to LightGray unless a brush is passed in.
        /// </summary>
        public Brush kolor;
        /// <summary>
        /// When set without a dash array, RysujWPF falls back to its built-in dash pattern.
        /// </summary>
        private readonly bool czyRysowacPrzerywana;
        /// <summary>
        /// The field initializer leaves this at 2 for every constructor except the first, which
        /// takes it as a parameter.
        /// </summary>
        public double StrokeThickness = 2;
        /// <summary>
        /// Null unless a constructor receives one; when set it overrides the built-in dash pattern.
        /// </summary>
        private readonly DoubleCollection StrokeDashArray;

        /// <summary>
        /// A true rysujObwieniePrzerywana leaves StrokeDashArray null, so the 20/10 default pattern
        /// is drawn.
        /// </summary>
        public Ksztalt(bool wypelnijKolorem = true, bool rysujObwieniePrzerywana = false, double StrokeThickness = 2)
        {
            czyRysowacWypelnienie = wypelnijKolorem;
            czyRysowacPrzerywana = rysujObwieniePrzerywana;
            kolor = Brushes.LightGray;
            this.StrokeThickness = StrokeThickness;
        }

        /// <summary>
        /// A one-argument call such as new Ksztalt(true) binds here rather than to the overloads
        /// with optional parameters, because C# prefers a candidate that needs no default
        /// arguments.
        /// </summary>
        public Ksztalt(bool wypelnijKolorem)
        {
            czyRysowacWypelnienie = wypelnijKolorem;
            kolor = Brushes.LightGray;
        }

        /// <summary>
        /// A non-null dash array alone turns dashed drawing on.
        /// </summary>
        public Ksztalt(bool wypelnijKolorem, DoubleCollection StrokeDashArray = null)
        {
            this.czyRysowacWypelnienie = wypelnijKolorem;
            this.kolor = Brushes.LightGray;
            if (StrokeDashArray != null)
            {
                this.czyRysowacPrzerywana = true;
                this.StrokeDashArray = StrokeDashArray;
            }
        }

        /// <summary>
        /// Fill is forced on. As above, a one-argument call binds here rather than to the overload
        /// below.
        /// </summary>
        public Ksztalt(Brush kolorWypelnienia)
        {
            czyRysowacWypelnienie = true;
            kolor = kolorWypelnienia;
        }

        public Ksztalt(Brush kolorWypelnienia, DoubleCollection StrokeDashArray = null)
        {
            czyRysowacWypelnienie = true;
            kolor = kolorWypelnienia;
            if (StrokeDashArray != null)
            {
                this.czyRysowacPrzerywana = true;
                this.StrokeDashArray = StrokeDashArray;
            }
        }

        /// <summary>
        /// Appends to the end of the outline, so calls must come in drawing order.
        /// </summary>
        public void DodajDoObwiedni(ObiektRysunku o)
        {
            lst.Add(o);
        }

        /// <summary>
        /// Stores the reference, so transforms applied to this shape also change the passed object.
        /// Adding the same cut-out twice makes every transform apply to it twice.
        /// </summary>
        public void DodajDoWyciecia(Ksztalt o)
        {
            lstWyciecia.Add(o);
        }

        public override void TranslacjaOWektor(double xt, double yt)
        {
            // Segments are changed in place. A segment object added twice is moved twice, and
            // types other than the four listed are not moved.
            for (int i = 0; i < lst.Count; i++)
            {
                // GetType() equality matches exact types only, so subclasses are not moved.
                if (lst[i].GetType() == typeof(Linia))
                {
                    ((Linia)lst[i]).TranslacjaOWektor(xt, yt);
                }
                else if (lst[i].GetType() == typeof(Luk))
                {
                    ((Luk)lst[i]).TranslacjaOWektor(xt, yt);
                }
                else if (lst[i].GetType() == typeof(Krzywa))
                {
                    ((Krzywa)lst[i]).TranslacjaOWektor(xt, yt);
                }
                else if (lst[i].GetType() == typeof(Okrag))
                {
                    ((Okrag)lst[i]).TranslacjaOWektor(xt, yt);
                }
            }

            // Cut-outs are moved with the outline so the holes stay in place.
            this.TransalacjaWycieciaOWektor(xt, yt);
        }

        /// <summary>
        /// Scaling is delegated to each segment. For Luk it multiplies coordinates about the
        /// origin, so a shape away from the origin also shifts position.
        /// </summary>
        public override void TranslacjaOSkale(double skala)
        {
            for (int i = 0; i < lst.Count; i++)
            {
                if (lst[i].GetType() == typeof(Linia))
                {
                    ((Linia)lst[i]).TranslacjaOSkale(skala);
                }
                else if (lst[i].GetType() == typeof(Luk))
                {
                    ((Luk)lst[i]).TranslacjaOSkale(skala);
                }
                else if (lst[i].GetType() == typeof(Krzywa))
                {
                    ((Krzywa)lst[i]).TranslacjaOSkale(skala);
                }
                else if (lst[i].GetType() == typeof(Okrag))
                {
                    ((Okrag)lst[i]).TranslacjaOSkale(skala);
                }
            }

            // Each cut-out scales its own segments and then its own cut-outs in turn.
            foreach (Ksztalt lu in lstWyciecia)
            {
                lu.TranslacjaOSkale(skala);
            }
        }

        /// <summary>
        /// Each cut-out passes the move on to its segments and its own cut-outs.
        /// </summary>
        private void TransalacjaWycieciaOWektor(double xt, double yt)
        {
            if (this.lstWyciecia.Count > 0)
            {
                foreach (Ksztalt lu in lstWyciecia)
                {
                    lu.TranslacjaOWektor(xt, yt);
                }
            }
        }

        /// <summary>
        /// Linia, Luk, Krzywa and Okrag segments are mirrored.
        /// </summary>
        public override void OdbicieLustrzaneWzdluzOsiY()
        {
            // Segments are mirrored in place. Their order in lst stays the same.
            for (int i = 0; i < lst.Count; i++)
            {
                if (lst[i].GetType() == typeof(Linia))
                {
                    ((Linia)lst[i]).OdbicieLustrzaneWzdluzOsiY();
                }
                else if (lst[i].GetType() == typeof(Luk))
                {
                    ((Luk)lst[i]).OdbicieLustrzaneWzdluzOsiY();
                }
                else if (lst[i].GetType() == typeof(Krzywa))
                {
                    ((Krzywa)lst[i]).OdbicieLustrzaneWzdluzOsiY();
                }
                else if (lst[i].GetType() == typeof(Okrag))
                {
                    ((Okrag)lst[i]).OdbicieLustrzaneWzdluzOsiY();
                }
            }

            // Holes are mirrored after the outline so they keep their place relative to it.
            this.OdbicieLustrzaneWycieciaWzdluzOsiY();
        }

        public override void OdbicieLustrzaneWzdluzOsiX()
        {
            for (int i = 0; i < lst.Count; i++)
            {
                if (lst[i].GetType() == typeof(Linia))
                {
                    ((Linia)lst[i]).OdbicieLustrzaneWzdluzOsiX();
                }
                else if (lst[i].GetType() == typeof(Luk))
                {
                    ((Luk)lst[i]).OdbicieLustrzaneWzdluzOsiX();
                }
                else if (lst[i].GetType() == typeof(Krzywa))
                {
                    ((Krzywa)lst[i]).OdbicieLustrzaneWzdluzOsiX();
                }
                else if (lst[i].GetType() == typeof(Okrag))
                {
                    ((Okrag)lst[i]).OdbicieLustrzaneWzdluzOsiX();
                }
            }

            this.OdbicieLustrzaneWycieciaWzdluzOsiX();
        }

        /// <summary>
        /// Mirrors each cut-out in full, including its own nested cut-outs.
        /// </summary>
        private void OdbicieLustrzaneWycieciaWzdluzOsiY()
        {
            if (this.lstWyciecia.Count > 0)
            {
                foreach (Ksztalt lu in lstWyciecia)
                {
                    lu.OdbicieLustrzaneWzdluzOsiY();
                }
            }
        }
        private void OdbicieLustrzaneWycieciaWzdluzOsiX()
        {
            if (this.lstWyciecia.Count > 0)
            {
                foreach (Ksztalt lu in lstWyciecia)
                {
                    lu.OdbicieLustrzaneWzdluzOsiX();
                }
            }
        }

        /// <summary>
        /// All figures go into one PathGeometry, whose default FillRule is EvenOdd. Area enclosed
        /// by a cut-out figure is left unfilled.
        /// </summary>
        public override Shape RysujWPF()
        {
            // Null until the first segment. Only the first segment's start opens the figure. Each
            // later segment runs from wherever the previous one ended, so segments must be added
            // end to end in order.
            Point? pp = null;
            // The stroke is always black, and only the fill brush and thickness can be configured.
            Path wsk = new Path
            {
                Stroke = Brushes.Black,
                StrokeThickness = this.StrokeThickness
            };

            if (czyRysowacWypelnienie)
            {
                wsk.Fill = kolor;
            }

            // An explicit dash array takes precedence over the built-in pattern.
            if (this.czyRysowacPrzerywana && this.StrokeDashArray != null)
            {
                wsk.StrokeDashArray = this.StrokeDashArray;
            }
            else if (this.czyRysowacPrzerywana)
            {
                // WPF dash lengths are multiples of the stroke thickness. With thickness 2 this is
                // a 40-unit dash and a 20-unit gap.
                wsk.StrokeDashArray = new DoubleCollection
                {
                    { 20.0 },
                    { 10.0 }
                };
            }

            PathGeometry PG = new PathGeometry();
            PathFigureCollection PFC = new PathFigureCollection();
            // The outline figure. IsClosed keeps its default false, so the fill is closed
            // implicitly, but the stroke has no closing edge unless the last segment ends at
            // StartPoint.
            PathFigure geo = new PathFigure();

            // Only Linia, Luk and Krzywa add to the outline figure. Okrag and other types in lst
            // are skipped here, although the transforms move Okrag.
            foreach (ObiektRysunku or in lst)
            {
                if (or.GetType() == typeof(Linia))
                {
                    Linia li = (Linia)or;

                    if (pp == null)
                    {
                        // Only the first segment sets the start. Each later Linia draws from the
                        // current point to its PktKon, and its own PktPocz is not read.
                        geo.StartPoint = li.PktPocz;
                    }
                    LineSegment lisg = new LineSegment
                    {
                        Point = li.PktKon
                    };
                    geo.Segments.Add(lisg);
                    // pp is only ever tested against null, so the stored value does not matter. It
                    // only marks that StartPoint has been set.
                    pp = new Point(li.PktPocz.X, li.PktPocz.Y);
                }
                else if (or.GetType() == typeof(Luk))
                {
                    Luk lu = (Luk)or;

                    if (pp == null)
                    {
                        geo.StartPoint = lu.PktPocz;
                    }

                    // Arcs here are always counterclockwise and small. A Luk spanning more than
                    // 180° renders as the shorter arc between the same points.
                    ArcSegment arsg = new ArcSegment
                    {
                        SweepDirection = SweepDirection.Counterclockwise,
                        Point = lu.PktKon,
                        IsLargeArc = false,
                        Size = new Size(lu.PromienLuku, lu.PromienLuku)
                    };
                    geo.Segments.Add(arsg);
                    pp = new Point(arsg.Point.X, arsg.Point.Y);
                }
                else if (or.GetType() == typeof(Krzywa))
                {
                    Krzywa kr = (Krzywa)or;
                    // Example: one cubic curve gives four points. P0 becomes the figure start if
                    // this is the first segment, and the remaining three form one Bezier segment.
                    PointCollection pc = kr.GetCurvePoints();

                    if (pp == null)
                    {
                        // The collection needs at least one point, otherwise indexing it here
                        // throws.
                        geo.StartPoint = pc[0];
                    }
                    // PolyBezierSegment continues from the current point, so the first point is
                    // dropped. The remaining points must come in groups of three.
                    pc.RemoveAt(0);

                    PolyBezierSegment pbs = new PolyBezierSegment
                    {
                        Points = pc
                    };
                    geo.Segments.Add(pbs);
                    // Marks pp as set. As with the other branches, the value is not read.
                    pp = new Point(geo.StartPoint.X, geo.StartPoint.Y);
                }
            }
            // The outline figure is added even when lst is empty, leaving an empty figure ahead of
            // the holes.
            PFC.Add(geo);

            if (lstWyciecia.Count > 0)
            {
                foreach (Ksztalt ks in lstWyciecia)
                {
                    // Cut-out figures take Linia, Luk and Okrag. Krzywa segments inside a cut-out
                    // are skipped.
                    PathFigure g = new PathFigure();
                    // Each cut-out is its own figure with its own start point.
                    pp = null;

                    // Reads the cut-out's segments directly. Its own fill, stroke and nested
                    // cut-outs are not used.
                    foreach (ObiektRysunku or in ks.lst)
                    {
                        if (or.GetType() == typeof(Linia))
                        {
                            Linia li = (Linia)or;

                            if (pp == null)
                            {
                                g.StartPoint = li.PktPocz;
                            }
                            LineSegment lisg = new LineSegment
                            {
                                Point = li.PktKon
                            };
                            g.Segments.Add(lisg);
                            pp = new Point(li.PktPocz.X, li.PktPocz.Y);
                        }
                        else if (or.GetType() == typeof(Luk))
                        {
                            Luk lu = (Luk)or;

                            if (pp == null)
                            {
                                g.StartPoint = lu.PktPocz;
                            }

                            ArcSegment arsg = new ArcSegment
                            {
                                SweepDirection = SweepDirection.Counterclockwise,
                                Point = lu.PktKon,
                                IsLargeArc = false,
                                Size = new Size(lu.PromienLuku, lu.PromienLuku)
                            };
                            g.Segments.Add(arsg);
                            pp = new Point(arsg.Point.X, arsg.Point.Y);
                        }
                        else if (or.GetType() == typeof(Okrag))
                        {
                            // A circle is drawn as its two half arcs, lukPolowka1 then
                            // lukPolowka2.
                            Okrag ok = (Okrag)or;

                            if (pp == null)
                            {
                                // Example: halves running A to B and B to A give one figure A, B,
                                // A, which closes on itself.
                                g.StartPoint = ok.lukPolowka1.PktPocz;
                            }

                            ArcSegment arsg = new ArcSegment
                            {
                                SweepDirection = SweepDirection.Counterclockwise,
                                Point = ok.lukPolowka1.PktKon,
                                IsLargeArc = false,
                                Size = new Size(ok.lukPolowka1.PromienLuku, ok.lukPolowka1.PromienLuku)

                            };
                            g.Segments.Add(arsg);
                            pp = new Point(arsg.Point.X, arsg.Point.Y);

                            if (pp == null)
                            {
                                g.StartPoint = ok.lukPolowka2.PktPocz;
                            }

                            // This half starts at the current point, the first half's end.
                            // lukPolowka2 must therefore begin at lukPolowka1.PktKon for the
                            // circle to close.
                            ArcSegment arsg2 = new ArcSegment
                            {
                                SweepDirection = SweepDirection.Counterclockwise,
                                Point = ok.lukPolowka2.PktKon,
                                IsLargeArc = false,
                                Size = new Size(ok.lukPolowka2.PromienLuku, ok.lukPolowka2.PromienLuku)
                            };
                            g.Segments.Add(arsg2);
                            pp = new Point(arsg2.Point.X, arsg2.Point.Y);
                        }
                    }
                    // Each cut-out is added as a separate figure after the outline. The fill rule
                    // counts boundary crossings across all figures, which is what leaves the holes
                    // empty.
                    PFC.Add(g);
                }
            }
            PG.Figures = PFC;
            // Fill, stroke and geometry are all set on a new Path on each call, so each call
            // returns a separate shape.
            wsk.Data = PG;

            return wsk;
        }

        /// <summary>
        /// Only segment entities are exported; fill colour and dash pattern have no DXF output.
        /// Every segment must derive from ObiektRysunkuProsty or the foreach cast throws.
        /// </summary>
        public override List<EntityObject> RysujDXF(DxfDocument DxfDoc)
        {
            // Entities come back in lst order, followed by the cut-outs' entities in their order.
            // This method adds nothing to DxfDoc itself.
            List<EntityObject> entities = new List<EntityObject>();
            foreach (ObiektRysunkuProsty or in lst)
            {
                // Overwrites each segment's own layer with the shape's layer.
                or.NazwaWarstwyDXF = NazwaWarstwyDXF;
                // List.AddRange throws ArgumentNullException if a segment's RysujDXF returns null.
                entities.AddRange(or.RysujDXF(DxfDoc));
            }

            // Only each cut-out's direct segments are exported. Its nested cut-outs are not.
            if (lstWyciecia.Count > 0)
            {
                foreach (Ksztalt ks in lstWyciecia)
                {
                    // The cast rule applies here too: each cut-out segment must derive from
                    // ObiektRysunkuProsty.
                    foreach (ObiektRysunkuProsty ol in ks.lst)
                    {
                        // Cut-out segments take the cut-out's layer, not the outer shape's.
                        ol.NazwaWarstwyDXF = ks.NazwaWarstwyDXF;
                        entities.AddRange(ol.RysujDXF(DxfDoc));
                    }
                }
            }

            return entities;
        }
    }
}
