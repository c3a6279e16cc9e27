using ObleTix.Rysunek;
using System.Windows;

namespace ObleTix.Konstrukcje.Poprzeczki
{
	/// <summary>
	/// Klasa odpowiada za poprzeczkę pod napęd
	/// </summary>
	public class PoprzeczkaPodNaped : Poprzeczka
	{
	}
}
