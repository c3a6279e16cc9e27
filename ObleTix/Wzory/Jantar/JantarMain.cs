/*
 * Serves as the base for the bar-pattern drawings and as a dispatcher over them. Built from XML,
 * it reads the element type, creates the matching pattern class for one of four element types and
 * forwards GetElementKonstrukcji to it. Subclasses such as Furtka use the empty constructor,
 * override GetElementKonstrukcji and call SprawdzPoprawnosc before drawing.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Wypelnienie;
using System.Windows;

namespace ObleTix.Wzory.Jantar
{
    public class JantarMain : WzorMain, IWzory
    {
        protected int DPoprzeczkaDodatkowa;
        protected string ProfilPoprzeczkaDodatkowa = "";
        private readonly IWzory m;

        public JantarMain()
        {
        }

        public JantarMain(object xml)
        {
            switch (ZwrocTypElementuXML(xml))
            {
                case TypElementu.Przeslo:
                    this.m = new Przeslo(xml);
                    break;

                case TypElementu.Furtka:
                    this.m = new Furtka(xml);
                    break;

                case TypElementu.BramaDwuskrzydlowa:
                    this.m = new BramaDwuskrzydlowa(xml);
                    break;

                case TypElementu.BramaPrzesuwna:
                    this.m = new BramaPrzesuwna(xml);
                    break;

                // Any other type leaves m null, so GetElementKonstrukcji then throws a
                // NullReferenceException.
                default:
                    break;
            }
        }

        public virtual ElementKonstrukcji GetElementKonstrukcji()
        {
            return this.m.GetElementKonstrukcji();
        }

        /// <summary>
        /// Checks run in a fixed order, and the first failure sets BladWzoru and returns false.
        /// ilPret == 0 is how a subclass reports a bar search that found no valid count.
        /// </summary>
        protected bool SprawdzPoprawnosc(ref ElementKonstrukcji elKonst)
        {
            if (WymusBladRysowania)
            {
                elKonst.BladWzoru = BladRysowaniaWzoru.WymuszoneZAplikacji;
                return false;
            }

            if (!CzyPoprawneWymiary())
            {
                elKonst.BladWzoru = BladRysowaniaWzoru.NieprawidloweParametryWejsciowe;
                return false;
            }

            if (!CzyBramaDwuskrzydlowaSymetryczna())
            {
                elKonst.BladWzoru = BladRysowaniaWzoru.BramaAsymertycznaLubJednoskrzydlowa;
                return false;
            }

            if (ilPret == 0)
            {
                elKonst.BladWzoru = BladRysowaniaWzoru.BladWzoruRozstawPretowWypelnienia;
                return false;
            }

            if (BladWstawieniaWycieciaPodSkrzynkeInstalacyjna())
            {
                elKonst.BladWzoru = BladRysowaniaWzoru.NieprawidloweWycieciePodSkrzynke;
                return false;
            }

            return true;
        }
    }
}
