/*
 * Draws a vertical reinforcing channel as one closed four-edge shape on the PROFILE layer. Its
 * corners come from the inherited WyznaczPktCharakterystyczne, so top and bottom cuts still apply,
 * but unlike the base drawing it never sets the colour to black.
 */
using System.Collections.Generic;
using System.Windows;
using ObleTix.Rysunek;

namespace ObleTix.Konstrukcje.Rama
{
	class CeownikWzmacniajacyPionowy : ProfilRamyPionowy
	{
		protected override List<ObiektRysunku> RysujProfilPionowy()
		{
			WyznaczPktCharakterystyczne();
			List<ObiektRysunku> listaProfil = new List<ObiektRysunku>();
			Ksztalt ks = new Ksztalt(this.RysowacWypelnienie, RysujPrzerywana, 2);
			ks.DodajDoObwiedni(new Linia(LDol, LGora));
			ks.DodajDoObwiedni(new Linia(LGora, PGora));
			ks.DodajDoObwiedni(new Linia(PGora, PDol));
			ks.DodajDoObwiedni(new Linia(PDol, LDol));

			ks.NazwaWarstwyDXF = nazwaWarstwy;
			listaProfil.Add(ks);
			return listaProfil;
		}
		private readonly string nazwaWarstwy = "PROFILE";
	}
}
