/*
 * Draws a decorative X as one closed twelve-segment outline on the PROFILE layer, with its left or
 * right arm ends optionally cut back. The outline is built around the origin and is symmetric top
 * to bottom. Each primitive is then passed to OdbicieLustrzaneWzdluzOsiX and moved to
 * pktWstawienia with an extra 0.5 on Y. Because GetListaPrymitywow is overridden, base primitives
 * and children are not returned.
 */
using System.Collections.Generic;
using System.Windows;

using ObleTix.Rysunek;

namespace ObleTix.Konstrukcje.Wypelnienie
{
	public class ElementOzdobnyX : ElementWypelnienia
	{
		public Point pktWstawienia;
		public string profil = "";
		public double szerX;
		public double wysX;
		private readonly string nazwaWarstwy = "PROFILE";
		public double ucieciezLewej = 0;
		public double ucieciezPrawej = 0;

		public override List<ObiektRysunku> GetListaPrymitywow()
		{
			return RysujX();
		}

		private List<ObiektRysunku> RysujX()
		{
			var lp = new List<ObiektRysunku>();

			// One multiplier serves both sides. It is chosen from ucieciezLewej when that is
			// nonzero, otherwise from ucieciezPrawej, and cuts of 3 or less, negatives included,
			// keep 0. Example: ucieciezLewej 20 falls in the over-18 band and gives 0.585, so the
			// left inner corners shift by 11.7 in x and y.
			double mnoznik = 0;
			if (ucieciezLewej != 0)
			{
				if (ucieciezLewej > 21)
				{
					mnoznik = 0.685;
				}
				else if (ucieciezLewej > 18)
				{
					mnoznik = 0.585;
				}
				else if (ucieciezLewej > 15)
				{
					mnoznik = 0.485;
				}
				else if (ucieciezLewej > 13)
				{
					mnoznik = 0.385;
				}
				else if (ucieciezLewej > 10)
				{
					mnoznik = 0.32;
				}
				else if (ucieciezLewej > 3)
				{
					mnoznik = -0.15;
				}
			}
			else
			{
				if (ucieciezPrawej > 21)
				{
					mnoznik = 0.685;
				}
				else if (ucieciezPrawej > 18)
				{
					mnoznik = 0.585;
				}
				else if (ucieciezPrawej > 15)
				{
					mnoznik = 0.485;
				}
				else if (ucieciezPrawej > 13)
				{
					mnoznik = 0.385;
				}
				else if (ucieciezPrawej > 10)
				{
					mnoznik = 0.32;
				}
				else if (ucieciezPrawej > 3)
				{
					mnoznik = -0.15;
				}
			}

            // The lines run from (-4.1, 0) up the left arm, across (0, 4.46), down the right arm
            // through (4.1, 0), and back through (0, -4.46). Each arm tip moves inward by its own
            // cut on both axes, while the corner beside it moves by the multiplier times that same
            // cut.
            Ksztalt ksztalt = new(true);
			ksztalt.DodajDoObwiedni(new Linia(new Point(-4.1, 0), new Point(-szerX / 2 + ucieciezLewej, (wysX / 2 - ucieciezLewej)), false));
			ksztalt.DodajDoObwiedni(new Linia(new Point(-szerX / 2 + ucieciezLewej, (wysX / 2 - ucieciezLewej)), new Point(-szerX / 2 + 8.24 + mnoznik * ucieciezLewej, (wysX / 2 - mnoznik * ucieciezLewej)), false));
			ksztalt.DodajDoObwiedni(new Linia(new Point(-szerX / 2 + 8.24 + mnoznik * ucieciezLewej, (wysX / 2 - mnoznik * ucieciezLewej)), new Point(0, 4.46), false));
			ksztalt.DodajDoObwiedni(new Linia(new Point(0, 4.46), new Point(szerX / 2 - 8.24 - mnoznik * ucieciezPrawej, (wysX / 2 - mnoznik * ucieciezPrawej)), false));
			ksztalt.DodajDoObwiedni(new Linia(new Point(szerX / 2 - 8.24 - mnoznik * ucieciezPrawej, (wysX / 2 - mnoznik * ucieciezPrawej)), new Point(szerX / 2 - ucieciezPrawej, (wysX / 2 - ucieciezPrawej)), false));
			ksztalt.DodajDoObwiedni(new Linia(new Point(szerX / 2 - ucieciezPrawej, (wysX / 2 - ucieciezPrawej)), new Point(4.1, 0), false));
			ksztalt.DodajDoObwiedni(new Linia(new Point(4.1, 0), new Point(szerX / 2 - ucieciezPrawej, (-wysX / 2 + ucieciezPrawej)), false));
			ksztalt.DodajDoObwiedni(new Linia(new Point(szerX / 2 - ucieciezPrawej, (-wysX / 2 + ucieciezPrawej)), new Point(szerX / 2 - 8.24 - mnoznik * ucieciezPrawej, (-wysX / 2 + mnoznik * ucieciezPrawej)), false));
			ksztalt.DodajDoObwiedni(new Linia(new Point(szerX / 2 - 8.24 - mnoznik * ucieciezPrawej, (-wysX / 2 + mnoznik * ucieciezPrawej)), new Point(0, -4.46), false));
			ksztalt.DodajDoObwiedni(new Linia(new Point(0, -4.46), new Point(-szerX / 2 + 8.24 + mnoznik * ucieciezLewej, (-wysX / 2 + mnoznik * ucieciezLewej)), false));
			ksztalt.DodajDoObwiedni(new Linia(new Point(-szerX / 2 + 8.24 + mnoznik * ucieciezLewej, (-wysX / 2 + mnoznik * ucieciezLewej)), new Point(-szerX / 2 + ucieciezLewej, (-wysX / 2 + ucieciezLewej)), false));
			ksztalt.DodajDoObwiedni(new Linia(new Point(-szerX / 2 + ucieciezLewej, (-wysX / 2 + ucieciezLewej)), new Point(-4.1, 0), false));
			ksztalt.NazwaWarstwyDXF = nazwaWarstwy;
			lp.Add(ksztalt);

			foreach (var o in lp)
			{
				o.OdbicieLustrzaneWzdluzOsiX();
				o.TranslacjaOWektor(pktWstawienia.X, pktWstawienia.Y + 0.5);
			}

			return lp;
		}
	}
}
