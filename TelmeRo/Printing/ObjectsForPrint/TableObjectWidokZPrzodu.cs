/*
 * Lays out a two-column bordered table from a DataTable as stacked text blocks, optionally topped
 * by a title cell spanning both columns. It then centres the whole table inside the area given to
 * the constructor. Column widths arrive as percentages and become absolute widths based on
 * skala_reczna, which the constructor stores as width. The width argument is kept separately and
 * used only for horizontal centring. Each row grows to fit the taller of its two cells, and the
 * summed height drives vertical centring.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows;

namespace TelmeRo.Printing.ObjectsForPrint
{
	public class TableObjectWidokZPrzodu : PrintObject 
	{
		readonly DataTable dt;
		readonly double[] colWidth;
		readonly string tytulTabeli;

		readonly string symbolElementu;

		readonly double wysokoscCalkowita;
		readonly double szerokoscCalkowita;

		public TableObjectWidokZPrzodu(DataTable dt, double[] colWidth, double x, double y, double width, double height, string tytulTabeli, string symbolElementu, int skala_reczna)
		{
			this.left = x;
			this.top = y;
			this.width = skala_reczna;
			this.height = height;
			this.dt = dt;
			this.colWidth = colWidth;
			this.tytulTabeli = tytulTabeli;

			wysokoscCalkowita = height;
			szerokoscCalkowita = width;
			this.symbolElementu = symbolElementu;
		}

		public void FillTextBlockObjects()
		{
			for(int i = 0; i < colWidth.Length; i++)
			{
				// The conversion happens in place, so a second call would scale the already
				// absolute widths again. With width 40, a 60 percent column becomes 24. Only the
				// first two entries are used for cells, so at least two are needed.
				colWidth[i] = width * colWidth[i] / 100;
			}

			double hTop = top;
			this.height = 0;
			// hBottom is the minimum cell height; a cell grows only when its measured text is
			// taller.
			double hBottom = 10;
			if(!string.IsNullOrEmpty(tytulTabeli)) //tabela tytul - siatka
			{
				// The title spans both columns and starts at twice the minimum height. Its font
				// size is 2 plus a truncated tenth of width, so width 40 gives 6, and the same
				// rule applies to the data cells.
				TextBlockObject txbObj = new TextBlockObject()
				{
					tekst = tytulTabeli + Environment.NewLine + symbolElementu,
					left = left,
					top = hTop,
					width = colWidth[0] + colWidth[1],
					height = hBottom * 2,
					obramowanieGorne = true,
					obramowanieLewe = true,
					obramowaniePrawe = true,
					verticalAlignment = VerticalAlignment.Center,
					horizontalAlignment = HorizontalAlignment.Center,
					fontBold = true,
					fontItalic = true,
					fontSize = 2 + (int)(width / 10),
					margin = new Thickness(1),
					textAlignment = TextAlignment.Center,
				};

				txbObj.FillTextBlock();
				txbObj.SkorygujWysokoscOLinieTekstu();
				txbObj.FillTextBlock();
				// When the measured title is taller than hBottom, the title takes the measured
				// height.
				if (txbObj.MeasureString(true).Height > hBottom)
				{
					txbObj.height = txbObj.MeasureString(true).Height;
					txbObj.FillTextBlock();
				} 

				listaObiektow.Add(txbObj);

				hTop = hTop + txbObj.height;

				this.height = txbObj.height;
			}

			foreach (DataRow row in dt.Rows)
			{
				TextBlockObject txbObj = new TextBlockObject()
				{
					tekst = row[0].ToString(),
					left = left,
					top = hTop,
					width = colWidth[0],
					height = hBottom,
					obramowanieGorne = true,
					obramowanieLewe = true,
					obramowaniePrawe = true,
					verticalAlignment = VerticalAlignment.Center,
					horizontalAlignment = HorizontalAlignment.Center,
					textWrapping = System.Windows.TextWrapping.Wrap,
					fontSize = 2 + (int)(width / 10),
					margin = new Thickness(1),
				};

				TextBlockObject txbObj1 = new TextBlockObject()
				{
					tekst = row[1].ToString(),
					left = left + colWidth[0],
					top = hTop,
					width = colWidth[1],
					height = hBottom,
					obramowanieGorne = true,
					obramowaniePrawe = true,
					verticalAlignment = VerticalAlignment.Center,
					horizontalAlignment = HorizontalAlignment.Center,
					textWrapping = System.Windows.TextWrapping.Wrap,
					fontSize = 2 + (int)(width / 10),
					margin = new Thickness(1),
				};

				// Only the last row gets bottom borders; every other row is closed off by the next
				// row's top border.
				if (row == dt.AsEnumerable().Cast<DataRow>().Last())
				{
					txbObj.obramowanieDolne = true;
					txbObj1.obramowanieDolne = true;
				}

				txbObj.FillTextBlock();
				txbObj1.FillTextBlock();

				// Both cells of a row are stretched to the taller measured height, so the row
				// stays aligned.
				var hMax = Math.Max(txbObj.MeasureString(true).Height, txbObj1.MeasureString(true).Height);

				if (hMax > hBottom)
				{
					txbObj.height = hMax;
					txbObj.FillTextBlock();

					txbObj1.height = hMax;
					txbObj1.FillTextBlock();
				}

				listaObiektow.Add(txbObj);
				listaObiektow.Add(txbObj1);
				
				hTop = hTop + txbObj.height;
				// Row heights add onto this.height, which starts at the title height, or at 0 when
				// there is no title.
				this.height = this.height + txbObj.height;
			}

			// These offsets centre the table. For example, an area 200 high holding a table 80
			// high moves every block down by 60. With no rows and no title, height stays 0 and the
			// blocks move down by half the area.
			var heightOffset = (this.wysokoscCalkowita - height) / 2;
			var widthOffset = (this.szerokoscCalkowita - (colWidth[0] + colWidth[1])) / 2;
			foreach (var el in listaObiektow)
			{
				el.top = el.top + heightOffset;
			}

			foreach (var el in listaObiektow)
			{
				el.left = el.left + widthOffset;
			}
		}
	}

}
