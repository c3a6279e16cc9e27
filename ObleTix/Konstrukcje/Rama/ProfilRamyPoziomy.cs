/*
 * Draws a horizontal frame profile as one closed quadrilateral whose length runs along X and whose
 * width runs upward from YDolnejKrawedzi. Each end can be cut at the bottom or at the top, which
 * shifts that corner inward by the cut value and makes a trapezoid. A value of 0 leaves the end
 * square. The corners are private fields that are recomputed on every draw.
 */
using System.Collections.Generic;
using System.Windows;
using ObleTix.Rysunek;

namespace ObleTix.Konstrukcje.Rama
{
	class ProfilRamyPoziomy : ProfilRamy
	{
		private Point LDol, LGora, PGora, PDol;
		private readonly string nazwaWarstwy = "PROFILE";

		public SposobCieciaProfiliPoziomych CiecieLewo { get; set; }
		public SposobCieciaProfiliPoziomych CieciePrawo { get; set; }

		/// <summary>
		/// Podstawowa wartośc miary cięcia, gdy 0 oznacza, nie da się wyciąć wg. tego sposobu.. 
		/// </summary>
		public double CiecieLewoWartosc { get; set; }
		/// <summary>
		/// Podstawowa wartośc miary cięcia, gdy 0 oznacza, nie da się wyciąć wg. tego sposobu.. 
		/// </summary>
		public double CieciePrawoWartosc { get; set; }
		public bool RysujPrzerywana { get; set; }
		public bool RysujPrzerywanaDolna { get; set; }

		public override List<ObiektRysunku> GetListaPrymitywow()
		{

			return RysujKsztPoziomy();

		}

		protected virtual List<ObiektRysunku> RysujKsztPoziomy()
		{
			WyznaczPktCharakterystyczne();
			List<ObiektRysunku> listaProfil = new List<ObiektRysunku>();
			// A set Kolor without dashing produces a colour-only shape, so RysowacWypelnienie and
			// RysujPrzerywanaDolna are then ignored. Otherwise the bottom edge alone can be dashed
			// through RysujPrzerywanaDolna.
			if (Kolor != null && this.RysujPrzerywana == false)
			{
				Ksztalt ksLinia = new Ksztalt(Kolor);
				ksLinia.DodajDoObwiedni(new Linia(LDol, LGora));
				ksLinia.DodajDoObwiedni(new Linia(LGora, PGora));
				ksLinia.DodajDoObwiedni(new Linia(PGora, PDol));
				ksLinia.DodajDoObwiedni(new Linia(PDol, LDol));
				ksLinia.NazwaWarstwyDXF = nazwaWarstwy;
				listaProfil.Add(ksLinia);
			}
			else
			{
				Ksztalt ks = new Ksztalt(this.RysowacWypelnienie,RysujPrzerywana, 2);
				ks.DodajDoObwiedni(new Linia(LDol, LGora));
				ks.DodajDoObwiedni(new Linia(LGora, PGora));
				ks.DodajDoObwiedni(new Linia(PGora, PDol));
				ks.DodajDoObwiedni(new Linia(PDol, LDol,RysujPrzerywanaDolna));
				
				ks.NazwaWarstwyDXF = nazwaWarstwy;
				listaProfil.Add(ks);
			}
			
			return listaProfil;
		}

		protected void WyznaczPktCharakterystyczne()
		{
			LDol = new Point(XWstaw, YDolnejKrawedzi);
			LGora = new Point(XWstaw, YDolnejKrawedzi - SzerokoscProfil);
			PGora = new Point(XWstaw + DlugoscProfil, LGora.Y);
			PDol = new Point(PGora.X , LDol.Y);
			// Only one cut per end can apply. For example, with XWstaw 0, DlugoscProfil 1000,
			// SzerokoscProfil 50 and a bottom cut of 50 on the left, LDol moves to (50,
			// YDolnejKrawedzi) while LGora stays at x 0.
			if (CiecieLewo == SposobCieciaProfiliPoziomych.Dolem && CiecieLewoWartosc != 0)
			{
				LDol = new Point(XWstaw + CiecieLewoWartosc, YDolnejKrawedzi);
			}
			else if (CiecieLewo == SposobCieciaProfiliPoziomych.Gora && CiecieLewoWartosc != 0)
			{
				LGora = new Point(XWstaw + CiecieLewoWartosc, YDolnejKrawedzi - SzerokoscProfil);
			}
			if (CieciePrawo == SposobCieciaProfiliPoziomych.Dolem && CieciePrawoWartosc != 0)
			{
				// PGora is still uncut here, because the top cut is the other branch, so PDol
				// moves left from the full length.
				PDol = new Point(PGora.X - CieciePrawoWartosc, LDol.Y);
			}
			else if (CieciePrawo == SposobCieciaProfiliPoziomych.Gora && CieciePrawoWartosc != 0)
			{
				PGora = new Point(XWstaw + DlugoscProfil - CieciePrawoWartosc, LGora.Y);
			}
		}
	}

	class ProfilRamyPoziomyWzmacniajacy : ProfilRamyPoziomy
	{

	}


}
