/*
 * Shared base for the Onyks patterns: it holds the pair-gap fields the subclasses tune, the
 * validation step and the pitch formula. Its XML constructor reads the element type, builds the
 * matching pattern and keeps it in m. The base GetElementKonstrukcji forwards to m. Furtka and
 * Przeslo use the parameterless constructor and override GetElementKonstrukcji.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Poprzeczki;

namespace ObleTix.Wzory.Onyks
{
    public class OnyksMain : WzorMain, IWzory
    {
        /// <summary>
        /// Assigned only by the XML constructor.
        /// </summary>
        private readonly IWzory m;

        protected double rozstawMaly;
        protected double rozstawDuzy;
        protected int iloscParPretow;
        protected double szerParyPretow = 77;
        public OnyksMain() { }

        public OnyksMain(object xml)
        {
            TypElementu typElementu = ZwrocTypElementuXML(xml);

            switch (typElementu)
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
        /// Checks run in a fixed order, and the first failure writes its error into elKonst and
        /// returns false, so only one error is recorded. A bar count of 0 from the spacing step is
        /// one of these failures.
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
        /// <summary>
        /// Pair pitch is the small gap plus the large gap, e.g. 62 + 108 = 170.
        /// </summary>
        protected double PoliczRozstawMiedzyParami(double malyRozstaw, double duzyRozstaw)
        {
            return malyRozstaw + duzyRozstaw;
        }
    }
}
