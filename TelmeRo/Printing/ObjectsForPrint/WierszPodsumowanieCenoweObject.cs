/*
 * Builds a price summary block on a shared green background with white text. Each row of dt
 * becomes a right-aligned label in the left 70% and its value in the right 30%, stacked from top
 * downward. The first row is bold at size 24 and the others are size 16. Fill starts a new child
 * list, so a repeat call does not duplicate cells. The background cell is created last, once the
 * total height is known, and placed at the front of the list.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace TelmeRo.Printing.ObjectsForPrint
{
    public class WierszPodsumowanieCenoweObject : PrintObject
    {
        public DataTable dt;

        public void Fill()
        {
            base.listaObiektow = new System.Collections.Generic.List<PrintObject>();
            int fontSize = 16;
            bool fontBold = false;
            double pozycja = base.top;
            foreach (DataRow wiersz in dt.Rows)
            {
                // A colon is appended unless the label already ends with one, so "Total" becomes
                // "Total:".
                TextBlockObject tbOpis = new TextBlockObject
                {
                    top = pozycja,
                    tekst = (wiersz[0].ToString().EndsWith(":") ? wiersz[0].ToString() : (wiersz[0].ToString() + ":")),
                    left = base.left,
                    width = base.width * 7.0 / 10.0,
                    verticalAlignment = VerticalAlignment.Center,
                    horizontalAlignment = HorizontalAlignment.Right,
                    brushTekst = brushTekstBialy,
                    fontBold = fontBold,
                    fontItalic = false,
                    fontSize = fontSize
                };
                TextBlockObject tbWartosc = new TextBlockObject
                {
                    top = pozycja,
                    tekst = wiersz[1].ToString(),
                    left = base.left + base.width * 7.0 / 10.0,
                    width = base.width - base.width * 7.0 / 10.0,
                    verticalAlignment = VerticalAlignment.Center,
                    horizontalAlignment = HorizontalAlignment.Right,
                    brushTekst = brushTekstBialy,
                    fontBold = fontBold,
                    fontItalic = false,
                    fontSize = fontSize
                };
                // Compares by reference with the table's first DataRow, so only that row gets the
                // larger bold font.
                if (wiersz == dt.AsEnumerable().First())
                {
                    tbOpis.fontBold = true;
                    tbOpis.fontSize = 24;
                    tbWartosc.fontBold = true;
                    tbWartosc.fontSize = 24;
                }
                tbOpis.FillTextBlock();
                tbOpis.SkorygujWysokoscOLinieTekstu();
                tbWartosc.FillTextBlock();
                tbWartosc.SkorygujWysokoscOLinieTekstu();
                base.listaObiektow.Add(tbOpis);
                base.listaObiektow.Add(tbWartosc);
                // Each row advances by the label cell's height.
                pozycja += tbOpis.height;
            }
            // An empty table gives height 0 and a background cell of height 0.
            base.height = pozycja - base.top;
            TextBlockObject tlo = new TextBlockObject
            {
                left = base.left,
                top = base.top,
                width = base.width,
                height = base.height,
                brushBackground = brushTloZielone
            };
            tlo.FillTextBlock();
            base.listaObiektow.Insert(0, tlo);
        }
    }
}
