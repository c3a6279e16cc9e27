/*
 * Five values; brak is zero, so unset fields read brak.
 */
namespace TelmeRo.Prices
{
    public enum TypDoplaty
    {
	    brak,
	    procent, 
	    sztuka, 
	    komplet, 
	    mb
    }
}
