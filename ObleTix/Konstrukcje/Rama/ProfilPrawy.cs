/*
 * Eight vertical frame profiles with no members of their own, each drawn by ProfilRamyPionowy.
 */
using System.Windows;
using ObleTix.Rysunek;

namespace ObleTix.Konstrukcje.Rama
{
	class ProfilPrawy : ProfilRamyPionowy
	{

	}

	class ProfilLewy : ProfilRamyPionowy
	{

	}

	class ProfilKoncowy : ProfilRamyPionowy
	{
	}

	class ProfilCzolowy : ProfilRamyPionowy
	{

	}

	class ProfilZewSL : ProfilRamyPionowy
	{

	}
	class ProfilWewSL : ProfilRamyPionowy
	{
	}

	class ProfilZewSP : ProfilRamyPionowy
	{

	}
	class ProfilWewSP : ProfilRamyPionowy
	{
	}
}
