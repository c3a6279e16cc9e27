
/*
 * Serves as both the shared base of the SodalitMD4 elements and a dispatcher. The XML constructor
 * picks the concrete element by its type and forwards GetElementKonstrukcji to it. Subclasses use
 * the empty constructor, override that method and call SprawdzPoprawnosc before drawing.
 */
namespace ObleTix.Wzory.SodalitMD4
{
    public class SodalitMD4Main : WzorMain, IWzory
    {
        /// <summary>
        /// Stays null when the XML type is none of the four handled, and GetElementKonstrukcji
        /// would then throw a NullReferenceException.
        /// </summary>
        private readonly IWzory m;

        public SodalitMD4Main() { }

        public SodalitMD4Main(object xml)
        {
            switch (ZwrocTypElementuXML(xml))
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
            }
        }

        public virtual Konstrukcje.ElementKonstrukcji GetElementKonstrukcji()
        {
            return m.GetElementKonstrukcji();
        }


        /// <summary>
        /// Checks run in a fixed order, and the first failure sets BladWzoru and returns false. A
        /// zero bar count is rejected here, so subclasses must compute their counts in the
        /// constructor before drawing.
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
