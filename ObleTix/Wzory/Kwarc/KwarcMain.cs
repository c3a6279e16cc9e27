/*
 * Base and dispatcher for Kwarc patterns: built from XML, it reads the element type, creates the
 * matching pattern and delegates GetElementKonstrukcji to it. Subclasses such as the gate use the
 * parameterless constructor, override GetElementKonstrukcji and call SprawdzPoprawnosc before
 * drawing.
 */
using ObleTix.Konstrukcje;

namespace ObleTix.Wzory.Kwarc
{
    public class KwarcMain : WzorMain, IWzory
    {
        private readonly IWzory m;

        public KwarcMain()
        {
        }

        public KwarcMain(object xml)
        {
            // For any element type not listed, m stays unset.
            var type = ZwrocTypElementuXML(xml);
            switch (type)
            {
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
                default:
                    return;
            }
        }

        public virtual Konstrukcje.ElementKonstrukcji GetElementKonstrukcji()
        {
            return m.GetElementKonstrukcji();
        }

        /// <summary>
        /// Checks run in this order; the first one that fails sets BladWzoru on the element and
        /// returns false, and true means every check passed. A zero bar count is reported as a
        /// bar-spacing error.
        /// </summary>
        protected bool SprawdzPoprawnosc(ref Konstrukcje.ElementKonstrukcji elKonst)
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
