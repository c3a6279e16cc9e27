using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace TelmeRo.Drawing
{
    /// <summary>
    /// Tworzy etykietę dedykowaną do oznaczeń na elewacjach
    /// </summary>
    public class EtykietaNumerDomu : TextBlock, IEtykieta
    {
        public string AdditionalInfo { get; set; }
        public Point pktWstawienia { get; set; }

        public bool fixedPosition { get; set; }

        /// <summary>
        /// Scales the font. 1 means unscaled.
        /// </summary>
        private readonly double ratioForDrawing = 1;

        public EtykietaNumerDomu(double ratioForDrawing)
        {
            this.ratioForDrawing = ratioForDrawing;

            fixedPosition = false;
            //stała czcionka oraz skalowana wielkość
            FontFamily = new FontFamily("Arial Black");
            // The font family is fixed. The size is 90 times the ratio, e.g. 45 at ratio 0.5.
            FontSize = ratioForDrawing * 90;
        }

        /// <summary>
        /// Metoda zwraca Size etykiety wyliczoną na podstawie parametrów etykiety
        /// </summary>
        /// <returns>Size etykiety</returns>
        public Size MeasureString()
        {
            // Measures with a pixels-per-DIP of 1, independent of the screen's DPI. The result
            // reflects the current Text, font and weight.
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

        /// <summary>
        /// Metoda zwraca kąt z RotateTransform - jest to kąt rotacji etykiety tekstowej względem wstawienia etykiety
        /// </summary>
        /// <returns>Wartość param Angle ustawioną w właściwości RenderTransform lub 0 jeżeli RenderTransform nie skojarzony z RotateTransform</returns>
        public double GetAngle()
        {
            // Only a RotateTransform set directly is read. A rotation inside a TransformGroup
            // gives 0.
            var transform = this.RenderTransform as RotateTransform;
            if (transform != null)
            {
                return transform.Angle;
            }

            return 0;
        }

        /// <summary>
        /// Przypisanie właściwości Text w klasie textblock do implementowanego pola Text w interface IEtykieta 
        /// </summary>
        string IEtykieta.Text
        {
            get
            {
                return Text;
            }
            set
            {
                Text = value;
            }
        }
    }
}
