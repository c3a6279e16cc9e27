/*
 * Three values; SzczegolyWlasciwosciWrocDoLiniiPrzeslo is zero, the default.
 */
namespace TelmeRo.WlasciwosciClasses
{
    public enum NazwaWlasciwosciCtrl
    {
		SzczegolyWlasciwosciWrocDoLiniiPrzeslo, 
		SzczegolyWlasciwosciWrocDoLiniiSlup,
		SzczegolyWlasciwosci
    }
}
