/*
 * Builds ready-to-place WPF shapes and text labels for a drawing canvas: lines, rectangles drawn
 * as closed polylines, arrowheads, several kinds of EtykietaTekstowa whose pktWstawienia is
 * computed from the measured text size, a horizontal dimension assembled from those parts, and a
 * footing outline with pin holes built from Linia, Luk and Okrag objects and turned into a Shape
 * through Ksztalt.RysujWPF. Instances come only from CreateCanvasDrawingInstance, which stores the
 * WidokMainSetting that the dimension builder reads and temporarily changes. Label methods that
 * position text set the font and content before measuring, so changing that order changes the
 * placement. None of the methods adds anything to a panel; they only build and return elements.
 */
using ObleTix.Rysunek;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace TelmeRo.Drawing
{
    public class CanvasDrawing
    {
        /// <summary>
        /// Only GetWymiarPoziom uses this object: it reads BrushMain and FillEtykietaSymboluBrush
        /// and writes FillEtykietaSymboluBrush for the duration of one call.
        /// </summary>
        private readonly WidokMainSetting widokMainSetting;

        /// <summary>
        /// Private, so CreateCanvasDrawingInstance is the only way to obtain an instance.
        /// </summary>
        private CanvasDrawing(WidokMainSetting widokMainSetting)
        {
            this.widokMainSetting = widokMainSetting;
        }

        /// <summary>
        /// Tworzenie nowej instancji klasy CanvasDrawing
        /// </summary>
        public static CanvasDrawing CreateCanvasDrawingInstance(WidokMainSetting widokMainSetting)
        {
            return new CanvasDrawing(widokMainSetting);
        }

        /// <summary>
        /// Metoda tworzy obiekt geometrii linii
        /// </summary>
        /// <param name="x1">Współrzędna x początkowa linii</param>
        /// <param name="y1">Współrzędna y początkowa linii</param>
        /// <param name="x2">Współrzędna x końcowa linii</param>
        /// <param name="y2">Współrzędna y końcowa linii</param>
        /// <param name="brush">Kolor linii</param>
        /// <param name="name">Nazwa linii</param>
        /// <param name="przerywana">Flaga pozwalająca na rysowanie przerywanych linii</param>
        /// <returns>
        /// Obiekt geometrii linii - Line
        /// </returns>
        public Line GetLine(double x1, double y1, double x2, double y2, Brush brush, string name = "", double gruboscLini = 1d, bool przerywana = false)
        {
            // The coordinates are used as given, in the parent's coordinate space; nothing is
            // validated, so a zero-length line is still returned.
            Line myLine = new Line()
            {
                X1 = x1,
                Y1 = y1,
                X2 = x2,
                Y2 = y2,
                Stroke = brush
            };

            // A null or empty name leaves Name at its default; a non-empty name must be a valid
            // WPF element name, or the setter throws.
            if (!string.IsNullOrEmpty(name))
                myLine.Name = name;

            // WPF scales the dash pattern by StrokeThickness, so with gruboscLini 2 each dash and
            // each gap is 8 units long.
            if (przerywana)
                myLine.StrokeDashArray = new DoubleCollection() { 4, 4 };

            myLine.StrokeThickness = gruboscLini;

            return myLine;
        }

        /// <summary>
        /// Metoda tworzy obiekt geometrii prostokąta
        /// </summary>
        /// <param name="x1">Współrzędna x odpowiadająca lewemu górnemu rogowi prostokąta</param>
        /// <param name="y1">Współrzędna y odpowiadająca lewemu górnemu rogowi prostokąta</param>
        /// <param name="szerokosc">Szerokosc prostokąta (prostopadła do osi Y)</param>
        /// <param name="wysokosc">Wysokosc prostokąta (prostopadła do osi X)</param>
        /// <param name="brush">Kolor obrysu prostokąta</param>
        /// <param name="brushToFill">Kolor wypełnienia prostokąta</param>
        /// <param name="name">Nazwa prostokąta</param>
        /// <param name="przerywana">Flaga pozwalająca na rysowanie przerywanych linii</param>
        public Polyline GetRectangle(double x1, double y1, double szerokosc, double wysokosc, Brush brush, Brush brushToFill, string name = "", double gruboscLini = 1d, bool przerywana = false)
        {
            // The fifth point repeats the first because a Polyline does not close itself; without
            // it the left edge would not be stroked. For x1=10, y1=20, szerokosc=100 and
            // wysokosc=50 the corners are (10,20), (110,20), (110,70) and (10,70).
            Polyline pl = new Polyline
            {
                SnapsToDevicePixels = true,
                Points = new PointCollection()
                {
                    //left top
                    new Point(x1, y1),
                    //right top
                    new Point(x1 + szerokosc, y1),
                    //right bottom
                    new Point(x1 + szerokosc, y1 + wysokosc),
                    //left bottom
                    new Point(x1, y1 + wysokosc),
                    //left top
                    new Point(x1, y1)
                },
                Stroke = brush
            };

            // The pattern is 4 on and 2 off, shorter gaps than GetLine's 4-4 pattern.
            if (przerywana)
                pl.StrokeDashArray = new DoubleCollection() { 4, 2 };

            // With a null brushToFill, Fill stays unset and the interior is not painted.
            if (brushToFill != null)
                pl.Fill = brushToFill;

            if (!string.IsNullOrEmpty(name))
                pl.Name = name;

            pl.StrokeThickness = gruboscLini;

            return pl;
        }

        /// <summary>
        /// Metoda tworzy obiekt geometrii prostokąta
        /// </summary>
        /// <param name="x1">Współrzędna x odpowiadająca lewemu górnemu rogowi prostokąta</param>
        /// <param name="y1">Współrzędna y odpowiadająca lewemu górnemu rogowi prostokąta</param>
        /// <param name="szerokosc">Szerokosc prostokąta (prostopadła do osi Y)</param>
        /// <param name="wysokosc">Wysokosc prostokąta (prostopadła do osi X)</param>
        /// <param name="brush">Kolor obrysu prostokąta</param>
        /// <param name="brushToFill">Kolor wypełnienia prostokąta</param>
        /// <param name="name">Nazwa prostokąta</param>
        public Polyline GetRectangle(double x1, double y1, double szerokosc, double wysokosc, Brush brush, Brush brushToFill, string name = "", double gruboscLini = 1d)
        {
            // Same outline as the overload above, but without the dash option. An eight-argument
            // call, like the one in the rotating overload, binds here because this overload needs
            // no default values for eight arguments while the others do.
            Polyline pl = new Polyline
            {
                SnapsToDevicePixels = true,
                Points = new PointCollection()
                {
                    //left top
                    new Point(x1, y1),
                    //right top
                    new Point(x1 + szerokosc, y1),
                    //right bottom
                    new Point(x1 + szerokosc, y1 + wysokosc),
                    //left bottom
                    new Point(x1, y1 + wysokosc),
                    //left top
                    new Point(x1, y1)
                },
                Stroke = brush
            };

            if (brushToFill != null)
                pl.Fill = brushToFill;

            if (!string.IsNullOrEmpty(name))
                pl.Name = name;

            pl.StrokeThickness = gruboscLini;

            return pl;
        }

        /// <summary>
        /// Metoda tworzy obiekt geometrii prostokąta
        /// </summary>
        /// <param name="x1">Współrzędna x odpowiadająca lewemu górnemu rogowi prostokąta</param>
        /// <param name="y1">Współrzędna y odpowiadająca lewemu górnemu rogowi prostokąta</param>
        /// <param name="szerokosc">Szerokosc prostokąta (prostopadła do osi Y)</param>
        /// <param name="wysokosc">Wysokosc prostokąta (prostopadła do osi X)</param>
        /// <param name="brush">Kolor obrysu prostokąta</param>
        /// <param name="brushToFill">Kolor wypełnienia prostokąta</param>
        /// <param name="name">Nazwa prostokąta</param>
        public Polyline GetRectangle(double x1, double y1, double szerokosc, double wysokosc, Brush brush, Brush brushToFill, string name = "", double gruboscLini = 1d, double kat = 0d, double xTransform = 0d, double yTransform = 0d)
        {
            // Builds the unrotated rectangle through the eight-parameter overload and then adds
            // rotation only when kat is non-zero.
            var prostokat = GetRectangle(x1, y1, szerokosc, wysokosc, brush, brushToFill, name, gruboscLini);
            // When kat is 0, the rectangle keeps SnapsToDevicePixels = true and gets no transform.
            if (kat != 0)
            {
                // For a rotated outline, device-pixel snapping set by the constructor is switched
                // off and layout rounding is switched on.
                prostokat.UseLayoutRounding = true;
                prostokat.SetValue(RenderOptions.EdgeModeProperty, EdgeMode.Unspecified);
                prostokat.SetValue(RenderOptions.BitmapScalingModeProperty, BitmapScalingMode.NearestNeighbor);
                prostokat.SnapsToDevicePixels = false;

                // The angle is in degrees, clockwise in WPF. The centre is in the shape's own
                // coordinates, so the defaults (0,0) rotate about the coordinate origin, not about
                // the rectangle's corner at (x1,y1).
                RotateTransform r = new RotateTransform(kat);
                r.CenterX = xTransform;
                r.CenterY = yTransform;

                // As a RenderTransform, the rotation is applied after layout and does not change
                // the size the shape takes in layout.
                prostokat.RenderTransform = r;
            }

            return prostokat;
        }

        /// <summary>
        /// Metoda tworzy obiekt tekstu.
        /// </summary>
        /// <param name="pktSrodek">Punkt w środku etykiety, służy do wyliczenia jej finalnego punktu wstawienia.</param>
        /// <param name="tekst">Treść etykiety</param>
        /// <param name="brushTekst">Kolor tekstu etykiety tekstowej</param>
        /// <param name="name">Nazwa etykiety tekstowej</param>
        /// <returns>
        /// Etykieta tekstowa - EtykietaText
        /// </returns>
        public EtykietaTekstowa GetEtykietaTekstowa(Point pktSrodek, string tekst, Brush brushTekst, string name = "", bool powieksz = false)
        {
            // Centres the label on pktSrodek by subtracting half the measured size. The
            // enlargement is applied before measuring, so enlarged text is still centred. For a
            // centre (200,100) and a measured size of 40x16, pktWstawienia becomes (180,92).
            EtykietaTekstowa etykieta = new EtykietaTekstowa()
            {
                Text = tekst
            };
            if (brushTekst != null)
                etykieta.Foreground = brushTekst;

            if (!string.IsNullOrEmpty(name))
                etykieta.Name = name;

            if (powieksz)
            {
                // Adds 2 to whatever default FontSize EtykietaTekstowa starts with.
                etykieta.FontSize += 2;
                etykieta.FontWeight = FontWeights.Bold;
            }

            var measureString = etykieta.MeasureString();
            etykieta.pktWstawienia = new Point(pktSrodek.X - measureString.Width / 2, pktSrodek.Y - measureString.Height / 2);

            // Unlike the list overload, this one does not call FormatTextBlock; it only sets
            // aliased edges.
            etykieta.SetValue(RenderOptions.EdgeModeProperty, EdgeMode.Aliased);
            return etykieta;
        }

        /// <summary>
        /// Metoda tworzy obiekt tekstu.
        /// </summary>
        /// <param name="pktSrodek">Punkt w środku etykiety, służy do wyliczenia jej finalnego punktu wstawienia.</param>
        /// <param name="tekst">Treść etykiety</param>
        /// <param name="brushTekst">Kolor tekstu etykiety tekstowej</param>
        /// <returns>
        /// Etykieta tekstowa - EtykietaText
        /// </returns>
        public EtykietaTekstowa GetEtykietaTekstowaWypelnieniePanela(Point pktSrodek, string tekst, Brush brushTekst, double maxWidth)
        {
            // Always enlarged, bold and centre-aligned. maxWidth triggers at most one wrapping
            // step.
            EtykietaTekstowa etykieta = new EtykietaTekstowa()
            {
                Text = tekst
            };
            if (brushTekst != null)
                etykieta.Foreground = brushTekst;

            etykieta.FontSize += 2;
            etykieta.FontWeight = FontWeights.Bold;

            etykieta.TextAlignment = TextAlignment.Center;
            etykieta.AdditionalInfo = "WypelnieniePanela";

            var measureString = etykieta.MeasureString();
            // If the single-line width exceeds maxWidth, every space becomes a line break, so each
            // word gets its own line. There is no second check, so a single word wider than
            // maxWidth stays wider.
            if (measureString.Width > maxWidth)
            {
                etykieta.Text = tekst.Replace(" ", System.Environment.NewLine);
                // Measures again because wrapping changes both width and height, and the centring
                // below must use the wrapped size. For example, "Panel A" measuring 80 against a
                // maxWidth of 60 becomes two lines, then gets measured and centred again.
                measureString = etykieta.MeasureString();
            }
            etykieta.pktWstawienia = new Point(pktSrodek.X - measureString.Width / 2, pktSrodek.Y - measureString.Height / 2);

            etykieta.SetValue(RenderOptions.EdgeModeProperty, EdgeMode.Aliased);
            return etykieta;
        }

        /// <summary>
        /// A three-argument call with a Point, a string and a Brush binds here rather than to the
        /// centring overload, because this one needs no default values. The point is therefore
        /// treated as the bottom-left corner, not the centre.
        /// </summary>
        public EtykietaTekstowa GetEtykietaTekstowa(Point pktLewyDolnyNaroznik, string tekst, Brush brushTekst)
        {
            EtykietaTekstowa etykieta = new EtykietaTekstowa()
            {
                Text = tekst
            };
            if (brushTekst != null)
                etykieta.Foreground = brushTekst;

            var measureString = etykieta.MeasureString();
            // Subtracting the measured height puts the text's bottom on the point while X stays at
            // the left edge; for example, a point (50,200) and a height of 16 give (50,184).
            etykieta.pktWstawienia = new Point(pktLewyDolnyNaroznik.X, pktLewyDolnyNaroznik.Y - measureString.Height);

            etykieta.SetValue(RenderOptions.EdgeModeProperty, EdgeMode.Aliased);
            // Only this overload and the dimension labels in GetWymiarPoziom set fixedPosition to
            // true.
            etykieta.fixedPosition = true;
            return etykieta;
        }

        /// <summary>
        /// Metoda tworzy obiekt tekstu.
        /// </summary>
        /// <param name="pktSrodek">Punkt w środku etykiety, służy do wyliczenia jej finalnego punktu wstawienia.</param>
        /// <param name="teksty">Kolejne linie treści etykiety</param>
        /// <param name="brushTekst">Kolor tekstu etykiety tekstowej</param>
        /// <param name="name">Nazwa etykiety tekstowej</param>
        /// <returns>
        /// Etykieta tekstowa - EtykietaText
        /// </returns>
        public EtykietaTekstowa GetEtykietaTekstowa(Point pktSrodek, List<string> teksty, Brush brushTekst, string name = "")
        {
            // The lines are joined with Environment.NewLine and centre-aligned; an empty list
            // gives empty text.
            EtykietaTekstowa etykieta = new EtykietaTekstowa()
            {
                Text = string.Join(System.Environment.NewLine, teksty),
                TextAlignment = TextAlignment.Center
            };
            if (brushTekst != null)
                etykieta.Foreground = brushTekst;

            if (!string.IsNullOrEmpty(name))
                etykieta.Name = name;

            // Measures the whole multi-line block, so the height grows with the number of lines
            // and the block is centred vertically as a unit.
            var measureString = etykieta.MeasureString();
            etykieta.pktWstawienia = new Point(pktSrodek.X - measureString.Width / 2, pktSrodek.Y - measureString.Height / 2);

            FormatTextBlock(ref etykieta);
            return etykieta;
        }

        /// <summary>
        /// Shows the elevation formatted with "N2" in the current culture, rotated to read
        /// vertically on a white background; poziomYMinimalny caps how far below pktSrodek the
        /// label is shifted.
        /// </summary>
        public EtykietaTekstowa GetEtykietaTekstowaPikietiaz(Point pktSrodek, double rzedna, Brush brushTekst, double poziomYMinimalny)
        {
            EtykietaTekstowa etykieta = new EtykietaTekstowa()
            {
                Text = rzedna.ToString("N2")
            };
            if (brushTekst != null)
            {
                etykieta.Foreground = brushTekst;
            }
            etykieta.Background = Brushes.White;

            // The label is rotated by 270 degrees about its own origin, which is WPF's default
            // RenderTransformOrigin (0,0), so the text reads from bottom to top.
            etykieta.RenderTransform = new RotateTransform(270);

            FormatTextBlock(ref etykieta);

            var measureString = etykieta.MeasureString();
            // The size is measured on the unrotated text, so after rotation the width becomes the
            // vertical extent. X moves left by the text height, and Y moves down by the width
            // capped at poziomYMinimalny: for a centre (100,200), a size of 45x16 and a cap of 30,
            // pktWstawienia is (84,230).
            etykieta.pktWstawienia = new Point(pktSrodek.X - measureString.Height, pktSrodek.Y + System.Math.Min(measureString.Width, poziomYMinimalny));

            return etykieta;
        }

        /// <summary>
        /// Each SetValue on the same property replaces the previous value, so the label ends with
        /// Grayscale rendering, Ideal formatting, Fixed hinting and layout rounding on.
        /// </summary>
        private static void FormatTextBlock(ref EtykietaTekstowa etykieta)
        {
            etykieta.SetValue(TextOptions.TextRenderingModeProperty, TextRenderingMode.Aliased);
            etykieta.SetValue(TextOptions.TextRenderingModeProperty, TextRenderingMode.Auto);
            etykieta.SetValue(TextOptions.TextRenderingModeProperty, TextRenderingMode.ClearType);
            etykieta.SetValue(TextOptions.TextRenderingModeProperty, TextRenderingMode.Grayscale);
            etykieta.SetValue(TextOptions.TextFormattingModeProperty, TextFormattingMode.Display);
            etykieta.SetValue(TextOptions.TextFormattingModeProperty, TextFormattingMode.Ideal);
            etykieta.SetValue(TextOptions.TextHintingModeProperty, TextHintingMode.Animated);
            etykieta.SetValue(TextOptions.TextHintingModeProperty, TextHintingMode.Auto);
            etykieta.SetValue(TextOptions.TextHintingModeProperty, TextHintingMode.Fixed);
            etykieta.UseLayoutRounding = true;
        }

        /// <summary>
        /// Metoda tworzy obiekt geometrii wymiaru poziomego.
        /// </summary>
        /// <param name="x1">Punkt zerowy wymiaru</param>
        /// <param name="x2">Punkt pierwszy wymiaru</param>
        /// <param name="x1y1">Punkt startowy linii do wstawienia strzałki, linia wykonana jest do punktu x1y2</param>
        /// <param name="x1y2">Punkt końcowy linii do wstawienia strzałki, linia wykonana jest od punktu x1y1</param>
        /// <param name="x2y1">Punkt startowy linii do wstawienia strzałki, linia wykonana jest do punktu x2y2</param>
        /// <param name="x2y2">Punkt końcowy linii do wstawienia strzałki, linia wykonana jest od punktu x2y1</param>
        /// <param name="wymiar">Wymiar w formacie string</param>
        /// <param name="strzalkaLewa">false - nie wstawiam strzałki na lewej linii, true - wstawiam strzałkę na lewej linii</param>
        /// <param name="strzalkaPrawa">false - nie wstawiam strzałki na prawej linii, true - wstawiam strzałkę na prawej linii</param>
        public List<System.Windows.UIElement> GetWymiarPoziom(double x1, double x2, double x1y1, double x1y2, double x2y1, double x2y2, string wymiar, string prefixWymiary, bool strzalkaLewa = true, bool strzalkaPrawa = true)
        {
            // Saves the shared brush so it can be restored at the end; every part built in between
            // reads widokMainSetting.FillEtykietaSymboluBrush.
            var kolorWypelnienia = widokMainSetting.FillEtykietaSymboluBrush;

            // With no prefix, the whole dimension is drawn in BrushMain; with a prefix, the
            // current fill brush is kept.
            if (string.IsNullOrEmpty(prefixWymiary))
                widokMainSetting.FillEtykietaSymboluBrush = widokMainSetting.BrushMain;

            // Supplies numeric suffixes for the names. With prefix "w" and both arrows, the
            // dimension line is "w0", the left extension "w1", the right extension "w2" and the
            // rectangle "w3". Without the left arrow, the right extension becomes "w1" and the
            // rectangle "w2".
            int counter = 0;

            // The dimension line runs from (x1,x1y2) to (x2,x2y2), and the label is centred 12
            // units above it. For x1=100, x2=300 and x1y2=50, the label's centre is (200,38). The
            // label itself is never named.
            List<UIElement> rysunek = new List<UIElement>
            {
                //linia wymiarująca
                GetLine(x1, x1y2, x2, x2y2, widokMainSetting.FillEtykietaSymboluBrush, string.IsNullOrEmpty(prefixWymiary) ? "" : prefixWymiary + (counter++).ToString()),
                //tekst wymiarujący
                GetEtykietaTekstowa(new Point(x1 + (x2 - x1)/2,x1y2 - 12), new List<string>() {wymiar}, widokMainSetting.FillEtykietaSymboluBrush)
            };

            //strzałka na linii
            if (strzalkaLewa)
            {
                // The left arrowhead's tip sits on the dimension line's start and points left; the
                // extension line is drawn vertically at x1, from x1y1 to x1y2.
                rysunek.Add(GetStrzalka(new Point(x1, x1y2), true, widokMainSetting.FillEtykietaSymboluBrush));
                //linia pod strzałką
                rysunek.Add(GetLine(x1, x1y1, x1, x1y2, widokMainSetting.FillEtykietaSymboluBrush, string.IsNullOrEmpty(prefixWymiary) ? "" : prefixWymiary + (counter++).ToString()));
            }
            if (strzalkaPrawa)
            {
                // The right arrowhead points right, with its tip at (x2,x2y2); its extension line
                // runs at x2 from x2y1 to x2y2.
                rysunek.Add(GetStrzalka(new Point(x2, x2y2), false, widokMainSetting.FillEtykietaSymboluBrush));
                //linia pod strzałką
                rysunek.Add(GetLine(x2, x2y1, x2, x2y2, widokMainSetting.FillEtykietaSymboluBrush, string.IsNullOrEmpty(prefixWymiary) ? "" : prefixWymiary + (counter++).ToString()));
            }

            // Only the text label matches here; it gets a white background and fixedPosition, the
            // same flag the bottom-left label overload sets.
            foreach (var item in rysunek)
            {
                if (item is EtykietaTekstowa)
                {
                    ((EtykietaTekstowa)item).Background = Brushes.White;
                    ((EtykietaTekstowa)item).fixedPosition = true;
                }
            }
            // With a prefix, a fully transparent rectangle is added that spans from x1 to x2 and
            // from x1y1 to x1y2. It goes in at index 0, ahead of all other parts, and takes the
            // last counter value as its name.
            if (!string.IsNullOrEmpty(prefixWymiary))
                rysunek.Insert(0, GetRectangle(x1, x1y1, x2 - x1, x1y2 - x1y1, Brushes.Transparent, Brushes.Transparent, string.IsNullOrEmpty(prefixWymiary) ? "" : prefixWymiary + (counter++).ToString(), 1d));

            // Restores the brush saved at the start, so the shared setting is unchanged once the
            // method returns normally.
            widokMainSetting.FillEtykietaSymboluBrush = kolorWypelnienia;

            return rysunek;
        }

        /// <summary>
        /// Metoda tworzy obiekt geometrii strzałki.
        /// </summary>
        /// <param name="pktWstawienia">Punkt końca strzałki</param>
        /// <param name="kierunekGrotuLewy">true - grot strzałki w lewo, false - grot strzałki w prawo</param>
        /// <param name="brush">Kolor strzałki</param>
        /// <returns>Obiekt geometrii Polygon</returns>
        public Polygon GetStrzalka(Point pktWstawienia, bool kierunekGrotuLewy, Brush brush)
        {
            // Builds a filled triangle with its tip at pktWstawienia, a base 13 units back along
            // X, and a half-height of 7/2, which integer division makes 3. A left-pointing tip at
            // (100,50) gives the points (100,50), (113,47) and (113,53); a right-pointing one
            // gives (100,50), (87,47) and (87,53).
            Polygon arrowPolygone = new Polygon
            {
                UseLayoutRounding = true
            };
            arrowPolygone.SetValue(RenderOptions.EdgeModeProperty, EdgeMode.Unspecified);
            arrowPolygone.SetValue(RenderOptions.BitmapScalingModeProperty, BitmapScalingMode.NearestNeighbor);
            arrowPolygone.SnapsToDevicePixels = false;

            Point pkt1, pkt2, pkt3;
            int dlugoscGrota = 13;
            int wysokoscGrota = 7;
            if (kierunekGrotuLewy)
            {
                pkt1 = new Point(pktWstawienia.X, pktWstawienia.Y);
                pkt2 = new Point(pktWstawienia.X + dlugoscGrota, pktWstawienia.Y - wysokoscGrota / 2);
                pkt3 = new Point(pktWstawienia.X + dlugoscGrota, pktWstawienia.Y + wysokoscGrota / 2);
            }
            else
            {
                pkt1 = new Point(pktWstawienia.X, pktWstawienia.Y);
                pkt2 = new Point(pktWstawienia.X - dlugoscGrota, pktWstawienia.Y - wysokoscGrota / 2);
                pkt3 = new Point(pktWstawienia.X - dlugoscGrota, pktWstawienia.Y + wysokoscGrota / 2);
            }

            arrowPolygone.Points = new PointCollection(new Point[] { pkt1, pkt2, pkt3 });
            arrowPolygone.Stroke = brush;
            // Stroke and Fill use the same brush, so the outline and the interior are the same
            // colour.
            arrowPolygone.Fill = brush;

            return arrowPolygone;
        }


        /// <summary>
        /// Nothing is measured here: pktWstawienia is used exactly as passed, with no centring.
        /// </summary>
        public EtykietaTekstowa GetEtykietaTekstowaDlaPrzekroju(Point pktWstawienia, string tekst, Brush brushTekst)
        {
            EtykietaTekstowa etykieta = new EtykietaTekstowa()
            {
                Text = tekst
            };
            if (brushTekst != null)
                etykieta.Foreground = brushTekst;

            etykieta.SetValue(RenderOptions.EdgeModeProperty, EdgeMode.Aliased);
            etykieta.pktWstawienia = pktWstawienia;
            return etykieta;
        }


        /// <summary>
        /// stopaLewaSrodkowaPrawa selects the hole sides: 1 for the left side, -1 for the right
        /// side, 0 for both.
        /// </summary>
        public Shape GetStopa(int stopaLewaSrodkowaPrawa, double x1, double y1, double szerokosc, double wysokosc, double szerokoscLinii, double szerokoscSlupa, double szerokoscStopyBezSkalowania, double ratioForDrawing)
        {
            double gruboscStopyZalamaniaWspolczynnik = szerokosc / 10;

            // The corner radius depends only on the unscaled footing width: 10*ratioForDrawing for
            // 150 and 25*ratioForDrawing for any other width. With a ratio of 0.5, that gives 5 or
            // 12.5.
            if (szerokoscStopyBezSkalowania == 150)
                gruboscStopyZalamaniaWspolczynnik = 10 * ratioForDrawing;
            else
                gruboscStopyZalamaniaWspolczynnik = 25 * ratioForDrawing;

            Ksztalt stopa = new Ksztalt(true, false, 2.0d);

            // The eight segments go round the outline in this order: bottom edge, bottom-right
            // corner, right edge, top-right corner, top edge, top-left corner, left edge,
            // bottom-left corner. Each Luk receives the corner point inset by the radius on both
            // axes, then the ends of the two edges it joins, and spans PI/2.
            List<ObiektRysunku> elementyStopy = new List<ObiektRysunku>();
            //3 / 4 prawej strony stopy
            //#00-01
            elementyStopy.Add(new Linia(new Point(x1 + gruboscStopyZalamaniaWspolczynnik, y1 + wysokosc), new Point(x1 + szerokosc - gruboscStopyZalamaniaWspolczynnik, y1 + wysokosc), false));
            //#01-02
            elementyStopy.Add(new Luk(new Point(x1 + szerokosc - gruboscStopyZalamaniaWspolczynnik, y1 + wysokosc - gruboscStopyZalamaniaWspolczynnik),
                new Point(x1 + szerokosc - gruboscStopyZalamaniaWspolczynnik, y1 + wysokosc),
                new Point(x1 + szerokosc, y1 + wysokosc - gruboscStopyZalamaniaWspolczynnik),
                gruboscStopyZalamaniaWspolczynnik,
                (3 * System.Math.PI) / 2, 0,
                System.Math.PI / 2));
            //#02-03
            elementyStopy.Add(new Linia(new Point(x1 + szerokosc, y1 + wysokosc - gruboscStopyZalamaniaWspolczynnik), new Point(x1 + szerokosc, y1 + gruboscStopyZalamaniaWspolczynnik), false));
            //#03-04
            elementyStopy.Add(new Luk(new Point(x1 + szerokosc - gruboscStopyZalamaniaWspolczynnik, y1 + gruboscStopyZalamaniaWspolczynnik),
                new Point(x1 + szerokosc, y1 + gruboscStopyZalamaniaWspolczynnik),
                new Point(x1 + szerokosc - gruboscStopyZalamaniaWspolczynnik, 0 + y1),
                gruboscStopyZalamaniaWspolczynnik, 0, System.Math.PI / 2, System.Math.PI / 2));
            //#04-05
            elementyStopy.Add(new Linia(new Point(x1 + szerokosc - gruboscStopyZalamaniaWspolczynnik, 0 + y1), new Point(x1 + gruboscStopyZalamaniaWspolczynnik, 0 + y1), false));

            //1 / 4 lewej strony
            //#06-07
            elementyStopy.Add(new Luk(new Point(x1 + gruboscStopyZalamaniaWspolczynnik,
                y1 + gruboscStopyZalamaniaWspolczynnik),
                new Point(x1 + gruboscStopyZalamaniaWspolczynnik, 0 + y1),
                new Point(x1, y1 + gruboscStopyZalamaniaWspolczynnik),
                gruboscStopyZalamaniaWspolczynnik,
                System.Math.PI / 2,
                System.Math.PI,
                System.Math.PI / 2));

            //#07-08
            elementyStopy.Add(new Linia(new Point(x1, y1 + gruboscStopyZalamaniaWspolczynnik), new Point(x1, y1 + wysokosc - gruboscStopyZalamaniaWspolczynnik), false));

            //#08-09
            elementyStopy.Add(new Luk(new Point(x1 + gruboscStopyZalamaniaWspolczynnik, y1 + wysokosc - gruboscStopyZalamaniaWspolczynnik),
            new Point(x1, y1 + wysokosc - gruboscStopyZalamaniaWspolczynnik),
            new Point(x1 + gruboscStopyZalamaniaWspolczynnik, y1 + wysokosc),
            gruboscStopyZalamaniaWspolczynnik,
            System.Math.PI,
            3 * System.Math.PI / 2,
            System.Math.PI / 2));

            stopa.StrokeThickness = szerokoscLinii;

            // Segments are added in list order, which is the order they go round the outline.
            elementyStopy.ForEach(o => stopa.DodajDoObwiedni(o));

            //otwór na kołek
            double promienOtworu = 8 * ratioForDrawing;
            // These defaults of 8 and 40, times the ratio, stay in effect for column widths the
            // switch does not list.
            double odlegloscPionowaOtworuKolkowego = 40 * ratioForDrawing;
            double odlegloscPoziomaOtworuKolkowego = 40 * ratioForDrawing;
            //przesunięcie z przyczyn konstrukcyjnych
            double odlegloscPoziomaOtworuKolkowegoSrodkowego = 0;
            // The column width selects the hole radius and the hole's inset from the side; for
            // example, column width 140 with a ratio of 0.5 gives radius 4 and inset 15.
            switch (szerokoscSlupa)
            {
                case 60:
                    promienOtworu = 5.75 * ratioForDrawing;
                    odlegloscPoziomaOtworuKolkowego = 15 * ratioForDrawing;
                    // The middle-hole inset is set only here and for column width 80 with a 150
                    // footing; in every other case it stays 0.
                    odlegloscPoziomaOtworuKolkowegoSrodkowego = 65 * ratioForDrawing;
                    break;
                case 80:
                    //otwór kołkowy przesunięty względem normalnej lokalizacji
                    if (szerokoscStopyBezSkalowania == 150)
                    {
                        promienOtworu = 5.75 * ratioForDrawing;
                        odlegloscPoziomaOtworuKolkowego = 15 * ratioForDrawing;
                        odlegloscPoziomaOtworuKolkowegoSrodkowego = 45 * ratioForDrawing;
                    }
                    else
                    {
                        promienOtworu = 8 * ratioForDrawing;
                        odlegloscPoziomaOtworuKolkowego = 40 * ratioForDrawing;
                    }
                    break;
                case 100:
                case 120:
                    promienOtworu = 8 * ratioForDrawing;
                    odlegloscPoziomaOtworuKolkowego = 40 * ratioForDrawing;
                    break;
                case 140:
                    promienOtworu = 8 * ratioForDrawing;
                    odlegloscPoziomaOtworuKolkowego = 30 * ratioForDrawing;
                    break;
                case 300:
                    promienOtworu = 8 * ratioForDrawing;
                    odlegloscPoziomaOtworuKolkowego = 40 * ratioForDrawing;
                    break;
                default:
                    break;
            }
            // The vertical inset always equals the horizontal one, so each corner hole sits on the
            // corner's diagonal; an inset of 20 centres the top-left hole at (x1+20, y1+20).
            odlegloscPionowaOtworuKolkowego = odlegloscPoziomaOtworuKolkowego;

            // Footings marked 1 or 0 get the left pair of holes, as does any footing whose
            // unscaled width is 250, regardless of side. Any other side value with a different
            // width gets no left holes.
            if (stopaLewaSrodkowaPrawa == 1 || stopaLewaSrodkowaPrawa == 0 || szerokoscStopyBezSkalowania == 250)
            {
                // Each hole is its own Ksztalt holding one Okrag, passed to DodajDoWyciecia on the
                // footing.
                Ksztalt otworNaPalaLewa = new Ksztalt(true, true, 0);
                otworNaPalaLewa.DodajDoObwiedni(new Okrag(new Point(x1 + odlegloscPoziomaOtworuKolkowego, y1 + odlegloscPionowaOtworuKolkowego), promienOtworu));
                stopa.DodajDoWyciecia(otworNaPalaLewa);

                Ksztalt otworNaPalaLewaDolna = new Ksztalt(true, true, 0);
                otworNaPalaLewaDolna.DodajDoObwiedni(new Okrag(new Point(x1 + odlegloscPoziomaOtworuKolkowego, y1 + wysokosc - odlegloscPionowaOtworuKolkowego), promienOtworu));
                stopa.DodajDoWyciecia(otworNaPalaLewaDolna);
            }

            // Mirrors the left pair: -1, 0 or an unscaled width of 250 adds holes inset from the
            // right edge.
            if (stopaLewaSrodkowaPrawa == -1 || stopaLewaSrodkowaPrawa == 0 || szerokoscStopyBezSkalowania == 250)
            {
                Ksztalt otworNaPalaPrawaGorna = new Ksztalt(true, true, 0);
                otworNaPalaPrawaGorna.DodajDoObwiedni(new Okrag(new Point(x1 + szerokosc - odlegloscPoziomaOtworuKolkowego, y1 + odlegloscPionowaOtworuKolkowego), promienOtworu));
                stopa.DodajDoWyciecia(otworNaPalaPrawaGorna);

                Ksztalt otworNaPalaPrawaDolna = new Ksztalt(true, true, 0);
                otworNaPalaPrawaDolna.DodajDoObwiedni(new Okrag(new Point(x1 + szerokosc - odlegloscPoziomaOtworuKolkowego, y1 + wysokosc - odlegloscPionowaOtworuKolkowego), promienOtworu));
                stopa.DodajDoWyciecia(otworNaPalaPrawaDolna);
            }

            //otwory na kołki - środek
            if (stopaLewaSrodkowaPrawa == 1 && szerokoscStopyBezSkalowania == 150)
            {
                Ksztalt otworNaPalaLewa = new Ksztalt(true, true, 0);
                otworNaPalaLewa.DodajDoObwiedni(new Okrag(new Point(x1 + odlegloscPoziomaOtworuKolkowegoSrodkowego, y1 + wysokosc / 2), promienOtworu));
                stopa.DodajDoWyciecia(otworNaPalaLewa);
            }
            if (stopaLewaSrodkowaPrawa == -1 && szerokoscStopyBezSkalowania == 150)
            {
                Ksztalt otworNaPalaLewa = new Ksztalt(true, true, 0);
                otworNaPalaLewa.DodajDoObwiedni(new Okrag(new Point(x1 + szerokosc - odlegloscPoziomaOtworuKolkowegoSrodkowego, y1 + wysokosc / 2), promienOtworu));
                stopa.DodajDoWyciecia(otworNaPalaLewa);
            }

            // RysujWPF converts the outline and holes into a single Shape, and every footing gets
            // the same Name, "stopa".
            Shape stopaDoRysowania = stopa.RysujWPF();
            stopaDoRysowania.Name = "stopa";
            return stopaDoRysowania;
        }
    }
}
