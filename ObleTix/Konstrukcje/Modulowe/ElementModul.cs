/*
 * Holds the shared inputs of a module drawn inside a construction element: insertion point, width,
 * optional height, the type of element it is mounted in, two colours and a drive-crossbar flag.
 * Each of the four constructors sets a different subset of these. Fields that an overload leaves
 * out keep their defaults (0, false or null). Derived modules read them as protected fields once
 * the base constructor has run.
 */
using ObleTix.Rysunek;
using System.Windows;

namespace ObleTix.Konstrukcje.Modulowe
{
    public class ElementModul:ElementKonstrukcji
    {
        /// <summary>
        /// Holds the wysokosc argument; it stays 0 when the shortest overload is used.
        /// </summary>
        protected double cc;
        protected double szerokoscModul;
        protected Point Pwstaw;
        /// <summary>
        /// Modul_1 and Modul_2 compare this with TypElementu.Przeslo to decide whether to widen
        /// their drawing.
        /// </summary>
        protected TypElementu typElementuWKtorymMontowanyJestModul;
        protected bool IstniejePoprzeczkaNapedowa;
        protected string KolorCeownikow;
        protected string KolorWyrobu;

        public ElementModul(Point pktWstawienia, double szerokosc, TypElementu typElementu)
        {
            this.Pwstaw = pktWstawienia;
            this.szerokoscModul = szerokosc;
            this.typElementuWKtorymMontowanyJestModul = typElementu;
        }

        public ElementModul(Point pktWstawienia, double szerokosc, double wysokosc, TypElementu typElementu)
        {
            this.Pwstaw = pktWstawienia;
            this.szerokoscModul = szerokosc;
            this.cc = wysokosc;
            this.typElementuWKtorymMontowanyJestModul = typElementu;
        }

        public ElementModul(Point pktWstawienia, double szerokosc, double wysokosc, TypElementu typElementu, bool WystepujePoprzeczkaNapedowa)
        {
            this.Pwstaw = pktWstawienia;
            this.szerokoscModul = szerokosc;
            this.cc = wysokosc;
            this.typElementuWKtorymMontowanyJestModul = typElementu;
            this.IstniejePoprzeczkaNapedowa = WystepujePoprzeczkaNapedowa;
        }

        /// <summary>
        /// This is the only overload that sets the two colour fields.
        /// </summary>
        public ElementModul(Point pktWstawienia, double szerokosc, double wysokosc, TypElementu typElementu, string kolorceownikow, string kolorwyrobu, bool WystepujePoprzeczkaNapedowa)

        {

            this.Pwstaw = pktWstawienia;

            this.szerokoscModul = szerokosc;

            this.cc = wysokosc;

            this.typElementuWKtorymMontowanyJestModul = typElementu;

            this.KolorCeownikow = kolorceownikow;

            this.IstniejePoprzeczkaNapedowa = WystepujePoprzeczkaNapedowa;

            this.KolorWyrobu = kolorwyrobu;

        }
    }
}
