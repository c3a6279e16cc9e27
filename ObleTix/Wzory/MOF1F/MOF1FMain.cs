/*
 * Serves both as the common base of the MOF1F pattern classes and as a dispatcher. The XML
 * constructor reads the element type, builds the matching subclass into m, and
 * GetElementKonstrukcji forwards to it. The subclasses override GetElementKonstrukcji and share
 * the checks in SprawdzPoprawnosc.
 */
using ObleTix.Konstrukcje;

namespace ObleTix.Wzory.MOF1F
{
    public class MOF1FMain : WzorMain_Modulowe, IWzory
    {
        #region Dziedziczenie
        /// <summary>
        /// Set only by the XML constructor; for an element type not listed in the switch it stays
        /// null.
        /// </summary>
        readonly IWzory m = null;

        /// <summary>
        /// Subclasses such as Furtka chain to this constructor implicitly. Chaining to the XML one
        /// instead would build another subclass instance each time, without end.
        /// </summary>
        public MOF1FMain()
        {

        }
        public MOF1FMain(object xml)
        {
            switch (ZwrocTypElementuXML(xml))
            {
                case TypElementu.Przeslo:
                    {
                        m = new Przeslo(xml);
                    }
                    break;
                case TypElementu.Furtka:
                    {
                        m = new Furtka(xml);
                    }
                    break;
                case TypElementu.BramaDwuskrzydlowa:
                    {
                        m = new BramaDwuskrzydlowa(xml);
                    }
                    break;
                case TypElementu.BramaPrzesuwna:
                    {
                        m = new BramaPrzesuwna(xml);
                    }
                    break;
                default:
                    break;
            }
        }

        public virtual ElementKonstrukcji GetElementKonstrukcji()
        {
            return m.GetElementKonstrukcji();
        }
        #endregion

        protected bool SprawdzPoprawnosc(ref ElementKonstrukcji elKonst)
        {
            // The checks run in a fixed order, and the first failure sets BladWzoru and returns
            // false, so a forced error hides all others.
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

            if (ilPret <= 0)
            {
                // A zero bar count is accepted only when the exact runtime type is Przeslo and
                // only the upper module is drawn.
                if (GetType() != typeof(Przeslo) || !CzyRysowacTylkoModulGorny())
                {
                    elKonst.BladWzoru = BladRysowaniaWzoru.BladWzoruRozstawPretowWypelnienia;
                    return false;
                }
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
