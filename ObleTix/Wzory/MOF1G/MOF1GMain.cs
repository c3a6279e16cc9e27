/*
 * Base class for the variants of this pattern and a dispatcher: the XML constructor reads the
 * element type, creates the matching span, gate or sliding/double gate variant and forwards
 * GetElementKonstrukcji to it. The variants themselves derive from this class, use the
 * parameterless constructor and call SprawdzPoprawnosc, which runs its checks in order and records
 * the first failure on the element.
 */
using ObleTix.Konstrukcje;
using static ObleTix.Konstrukcje.ElementKonstrukcji;

namespace ObleTix.Wzory.MOF1G
{
    public class MOF1GMain : WzorMain_Modulowe, IWzory
    {
        /// <summary>
        /// Variant chosen by the XML constructor; stays null for any element type not in the
        /// switch.
        /// </summary>
        IWzory m = null;

        public MOF1GMain() { }
        public MOF1GMain(object xml)
        {
            switch (ZwrocTypElementuXML(xml))
            {
                case TypElementu.Przeslo: m = new Przeslo(xml); return;
                case TypElementu.Furtka: m = new Furtka(xml); return;
                case TypElementu.BramaDwuskrzydlowa: m = new BramaDwuskrzydlowa(xml); return;
                case TypElementu.BramaPrzesuwna: m = new BramaPrzesuwna(xml); return;
            }
        }


        public virtual ElementKonstrukcji GetElementKonstrukcji()
        {
            return m.GetElementKonstrukcji();
        }

        /// <summary>
        /// Each check sets BladWzoru and returns false at the first failure, so only one error is
        /// reported.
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


            // A span with no profiles is still valid when it draws only the upper module; every
            // other variant fails.
            if (ilPret <= 0)
            {
                if (!(GetType() == typeof(Wzory.MOF1G.Przeslo)))
                {
                    elKonst.BladWzoru = BladRysowaniaWzoru.BladWzoruRozstawPretowWypelnienia;
                    return false;
                }
                else
                {
                    if (GetType() == typeof(Wzory.MOF1G.Przeslo) && !CzyRysowacTylkoModulGorny())
                    {
                        elKonst.BladWzoru = BladRysowaniaWzoru.BladWzoruRozstawPretowWypelnienia;
                        return false;
                    }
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
