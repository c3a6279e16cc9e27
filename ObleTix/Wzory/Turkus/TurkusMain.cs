/*
 * Decides which gate or panel variant draws a given XML element and passes drawing requests on to
 * it. It also holds the fields and the validity check shared by those variants. The XML
 * constructor reads the element type and creates the matching variant, and GetElementKonstrukcji
 * passes the call to that variant. The variants override GetElementKonstrukcji themselves and call
 * SprawdzPoprawnosc before drawing.
 */
using ObleTix.Konstrukcje;

namespace ObleTix.Wzory.Turkus
{
    public class TurkusMain : WzorMain, IWzory
    {
        /// <summary>
        /// Assigned only for the four element types listed in the switch below; any other type
        /// leaves it null.
        /// </summary>
        private readonly IWzory m;
        /// <summary>
        /// Set by each variant, e.g. Przeslo uses H minus two frame depths.
        /// </summary>
        protected double wysWypelnienia;
        protected string ProfilRamy = "";
        protected double szerokoscPrzestrzeniNaZamek = 105;
        /// <summary>
        /// Used by variants, which read their own XML instead of dispatching.
        /// </summary>
        public TurkusMain()
        {
        }

        public TurkusMain(object xml)
        {
            var typElementu = ZwrocTypElementuXML(xml);
            switch (typElementu)
            {
                case TypElementu.Przeslo:
                    {
                        m = new Przeslo(xml);
                        break;
                    }
                case TypElementu.Furtka:
                    {
                        m = new Furtka(xml);
                        break;
                    }
                case TypElementu.BramaDwuskrzydlowa:
                    {
                        m = new BramaDwuskrzydlowa(xml);
                        break;
                    }
                case TypElementu.BramaPrzesuwna:
                    {
                        m = new BramaPrzesuwna(xml);
                        break;
                    }
            }

        }

        public virtual ElementKonstrukcji GetElementKonstrukcji()
        {
            return m.GetElementKonstrukcji();
        }

        /// <summary>
        /// The checks run in a fixed order, and only the first failure is recorded in BladWzoru. A
        /// forced error takes priority over bad dimensions and other input errors.
        /// </summary>
        protected bool SprawdzPoprawnosc(ref ElementKonstrukcji elKonst)
        {

            if (WymusBladRysowania)
            {
                elKonst.BladWzoru = BladRysowaniaWzoru.WymuszoneZAplikacji;
                return false;
            }
            else if (!CzyPoprawneWymiary() || CzyLuk)
            {
                elKonst.BladWzoru = BladRysowaniaWzoru.NieprawidloweParametryWejsciowe;
                return false;
            }
            else if (!CzyBramaDwuskrzydlowaSymetryczna())
            {
                elKonst.BladWzoru = BladRysowaniaWzoru.BramaAsymertycznaLubJednoskrzydlowa;
                return false;
            }
            else if (ilPret == 0)
            {
                elKonst.BladWzoru = BladRysowaniaWzoru.BladWzoruRozstawPretowWypelnienia;
                return false;
            }
            else if (BladWstawieniaWycieciaPodSkrzynkeInstalacyjna())
            {
                elKonst.BladWzoru = BladRysowaniaWzoru.NieprawidloweWycieciePodSkrzynke;
                return false;
            }
            return true;
        }

    }
}
