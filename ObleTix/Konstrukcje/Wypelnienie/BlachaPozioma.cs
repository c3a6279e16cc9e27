/*
 * Adds no members, so it behaves exactly as its base ElementWypelnienia.
 */
using ObleTix.Rysunek;

namespace ObleTix.Konstrukcje.Wypelnienie
{
	class BlachaPozioma : ElementWypelnienia
	{
	}
}
