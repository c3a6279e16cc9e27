using ObleTix.Konstrukcje;

namespace ObleTix.Wzory.Malachit60
{
    /// <summary>
    /// Klasa Main dla wzor√≥w Mala60 (palisady Malachit60)
    /// </summary>
    public class Malachit60Main : WzorMain_Malachity, IWzory
    {
        private readonly IWzory m = null;

        protected int szerCeownik;
        protected int wsuniecieProfliWyp;

        /// <summary>
        /// Konstruktor dla wz√≥r√≥w palisad Malachit 60 stalowych
        /// </summary>
        /// <param name="xml">XML wzoru</param>
        public Malachit60Main(object xml)
        {
            // The type read from the XML picks the concrete pattern. An unknown type leaves m
            // null, and GetElementKonstrukcji on that object then has nothing to call.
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

        /// <summary>
        /// Konstruktor u≈ºywany przez klasy dziedziczƒÖce
        /// </summary>
        public Malachit60Main()
        { }

        /// <summary>
        /// Used only by objects built through the XML constructor; derived patterns override it.
        /// </summary>
        public virtual ElementKonstrukcji GetElementKonstrukcji()
        {
            return m.GetElementKonstrukcji();
        }

        /// <summary>
        /// Sprawdza poprawno≈õƒá danych wej≈õciowych
        /// </summary>
        /// <param name="elKonst">referencja do elementu</param>
        /// <returns>true je≈ºeli element jest prawid≈Çowy, false je≈ºeli nie</returns>
        protected bool SprawdzPoprawnosc(ref ElementKonstrukcji elKonst)
        {
            //czy rysowanie tego wzoru zosta≈Çy wymuszone z zewnƒÖtrz
            if (WymusBladRysowania)
            {
                // The checks run in order and the first failure sets the error code shown.
                elKonst.BladWzoru = BladRysowaniaWzoru.WymuszoneZAplikacji;
                return false;
            }

            if (!CzyPoprawneWymiary() || CzyLuk)
            {
                elKonst.BladWzoru = BladRysowaniaWzoru.NieprawidloweParametryWejsciowe;
                return false;
            }

            if (!CzyBramaDwuskrzydlowaSymetryczna())
            {
                elKonst.BladWzoru = BladRysowaniaWzoru.BramaAsymertycznaLubJednoskrzydlowa;
                return false;
            }

            // A bad bar spacing records an error but does not stop drawing, so later checks can
            // still replace the code and the method can still return true.
            if (ilPret == 0)
            {
                elKonst.BladWzoru = BladRysowaniaWzoru.BladWzoruRozstawPretowWypelnienia;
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
