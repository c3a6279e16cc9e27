using System.Collections.Generic;
using ObleTix.Rysunek;
using System.Windows;

namespace ObleTix.Konstrukcje.Poprzeczki
{
    /// <summary>
    /// Klasa nadrzędna dla wszystkiech rodzajów poprzeczek
    /// </summary>
	public class Poprzeczka : ElementKonstrukcji
	{
        /// <summary>
        /// Współrzędne poprzeczki, poprzeczka scieta ma odmienne współrzędne
        /// </summary>
        protected Point Gstart, Gkoniec, Dstart, Dkoniec;
        /// <summary>
        /// Left edge of the rail; the outline spans X to X + Dp horizontally.
        /// </summary>
        public double X { get; set; }
		public double wysokoscMontazu { get; set; }
		public double Dp { get; set; }
		public double Gp { get; set; }
		public string PrzekrojProfilPoprzeczki { get; set; }
		public bool RysowacWypelnienie { get; set; }
		public bool RysowacKrawedziePrzerywana { get; set; }
		/// <summary>
		/// The top edge is at the mounting height and the bottom edge is Gp further along Y, so Y
		/// grows downward in this drawing. Example: mounting height 100, Gp 40 gives edges at 100
		/// and 140.
		/// </summary>
		public double YgornaKrawedz => wysokoscMontazu;
		public double YdolnaKrawedz => wysokoscMontazu + Gp;

		/// <summary>
		/// Funkcja zwraca listę primitywów rysunkowych potrzebnych wyrysowania poprzeczki
		/// </summary>
		/// <returns>Lista primitywów rysunkowych</returns>
		public override List<ObiektRysunku> GetListaPrymitywow()
		{
            // Corner points must be set before drawing, because RysujPoprzeczke only reads the
            // stored fields.
            WyznaczPktCharakterystyczne();
			return RysujPoprzeczke();
		}

        /// <summary>
        /// Funkcja koreluje listę prymitywów do wyrysowania poprzeczki
        /// </summary>
        /// <returns>Lista prymitywów</returns>
		protected virtual List<ObiektRysunku> RysujPoprzeczke()
        {
            List<ObiektRysunku> listaPrym = new List<ObiektRysunku>();

            // The four lines go round the rectangle in order, top, right end, bottom, left end, so
            // the outline closes on the start point.
            Ksztalt rys = new Ksztalt(RysowacWypelnienie, RysowacKrawedziePrzerywana, 2);
            rys.DodajDoObwiedni(new Linia(Gstart, Gkoniec));
            rys.DodajDoObwiedni(new Linia(Gkoniec, Dkoniec));
            rys.DodajDoObwiedni(new Linia(Dkoniec, Dstart));
            rys.DodajDoObwiedni(new Linia(Dstart, Gstart));
            rys.NazwaWarstwyDXF = "PROFILE";
            listaPrym.Add(rys);
            return listaPrym;
        }

        /// <summary>
        /// Funkcja wyznacza współrzędne charakterystyczne poprzeczki domyślnej.
        /// </summary>
        protected void WyznaczPktCharakterystyczne()
        {
            // Gstart and Gkoniec are the top corners and Dstart and Dkoniec the bottom corners of
            // a plain rectangle Dp wide and Gp high.
            Gstart = new Point(X, wysokoscMontazu);
            Gkoniec = new Point(X + Dp, wysokoscMontazu);
            Dstart = new Point(X, wysokoscMontazu + Gp);
            Dkoniec = new Point(X + Dp, wysokoscMontazu + Gp);

        }
    }
}
