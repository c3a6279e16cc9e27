/*
 * Extends TextBlock with an insertion point, a fixed-position flag and extra info for the drawing
 * code, and reports its own unwrapped text size and rotation angle.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace TelmeRo.Drawing
{
    public class EtykietaTekstowa : TextBlock, IEtykieta
    {
        public string AdditionalInfo { get; set; }

        public Point pktWstawienia { get; set; }

        public bool fixedPosition { get; set; }

        public EtykietaTekstowa()
        {
            fixedPosition = false;
        }

        public Size MeasureString()
        {
            // Measures with the block's current font settings at 1 pixel per DIP, so wrapping,
            // Width and layout don't affect the size; the brush doesn't either.
            var formattedText = new FormattedText(
                Text,
                CultureInfo.CurrentCulture,
                FlowDirection.LeftToRight,
                new Typeface(FontFamily, FontStyle, FontWeight, FontStretch),
                FontSize,
                Brushes.Black,
                new NumberSubstitution(),
                1);

            return new Size(formattedText.Width, formattedText.Height);
        }

        public double GetAngle()
        {
            // Only a RotateTransform set directly counts; any other transform, even a group that
            // contains a rotation, gives 0.
            if (RenderTransform is RotateTransform angle)
                return angle.Angle;
            return 0;
        }

        string IEtykieta.Text
        {
            get => Text;
            set => Text = value;
        }
    }
}
