/*
 * Chooses the concrete MOF2G element from the type read from XML and forwards drawing requests to
 * it. It also provides the shared validation that subclasses run before drawing.
 */
using ObleTix.Konstrukcje;
using System.Windows;


namespace ObleTix.Wzory.MOF2G
{
    //MOF2G
    public class MOF2GMain : WzorMain_Modulowe, IWzory
    {
        
        /// <summary>
        /// Holds the concrete element picked by the XML constructor; subclasses build through the
        /// parameterless constructor and override GetElementKonstrukcji instead.
        /// </summary>
        private readonly IWzory m;
        public MOF2GMain()
        {
            
        }

        public MOF2GMain(object xml)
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

        public virtual ElementKonstrukcji GetElementKonstrukcji()
        {
            // Delegates to the element chosen in the constructor.
            return m.GetElementKonstrukcji();
        }

        /// <summary>
        /// Checks run in a fixed order; the first failure stores its error on elKonst and returns
        /// false, so only one error is reported.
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
            if (ilPret <= 0)
            {
                // Because && binds tighter than ||, a zero bar count is accepted only for Przeslo
                // when CzyRysowacTylkoModulGorny returns true.
                if (GetType() != typeof(Przeslo) || GetType() == typeof(Przeslo) && !CzyRysowacTylkoModulGorny())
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
