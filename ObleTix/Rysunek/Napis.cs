/*
 * Holds one piece of text with an insertion point, font size, font name and width factor, and
 * draws it as a WPF TextShape or as a DXF MText entity. Only the coordinates change: the move and
 * the two mirrors shift the insertion point, while content and size stay fixed. MeasureString
 * gives the drawn size of the text in WPF units for the same font and size. An empty font name
 * leaves the default font both when measuring and in the DXF output.
 */
using netDxf;
using netDxf.Entities;
using ObleTix.Rysunek.KlasaTextShape;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Point = System.Windows.Point;
using Shape = System.Windows.Shapes.Shape;

namespace ObleTix.Rysunek
{
    public class Napis : ObiektRysunkuProsty
    {
        private double X;
        private double Y;
        private readonly string Tekst;
        private readonly int CzcionkaSize;
        private readonly string CzcionkaName;
        private readonly double WidthFactor;
        private readonly string TekstAlternatywnyDXF;

        private string wiersz;

        public Napis(Point pktWstawienia, string Tresc, int WielkoscCzcionki, string CzcionkaName, double WidthFactor = 1, string TrescAlternatywna = "")
        {
            X = pktWstawienia.X;
            Y = pktWstawienia.Y;
            Tekst = Tresc;
            CzcionkaSize = WielkoscCzcionki;
            this.CzcionkaName = CzcionkaName;
            this.WidthFactor = WidthFactor;
            TekstAlternatywnyDXF = TrescAlternatywna;
        }

        public override Shape RysujWPF()
        {
            return new TextShape(CzcionkaName, WidthFactor)
            {
                Tresc = Tekst,
                PunktWstawienia = new Point(X, Y),
                WielkoscCzcionki = CzcionkaSize
            };
        }

        public System.Windows.Size MeasureString()
        {
            var textBlock = new System.Windows.Controls.TextBlock
            {
                FontSize = CzcionkaSize
            };
            // An empty name keeps the TextBlock's default font family, which then goes into the
            // Typeface.
            if (CzcionkaName != "")
            {
                textBlock.FontFamily = new FontFamily(CzcionkaName);
            }
            // The last argument sets pixels per DIP to 1, so the size comes back in
            // device-independent units with no DPI scaling.
            var formattedText = new FormattedText(
                Tekst,
                CultureInfo.CurrentCulture,
                System.Windows.FlowDirection.LeftToRight,
                new Typeface(textBlock.FontFamily, textBlock.FontStyle, textBlock.FontWeight, textBlock.FontStretch),
                textBlock.FontSize,
                Brushes.Black,
                new NumberSubstitution(),
                1);

            return new System.Windows.Size(formattedText.Width, formattedText.Height);
        }

        public override List<EntityObject> RysujDXF(DxfDocument DxfDoc)
        {
            List<EntityObject> entities = new List<EntityObject>();

            // The DXF text height is the font size value taken as is.
            MText entity = new MText()
            {
                Height = CzcionkaSize
            };

            // Formatting starts from the entity's own style, and Write puts the font and
            // width-factor codes into the MText value.
            MTextFormattingOptions mTextFormattingOptions = new MTextFormattingOptions(entity.Style);
            if (CzcionkaName != "")
            {
                mTextFormattingOptions.FontName = CzcionkaName;
            }
            mTextFormattingOptions.WidthFactor = WidthFactor;
            entity.Position = new Vector3(X, Y, 0);
            entity.Write(Tekst, mTextFormattingOptions);
            // Turns a comma decimal separator after a width-factor code into a dot, so \W0,8
            // becomes \W0.8; only factors starting with 0 match.
            entity.Value = entity.Value.Replace("\\W0,", "\\W0.");

            entities.Add(entity);

            return entities;
        }

        public override void TranslacjaOWektor(double xt, double yt)
        {
            X += xt;
            Y += yt;
        }

        /// <summary>
        /// Mirroring moves only the insertion point; the glyphs keep their reading direction.
        /// </summary>
        public override void OdbicieLustrzaneWzdluzOsiX()
        {
            Y = -1 * Y;
        }

        /// <summary>
        /// As with the X mirror, only the insertion point moves, here in X.
        /// </summary>
        public override void OdbicieLustrzaneWzdluzOsiY()
        {
            X = -1 * X;
        }

        /// <summary>
        /// Stores the line in wiersz and returns it as passed.
        /// </summary>
        public string Wysrodkowanie(string wiersz)
        {
            this.wiersz = wiersz;
            string.Format(wiersz, System.Windows.TextAlignment.Right);

            return wiersz;
        }
    }
}
