/*
 * Builds a priced line item like WierszElement, with child tops counted from 0, but it adds a
 * base-price row and takes its details from the dtSzczegoly table. The header row splits the width
 * 60/15/10/15 into title, unit price, quantity and total value in grey bold cells. Under it, a
 * base-price row shows stringCenaPodstawowa, with CenaPodstawowa in the unit-price column and an
 * empty cell closing the right edge. Each detail row shows numbered text, an optional price and an
 * empty value cell, and an optional remarks box ends the item. Fill sets height to the sum of
 * these rows, and dtSzczegoly must be set with at least three columns.
 */
using System.Data;
using System.Windows;
using System.Windows.Media;

namespace TelmeRo.Printing.ObjectsForPrint
{
    public class WierszElementNew : PrintObject
    {
        /// <summary>
        /// Read by column index: columns 0 and 1 form the detail text, and column 2 holds its
        /// price.
        /// </summary>
        public DataTable dtSzczegoly;

        public string trescTytulu { get; set; }

        public double cenaJednostkowa { get; set; }

        public int Ilosc { get; set; }

        public double cenaWartosc { get; set; }

        public int lp { get; set; }

        public string uwagii { get; set; }

        /// <summary>
        /// Label of the base-price row; CenaPodstawowa is the amount shown beside it.
        /// </summary>
        public string stringCenaPodstawowa { get; set; }

        public double CenaPodstawowa { get; set; }

        public void Fill()
        {
            TextBlockObject tytulElementu = new TextBlockObject
            {
                left = left,
                width = width * 6.0 / 10.0,
                tekst = trescTytulu,
                fontBold = true,
                obramowanieGorne = true,
                obramowanieLewe = true,
                brushBackground = Brushes.LightGray
            };
            tytulElementu.FillTextBlock();
            tytulElementu.SkorygujWysokoscOLinieTekstu();
            // N2 formats with two decimals and group separators for the current culture.
            TextBlockObject tbcenaJednostkowa = new TextBlockObject
            {
                left = left + width * 6.0 / 10.0,
                width = width * 15.0 / 100.0,
                tekst = cenaJednostkowa.ToString("N2"),
                fontBold = true,
                obramowanieGorne = true,
                obramowanieLewe = true,
                horizontalAlignment = HorizontalAlignment.Right,
                brushBackground = Brushes.LightGray
            };
            tbcenaJednostkowa.FillTextBlock();
            tbcenaJednostkowa.SkorygujWysokoscOLinieTekstu();
            TextBlockObject tbIlosc = new TextBlockObject
            {
                left = left + width * 75.0 / 100.0,
                width = width / 10.0,
                tekst = Ilosc.ToString("N0"),
                fontBold = true,
                obramowanieGorne = true,
                obramowanieLewe = true,
                horizontalAlignment = HorizontalAlignment.Right,
                brushBackground = Brushes.LightGray
            };
            tbIlosc.FillTextBlock();
            tbIlosc.SkorygujWysokoscOLinieTekstu();
            TextBlockObject tbWartoscCeny = new TextBlockObject
            {
                left = left + width * 85.0 / 100.0,
                width = width * 15.0 / 100.0,
                tekst = cenaWartosc.ToString("N2"),
                fontBold = true,
                obramowanieGorne = true,
                obramowaniePrawe = true,
                obramowanieLewe = true,
                horizontalAlignment = HorizontalAlignment.Right,
                brushBackground = Brushes.LightGray
            };
            tbWartoscCeny.FillTextBlock();
            tbWartoscCeny.SkorygujWysokoscOLinieTekstu();
            base.listaObiektow.Add(tytulElementu);
            base.listaObiektow.Add(tbcenaJednostkowa);
            base.listaObiektow.Add(tbIlosc);
            base.listaObiektow.Add(tbWartoscCeny);
            // The base-price row starts under the header title cell. Its label spans 85% of the
            // width with a 25-unit left indent, so it reads as a sub-line of the header.
            TextBlockObject tbCenaPodstawowa = new TextBlockObject
            {
                top = tytulElementu.height,
                left = base.left,
                width = base.width * 85.0 / 100.0,
                tekst = stringCenaPodstawowa,
                fontBold = true,
                obramowanieGorne = true,
                obramowanieLewe = true,
                margin = new Thickness(25.0, 5.0, 5.0, 5.0)
            };
            tbCenaPodstawowa.FillTextBlock();
            tbCenaPodstawowa.SkorygujWysokoscOLinieTekstu();
            base.listaObiektow.Add(tbCenaPodstawowa);
            // The amount sits over the unit-price column (60 to 75%) in the same row as the label.
            TextBlockObject tbWartoscCenyP = new TextBlockObject
            {
                top = tytulElementu.height,
                left = base.left + width * 6.0 / 10.0,
                width = width * 15.0 / 100.0,
                tekst = CenaPodstawowa.ToString("N2"),
                horizontalAlignment = HorizontalAlignment.Right,
                fontBold = true,
                obramowanieGorne = true
            };
            tbWartoscCenyP.FillTextBlock();
            tbWartoscCenyP.SkorygujWysokoscOLinieTekstu();
            base.listaObiektow.Add(tbWartoscCenyP);
            // An empty cell in the value column, sized to the amount cell, that only carries the
            // top and right border lines.
            TextBlockObject tbWartoscCenyPSuma = new TextBlockObject
            {
                top = tytulElementu.height,
                left = base.left + width * 85.0 / 100.0,
                width = width * 15.0 / 100.0,
                tekst = string.Empty,
                height = tbWartoscCenyP.height,
                horizontalAlignment = HorizontalAlignment.Right,
                fontBold = true,
                obramowanieGorne = true,
                obramowaniePrawe = true
            };
            tbWartoscCenyPSuma.FillTextBlock();
            base.listaObiektow.Add(tbWartoscCenyPSuma);
            double przesuniecie = 0.0;
            // Each detail row starts below the header title and the base-price row; przesuniecie
            // holds the heights of the earlier detail rows.
            for (int i = 0; i < dtSzczegoly.Rows.Count; i++)
            {
                DataRow dataRow = dtSzczegoly.Rows[i];
                TextBlockObject tbSzczegol = new TextBlockObject();
                tbSzczegol.top = tytulElementu.height + tbCenaPodstawowa.height + przesuniecie;
                tbSzczegol.left = left;
                tbSzczegol.width = width * 85.0 / 100.0;
                // Numbered the same way as the header's details: lp 2, first row, columns "A" and
                // "B" give "2.1 A: B".
                tbSzczegol.tekst = $"{lp}.{i + 1} {dataRow[0]}: {dataRow[1]}";
                tbSzczegol.margin = new Thickness(25.0, 5.0, 5.0, 5.0);
                tbSzczegol.obramowanieLewe = true;
                tbSzczegol.FillTextBlock();
                tbSzczegol.SkorygujWysokoscOLinieTekstu();
                base.listaObiektow.Add(tbSzczegol);
                string cenaSzczegolu = string.Empty;
                // A price is shown only when column 2 parses as a number, using the current
                // culture, and is greater than 0. Text such as "0" or a non-number leaves the cell
                // empty.
                if (double.TryParse(dataRow[2].ToString(), out var cena) && cena > 0.0)
                {
                    cenaSzczegolu = cena.ToString("N2");
                }
                TextBlockObject tbCenaSzczegolu = new TextBlockObject
                {
                    top = tytulElementu.height + tbCenaPodstawowa.height + przesuniecie,
                    left = left + width * 6.0 / 10.0,
                    width = width * 15.0 / 100.0,
                    tekst = cenaSzczegolu,
                    margin = new Thickness(25.0, 5.0, 5.0, 5.0),
                    horizontalAlignment = HorizontalAlignment.Right
                };
                tbCenaSzczegolu.FillTextBlock();
                tbCenaSzczegolu.SkorygujWysokoscOLinieTekstu();
                // The price cell is stretched to the detail text's height so the row's borders
                // line up.
                if (tbCenaSzczegolu.height < tbSzczegol.height)
                {
                    tbCenaSzczegolu.height = tbSzczegol.height;
                    tbCenaSzczegolu.FillTextBlock();
                }
                base.listaObiektow.Add(tbCenaSzczegolu);
                TextBlockObject tbWartoscSzczegolu = new TextBlockObject
                {
                    top = tytulElementu.height + tbCenaPodstawowa.height + przesuniecie,
                    left = left + width * 85.0 / 100.0,
                    width = width * 15.0 / 100.0,
                    tekst = string.Empty,
                    margin = new Thickness(25.0, 5.0, 5.0, 5.0),
                    obramowaniePrawe = true,
                    horizontalAlignment = HorizontalAlignment.Right
                };
                tbWartoscSzczegolu.FillTextBlock();
                tbWartoscSzczegolu.SkorygujWysokoscOLinieTekstu();
                // The empty value cell carries the right border line, so it is stretched to the
                // same height as well.
                if (tbWartoscSzczegolu.height < tbSzczegol.height)
                {
                    tbWartoscSzczegolu.height = tbSzczegol.height;
                    tbWartoscSzczegolu.FillTextBlock();
                }
                base.listaObiektow.Add(tbWartoscSzczegolu);
                // Only the detail text cell's height moves the next row down.
                przesuniecie += tbSzczegol.height;
            }
            // The height is the title row, plus the base-price row, plus the details. Remarks are
            // placed at that height and then added to it.
            base.height = tytulElementu.height + tbCenaPodstawowa.height + przesuniecie;
            if (!string.IsNullOrEmpty(uwagii))
            {
                TextBlockObject tbUwagi = new TextBlockObject
                {
                    left = base.left,
                    width = base.width,
                    top = base.height,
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
