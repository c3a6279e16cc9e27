using System.Windows;

namespace ObleTix.Konstrukcje.Rama
{
	/// <summary>
	/// Base for frame profiles; positions are measured from the left edge at the bottom, with Y
	/// growing downward.
	/// </summary>
	public class ProfilRamy : ElementKonstrukcji
	{
		// przy ramie pisane z lewej krawędzi DOL
		public double XWstaw { get; set; }
		public double YDolnejKrawedzi { get; set; }
		public string PrzekrojProfil { get; set; }
		public double DlugoscProfil { get; set; }
		/// <summary>
		/// Total profile width across the bar.
		/// </summary>
		public double SzerokoscProfil { get; set; } //całkowita szerokość profilu
		public double GlebokoscProfil { get; }
		public bool RysowacWypelnienie { get; set; }

		
	}
}
