/*
 * Adds nothing to Modul_ProfilePoziome: both constructors pass every argument unchanged to the
 * matching base constructor. The longer one also passes the two colours. JestPoprzeczkaNapedowa,
 * ProfilZamka and KierunekOtwierania default to false, 0 and 0.
 */
using System.Windows;
using ObleTix.Rysunek;

namespace ObleTix.Konstrukcje.Modulowe
{
	public class Modul_F : Modul_ProfilePoziome
    {
        public Modul_F(Point pktWstawienia, double szerokosc, double wysokosc, TypElementu typElementu, bool JestPoprzeczkaNapedowa = false) : base(pktWstawienia, szerokosc, wysokosc, typElementu, JestPoprzeczkaNapedowa)
        {
        }
        public Modul_F(Point pktWstawienia, double szerokosc, double wysokosc, TypElementu typElementu, string KolorCeownikow,string KolorWyrobu, bool JestPoprzeczkaNapedowa = false, int ProfilZamka = 0, int KierunekOtwierania = 0) : base(pktWstawienia, szerokosc, wysokosc, typElementu, KolorCeownikow, KolorWyrobu,JestPoprzeczkaNapedowa, ProfilZamka, KierunekOtwierania) 
        {
        }
	}
}
