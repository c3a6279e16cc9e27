/*
 * Draws a vertical channel infill as one closed rectangle on the PROFILE DXF layer.
 * GetListaPrymitywow is overridden, so base primitives and children are not returned. Each call
 * recomputes the four corners from the current properties and builds a new shape.
 */
using ObleTix.Rysunek;
using System.Collections.Generic;
using System.Windows;

namespace ObleTix.Konstrukcje.Wypelnienie
{
	public class CeownikWypelnieniaPionowy : ElementWypelnienia
	{
		public double XWstaw { get; set; }

		public double YDolnejKrawedzi { get; set; }

		public double SzerokoscRys { get; set; }

		public double DlugoscRys { get; set; }

		public string Przekroj { get; set; }

		public double DlugoscRzeczywista { get; set; }

		public bool RysowacWypelnienie { get; set; }

		public override List<ObiektRysunku> GetListaPrymitywow()
		{
			return RysujCeownikWypelnienia();
		}

		private List<ObiektRysunku> RysujCeownikWypelnienia()
		{
			// The second edge lies DlugoscRys below YDolnejKrawedzi in value: with 1000 and 300
			// the corners run from y 1000 to y 700, and x runs from XWstaw to XWstaw plus
			// SzerokoscRys.
			WyznaczPktCharakterystyczne(YDolnejKrawedzi, (YDolnejKrawedzi - DlugoscRys));
			var lp = new List<ObiektRysunku>();
			Ksztalt ksztalt = new(RysowacWypelnienie);
			ksztalt.DodajDoObwiedni(new Linia(LDol, LGora, false));
			ksztalt.DodajDoObwiedni(new Linia(LGora, PGora, false));
			ksztalt.DodajDoObwiedni(new Linia(PGora, PDol, false));
			ksztalt.DodajDoObwiedni(new Linia(PDol, LDol, false));
			ksztalt.NazwaWarstwyDXF = "PROFILE";
			lp.Add(ksztalt);

			return lp;
		}

		private Point LDol;
		private Point LGora;
		private Point PGora;
		private Point PDol;
		protected void WyznaczPktCharakterystyczne(double Ydolne, double Ygorne)
		{
			LDol = new Point(XWstaw, Ydolne);
			LGora = new Point(XWstaw, Ygorne);
			PDol = new Point(XWstaw + SzerokoscRys, Ydolne);
			PGora = new Point(XWstaw + SzerokoscRys, Ygorne);
		}
	}
}
