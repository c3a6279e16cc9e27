/*
 * Builds a marker label as a Viewbox that scales a stack of three parts uniformly: a rounded white
 * text box, a horizontal line and a filled triangle pointing down. With the extra option, that
 * stack is wrapped in a 150-wide panel with a reference line under it. The constructor builds the
 * whole visual tree once, and afterwards only the label text can change, through Text. Reading
 * pktWstawienia measures the control and turns the stored anchor into an offset corner, so the
 * result depends on the current MaxWidth and content.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace TelmeRo.Drawing
{
    public class EtykietaWysokosci : Viewbox, IEtykieta
    {
        private const double TRIANGLE_WIDTH = 25;
        private const double LINE_LENGTH = 100;
        private const double REFERENCE_LINE_LENGTH = 50;

        private readonly bool _extraReferenceLine;

        private Point _pktWstawienia;

        /// <summary>
        /// The setter stores the anchor unchanged. The getter returns it moved up by the measured
        /// height and left by the scaled half triangle width, so two reads can differ if the text
        /// or size changed in between.
        /// </summary>
        public Point pktWstawienia
        {
            get
            {
                return _pktWstawienia - getDeltaPkt();
            }
            set
            {
                _pktWstawienia = value;
            }
        }

        public bool fixedPosition { get; set; }

        private TextBlock _labelBlock;

        private string _text;

        /// <summary>
        /// The constructor assigns Text before _labelBlock exists, so that first assignment only
        /// stores the string and the label is built from the text argument. Later assignments also
        /// update the visible label.
        /// </summary>
        public string Text
        {
            get { return _text; }
            set
            {
                _text = value;
                if (_labelBlock != null)
                {
                    _labelBlock.Text = value;
                }
            }
        }

        private Vector getDeltaPkt()
        {
            // MaxHeight is never set here and stays unbounded, so only MaxWidth limits the
            // Viewbox, and the uniform stretch derives the height from the content's aspect ratio.
            Measure(new Size(MaxWidth, MaxHeight));

            if (_extraReferenceLine)
            {
                return new Vector(0, DesiredSize.Height);
            }

            // 12.5 is half of TRIANGLE_WIDTH in unscaled units; dividing by LINE_LENGTH scales it
            // to the measured width. Example: DesiredSize 40x20 gives (5, 20). With the extra
            // reference line the anchor is the line's left end, so no horizontal shift.
            return new Vector(DesiredSize.Width * 12.5 / LINE_LENGTH, DesiredSize.Height);
        }

        public int skala_reczna = 100;

        public EtykietaWysokosci(string text, double maxWidth, bool extraReferenceLine = false, int skala_reczna = 100)
        {
            this.skala_reczna = skala_reczna;
            this.Text = text;
            _extraReferenceLine = extraReferenceLine;
            fixedPosition = false;
            StretchDirection = StretchDirection.Both;
            Stretch = System.Windows.Media.Stretch.Uniform;
            MaxWidth = maxWidth;

            if (extraReferenceLine)
            {
                // With the reference line the width budget grows by half, e.g. maxWidth 25 becomes
                // 37.5 before the manual scale is applied.
                MaxWidth += 0.5 * MaxWidth;
            }

            // skala_reczna is divided by LINE_LENGTH as a double, so the default 100 leaves
            // MaxWidth unchanged and 150 turns 37.5 into 56.25.
            MaxWidth *= GetPoprawkaNaSkaleReczna();

            HorizontalAlignment = HorizontalAlignment.Center;

            var panel = new StackPanel();
            var label = new Border
            {
                Background = Brushes.White,
                HorizontalAlignment = HorizontalAlignment.Right,
                CornerRadius = new CornerRadius(5),
                Child = _labelBlock = GetLabel(text)
            };

            panel.Children.Add(label);
            var bottomLine = GetBottomLine(LINE_LENGTH);
            bottomLine.HorizontalAlignment = HorizontalAlignment.Right;
            panel.Children.Add(bottomLine);
            panel.Children.Add(GetTriangle(TRIANGLE_WIDTH));

            if (extraReferenceLine)
            {
                // The reference line is 62.5 units long and left-aligned, and it sits below the
                // original stack, which is pushed to the right edge of the 150-wide outer panel.
                var referenceLine = GetBottomLine(REFERENCE_LINE_LENGTH * 1.25);
                referenceLine.HorizontalAlignment = HorizontalAlignment.Left;
                var originalPanel = panel;
                originalPanel.HorizontalAlignment = HorizontalAlignment.Right;
                panel = new StackPanel { Width = 150 };
                panel.Children.Add(originalPanel);
                panel.Children.Add(referenceLine);
            }

            Child = panel;
        }

        private double GetPoprawkaNaSkaleReczna()
        {
            return skala_reczna / LINE_LENGTH;
        }

        private TextBlock GetLabel(string text)
        {
            var textBlock = new TextBlock
            {
                Text = text,
                FontSize = 30,
                Foreground = Brushes.Black
            };

            textBlock.SetValue(RenderOptions.EdgeModeProperty, EdgeMode.Aliased);
            textBlock.Margin = new Thickness(4, 2, 6, 1);

            return textBlock;
        }

        private Line GetBottomLine(double width)
        {
            var line = new Line { X1 = 0, X2 = width, Y1 = 0, Y2 = 0, StrokeThickness = 2, Stroke = Brushes.Black };
            return line;
        }

        private Polygon GetTriangle(double size)
        {
            var triangle = new Polygon
            {
                UseLayoutRounding = true,
                SnapsToDevicePixels = false
            };

            triangle.SetValue(RenderOptions.EdgeModeProperty, EdgeMode.Unspecified);
            triangle.SetValue(RenderOptions.BitmapScalingModeProperty, BitmapScalingMode.NearestNeighbor);

            var point1 = new Point(0, 0);
            var point2 = new Point(size, 0);
            var point3 = new Point(size / 2, size);

            triangle.Points = new PointCollection { point1, point2, point3 };
            triangle.Stroke = Brushes.Black;
            triangle.Fill = Brushes.Black;

            return triangle;
        }
    }
}
