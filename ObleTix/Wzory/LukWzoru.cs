using System;

namespace ObleTix.Wzory
{
    /// <summary>
    /// Bar heights under a circular arch rising luk above Hogr over chord szer.
    /// </summary>
    public class LukWzoru
    {
        private readonly double luk;
        private readonly double szer;
        private readonly double Hogr;

       //wielkości wyznaczone z promienia luku
        private double p1;
        private double Rd;


        /// <param name="wysLuku">Wysokość wyznaczona od poziomu Hogr do poziomu szczytu łuku</param>
        /// <param name="dlugoscCieciwy">Długość cięciwy łuku</param>
        /// <param name="wysokoscPretaGdyZakonczenieProste">Wysokość od podłoża do poziomu, od którego łuk zaczyna wychodzić (jeśli proste zakończenie wzoru)</param>
        public LukWzoru(double wysLuku, double dlugoscCieciwy, double wysokoscPretaGdyZakonczenieProste)
        {
            szer = dlugoscCieciwy;
            luk = wysLuku;
            Hogr = wysokoscPretaGdyZakonczenieProste;

            LiczWspolczynnnikiLuku();
        }
        private void LiczWspolczynnnikiLuku()
        {
            // Distance from chord end to apex; Rd = p1^2 / (2 * luk) is the circle radius, e.g.
            // luk 100, szer 800 gives p1^2 = 170000 and Rd 850.
            p1 = Math.Sqrt(Math.Pow(luk, 2) + 0.25 * Math.Pow(szer, 2));
            Rd = 0;

            // Flat arch keeps Rd 0 to avoid dividing by zero.
            if (luk != 0)
            {
                Rd = Math.Pow(p1, 2) / (2 * luk);
            }
        }

        /// <param name="x">Odległość od środka łuku, odległości [-x] i [x] znajdą się po lewej i prawej stronie koła, do którego należy łuk.</param>
        public double LiczDlugoscProfiluWPozycji(double x)
        {
            if (this.luk == 0)
            {
                return Hogr;
            }

            // Cast to float rounds y; |x| beyond Rd gives NaN.
            double y = (float)Math.Sqrt(Math.Pow(Rd, 2) - Math.Pow(x, 2));
            double result = 0;

            // A negative arch height returns 0, not a height.
            if (this.luk > 0)
            {
                result = Hogr - this.Rd + y;
            }

            return result;
        }

    }
}
