/*
 * Builds a framed drawing sheet from text-block and image print objects: a bold title band across
 * the top, a bordered outline around the whole area, and a title block in the bottom-right corner.
 * The title block is a table 600 wide and tabWysokosc high. Its upper row holds the project name,
 * an empty scale cell and the current date, and its lower row holds investor lines, distributor
 * lines and a logo chosen by the application language. Fill reads slownik, NazwaProjektu,
 * inwestor, dystrybutor and the inherited area, so these should be set first. It appends to the
 * inherited listaObiektow without clearing it.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace TelmeRo.Printing.ObjectsForPrint
{
	public class SzablonObrysOgrodzenia : PrintObject
	{
		/// <summary>
		/// Localised strings. Fill looks up the title and date keys directly, so a missing key
		/// throws KeyNotFoundException.
		/// </summary>
		public Dictionary<string, string> slownik;

		private readonly double tabSzerokosc = 600;
		/// <summary>
		/// Height of the corner title block. Its lower row is this value minus the 25-unit top row,
		/// which is 85 at the default of 110.
		/// </summary>
		public double tabWysokosc = 110;
		public double wysokoscTytul = 40;

		/// <summary>
		/// Width of each of the date and scale cells at the right end of the top row.
		/// </summary>
		private readonly double szerokoscDataSkala = 125;
		private readonly double wysokoscGornyWiersz = 25;
		private readonly int tabFontSzie = 12;

		private readonly double obrazekSzerokosc = 200;

        public string NazwaProjektu { get; set; }
		public string TrescLegendy { get; set; }
        public List<string> dystrybutor;
        public List<string> inwestor;

        public void Fill()
		{
			// The title band shares the outline's top edge and lies inside it, wysokoscTytul high.
			TextBlockObject txbTytul = new TextBlockObject()
			{
				top = top,
				left = left,
				width = width,
				height = wysokoscTytul,

				tekst = slownik["OfertaObrysTytul"],
				horizontalAlignment = HorizontalAlignment.Center,
				verticalAlignment = VerticalAlignment.Center,
				fontBold = true,
			};
			txbTytul.FillTextBlock();
			listaObiektow.Add(txbTytul);


			// A block with no text and all four borders draws the frame around the full area.
			TextBlockObject obrys = new TextBlockObject()
			{
				top = top,
				left = left,
				width = width,
				height = height,

				obramowanieDolne = true,
				obramowanieGorne = true,
				obramowanieLewe = true,
				obramowaniePrawe = true
			};
			obrys.FillTextBlock();
			listaObiektow.Add(obrys);

			// Anchors the title block to the bottom-right corner. With left 0, width 1000, top 0
			// and height 700, it starts at x 400 and y 590.
			double wspWPx = left + width - tabSzerokosc;
			double wspHPx = top + height - tabWysokosc;

			TextBlockObject tbObj = new TextBlockObject()
			{
				top = wspHPx,
				left = wspWPx,
				width = tabSzerokosc,
				height = tabWysokosc,
				obramowanieLewe = true,
				obramowanieGorne = true,
			};
			tbObj.FillTextBlock();
			listaObiektow.Add(tbObj);

			// The date cell takes the last 125 units of the top row, which is x 875 to 1000 in the
			// example above. The AAA placeholder in the localised text is replaced by today's
			// short date.
			TextBlockObject tbObjData = new TextBlockObject()
			{
				top = wspHPx,
				left = wspWPx + tabSzerokosc - szerokoscDataSkala,
				width = szerokoscDataSkala,
				height = wysokoscGornyWiersz,
				obramowanieLewe = true,
				obramowanieDolne = true,
				tekst = slownik["OfertaRysTechnicznyData"].Replace("AAA", DateTime.Now.ToShortDateString()),
				verticalAlignment = VerticalAlignment.Center,
				horizontalAlignment = HorizontalAlignment.Center,
				fontSize = this.tabFontSzie
			};
			tbObjData.FillTextBlock();
			listaObiektow.Add(tbObjData);


			// The scale cell is the 125 units just left of the date, and it stays empty.
			TextBlockObject tbObjSkala = new TextBlockObject()
			{
				top = wspHPx,
				left = wspWPx + tabSzerokosc - szerokoscDataSkala * 2,
				width = szerokoscDataSkala,
				height = wysokoscGornyWiersz,
				obramowanieLewe = true,
				obramowanieDolne = true,
				tekst = "",
				verticalAlignment = VerticalAlignment.Center,
				horizontalAlignment = HorizontalAlignment.Center,
				fontSize = this.tabFontSzie
			};
			tbObjSkala.FillTextBlock();
			listaObiektow.Add(tbObjSkala);


			// The project name fills the remaining 350 units at the start of the top row, and
			// fixedMaxWidth caps it to that width. ZmniejszFontByZmiescic runs after
			// FillTextBlock, as it does for the two lower text cells.
			TextBlockObject tbObjInwestor = new TextBlockObject()
			{
				top = wspHPx,
				left = wspWPx,
				width = tabSzerokosc - szerokoscDataSkala * 2,
				fixedMaxWidth = tabSzerokosc - szerokoscDataSkala * 2,
				height = wysokoscGornyWiersz,
				obramowanieDolne = true,
				tekst = this.NazwaProjektu,
				verticalAlignment = VerticalAlignment.Center,
				horizontalAlignment = HorizontalAlignment.Center,
				fontSize = this.tabFontSzie,
				margin = new Thickness(1)
			};
			tbObjInwestor.FillTextBlock();
			tbObjInwestor.ZmniejszFontByZmiescic();
			listaObiektow.Add(tbObjInwestor);

			// The logo takes the rightmost 200 units of the lower row, and its resource path
			// depends on the current language.
			using (ImageObject imgObj = new ImageObject(string.Format("pack://application:,,,/PMResources;component/Graphics/logo_{0}.png", ApplicationSettings.jezyk.ToString().ToLower()), 
                wspWPx + tabSzerokosc - obrazekSzerokosc, wspHPx + wysokoscGornyWiersz, obrazekSzerokosc, tabWysokosc - wysokoscGornyWiersz))
			{
				imgObj.FillImageObjectCenter();
				listaObiektow.Add(imgObj);
			}

			// The investor and distributor columns split the 400 units left of the logo into two
			// 200-unit columns. Each joins its lines with line breaks, or is empty when its list
			// is null.
			TextBlockObject tbObjInwestor1 = new TextBlockObject()
			{
				top = wspHPx + wysokoscGornyWiersz,
				left = wspWPx,
				width = (tabSzerokosc - obrazekSzerokosc) / 2,
				height = tabWysokosc - wysokoscGornyWiersz,
				tekst = this.inwestor != null ? string.Join(Environment.NewLine, this.inwestor.ToArray()) : string.Empty,
				obramowaniePrawe = true,
				verticalAlignment = VerticalAlignment.Center,
				horizontalAlignment = HorizontalAlignment.Left,
				fontSize = this.tabFontSzie,
				margin = new Thickness(2, 1, 2, 1)
			};
			tbObjInwestor1.FillTextBlock();
			tbObjInwestor1.ZmniejszFontByZmiescic();
			listaObiektow.Add(tbObjInwestor1);


			TextBlockObject tbObjInwestor2 = new TextBlockObject()
			{
				top = wspHPx + wysokoscGornyWiersz,
				left = wspWPx + (tabSzerokosc - obrazekSzerokosc) / 2,
				width = (tabSzerokosc - obrazekSzerokosc) / 2,
				height = tabWysokosc - wysokoscGornyWiersz,
				tekst = this.dystrybutor != null ? string.Join(Environment.NewLine, this.dystrybutor.ToArray()) : string.Empty,
				obramowaniePrawe = true,
				verticalAlignment = VerticalAlignment.Center,
				horizontalAlignment = HorizontalAlignment.Left,
				fontSize = this.tabFontSzie,
				margin = new Thickness(2, 1, 2, 1)
			};
			tbObjInwestor2.FillTextBlock();
			tbObjInwestor2.ZmniejszFontByZmiescic();
			listaObiektow.Add(tbObjInwestor2);
			
		}
	}
}
