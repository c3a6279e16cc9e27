/*
 * Base for the universal-system patterns and, through its XML constructor, a dispatcher. It reads
 * the element type from the XML, builds the matching pattern and forwards GetElementKonstrukcji to
 * it. BramaDwuskrzydlowa instead chains to the parameterless constructor, overrides
 * GetElementKonstrukcji and calls SprawdzPoprawnosc before drawing.
 */
using ObleTix.Konstrukcje;
using System.Windows;

namespace ObleTix.Wzory.SystemUniwersalny
{
    public class SystemUniwersalnyMain : WzorMain, IWzory
    {
        /// <summary>
        /// Set only by the XML constructor. It stays unset for an unlisted element type and in
        /// subclass instances.
        /// </summary>
        private readonly IWzory m;

        /// <summary>
        /// For subclasses. Chaining to the XML constructor instead would build another pattern of
        /// the same type and recurse.
        /// </summary>
        public SystemUniwersalnyMain()
        {
        }
        public SystemUniwersalnyMain(object xml)
        {
            TypElementu typElementu = ZwrocTypElementuXML(xml);
            switch (typElementu)
            {
                case (TypElementu.Przeslo):
                    m = new Przeslo(xml);
                    break;
                case (TypElementu.Furtka):
                    m = new Furtka(xml);
                    break;
                case (TypElementu.BramaDwuskrzydlowa):
                    m = new BramaDwuskrzydlowa(xml);
                    break;
                case (TypElementu.BramaPrzesuwna):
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
        /// The checks run in the order shown, and the first failure stores its error in BladWzoru
        /// and returns false. A bar count of zero counts as a bar-spacing error.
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
        protected void UstawProfilWypelnienia()
        {
            szerProfilWyp = 21.21;
        }
    }
}
