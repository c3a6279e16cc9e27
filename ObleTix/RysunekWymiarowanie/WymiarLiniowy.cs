/*
 * Stores two points and an offset for a linear dimension and shifts both points together on
 * translation. It exports them as a single netDxf LinearDimension with rotation 0 and the default
 * dimension style.
 */
using netDxf;
using netDxf.Entities;
using netDxf.Tables;
using System.Collections.Generic;
using System.Windows;

namespace ObleTix.RysunekWymiarowanie
{
    public class WymiarLiniowy : ObiektWymiar
	{
		private Point P1;
		private Point P2;
		private readonly double Odsuniecie;

		public WymiarLiniowy(Point p1, Point p2, double odsuniecieLiniiWymiarowej)
		{
			P1 = p1;
			P2 = p2;
			Odsuniecie = odsuniecieLiniiWymiarowej;
		}

		public override void TranslacjaOWektor(double xt, double yt)
		{
			// Offset changes the stored Point fields in place.
			P1.Offset(xt, yt);
			P2.Offset(xt, yt);
		}

		public override List<EntityObject> RysujDXF(DxfDocument DxfDoc)
		{
			var linearDimFixed = new LinearDimension(new Vector2(P1.X, P1.Y), new Vector2(P2.X, P2.Y), Odsuniecie, 0, DimensionStyle.Default);
			return new List<EntityObject>() { linearDimFixed };
		}
	}
}
