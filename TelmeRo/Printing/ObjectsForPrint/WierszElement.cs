/*
 * Builds one priced line item as child cells whose tops count from 0; PrintObject.SetTop later
 * offsets them by the item's position. A grey bold header row splits the width 60/15/10/15 into
 * title, unit price, quantity and total value. Below it, each entry of listaSzczegolow gets a
 * numbered row, and an optional remarks box spans the full width. Each cell is built with
 * FillTextBlock and then given the height of its wrapped text, and Fill sets this object's height
 * to the sum of the rows.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace TelmeRo.Printing.ObjectsForPrint
{
    public class WierszElement : PrintObject
    {
        public string trescTytulu { get; set; }

        public double cenaJednostkowa { get; set; }

        public int Ilosc { get; set; }

        public double cenaWartosc { get; set; }

        public int lp { get; set; }

        public string uwagii { get; set; }

        /// <summary>
        /// Detail texts, each printed as its own numbered row under the header.
        /// </summary>
        public List<string> listaSzczegolow = new List<string>();

        public void Fill()
        {
            // The header cells keep top 0, and detail rows start under this title cell's height.
            TextBlockObject tytulElementu = new TextBlockObject
            {
                left = base.left,
                width = base.width * 6.0 / 10.0,
                tekst = trescTytulu,
                fontBold = true,
                obramowanieGorne = true,
                obramowanieLewe = true,
                brushBackground = Brushes.LightGray
            };
            tytulElementu.FillTextBlock();
            tytulElementu.SkorygujWysokoscOLinieTekstu();
            // N2 formats with two decimals and group separators for the current culture.
            TextBlockObject tbCenaJednostkowa = new TextBlockObject
            {
                left = base.left + base.width * 6.0 / 10.0,
                width = base.width * 15.0 / 100.0,
                tekst = cenaJednostkowa.ToString("N2"),
                fontBold = true,
                obramowanieGorne = true,
                obramowanieLewe = true,
                horizontalAlignment = HorizontalAlignment.Right,
                brushBackground = Brushes.LightGray
            };
            tbCenaJednostkowa.FillTextBlock();
            tbCenaJednostkowa.SkorygujWysokoscOLinieTekstu();
            TextBlockObject ilosc = new TextBlockObject
            {
                left = base.left + base.width * 75.0 / 100.0,
                width = base.width / 10.0,
                tekst = Ilosc.ToString("N0"),
                fontBold = true,
                obramowanieGorne = true,
                obramowanieLewe = true,
                horizontalAlignment = HorizontalAlignment.Right,
                brushBackground = Brushes.LightGray
            };
            ilosc.FillTextBlock();
            ilosc.SkorygujWysokoscOLinieTekstu();
            TextBlockObject tbWartosc = new TextBlockObject
            {
                left = base.left + base.width * 85.0 / 100.0,
                width = base.width * 15.0 / 100.0,
                tekst = cenaWartosc.ToString("N2"),
                fontBold = true,
                obramowanieGorne = true,
                obramowaniePrawe = true,
                obramowanieLewe = true,
                horizontalAlignment = HorizontalAlignment.Right,
                brushBackground = Brushes.LightGray
            };
            tbWartosc.FillTextBlock();
            tbWartosc.SkorygujWysokoscOLinieTekstu();
            base.listaObiektow.Add(tytulElementu);
            base.listaObiektow.Add(tbCenaJednostkowa);
            base.listaObiektow.Add(ilosc);
            base.listaObiektow.Add(tbWartosc);
            double przesuniecie = 0.0;
            for (int i = 0; i < listaSzczegolow.Count; i++)
            {
                // The number column is 40 wide. Its text is lp, a dot and the one-based index, so
                // lp 3 and the second detail give "3.2".
                TextBlockObject tbNumer = new TextBlockObject
                {
                    left = base.left,
                    width = 40.0,
                    top = tytulElementu.height + przesuniecie,
                    tekst = lp+"."+(i + 1),
                    fontBold = false,
                    obramowanieGorne = true,
                    obramowanieLewe = true,
                    horizontalAlignment = HorizontalAlignment.Right,
                    margin = new Thickness(1.0)
                };
                TextBlockObject tbSzczegol = new TextBlockObject
                {
                    left = base.left + tbNumer.width,
                    width = base.width - tbNumer.width,
                    top = tytulElementu.height + przesuniecie,
                    tekst = listaSzczegolow[i],
                    fontBold = false,
                    obramowanieGorne = true,
                    obramowaniePrawe = true,
                    horizontalAlignment = HorizontalAlignment.Left,
                    margin = new Thickness(5.0, 1.0, 1.0, 1.0)
                };
                // Overrides the initializers so that only the first detail row draws a top line
                // under the header.
                tbNumer.obramowanieGorne = i == 0;
                tbSzczegol.obramowanieGorne = i == 0;
                tbNumer.FillTextBlock();
                tbNumer.SkorygujWysokoscOLinieTekstu();
                tbSzczegol.FillTextBlock();
                tbSzczegol.SkorygujWysokoscOLinieTekstu();
                // Stretches the number cell to the detail's wrapped height so the two cells'
                // borders line up.
                if (tbSzczegol.height > tbNumer.height)
                {
                    tbNumer.height = tbSzczegol.height;
                    tbNumer.FillTextBlock();
                }
                base.listaObiektow.Add(tbNumer);
                base.listaObiektow.Add(tbSzczegol);
                // przesuniecie grows by each row's height, which places the next row directly
                // below it.
                przesuniecie += Math.Max(tbNumer.height, tbSzczegol.height);
            }
            // The height covers the header title and the details; the remarks, when present, add
            // their own height below.
            base.height = tytulElementu.height + przesuniecie;
            if (!string.IsNullOrEmpty(uwagii))
            {
                TextBlockObject tbUwagi = new TextBlockObject
                {
                    left = base.left,
                    width = base.width,
                    top = tytulElementu.height + przesuniecie,
                    tekst = uwagii,
                    fontBold = false,
                    obramowanieGorne = true,
                    obramowanieLewe = true,
                    obramowaniePrawe = true,
                    verticalAlignment = VerticalAlignment.Top,
                    horizontalAlignment = HorizontalAlignment.Left,
                    margin = new Thickness(5.0),
                    textWrapping = TextWrapping.Wrap
                };
                tbUwagi.FillTextBlock();
                tbUwagi.SkorygujWysokoscOLinieTekstu();
                base.listaObiektow.Add(tbUwagi);
                base.height += tbUwagi.height;
            }
        }
    }
}
