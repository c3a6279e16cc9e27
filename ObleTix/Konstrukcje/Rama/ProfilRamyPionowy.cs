using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using ObleTix.Rysunek;

namespace ObleTix.Konstrukcje.Rama
{
	/// <summary>
	/// Vertical profile whose top sits at YDolnejKrawedzi minus DlugoscProfil, since Y grows
	/// downward.
	/// </summary>
	class ProfilRamyPionowy : ProfilRamy
	{
		protected Point LDol, LGora, PGora, PDol;
		private readonly string nazwaWarstwy = "PROFILE";

		/// <summary>
		/// Only one corner per end can be cut; Lewo and Prawo exclude each other.
		/// </summary>
		public SposobCiecieProfiliPionowych CiecieGora{ get; set; }

		public SposobCiecieProfiliPionowych CiecieDol { get; set; }

		/// <summary>
		/// Podstawowa wartośc miary cięcia, gdy 0 oznacza, nie da się wyciąć wg. tego sposobu.. 
		/// </summary>
		public double CiecieGoraWartosc { get; set; }
		/// <summary>
		/// Podstawowa wartośc miary cięcia, gdy 0 oznacza, nie da się wyciąć wg. tego sposobu.. 
		/// </summary>
		public double CiecieDolWartosc { get; set; }
		public bool RysujPrzerywana { get; set; }

		public override List<ObiektRysunku> GetListaPrymitywow()
		{

			return RysujProfilPionowy();

		}

		protected virtual List<ObiektRysunku> RysujProfilPionowy()
		{
			WyznaczPktCharakterystyczne();
			List<ObiektRysunku> listaProfil = new List<ObiektRysunku>();
			// Unlike the horizontal profile, a non-black Kolor never reaches the shape; only black
			// is copied over.
			Ksztalt ks = new Ksztalt(this.RysowacWypelnienie, RysujPrzerywana, 2);
			ks.DodajDoObwiedni(new Linia(LDol, LGora));
			ks.DodajDoObwiedni(new Linia(LGora, PGora));
			ks.DodajDoObwiedni(new Linia(PGora, PDol));
			ks.DodajDoObwiedni(new Linia(PDol, LDol));
			if(Kolor == Brushes.Black)
			{
				ks.kolor = Brushes.Black;
			}
			ks.NazwaWarstwyDXF = nazwaWarstwy;
			listaProfil.Add(ks);
			return listaProfil;
		}

		/// <summary>
		/// Square corners are set first, then cuts shift one corner per end along its own edge.
		/// </summary>
		protected void WyznaczPktCharakterystyczne()
		{
			LDol = new Point(XWstaw, YDolnejKrawedzi);
			LGora = new Point(XWstaw, YDolnejKrawedzi - DlugoscProfil);
			PGora = new Point(XWstaw + SzerokoscProfil, LGora.Y);
			PDol = new Point(PGora.X, LDol.Y);
			if (CiecieGora == SposobCiecieProfiliPionowych.Lewo && CiecieGoraWartosc != 0)
			{
				// A left top cut lowers the left top corner by the cut value, e.g. length 2000 and
				// cut 40 puts it 1960 above the bottom.
				LGora = new Point(XWstaw, YDolnejKrawedzi - DlugoscProfil + CiecieGoraWartosc);
			}
			else if  (CiecieGora == SposobCiecieProfiliPionowych.Prawo && CiecieGoraWartosc != 0)
			{
				// LGora.Y is still uncut here because only one branch runs, so the right corner
				// is lowered by the cut value below the top.
				PGora = new Point(XWstaw + SzerokoscProfil, LGora.Y + CiecieGoraWartosc);
			}
			if (CiecieDol == SposobCiecieProfiliPionowych.Lewo && CiecieDolWartosc != 0)
			{
				// A left bottom cut raises the left bottom corner by the cut value.
				LDol = new Point(XWstaw, YDolnejKrawedzi - CiecieDolWartosc);
			}
			else if (CiecieDol == SposobCiecieProfiliPionowych.Prawo && CiecieDolWartosc != 0)
			{
				// Right bottom corner drops below the bottom edge by the cut value.
				PDol = new Point(PGora.X, LDol.Y - CiecieDolWartosc);
			}
		}
	}

	class ProfilRamyPionowyWzmacniajacy : ProfilRamyPionowy
	{

	}

	class ProfilRamyPionowyWzmacniajacySL : ProfilRamyPionowy
	{

	}
	class ProfilRamyPionowyWzmacniajacySP : ProfilRamyPionowy
	{

	}
}
