/*
 * Prints a note as a coloured, bordered heading block, optionally followed by a bordered body
 * block, both as wide as the given area. The tuple supplies the level in Item1, the heading text
 * in Item2, the body text in Item3 and a minimum body height in Item4. Fill stores the combined
 * height of both blocks in this.height.
 */
using System.Windows;
using System.Windows.Media;

namespace TelmeRo.Printing.ObjectsForPrint
{
	public class TextBlockUwagi : PrintObject
	{
		readonly System.Tuple<int, string, string, double> tresc;
		public TextBlockUwagi(double x, double y, double width, double height, System.Tuple<int, string, string, double> tresc)
			:base(x, y, width, height)
		{
			this.tresc = tresc;
		}

		public void Fill()
		{
			Brush tlo = this.brushTloZielone;
			Brush tekst = this.brushTekstBialy;
			int fontSize = 14;
			bool fontBold = false;
			// Levels 0 and 1 give size 20 bold and level 2 gives 16 bold, both on green with white
			// text. Level 3 gives black 12 bold on light grey. Any other level keeps green and
			// white at 14, not bold.
			if (tresc.Item1 == 0 || tresc.Item1 == 1)
			{
				tlo = this.brushTloZielone;
				tekst = this.brushTekstBialy;
				fontSize = 20;
				fontBold = true;
			}
			else if (tresc.Item1 == 2)
			{
				tlo = this.brushTloZielone;
				tekst = this.brushTekstBialy;
				fontSize = 16;
				fontBold = true;
			}
			else if (tresc.Item1 == 3)
			{
				tlo = Brushes.LightGray;
				tekst = Brushes.Black;
				fontSize = 12;
				fontBold = true;
			}
			TextBlockObject tlbTytul = new TextBlockObject()
			{
				left = left,
				top = top,
				width = width,
				height = height,
				tekst = tresc.Item2,
				brushBackground = tlo,
				brushTekst = tekst,
				fontSize = fontSize,
				fontBold = fontBold,
				obramowanieGorne = true,
				obramowanieLewe = true,
				obramowaniePrawe = true,
				obramowanieDolne = true
			};

			tlbTytul.FillTextBlock();
			tlbTytul.SkorygujWysokoscOLinieTekstu();
			listaObiektow.Add(tlbTytul);


			TextBlockObject tlbTresc = null;
			// A zero Item4 leaves out the body entirely. Otherwise the body sits directly under
			// the heading and is at least Item4 high.
			if(tresc.Item4 != 0)
			{ 
				tlbTresc = new TextBlockObject()
			{
				left = left,
				top = top + tlbTytul.height,
				width = width,
				height = height,
				tekst = tresc.Item3,
				obramowanieGorne = true,
				obramowanieLewe = true,
				obramowaniePrawe = true,
				obramowanieDolne = true,
				textWrapping = System.Windows.TextWrapping.Wrap,
				margin = new Thickness(10)
			};

			tlbTresc.FillTextBlock();
			tlbTresc.SkorygujWysokoscOLinieTekstu();

			if (tlbTresc.height < tresc.Item4)
			{
				tlbTresc.height = tresc.Item4;
				tlbTresc.FillTextBlock();
			}

			
				listaObiektow.Add(tlbTresc);
			}
			this.height = tlbTytul.height + (tlbTresc != null ? tlbTresc.height : 0);
		}
	}
}
