/*
 * Fill lays out a technical-drawing page as a flat list of positioned text and image objects in
 * listaObiektow, using the inherited top, left, width and height as the page area. The caller sets
 * slownik, skala, SymbolOdcinka, NazwaProjektu, the two lists and the legend before calling Fill.
 * Each cell is built with explicit coordinates, laid out with FillTextBlock, sometimes passed
 * through ZmniejszFontByZmiescic, and then appended. Fill never clears listaObiektow, so a second
 * call appends a second full set of objects.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace TelmeRo.Printing.ObjectsForPrint
{
	/// <summary>
	/// Same title block as the outline template, plus a real scale, a section symbol in the title
	/// and an optional legend.
	/// </summary>
	public class SzablonWidokOgrodzenia : PrintObject
	{
		/// <summary>
		/// Needs OfertaRysTechnicznyTytul, OfertaRysTechnicznyData and OfertaRysTechnicznySkala;
		/// AAA in each is replaced.
		/// </summary>
		public Dictionary<string, string> slownik;

		/// <summary>
		/// These fixed widths define the horizontal grid of the title block. The top row gives 600
		/// - 2 * 125 = 350 units to the project name. The lower part gives (600 - 200) / 2 = 200
		/// units each to the investor and distributor columns, next to the 200-unit logo.
		/// </summary>
		private readonly double tabSzerokosc = 600;
		/// <summary>
		/// Public, so callers can change it. The logo and the lower cells take tabWysokosc - 25,
		/// which is 85 units at the default, and the legend strip uses the same height.
		/// </summary>
		public double tabWysokosc = 110 ;
		/// <summary>
		/// The title strip starts at the same top as the frame, so it is drawn inside the frame's
		/// top edge rather than above it.
		/// </summary>
		public double wysokoscTytul = 40;

		private readonly double szerokoscDataSkala = 125;
		private readonly double wysokoscGornyWiersz = 25;
		/// <summary>
		/// Every title-block cell starts at this size; the legend sets its own size of 12.
		/// </summary>
		private readonly int tabFontSzie = 12;

		private readonly double obrazekSzerokosc = 200;

        /// <summary>
        /// Replaces AAA in the title text. A null value removes the placeholder, because
        /// string.Replace treats a null replacement as an empty string.
        /// </summary>
        public string SymbolOdcinka { get; set; }
		public int skala { get; set; }
		public string NazwaProjektu { get; set; }
		public string TrescLegendy { get; set; }
        /// <summary>
        /// Both lists are joined one entry per line; a null list prints an empty cell.
        /// </summary>
        public List<string> dystrybutor;
        public List<string> inwestor;

		/// <summary>
		/// slownik must be set before the call. A missing title key throws before anything is
		/// added, while a missing date or scale key throws after the earlier cells are already in
		/// listaObiektow.
		/// </summary>
		public void Fill()
		{

		TextBlockObject txbTytul = new TextBlockObject()
		{
			top = top,
			left = left,
			width = width,
			height = wysokoscTytul,

			tekst = slownik["OfertaRysTechnicznyTytul"].Replace("AAA", this.SymbolOdcinka),
			horizontalAlignment = HorizontalAlignment.Center,
			verticalAlignment = VerticalAlignment.Center,
			fontBold = true,
		};
			txbTytul.FillTextBlock();
			listaObiektow.Add(txbTytul);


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

			// The block is anchored to the bottom-right corner. For example, left 50, width 1100,
			// top 0 and height 800 give x = 550 and y = 690. The page area must be at least 600 by
			// 110 for the block to stay inside the frame.
			double wspWPx = left + width - tabSzerokosc;
			double wspHPx = top + height - tabWysokosc;

			// The outer box draws only its left and top borders; its right and bottom edges
			// coincide with the frame's borders.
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

			// The date cell is the rightmost cell, starting at wspWPx + 475.
			TextBlockObject tbObjData = new TextBlockObject()
		{
			top = wspHPx,
			left = wspWPx + tabSzerokosc - szerokoscDataSkala,
			width = szerokoscDataSkala,
			height = wysokoscGornyWiersz,
			obramowanieLewe = true,
			obramowanieDolne = true,
			tekst = slownik["OfertaRysTechnicznyData"].Replace("AAA",DateTime.Now.ToShortDateString()),
			verticalAlignment = VerticalAlignment.Center,
			horizontalAlignment = HorizontalAlignment.Center,
			fontSize = this.tabFontSzie
		};
			tbObjData.FillTextBlock();
			listaObiektow.Add(tbObjData);

			// A skala of 50 prints as "1 : 50".
			string SkalaRys = $"1 : {skala}";

			// The scale cell sits just left of the date cell, at wspWPx + 350.
			TextBlockObject tbObjSkala = new TextBlockObject()
		{
			top = wspHPx,
			left = wspWPx + tabSzerokosc - szerokoscDataSkala * 2,
			width = szerokoscDataSkala,
			height = wysokoscGornyWiersz,
			obramowanieLewe = true,
			obramowanieDolne = true,
			tekst = slownik["OfertaRysTechnicznySkala"].Replace("AAA", SkalaRys),
			verticalAlignment = VerticalAlignment.Center,
			horizontalAlignment = HorizontalAlignment.Center,
			fontSize = this.tabFontSzie
		};
			tbObjSkala.FillTextBlock();
			listaObiektow.Add(tbObjSkala);


			// fixedMaxWidth equals the cell width, so the font reduction works against the 350
			// units available.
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

			// The logo resource name uses the lowercased language setting. The logo occupies x =
			// wspWPx + 400 and y = wspHPx + 25, at 200 by 85 units.
			using (ImageObject imgObj = new ImageObject(string.Format("pack://application:,,,/PMResources;component/Graphics/logo_{0}.png", ApplicationSettings.jezyk.ToString().ToLower()),
				wspWPx + tabSzerokosc - obrazekSzerokosc, wspHPx + wysokoscGornyWiersz, obrazekSzerokosc, tabWysokosc - wysokoscGornyWiersz))
			{
				imgObj.FillImageObjectCenter();
				listaObiektow.Add(imgObj);
			}

			// The investor column spans wspWPx to wspWPx + 200. Its right border separates it from
			// the distributor column.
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


			// The distributor column spans wspWPx + 200 to wspWPx + 400. Its right border
			// separates it from the logo.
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

			// The legend fills the strip left of the title block, bottom-aligned, and is skipped
			// when empty.
			if (!string.IsNullOrEmpty(TrescLegendy))
			{
				// With width 1100 the legend is 500 wide and 110 high. It sits level with the
				// title block, with 15-unit side margins.
				TextBlockObject tbObjLegByDist = new TextBlockObject()
				{
					top = top + height - tabWysokosc,
					left = left,
					width = width - tabSzerokosc,
					height = tabWysokosc,
					tekst = TrescLegendy,
					fontSize = 12,
					fontItalic = true,
					verticalAlignment = VerticalAlignment.Bottom,
					horizontalAlignment = HorizontalAlignment.Left,
					textWrapping = System.Windows.TextWrapping.Wrap,
					margin = new Thickness(15, 5, 15, 5)
				};
				tbObjLegByDist.FillTextBlock();
				listaObiektow.Add(tbObjLegByDist);
			}
		}
	}
}
