/*
 * Draws a vertical infill made of an ornament, built from seven closed outlines, and straight
 * bars, and returns it all as drawing primitives. Rysuj first sorts the crossbars, measures the
 * space between the inner ones and sets two flags for extra top and bottom crossbars, storing all
 * of it in fields. The drawing helpers read those fields, so they are valid only after Rysuj has
 * set them. The ornament sits on XWstaw, with six bar stubs joining it to the crossbars nearest
 * it. Three bar columns, at XWstaw and one spacing either side, fill the remaining gaps, and extra
 * bars above the last crossbar come from an externally supplied list of pairs.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;
using ObleTix.Konstrukcje.Poprzeczki;
using ObleTix.Rysunek;
using Point = System.Windows.Point;

namespace ObleTix.Konstrukcje.Wypelnienie
{
	public class RubinPretyElOzd : KsztaltownikPionowyBase
	{
		/// <summary>
		/// Full height of the ornament, whose outermost points lie at y ±160.8 from its centre;
		/// half of this (160.8) is where the central bar stubs start.
		/// </summary>
		private readonly double WysSamRubin = 321.6;
		/// <summary>
		/// Horizontal distance between the central bar and each side bar; with szerPret the side
		/// bar edges fall at 112.2 ∓ 7.5, that is 104.7 and 119.7, the x of corners in the ornament
		/// outlines.
		/// </summary>
		private readonly double rozstawPretowWeWzorze = 112.2;
		private readonly double szerPret = 15;
		/// <summary>
		/// Subtracted from WysSamRubin / 2 to place the end of a side stub's edge nearer the axis:
		/// 160.8 − 45.49 = 115.31, the y magnitude of the ornament corner at x 104.7.
		/// </summary>
		private readonly double deltaPret1 = 45.49;
		/// <summary>
		/// Same for the outer edge of a side stub: 160.8 − 51.71 = 109.09, matching the ornament
		/// corner at x 119.7.
		/// </summary>
		private readonly double deltaPret2 = 51.71;
		/// <summary>
		/// Set through ref in Rysuj; when true, the helpers use the next crossbar inward at that
		/// end instead of the outermost one.
		/// </summary>
		private bool JestDodatkowaPoprzeczkaGorna;
		private bool JestDodatkowaPoprzeczkaDolna;

		/// <summary>
		/// Sorted crossbars, refreshed on every Rysuj call; when a flag is set the helpers index
		/// [1] or [Count - 2], so those cases need at least two crossbars, and every case needs at
		/// least one.
		/// </summary>
		private List<Poprzeczka> PoprzeczkiUporzadkowane;
		private double PrzestrzenMiedzyPoprzeczkami;
		private double PolozeniePoprzeczki;
		public double DlugoscKszt { get; set; }
		/// <summary>
		/// Y of the ornament centre; zero means not set, and Rysuj then derives the centre from the
		/// crossbars, so an explicit position of exactly zero cannot be requested.
		/// </summary>
		public double YPolozenieOzdobnego { get; set; }

		/// <summary>
		/// Each pair gives Item1, subtracted from YDolnejKrawedziKszt to find a bar's far end, and
		/// Item2, the bar's x. It must be assigned before drawing, because RysujNadGornaPoprzeczka
		/// iterates it with foreach and a null list throws NullReferenceException.
		/// </summary>
		public List<Tuple<double, double>> DlugoscPretowWynikajacaZLuku { get; set; }

		/// <summary>
		/// Rebuilds the whole drawing on each call, so changes to crossbars or properties show up
		/// on the next call.
		/// </summary>
		public override List<ObiektRysunku> GetListaPrymitywow()
		{
			return Rysuj();
		}

		private List<ObiektRysunku> Rysuj()
		{
			PoprzeczkiUporzadkowane = UporzadkujPoprzeczkiOdNajnizszej();
			// Must run before the helpers below, because it fills the two flags they read to
			// choose which crossbars bound each bar.
			PrzestrzenMiedzyPoprzeczkami = PoliczPrzestrzenDostepnaMiedzyPoprzeczkamiWewnetrznymi(PoprzeczkiUporzadkowane, ref JestDodatkowaPoprzeczkaGorna, ref JestDodatkowaPoprzeczkaDolna);
			PolozeniePoprzeczki = PolozeniePoprzeczkiDolnejDoRysowaniaElOzdobny(PoprzeczkiUporzadkowane);

			// Example: with PolozeniePoprzeczki 1000 and a free space of 600, the ornament centre
			// goes to 1000 − 300 = 700.
			var yWstawOzdob = YPolozenieOzdobnego == 0
				? PolozeniePoprzeczki - PrzestrzenMiedzyPoprzeczkami / 2
				: YPolozenieOzdobnego;

			var prymitywyRubinPrety = new List<ObiektRysunku>();
			// The ornament and its stubs take the same point, so the stub ends line up with the
			// ornament corners.
			prymitywyRubinPrety.AddRange(RysujOzdobny(new Point(XWstaw, yWstawOzdob)));
			prymitywyRubinPrety.AddRange(RysujPretyPrzyOzdobnym(new Point(XWstaw, yWstawOzdob)));
			prymitywyRubinPrety.AddRange(RysujNadGornaPoprzeczka());
			prymitywyRubinPrety.AddRange(RysujPrety(XWstaw));

			// Runs once, adding the two side columns one rozstawPretowWeWzorze from the axis, in
			// line with the side stubs beside the ornament.
			for (int i = 0; i < 1; i++)
			{
				prymitywyRubinPrety.AddRange(RysujPrety(XWstaw + rozstawPretowWeWzorze));
				prymitywyRubinPrety.AddRange(RysujPrety(XWstaw - rozstawPretowWeWzorze));
			}

			return prymitywyRubinPrety;
		}

		/// <summary>
		/// Builds the ornament from seven closed outlines given around a local origin, spanning x
		/// ±168.3 and y ±160.8, then places them at pktWstawieniaElOzd.
		/// </summary>
		private List<ObiektRysunku> RysujOzdobny(Point pktWstawieniaElOzd)
		{
			var w1 = new Ksztalt(true, false, 2);
			w1.DodajDoObwiedni(new Linia(new Point(-78.8466991411104, 89.4533008588909), new Point(-7.49999999999892, 160.800000000005)));
			w1.DodajDoObwiedni(new Linia(new Point(-7.49999999999892, 160.800000000005), new Point(7.50000000000108, 160.800000000005)));
			w1.DodajDoObwiedni(new Linia(new Point(7.50000000000108, 160.800000000005), new Point(78.846699141098, 89.4533008589009)));
			w1.DodajDoObwiedni(new Linia(new Point(78.846699141098, 89.4533008589009), new Point(68.2400974233034, 78.8466991410991)));
			w1.DodajDoObwiedni(new Linia(new Point(68.2400974233034, 78.8466991410991), new Point(1.08002495835535E-12, 147.086796564401)));
			w1.DodajDoObwiedni(new Linia(new Point(1.08002495835535E-12, 147.086796564401), new Point(-68.2400974233304, 78.8466991410982)));
			w1.DodajDoObwiedni(new Linia(new Point(-68.2400974233304, 78.8466991410982), new Point(-78.8466991411104, 89.4533008588909)));
			w1.NazwaWarstwyDXF = nazwaWarstwy;

			var w2 = new Ksztalt(true, false, 2);
			w2.DodajDoObwiedni(new Linia(new Point(78.846699141098, 68.2400974233046), new Point(147.0867965644, 2.20268248085631E-12)));
			w2.DodajDoObwiedni(new Linia(new Point(147.0867965644, 2.20268248085631E-12), new Point(78.8466991410689, -68.2400974233374)));
			w2.DodajDoObwiedni(new Linia(new Point(78.8466991410689, -68.2400974233374), new Point(89.4533008588489, -78.8466991411202)));
			w2.DodajDoObwiedni(new Linia(new Point(89.4533008588489, -78.8466991411202), new Point(168.299999999989, 2.20268248085631E-12)));
			w2.DodajDoObwiedni(new Linia(new Point(168.299999999989, 2.20268248085631E-12), new Point(89.4533008588925, 78.8466991410991)));
			w2.DodajDoObwiedni(new Linia(new Point(89.4533008588925, 78.8466991410991), new Point(78.846699141098, 68.2400974233046)));
			w2.NazwaWarstwyDXF = nazwaWarstwy;

			var w3 = new Ksztalt(true, false, 2);
			w3.DodajDoObwiedni(new Linia(new Point(68.2400974232598, -78.8466991411456), new Point(1.08002495835535E-12, -147.086796564412)));
			w3.DodajDoObwiedni(new Linia(new Point(-1.34718902700115E-11, -147.086796564407), new Point(-68.2400974233013, -78.8466991410956)));
			w3.DodajDoObwiedni(new Linia(new Point(-68.2400974233013, -78.8466991410956), new Point(-78.8466991410958, -89.4533008589029)));
			w3.DodajDoObwiedni(new Linia(new Point(-78.8466991410958, -89.4533008589029), new Point(-7.49999999999892, -160.799999999992)));
			w3.DodajDoObwiedni(new Linia(new Point(-7.49999999999892, -160.800000000001), new Point(7.50000000000108, -160.800000000001)));
			w3.DodajDoObwiedni(new Linia(new Point(7.50000000001563, -160.799999999938), new Point(78.8466991410252, -89.4533008589265)));
			w3.DodajDoObwiedni(new Linia(new Point(78.8466991410252, -89.4533008589265), new Point(68.2400974232598, -78.8466991411456)));
			w3.NazwaWarstwyDXF = nazwaWarstwy;

			var w4 = new Ksztalt(true, false, 2);
			w4.DodajDoObwiedni(new Linia(new Point(-89.4533008589049, -78.8466991410938), new Point(-168.300000000002, 2.20268248085631E-12)));
			w4.DodajDoObwiedni(new Linia(new Point(-168.300000000002, 2.20268248085631E-12), new Point(-89.4533008589195, 78.8466991411009)));
			w4.DodajDoObwiedni(new Linia(new Point(-89.4533008589195, 78.8466991411009), new Point(-78.8466991411104, 68.2400974232947)));
			w4.DodajDoObwiedni(new Linia(new Point(-78.8466991411104, 68.2400974232947), new Point(-147.086796564398, 2.20268248085631E-12)));
			w4.DodajDoObwiedni(new Linia(new Point(-147.086796564413, 2.31210606216337E-11), new Point(-78.8466991411104, -68.2400974233046)));
			w4.DodajDoObwiedni(new Linia(new Point(-78.8466991411104, -68.2400974233046), new Point(-89.4533008589049, -78.8466991410938)));
			w4.NazwaWarstwyDXF = nazwaWarstwy;

			// w5 to w7 contain the corners at x ±104.7 and ±119.7 where the side bar stubs end.
			var w5 = new Ksztalt(true, false, 2);
			w5.DodajDoObwiedni(new Linia(new Point(-119.700000000011, 109.093398282219), new Point(-104.700000000011, 115.306601717808)));
			w5.DodajDoObwiedni(new Linia(new Point(-104.700000000011, 115.306601717808), new Point(119.699999999955, -109.093398282229)));
			w5.DodajDoObwiedni(new Linia(new Point(119.699999999998, -109.093398282215), new Point(104.699999999998, -115.306601717804)));
			w5.DodajDoObwiedni(new Linia(new Point(104.699999999925, -115.306601717829), new Point(-119.700000000011, 109.093398282219)));
			w5.NazwaWarstwyDXF = nazwaWarstwy;

			var w6 = new Ksztalt(true, false, 2);
			w6.DodajDoObwiedni(new Linia(new Point(1.08002495835535E-12, 10.6066017178004), new Point(104.699999999998, 115.306601717803)));
			w6.DodajDoObwiedni(new Linia(new Point(104.699999999998, 115.306601717808), new Point(119.699999999998, 109.093398282219)));
			w6.DodajDoObwiedni(new Linia(new Point(119.700000000013, 109.093398282212), new Point(10.6066017178102, 3.83693077310454E-13)));
			w6.NazwaWarstwyDXF = nazwaWarstwy;

			var w7 = new Ksztalt(true, false, 2);
			w7.DodajDoObwiedni(new Linia(new Point(-10.6066017177935, 1.22071242003585E-11), new Point(-119.700000000025, -109.093398282218)));
			w7.DodajDoObwiedni(new Linia(new Point(-119.700000000011, -109.093398282215), new Point(-104.700000000011, -115.306601717804)));
			w7.DodajDoObwiedni(new Linia(new Point(-104.700000000011, -115.306601717805), new Point(1.08002495835535E-12, -10.6066017177942)));
			w7.NazwaWarstwyDXF = nazwaWarstwy;

			var list = new List<ObiektRysunku>() { w1, w2, w3, w4, w5, w6, w7 };
			// Mirroring is applied before the shift, while the outlines still sit around the local
			// origin.
			foreach (var w in list)
			{
				w.OdbicieLustrzaneWzdluzOsiX();
				w.TranslacjaOWektor(pktWstawieniaElOzd.X, pktWstawieniaElOzd.Y);
			}

			return list;
		}

		/// <summary>
		/// Draws six bar stubs, three on each side of the ornament centre. Each is an open
		/// three-line outline (a long edge, the end cap at the crossbar and the other long edge)
		/// passed to RysujFragmentPretaPomiedzy. The central stub starts at WysSamRubin / 2 from
		/// the centre, while the side stubs start deltaPret1 or deltaPret2 short of it, so their
		/// two edges end at different heights.
		/// </summary>
		private List<ObiektRysunku> RysujPretyPrzyOzdobnym(Point PktWstawOzdobny)
		{
			// With an extra top crossbar the stubs stop at the second-last crossbar instead of the
			// last.
			var yGornegoKonca =
				!JestDodatkowaPoprzeczkaGorna
					? PoprzeczkiUporzadkowane[PoprzeczkiUporzadkowane.Count - 1].YdolnaKrawedz
					: PoprzeczkiUporzadkowane[PoprzeczkiUporzadkowane.Count - 2].YdolnaKrawedz;
			var yDolnegoKonca =
				!JestDodatkowaPoprzeczkaDolna
					? PoprzeczkiUporzadkowane[0].YgornaKrawedz
					: PoprzeczkiUporzadkowane[1].YgornaKrawedz;
			var prymitywy = new List<ObiektRysunku>();
			prymitywy.AddRange(RysujFragmentPretaPomiedzy(new List<Linia>()
			{
				new Linia(new Point(PktWstawOzdobny.X - szerPret / 2, PktWstawOzdobny.Y + WysSamRubin / 2), new Point(PktWstawOzdobny.X - szerPret / 2, yDolnegoKonca)),
				new Linia(new Point(PktWstawOzdobny.X - szerPret / 2, yDolnegoKonca), new Point(PktWstawOzdobny.X + szerPret / 2, yDolnegoKonca)),
				new Linia(new Point(PktWstawOzdobny.X + szerPret / 2, yDolnegoKonca), new Point(PktWstawOzdobny.X + szerPret / 2, PktWstawOzdobny.Y + WysSamRubin / 2)),
			}));
			// Right-hand stub: the edge nearer the axis uses deltaPret1 and the outer edge
			// deltaPret2; the left-hand stub below swaps them, keeping the pair symmetric.
			prymitywy.AddRange(RysujFragmentPretaPomiedzy(new List<Linia>()
			{
				new Linia(new Point(PktWstawOzdobny.X + rozstawPretowWeWzorze - szerPret / 2, PktWstawOzdobny.Y + WysSamRubin / 2 - deltaPret1),
					new Point(PktWstawOzdobny.X + rozstawPretowWeWzorze - szerPret / 2, yDolnegoKonca)),
				new Linia(new Point(PktWstawOzdobny.X + rozstawPretowWeWzorze - szerPret / 2, yDolnegoKonca),
					new Point(PktWstawOzdobny.X + rozstawPretowWeWzorze + szerPret / 2, yDolnegoKonca)),
				new Linia(new Point(PktWstawOzdobny.X + rozstawPretowWeWzorze + szerPret / 2, yDolnegoKonca),
					new Point(PktWstawOzdobny.X + rozstawPretowWeWzorze + szerPret / 2, PktWstawOzdobny.Y + WysSamRubin / 2 - deltaPret2)),
			}));
			prymitywy.AddRange(RysujFragmentPretaPomiedzy(new List<Linia>()
			{
				new Linia(new Point(PktWstawOzdobny.X - rozstawPretowWeWzorze - szerPret / 2, PktWstawOzdobny.Y + WysSamRubin / 2 - deltaPret2),
					new Point(PktWstawOzdobny.X - rozstawPretowWeWzorze - szerPret / 2, yDolnegoKonca)),
				new Linia(new Point(PktWstawOzdobny.X - rozstawPretowWeWzorze - szerPret / 2, yDolnegoKonca),
					new Point(PktWstawOzdobny.X - rozstawPretowWeWzorze + szerPret / 2, yDolnegoKonca)),
				new Linia(new Point(PktWstawOzdobny.X - rozstawPretowWeWzorze + szerPret / 2, yDolnegoKonca),
					new Point(PktWstawOzdobny.X - rozstawPretowWeWzorze + szerPret / 2, PktWstawOzdobny.Y + WysSamRubin / 2 - deltaPret1)),
			}));
			// These three stubs mirror the first three on the other side of the centre and run to
			// yGornegoKonca.
			prymitywy.AddRange(RysujFragmentPretaPomiedzy(new List<Linia>()
			{
				new Linia(new Point(PktWstawOzdobny.X - szerPret / 2, PktWstawOzdobny.Y - WysSamRubin / 2), new Point(PktWstawOzdobny.X - szerPret / 2, yGornegoKonca)),
				new Linia(new Point(PktWstawOzdobny.X - szerPret / 2, yGornegoKonca), new Point(PktWstawOzdobny.X + szerPret / 2, yGornegoKonca)),
				new Linia(new Point(PktWstawOzdobny.X + szerPret / 2, yGornegoKonca), new Point(PktWstawOzdobny.X + szerPret / 2, PktWstawOzdobny.Y - WysSamRubin / 2)),
			}));
			prymitywy.AddRange(RysujFragmentPretaPomiedzy(new List<Linia>()
			{
				new Linia(new Point(PktWstawOzdobny.X + rozstawPretowWeWzorze - szerPret / 2, PktWstawOzdobny.Y - WysSamRubin / 2 + deltaPret1),
					new Point(PktWstawOzdobny.X + rozstawPretowWeWzorze - szerPret / 2, yGornegoKonca)),
				new Linia(new Point(PktWstawOzdobny.X + rozstawPretowWeWzorze - szerPret / 2, yGornegoKonca),
					new Point(PktWstawOzdobny.X + rozstawPretowWeWzorze + szerPret / 2, yGornegoKonca)),
				new Linia(new Point(PktWstawOzdobny.X + rozstawPretowWeWzorze + szerPret / 2, yGornegoKonca),
					new Point(PktWstawOzdobny.X + rozstawPretowWeWzorze + szerPret / 2, PktWstawOzdobny.Y - WysSamRubin / 2 + deltaPret2)),
			}));
			prymitywy.AddRange(RysujFragmentPretaPomiedzy(new List<Linia>()
			{
				new Linia(new Point(PktWstawOzdobny.X - rozstawPretowWeWzorze - szerPret / 2, PktWstawOzdobny.Y - WysSamRubin / 2 + deltaPret2),
					new Point(PktWstawOzdobny.X - rozstawPretowWeWzorze - szerPret / 2, yGornegoKonca)),
				new Linia(new Point(PktWstawOzdobny.X - rozstawPretowWeWzorze - szerPret / 2, yGornegoKonca),
					new Point(PktWstawOzdobny.X - rozstawPretowWeWzorze + szerPret / 2, yGornegoKonca)),
				new Linia(new Point(PktWstawOzdobny.X - rozstawPretowWeWzorze + szerPret / 2, yGornegoKonca),
					new Point(PktWstawOzdobny.X - rozstawPretowWeWzorze + szerPret / 2, PktWstawOzdobny.Y - WysSamRubin / 2 + deltaPret1)),
			}));
			return prymitywy;
		}

		/// <summary>
		/// Draws one bar column at XOsiPreta through the gaps outside the ornament's space. It
		/// always draws from YDolnejKrawedziKszt to the first crossbar, and between the two
		/// outermost crossbars at each end whose flag is set. The part above the last crossbar is
		/// left to RysujNadGornaPoprzeczka.
		/// </summary>
		private List<ObiektRysunku> RysujPrety(double XOsiPreta)
		{
			var prymitywy = new List<ObiektRysunku>();

			prymitywy.AddRange(RysujFragmentPretaPomiedzy(YDolnejKrawedziKszt, PoprzeczkiUporzadkowane[0].YdolnaKrawedz, XOsiPreta));
			if (JestDodatkowaPoprzeczkaGorna)
			{
				prymitywy.AddRange(RysujFragmentPretaPomiedzy(PoprzeczkiUporzadkowane[PoprzeczkiUporzadkowane.Count - 1].YdolnaKrawedz, PoprzeczkiUporzadkowane[PoprzeczkiUporzadkowane.Count - 2].YgornaKrawedz, XOsiPreta));
			}
			if (JestDodatkowaPoprzeczkaDolna)
			{
				prymitywy.AddRange(RysujFragmentPretaPomiedzy(PoprzeczkiUporzadkowane[1].YdolnaKrawedz, PoprzeczkiUporzadkowane[0].YgornaKrawedz, XOsiPreta));
			}

			return prymitywy;
		}

		/// <summary>
		/// Draws one bar per pair, from the last crossbar's YgornaKrawedz to YDolnejKrawedziKszt −
		/// Item1 at x Item2; an empty list draws nothing. Example: Item1 1500 with
		/// YDolnejKrawedziKszt 2000 ends the bar at 500.
		/// </summary>
		private List<ObiektRysunku> RysujNadGornaPoprzeczka()
		{
			var prymitywy = new List<ObiektRysunku>();
			foreach (var para in DlugoscPretowWynikajacaZLuku)
			{
				prymitywy.AddRange(RysujFragmentPretaPomiedzy(PoprzeczkiUporzadkowane[PoprzeczkiUporzadkowane.Count - 1].YgornaKrawedz, YDolnejKrawedziKszt - para.Item1, para.Item2));
			}

			return prymitywy;
		}
	}
}
