/*
 * Holds the validation shared by the SodalitMD8 patterns, and its XML constructor picks which of
 * four element types to build. Subclasses use the parameterless constructor, so building one never
 * re-enters the dispatch. Each subclass overrides GetElementKonstrukcji, while the base version
 * forwards to the instance stored in m.
 */
using ObleTix.Konstrukcje;
using System.Windows;
using ObleTix.Konstrukcje.Pozostale;

namespace ObleTix.Wzory.SodalitMD8
{
    public class SodalitMD8Main : WzorMain, IWzory
    {
        private readonly IWzory m;

        public SodalitMD8Main()
        {
        }

        public SodalitMD8Main(object xml)
        {
            switch (ZwrocTypElementuXML(xml))
            {
                default:
                    break;
                case TypElementu.Przeslo:
                    m = new Przeslo(xml);
                    break;
                case TypElementu.Furtka:
                    m = new Furtka(xml);
                    break;
                case TypElementu.BramaDwuskrzydlowa:
                    m = new BramaDwuskrzydlowa(xml);
                    break;
                case TypElementu.BramaPrzesuwna:
                    m = new BramaPrzesuwna(xml);
                    break;
            }
        }

        public virtual ElementKonstrukcji GetElementKonstrukcji()
        {
            return m.GetElementKonstrukcji();
        }

        /// <summary>
        /// The checks run in a fixed order and only the first failure is recorded in BladWzoru;
        /// ilPret must already be counted, so the subclasses call this after their constructors
        /// have run.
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
