/*
 * Draws a closing angle profile with a rectangular notch cut into one long edge at a height set by
 * HKlamki. WyznaczPktCharakterystyczneDlaDomyku builds an eight-edge outline with the notch on the
 * side chosen by klamkaNaSkrzydleLewym. KrawedzWciecia then adds the rounded edges of the notch,
 * placed at LDol2. Both results go into one list, so the outline and the notch edges are drawn
 * together.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using ObleTix.Rysunek;


namespace ObleTix.Konstrukcje.Rama
{
	class KatownikDomykajacyWyciety : KatownikDomykajacy
	{
		public override List<ObiektRysunku> GetListaPrymitywow()
		{
			return RysujKatownikWyciety();
		}

		protected virtual List<ObiektRysunku> RysujKatownikWyciety()
		{
			WyznaczPktCharakterystyczneDlaDomyku();
			List<ObiektRysunku> listaProfil = new List<ObiektRysunku>();
			Ksztalt ks = new Ksztalt(this.RysowacWypelnienie);

			ks.DodajDoObwiedni(new Linia(LDol, LDol2));
			ks.DodajDoObwiedni(new Linia(LDol2, LDol3));
			ks.DodajDoObwiedni(new Linia(LDol3, LDol4));
			ks.DodajDoObwiedni(new Linia(LDol4, LDol5));
			ks.DodajDoObwiedni(new Linia(LDol5, LGora));
			ks.DodajDoObwiedni(new Linia(LGora, PGora));
			ks.DodajDoObwiedni(new Linia(PGora, PDol));
			ks.DodajDoObwiedni(new Linia(PDol, LDol));

			ks.NazwaWarstwyDXF = nazwaWarstwy;
			listaProfil.Add(ks);
			foreach (var item in KrawedzWciecia(LDol2))
			{
				listaProfil.Add(item);
			}

			return listaProfil;
		}

		/// <summary>
		/// The notch is 20 deep and 20+210+20 = 250 tall. With wspKier 1, XWstaw 0 and
		/// SzerokoscProfil 50, the outer edge is at x 50 and the notch floor is at x 30. A
		/// left-hand handle flips wspKier, so the profile then extends left of XWstaw.
		/// </summary>
		private void WyznaczPktCharakterystyczneDlaDomyku()
		{
			if (klamkaNaSkrzydleLewym == true)
			{
				wspKier = -1;
			}
			LDol = new Point(XWstaw + wspKier * SzerokoscProfil, YDolnejKrawedzi);
			LDol2 = new Point(LDol.X, YDolnejKrawedzi - HKlamki + 142.38);
			LDol3 = new Point(LDol2.X - wspKier * 20, LDol2.Y - 20);
			LDol4 = new Point(LDol3.X, LDol3.Y - 210);
			LDol5 = new Point(LDol4.X + wspKier * 20, LDol4.Y - 20);
			LGora = new Point(XWstaw + wspKier * SzerokoscProfil, YDolnejKrawedzi - DlugoscProfil);
			PGora = new Point(XWstaw, LGora.Y);
			PDol = new Point(PGora.X, LDol.Y);
			
		}
		public double HKlamki;
		private int wspKier = 1;
		public bool klamkaNaSkrzydleLewym;
		private Point LDol2;
		private Point LDol3;
		private Point LDol4;
		private Point LDol5;
		private readonly string nazwaWarstwy = "PROFILE";


		/// <summary>
		/// Krawędź dla domyku wyciętego.
		/// </summary>
		private List<ObiektRysunku> KrawedzWciecia(Point startWyciecia)
		{
			List<ObiektRysunku> listaLinii = new List<ObiektRysunku>()
			{
				new Luk(new Point(10,250),new Point(0,250),new Point(10,240),10,Math.PI,1.5*Math.PI,0.5*Math.PI),
				new Luk(new Point(10,0),new Point(10,10),new Point(0,0),10,Math.PI/2,Math.PI,0.5*Math.PI),
				new Linia(new Point(20,230),new Point(20,20), false),
				new Luk(new Point(10,230),new Point(20,230),new Point(10,240),10,0,Math.PI/2,0.5*Math.PI),
				new Luk(new Point(10,20),new Point(10,10),new Point(20,20),10,1.5*Math.PI,0,0.5*Math.PI),
			};
			// The arcs and the line are defined in local coordinates, x 0..20 and y 0..250, which
			// match the notch size. They are mirrored first and translated last, so the mirroring
			// acts on those local coordinates rather than on the placed position.
			foreach (var item in listaLinii)
			{
				item.NazwaWarstwyDXF = nazwaWarstwy;
				item.OdbicieLustrzaneWzdluzOsiX();
				if (klamkaNaSkrzydleLewym == false)
				{
					item.OdbicieLustrzaneWzdluzOsiY();
				}
				item.TranslacjaOWektor(startWyciecia.X, startWyciecia.Y);
			}
			return listaLinii;

		}
	}

}
