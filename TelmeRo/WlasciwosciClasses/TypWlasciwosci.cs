/*
 * Four values; Brak is zero, the value unset fields hold.
 */
namespace TelmeRo.WlasciwosciClasses
{
    public enum TypWlasciwosci
    {
		Brak,
		Lancuch,
		Zakres,
		WartoscTekstowa
	}
}
