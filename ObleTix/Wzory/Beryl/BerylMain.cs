/*
 * Builds a pattern element from XML. The constructor reads the element type, creates the matching
 * Przeslo, Furtka, BramaDwuskrzydlowa or BramaPrzesuwna object, and keeps it in m.
 * GetElementKonstrukcji then hands the call on to that object. Derived classes share the protected
 * dimension fields and the SprawdzPoprawnosc check.
 */
using ObleTix.Konstrukcje;

namespace ObleTix.Wzory.Beryl
{
    public class BerylMain : WzorMain, IWzory
    {
        private readonly IWzory m;
        protected int szerCeownik;
        protected int wsuniecieProfliWyp;
        protected int HZaluzja;
        protected int przeswitGorny;

        public BerylMain() { }

        /// <summary>
        /// m is assigned only here, and only for these four types; any other type, like the
        /// parameterless constructor, leaves it unset.
        /// </summary>
        public BerylMain(dynamic xml)
        {
            TypElementu type = ZwrocTypElementuXML(xml);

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
                    break;
            }
        }

        public virtual ElementKonstrukcji GetElementKonstrukcji()
        {
            return m.GetElementKonstrukcji();
        }

        /// <summary>
        /// Runs the checks in a fixed order and stops at the first failure, so only that error
        /// reaches BladWzoru. A forced error from WymusBladRysowania outranks every dimension or
        /// layout check, and elKonst is left untouched when all checks pass.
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

            if (BladWstawieniaWycieciaPodSkrzynkeInstalacyjna())
            {
                elKonst.BladWzoru = BladRysowaniaWzoru.NieprawidloweWycieciePodSkrzynke;
                return false;
            }

            return true;
        }
    }
}
