/*
 * Fill builds one table row as five bordered cells placed side by side: ordinal, name, unit price,
 * quantity and value. Each cell is laid out and has its height adjusted to its text, and only then
 * are all five added. The row then copies the name cell's height as its own.
 */
using System.Windows;

namespace TelmeRo.Printing.ObjectsForPrint
{
	/// <summary>
	/// One priced row: columns take 5, 55, 15, 10 and 15 percent of the width.
	/// </summary>
	public class WierszAkcesorium : PrintObject
	{
		public int lp { get; set; }
		public string trescTytulu { get; set; }
		public double cenaJednostkowa { get; set; }
		public int Ilosc { get; set; }
		public double cenaWartosc { get; set; }
		/// <summary>
		/// No top is set on the cells, so the row is positioned by whoever places it.
		/// </summary>
		public void Fill()
		{
			TextBlockObject lpObj = new TextBlockObject()
			{
				left = this.left,
				width = this.width * 5 / 100,
				tekst = this.lp.ToString(),
				obramowanieGorne = true,
				obramowanieLewe = true,
				horizontalAlignment = HorizontalAlignment.Right
			};

			lpObj.FillTextBlock();
			lpObj.SkorygujWysokoscOLinieTekstu();
			TextBlockObject nazwaObj = new TextBlockObject()
			{
				left = this.left + this.width * 5 / 100,
				width = this.width * 55 / 100,
				tekst = this.trescTytulu,
				obramowanieGorne = true,
				obramowanieLewe = true,
				textWrapping = TextWrapping.Wrap
			};
			nazwaObj.FillTextBlock();
			nazwaObj.SkorygujWysokoscOLinieTekstu();

			// An offset of 6/10 equals 5 + 55 percent. For width 1000 the cells start at 0, 50,
			// 600, 750 and 850, with widths 50, 550, 150, 100 and 150.
			TextBlockObject cenaObj = new TextBlockObject()
			{
				left = this.left + this.width * 6 / 10,
				width = this.width * 15 / 100,
				tekst = this.cenaJednostkowa.ToString("N2"),
				obramowanieGorne = true,
				obramowanieLewe = true,
				horizontalAlignment = HorizontalAlignment.Right
			};
			cenaObj.FillTextBlock();
			cenaObj.SkorygujWysokoscOLinieTekstu();

			TextBlockObject iloscObj = new TextBlockObject()
			{
				left = this.left + this.width * 75 / 100,
				width = this.width / 10,
				tekst = this.Ilosc.ToString("N0"),
				obramowanieGorne = true,
				obramowanieLewe = true,
				horizontalAlignment = HorizontalAlignment.Right
			};
			iloscObj.FillTextBlock();
			iloscObj.SkorygujWysokoscOLinieTekstu();

			// Only this last cell draws a right border, and no cell draws a bottom border. Each
			// cell's left border is the divider between neighbouring columns.
			TextBlockObject wartoscObj = new TextBlockObject()
			{
				left = this.left + this.width * 85 / 100,
				width = this.width * 15 / 100,
				tekst = this.cenaWartosc.ToString("N2"),
				obramowanieGorne = true,
				obramowaniePrawe = true,
				obramowanieLewe = true,
				horizontalAlignment = HorizontalAlignment.Right
			};
			wartoscObj.FillTextBlock();
			wartoscObj.SkorygujWysokoscOLinieTekstu();
			
			// Cells are added only after all of them are sized. Each cell keeps its own height, so
			// a number cell can end shorter than the name cell that sets the row height.
			this.listaObiektow.Add(lpObj);
			this.listaObiektow.Add(nazwaObj);
			this.listaObiektow.Add(cenaObj);
			this.listaObiektow.Add(iloscObj);
			this.listaObiektow.Add(wartoscObj);
			
			// The row height comes from the name column, which is the one most likely to wrap.
			this.height = nazwaObj.height;
		}
	}
}
