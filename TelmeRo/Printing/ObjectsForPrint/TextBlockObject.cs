/*
 * Describes one bordered text cell and builds it as a WPF Border that holds a DockPanel, which
 * holds a TextBlock. Callers set the public fields, call FillTextBlock to build uiElement, and may
 * then measure or resize the cell. MeasureString and MeasureStringOneLine measure the text with
 * FormattedText, SkorygujWysokoscOLinieTekstu lets WPF wrap the text at the cell width, and
 * ZmniejszFontByZmiescic shrinks the font until the text fits. A changed field takes effect only
 * when FillTextBlock runs again and replaces the whole element, and the measuring methods need
 * that element to exist.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace TelmeRo.Printing.ObjectsForPrint
{
    public class TextBlockObject : PrintObject, IDisposable
    {
        public string tekst = string.Empty;

        public int fontSize = 14;

        public bool fontBold;

        public bool fontItalic;

        /// <summary>
        /// Above 0, it caps the width of the border, the panel and the text. 0 means no cap, and
        /// ZmniejszFontByZmiescic treats it the same way.
        /// </summary>
        public double fixedMaxWidth { get; set; }

        public VerticalAlignment verticalAlignment = VerticalAlignment.Center;

        public HorizontalAlignment horizontalAlignment;

        public TextWrapping textWrapping = TextWrapping.NoWrap;

        /// <summary>
        /// Inner padding around the text; the measuring methods add it to the text size when
        /// uwzglednijMarginesy is true.
        /// </summary>
        public Thickness margin = new Thickness(5.0, 5.0, 5.0, 5.0);

        /// <summary>
        /// Each of the four border flags maps to a 1-unit black line on its side, so all false
        /// gives no border.
        /// </summary>
        public bool obramowanieLewe;

        public bool obramowaniePrawe;

        public bool obramowanieDolne;

        public bool obramowanieGorne;

        public Brush brushBackground = Brushes.Transparent;

        public Brush brushTekst = Brushes.Black;

        public RotateTransform rotateTransform;

        public TextAlignment textAlignment;

        public TextBlockObject()
        {
        }

        public TextBlockObject(string tekst, int fontSize, bool fontBold, bool fontItalic, double x, double y, double width, double height, VerticalAlignment verticalAlignment, HorizontalAlignment horizontalAlignment, TextWrapping textWrapping)
            : base(x, y, width, height)
        {
            this.tekst = tekst;
            this.fontSize = fontSize;
            this.fontBold = fontBold;
            this.fontItalic = fontItalic;
            this.verticalAlignment = verticalAlignment;
            this.horizontalAlignment = horizontalAlignment;
            this.textWrapping = textWrapping;
        }

        public void FillTextBlock()
        {
            // The Border takes the cell's width and height and is rebuilt on every call, replacing
            // any earlier element.
            uiElement = new Border
            {
                BorderThickness = new Thickness(obramowanieLewe ? 1 : 0, obramowanieGorne ? 1 : 0, obramowaniePrawe ? 1 : 0, obramowanieDolne ? 1 : 0),
                BorderBrush = Brushes.Black,
                Width = width,
                Height = height
            };

            // Compared by reference with the shared Brushes.Transparent, so the default leaves
            // Background unset.
            if (brushBackground != Brushes.Transparent)
                ((Border)uiElement).Background = brushBackground;

            DockPanel _dockPanel = new DockPanel
            {
                Width = width,
                Height = height,
                VerticalAlignment = verticalAlignment,
                HorizontalAlignment = horizontalAlignment
            };

            TextBlock textBlock = new TextBlock()
            {
                Text = tekst,
                FontSize = fontSize,
            };

            if (fontBold)
                textBlock.FontWeight = FontWeights.Bold;
            if (fontItalic)
                textBlock.FontStyle = FontStyles.Italic;
            textBlock.Foreground = brushTekst;
            textBlock.Margin = margin;
            textBlock.HorizontalAlignment = horizontalAlignment;
            textBlock.VerticalAlignment = verticalAlignment;
            textBlock.TextWrapping = textWrapping;
            textBlock.TextAlignment = textAlignment;

            if (this.rotateTransform != null)
                textBlock.RenderTransform = rotateTransform;

            if (this.fixedMaxWidth > 0)
            {
                _dockPanel.MaxWidth = this.fixedMaxWidth;
                textBlock.MaxWidth = this.fixedMaxWidth;
                ((Border)uiElement).MaxWidth = this.fixedMaxWidth;
            }

            _dockPanel.Children.Add(textBlock);

            ((Border)uiElement).Child = _dockPanel;
        }

        /// <summary>
        /// Returns null when uiElement has not been built by FillTextBlock. The callers then throw
        /// when they first use the result.
        /// </summary>
        private TextBlock GetTextBlock()
        {
            try
            {
                return ((DockPanel)((Border)uiElement).Child).Children[0] as TextBlock;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Measures the text as one unwrapped line. If that line is wider than the inner width
        /// (width less the left and right margins), it estimates the wrapped line count as
        /// floor(textWidth / innerWidth) + 1, may raise this.height, and returns the cell's width
        /// and height. For example, width 100, margins of 5 and text 200 wide by 16 high give an
        /// inner width of 90 and floor(2.22) + 1 = 3 rows. A height of 20 is below 26 * 3, so
        /// height becomes 16 * 3 + 10 = 58. Otherwise the method returns the text size, with the
        /// margins if asked.
        /// </summary>
        public Size MeasureString(bool uwzglednijMarginesy = true)
        {
            var tb = GetTextBlock();
            tb.MaxWidth = double.MaxValue;
            var formattedText = new FormattedText(tb.Text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface(tb.FontFamily, tb.FontStyle, tb.FontWeight, tb.FontStretch), tb.FontSize, Brushes.Black, new NumberSubstitution(), 1.0);
            Size Size1;
            if (uwzglednijMarginesy)
                Size1 = new Size(formattedText.Width + margin.Left + margin.Right, formattedText.Height + margin.Top + margin.Bottom);
            else
                Size1 = new Size(formattedText.Width, formattedText.Height);

            if (formattedText.Width > this.width - margin.Left - margin.Right)
            {
                var rows = Math.Floor(formattedText.Width / (this.width - margin.Left - margin.Right)) + 1;
                if (this.height < Size1.Height * rows)
                    this.height = (Size1.Height - margin.Top - margin.Bottom) * rows + margin.Top + margin.Bottom;
                return new Size(this.width, this.height);
            }

            return Size1;
        }

        /// <summary>
        /// Uses the same FormattedText measurement, with no wrapping estimate, and leaves the cell
        /// size unchanged.
        /// </summary>
        public Size MeasureStringOneLine(bool uwzglednijMarginesy = true)
        {
            TextBlock textBlock = GetTextBlock();
            textBlock.MaxWidth = double.MaxValue;

            Size size;
            FormattedText formattedText = new FormattedText(
                textBlock.Text,
                CultureInfo.CurrentCulture,
                FlowDirection.LeftToRight,
                new Typeface(textBlock.FontFamily, textBlock.FontStyle, textBlock.FontWeight, textBlock.FontStretch),
            textBlock.FontSize,
                Brushes.Black,
                new NumberSubstitution(),
                1.0);

            if (uwzglednijMarginesy)
                size = new Size(formattedText.Width + margin.Left + margin.Right, formattedText.Height + margin.Top + margin.Bottom);
            else
                size = new Size(formattedText.Width, formattedText.Height);

            return size;
        }

        /// <summary>
        /// Lowers fontSize one step at a time and rebuilds the cell so the next measurement uses
        /// the new size. It stops when the single line fits width, height and any fixedMaxWidth, or
        /// once the size reaches 7, even if the text still does not fit.
        /// </summary>
        public void ZmniejszFontByZmiescic()
        {
            Size s = MeasureStringOneLine();
            while ((this.fixedMaxWidth != 0 && s.Width > this.fixedMaxWidth) || s.Height > height || s.Width > width)
            {
                fontSize--;

                this.FillTextBlock();
                s = MeasureStringOneLine();

                if (fontSize == 7)
                    break;
            }
        }

        /// <summary>
        /// Lets WPF lay out the TextBlock at the cell width with unlimited height and takes the
        /// resulting height, wrapped lines included. It adds the vertical margins if asked, then
        /// rebuilds the cell so the Border and DockPanel use the new height.
        /// </summary>
        public void SkorygujWysokoscOLinieTekstu(bool uwzglednijMarginesy = true)
        {
            TextBlock tb = GetTextBlock();
            tb.Measure(new Size(width, double.PositiveInfinity));
            tb.Arrange(new Rect(tb.DesiredSize));

            height = tb.ActualHeight;
            if (uwzglednijMarginesy)
                height += margin.Top + margin.Bottom;

            this.FillTextBlock();
        }

        /// <summary>
        /// Width and height are first reset to 100 by 20, so MeasureString compares against an
        /// inner width of 90. Text up to 90 wide keeps its own size, while wider text gets width
        /// 100 and a height grown for the estimated number of lines.
        /// </summary>
        public void SetSize(bool uwzglednijMarginesy = true)
        {
            width = 100;
            height = 20;

            Size s = MeasureString(uwzglednijMarginesy);

            height = s.Height;
            width = s.Width;

            this.FillTextBlock();
        }

        public void Dispose()
        {
        }
    }
}
