/*
 * Draws a slanted tension profile as one quadrilateral on the PROFILE layer. Its bottom corner
 * sits at XWstaw, its top corner at (Xgora, Ygora), and its thickness is stretched by the angle
 * katNaciag, given in radians. wspK sets which side of P1 the profile extends to.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using ObleTix.Rysunek;

namespace ObleTix.Konstrukcje.Rama
{
	class ProfilNaciag : ProfilRamy
	{
		public double Xgora;
		public double Ygora;
		public int wspK = 1;
		public double katNaciag;
		private readonly string nazwaWarstwy = "PROFILE";

		public override List<ObiektRysunku> GetListaPrymitywow()
		{
			return RysujProfilNaciag();
		}

		protected virtual List<ObiektRysunku> RysujProfilNaciag()
		{
			WyznaczPktCharakterystyczne();

			List<ObiektRysunku> listaProfil = new List<ObiektRysunku>();

			Ksztalt ks = new Ksztalt(this.RysowacWypelnienie);
			ks.DodajDoObwiedni(new Linia(P1, P2, false));
			ks.DodajDoObwiedni(new Linia(P2, P3, false));
			ks.DodajDoObwiedni(new Linia(P3, P4, false));
			ks.DodajDoObwiedni(new Linia(P4, P1, false));
			
			ks.NazwaWarstwyDXF = nazwaWarstwy;
			listaProfil.Add(ks);
			return listaProfil;
		}

		protected void WyznaczPktCharakterystyczne()
		{
			P1 = new Point(XWstaw, YDolnejKrawedzi);
			P2 = new Point(Xgora,Ygora);
			// Vertical and horizontal widths of a strip slanted by katNaciag. With SzerokoscProfil
			// 40 and angle π/4, both offsets are about 56.57. An angle of 0 divides by a zero sine
			// in P4.
			P3 = new Point(Xgora, Ygora + SzerokoscProfil / Math.Cos(katNaciag));
			P4 = new Point(XWstaw - wspK * SzerokoscProfil / Math.Sin(katNaciag), YDolnejKrawedzi);
		}

		private Point P1;
		private Point P2;
		private Point P3;
		private Point P4;

	}


}
