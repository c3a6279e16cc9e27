/*
 * Seven horizontal frame profiles with no members of their own, each drawn by ProfilRamyPoziomy.
 */
using System.Windows;
using ObleTix.Rysunek;

namespace ObleTix.Konstrukcje.Rama
{
	class ProfilDolny : ProfilRamyPoziomy
	{
	}

	class ProfilGorny : ProfilRamyPoziomy
	{
	}

	class ProfilNosny : ProfilRamyPoziomy
	{
	}

	class ProfilDolnySL : ProfilRamyPoziomy
	{
	}

	class ProfilGornySL : ProfilRamyPoziomy
	{
	}
	class ProfilDolnySP : ProfilRamyPoziomy
	{
	}

	class ProfilGornySP : ProfilRamyPoziomy
	{
	}
}
