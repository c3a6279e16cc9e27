using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace ObleTix.Rysunek.KlasaTextShape
{
    /// <summary>
    /// Draws text directly in OnRender; DefiningGeometry is empty, so Fill, Stroke and hit testing
    /// have no shape to work with.
    /// </summary>
    public class TextShape : System.Windows.Shapes.Shape
    {
        public static readonly DependencyProperty TrescProperty = DependencyProperty.Register("Tresc", typeof(string), typeof(TextShape));
        public static readonly DependencyProperty PunktWstawieniaProperty = DependencyProperty.Register("PunktWstawienia", typeof(Point), typeof(TextShape));
        public static readonly DependencyProperty WielkoscCzcionkiProperty = DependencyProperty.Register("WielkoscCzcionki", typeof(int), typeof(TextShape));

        private readonly string CzcionkaName;
        private readonly double WidthFactor;
        public string Tresc
        {
            get => (string)GetValue(TrescProperty);
            set => SetValue(TrescProperty, value);
        }
        public Point PunktWstawienia
        {
            get => (Point)GetValue(PunktWstawieniaProperty);
            set => SetValue(PunktWstawieniaProperty, value);
        }
        public int WielkoscCzcionki
        {
            get => (int)GetValue(WielkoscCzcionkiProperty);
            set => SetValue(WielkoscCzcionkiProperty, value);
        }

        public TextShape(string CzcionkaName, double WidthFactor)
        {
            this.CzcionkaName = CzcionkaName;
            this.WidthFactor = WidthFactor;
        }

        protected override Geometry DefiningGeometry => Geometry.Empty;

        /// <summary>
        /// With WidthFactor 1 the text is drawn as black vector text; any other factor draws
        /// outlined glyphs into a bitmap and squeezes it into a rect half as wide as the bitmap.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            if (WidthFactor != 1)
            {
                // Local enlarged size; integer math gives 14 -> 20, the property keeps its value.
                int WielkoscCzcionki = this.WielkoscCzcionki * 200 / 140;
                FontFamily fontFamily = new(CzcionkaName);
                double pixelsPerDip = VisualTreeHelper.GetDpi(this).PixelsPerDip;
                FormattedText formattedText = new(Tresc, new System.Globalization.CultureInfo("en-us"), FlowDirection.LeftToRight,
                                                    new Typeface(fontFamily, FontStyles.Normal, FontWeights.Normal, FontStretches.Normal), WielkoscCzcionki, Brushes.White, pixelsPerDip);

                DrawingVisual drawingVisual = new();
                DrawingContext dc = drawingVisual.RenderOpen();
                // The geometry starts at the bitmap's origin, so glyphs past WielkoscCzcionki
                // pixels downward are cut off by the bitmap.
                Geometry geometry = formattedText.BuildGeometry(new Point(0, 0));

                dc.DrawGeometry(Brushes.White, new Pen(new SolidColorBrush(Color.FromRgb(0, 0, 0)), 3), geometry);
                dc.Close();
                // The bitmap is as wide as the text (at least WielkoscCzcionki) and WielkoscCzcionki
                // tall at 96 DPI; a size of 0 or below makes this constructor throw.
                int szerokosc = Math.Max(WielkoscCzcionki, (int)Math.Ceiling(formattedText.WidthIncludingTrailingWhitespace));
                RenderTargetBitmap bmp = new(szerokosc, WielkoscCzcionki, 96, 96, PixelFormats.Pbgra32);
                bmp.Render(drawingVisual);

                PngBitmapEncoder pngImage = new();
                pngImage.Frames.Add(BitmapFrame.Create(bmp));
                // Raises the image so its placement roughly matches DrawText: 18 units up below
                // size 100, 27 from 100 on.
                int podnies = WielkoscCzcionki < 100 ? -18 : -27;
                // The width szerokosc / 2 is integer division; 57 gives 28.
                Rect rect = new(PunktWstawienia.X, PunktWstawienia.Y + podnies, szerokosc / 2, WielkoscCzcionki);
                drawingContext.DrawImage(bmp, rect);
            }
            else
            {
                // An empty CzcionkaName falls back to Arial.
                FormattedText tekst1 = new(Tresc, new System.Globalization.CultureInfo("pl-pl"), FlowDirection.LeftToRight,
                                            CzcionkaName != "" ? new Typeface(CzcionkaName) : new Typeface("Arial"), WielkoscCzcionki, Brushes.Black, VisualTreeHelper.GetDpi(this).PixelsPerDip);
                drawingContext.DrawText(tekst1, new Point(PunktWstawienia.X, PunktWstawienia.Y));
            }
        }
    }
}
