/*
 * Only forwards to Modul_ProfilePoziome: each constructor passes its arguments, in the same order,
 * to a base constructor. The shorter one takes no colours. The optional JestPoprzeczkaNapedowa,
 * ProfilZamka and KierunekOtwierania default to false, 0 and 0.
 */
using ObleTix.Rysunek;
using System.Windows;

namespace ObleTix.Konstrukcje.Modulowe
{
	/// <summary>
	/// Klasa odpowiada za moduł G
	/// </summary>
	public class Modul_G : Modul_ProfilePoziome
	{

        public Modul_G(Point pktWstawienia, double szerokosc, double wysokosc, TypElementu typElementu, bool JestPoprzeczkaNapedowa = false) : base(pktWstawienia, szerokosc, wysokosc, typElementu, JestPoprzeczkaNapedowa)
        {
        }

        public Modul_G(Point pktWstawienia, double szerokosc, double wysokosc, TypElementu typElementu,string KolorCeownikow,string KolorWyrobu, bool JestPoprzeczkaNapedowa = false, int ProfilZamka = 0, int KierunekOtwierania = 0) : base(pktWstawienia, szerokosc, wysokosc, typElementu,KolorCeownikow,KolorWyrobu, JestPoprzeczkaNapedowa, ProfilZamka, KierunekOtwierania)
        {
        }

    }
}
