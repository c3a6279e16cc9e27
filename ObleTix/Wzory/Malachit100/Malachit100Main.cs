/*
 * Builds one Malachit 100 element from XML by picking the construction class that matches its
 * element type and forwarding GetElementKonstrukcji to it. SprawdzPoprawnosc checks the shared
 * inputs in a fixed order and records the failure reason in the element's BladWzoru.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;

namespace ObleTix.Wzory.Malachit100
{
    public class Malachit100Main : WzorMain_Malachity, IWzory
    {
        /// <summary>
        /// Holds the type-specific element that GetElementKonstrukcji delegates to; only the XML
        /// constructor assigns it.
        /// </summary>
        private readonly IWzory m;

        public Malachit100Main()
        {



        }

        public Malachit100Main(object xml)
        {
            // Each recognised type assigns m and returns; any other type leaves m null.
            switch (ZwrocTypElementuXML(xml))
            {
                case TypElementu.Przeslo:
                    m = new Przeslo(xml);
                    return;
                case TypElementu.Furtka:
                    m = new Furtka(xml);
                    return;
                case TypElementu.BramaDwuskrzydlowa:
                    m = new BramaDwuskrzydlowa(xml);
                    return;
                case TypElementu.BramaPrzesuwna:
                    m = new BramaPrzesuwna(xml);
                    return;
            }

        }

        public virtual ElementKonstrukcji GetElementKonstrukcji()
        {
            return m.GetElementKonstrukcji();
        }


        // Wspólne zmienne dla składowych Malachit 100
        protected int szerCeownik;
        protected int wsuniecieProfliWyp;
        protected int odstepSlupaDoPoprzeczkiGornej;

        /// <summary>
        /// Returns false at the first failing check, with BladWzoru set to that reason, so a forced
        /// error outranks dimension, symmetry and cut-out errors.
        /// </summary>
        protected bool SprawdzPoprawnosc(ref ElementKonstrukcji elKonst)
        {
            if (WymusBladRysowania)
            {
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

            // This check sets the error without returning, so a later cut-out error replaces it;
            // otherwise the method still returns true.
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
