/*
 * Serves both as the base of the pattern classes and as a dispatcher. The XML constructor picks a
 * concrete pattern by element type, stores it in m and forwards GetElementKonstrukcji to it. The
 * concrete patterns shown go through the parameterless constructor, leaving m unset, and override
 * GetElementKonstrukcji instead. SprawdzPoprawnosc holds the shared validation that those
 * overrides run before drawing.
 */
using static ObleTix.Wzory.WzorMain;
using ObleTix.Konstrukcje;

namespace ObleTix.Wzory.SodalitMD3
{

    public class SodalitMD3Main : WzorMain, IWzory
    {
        public SodalitMD3Main()
        {
        }

        public SodalitMD3Main(object xml)
        {
            // Element types other than the four listed leave m null.
            switch (ZwrocTypElementuXML(xml))
            {
                    case TypElementu.Przeslo: m = new Przeslo(xml); break;
                    case TypElementu.Furtka: m = new Furtka(xml); break;
                    case TypElementu.BramaDwuskrzydlowa: m = new BramaDwuskrzydlowa(xml); break;
                    case TypElementu.BramaPrzesuwna: m = new BramaPrzesuwna(xml); break;
            }
        }
        /// <summary>
        /// Runs the checks in order and stops at the first failure, recording its error kind on
        /// elKonst. On false the callers add RysujDoIndywidualnegoOpracowania output and return the
        /// element without drawing the pattern.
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

            // A bar count of zero is rejected. Furtka assigns no count for widths below 900.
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


        private readonly IWzory m;

        public virtual ElementKonstrukcji GetElementKonstrukcji()
        {
            return m.GetElementKonstrukcji();
        }
    }
}
