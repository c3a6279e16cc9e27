/*
 * Closing angle profile that adds nothing and is drawn exactly like ProfilRamyPionowy.
 */
using System.Windows;
using ObleTix.Rysunek;

namespace ObleTix.Konstrukcje.Rama
{
	class KatownikDomykajacy : ProfilRamyPionowy
	{

	}
}
