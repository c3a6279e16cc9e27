using System.Collections.Generic;
using ObleTix.Rysunek;
using System.Windows;

namespace ObleTix.Konstrukcje.Poprzeczki
{
	/// <summary>
	/// Klasa odpowiada za poprzeczkę dolną
	/// </summary>
	public class PoprzeczkaDolna : Poprzeczka
	{
		/// <summary>
		/// Same outline as the base rail; the override adds nothing.
		/// </summary>
		public override List<ObiektRysunku> GetListaPrymitywow()
		{
			return base.GetListaPrymitywow();
		}
	}
}
