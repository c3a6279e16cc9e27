/*
 * Builds a section heading row with bold white size-16 text: the section name on the left 70% and
 * its value, formatted with two decimals, right-aligned in the remaining 30%. A green background
 * cell covers the whole row.
 */
using System.Windows;

namespace TelmeRo.Printing.ObjectsForPrint
{
    public class WierszTytulOdcinek : PrintObject
    {
        public string odcinek;

        public double wartoscOdcinka;

        public void Fill()
        {
            TextBlockObject tbOdcinek = new TextBlockObject
            {
                tekst = odcinek,
                left = left,
                top = top,
                width = width * 7.0 / 10.0,
                verticalAlignment = VerticalAlignment.Center,
                horizontalAlignment = HorizontalAlignment.Left,
                brushTekst = brushTekstBialy,
                fontBold = true,
                fontItalic = false,
                fontSize = 16
            };
            TextBlockObject tbCena = new TextBlockObject //cena
            {
                tekst = wartoscOdcinka.ToString("N2"),
                left = left + width * 7.0 / 10.0,
                top = top,
                width = width - width * 7.0 / 10.0,
                verticalAlignment = VerticalAlignment.Center,
                horizontalAlignment = HorizontalAlignment.Right,
                brushTekst = brushTekstBialy,
                fontBold = true,
                fontItalic = false,
                fontSize = 16
            };
            tbOdcinek.FillTextBlock();
            tbOdcinek.SkorygujWysokoscOLinieTekstu();
            tbCena.FillTextBlock();
            tbCena.SkorygujWysokoscOLinieTekstu();
            // The row height comes from the name cell alone, and the background cell below uses it
            // too.
            height = tbOdcinek.height;
            listaObiektow.Add(tbOdcinek);
            listaObiektow.Add(tbCena);
            TextBlockObject tlo = new TextBlockObject //tło
            {
                left = left,
                top = top,
                width = width,
                height = height,
                brushBackground = brushTloZielone
            };
            tlo.FillTextBlock();
            // The background is inserted at the front of the list, ahead of the two text cells,
            // once the row height is known.
            listaObiektow.Insert(0, tlo);
        }
    }
}
