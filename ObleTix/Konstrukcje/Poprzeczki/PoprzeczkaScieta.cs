using System.Collections.Generic;
using ObleTix.Rysunek;
using System.Windows;
using System.Xml.Linq;

namespace ObleTix.Konstrukcje.Poprzeczki
{
	/// <summary>
	/// Klasa odpowiada za poprzeczkę ściętą
	/// </summary>
	public class PoprzeczkaScieta : Poprzeczka
	{
        /// <summary>
        /// Wymiar ścięcia góry na początku i na końcu
        /// </summary>
        public double SciecieGoraStart { get; set; }
        /// <summary>
        /// Added to the right top corner, so a positive value lengthens the top edge past the
        /// bottom one and a negative value shortens it.
        /// </summary>
        public double SciecieGoraKoniec { get; set; }
        /// <summary>
        /// Funkcja zwraca listę primitywów rysunkowych potrzebnych wyrysowania poprzeczki
        /// </summary>
        /// <returns>Lista primitywów rysunkowych</returns>
        public override List<ObiektRysunku> GetListaPrymitywow()
        {
            // This calls the hiding version declared below. Code that holds the object as
            // Poprzeczka and calls the base point method would get the plain rectangle.
            WyznaczPktCharakterystyczne();
            return base.RysujPoprzeczke();
        }

        /// <summary>
        /// Funkcja wyznacza współrzędne charakterystyczne poprzeczki.
        /// </summary>
        protected new void WyznaczPktCharakterystyczne()
        {
            // Only the top corners move by the cut sizes. Example: X 0, Dp 1000, start cut 20, end
            // cut -20 gives a top edge from 20 to 980 over a bottom edge from 0 to 1000.
            Gstart = new Point(X + SciecieGoraStart, wysokoscMontazu);
            Gkoniec = new Point(X + Dp + SciecieGoraKoniec, wysokoscMontazu);
            Dstart = new Point(X, wysokoscMontazu + Gp);
            Dkoniec = new Point(X + Dp, wysokoscMontazu + Gp);
        }
    }
}
