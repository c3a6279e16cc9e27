/*
 * Picks a concrete gate or panel pattern from the element type read from XML and forwards drawing
 * requests to it. It also holds the shared validation that pattern classes run before drawing.
 */
using netDxf.Entities;
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Modulowe;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Pozostale;


namespace ObleTix.Wzory.MOF2F
{
    public class MOF2FMain : WzorMain_Modulowe, IWzory
    {
        /// <summary>
        /// Set only by the XML constructor. If the XML type matches none of the cases, it stays
        /// null.
        /// </summary>
        private readonly IWzory m;


        /// <summary>
        /// Used by the pattern classes themselves, so building one of them does not trigger another
        /// dispatch. This is why they override GetElementKonstrukcji instead of relying on m.
        /// </summary>
        public MOF2FMain()
        {
        }

        public MOF2FMain(object xml)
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
            }
        }

        public virtual ElementKonstrukcji GetElementKonstrukcji()
        {
            return m.GetElementKonstrukcji();
        }

        /// <summary>
        /// metoda sprawdza poprawność wymiarów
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

            if(!CzyBramaDwuskrzydlowaSymetryczna())
            {
                elKonst.BladWzoru = BladRysowaniaWzoru.BramaAsymertycznaLubJednoskrzydlowa;
                return false;
            }

            // A missing infill bar count is tolerated only for a Przeslo that draws just its upper
            // module. Any other pattern with ilPret of zero or less is rejected.
            if (ilPret <= 0)
            {
                if (GetType() != typeof(Przeslo) || (GetType() == typeof(Przeslo) && !CzyRysowacTylkoModulGorny()))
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
