/*
 * Reads the element type from the XML description and builds the matching object for a panel,
 * wicket, double-leaf gate or sliding gate, then forwards drawing requests to it. It also supplies
 * a validation routine that a subclass can call before drawing, which stops at the first failed
 * check and records that check's error on the element.
 */
using ObleTix.Konstrukcje;
using System;

namespace ObleTix.Wzory.SodalitMD7
{
    public class SodalitMD7Main : WzorMain, IWzory
    {
        IWzory m;

        public SodalitMD7Main()
        {

        }
        /// <summary>
        /// For a type outside these four cases m is left unset, and GetElementKonstrukcji depends
        /// on one of the cases having matched.
        /// </summary>
        public SodalitMD7Main(Object xml)
        {
            TypElementu typElement = ZwrocTypElementuXML(xml);

            switch (typElement)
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
        /// Virtual so that a subclass can draw itself instead of forwarding to m.
        /// </summary>
        public virtual ElementKonstrukcji GetElementKonstrukcji()
        {
            return m.GetElementKonstrukcji();
        }
        /// <summary>
        /// Checks run in a fixed order. The first one that fails stores its error in
        /// elKonst.BladWzoru and returns false, so the later checks are not evaluated.
        /// </summary>
        protected Boolean SprawdzPoprawnosc(ref ElementKonstrukcji elKonst)
        {

            if (WymusBladRysowania)
            {
                elKonst.BladWzoru = BladRysowaniaWzoru.WymuszoneZAplikacji;
                return false;
            }
            if (!CzyPoprawneWymiary() )
            {
                elKonst.BladWzoru = BladRysowaniaWzoru.NieprawidloweParametryWejsciowe;
                return false;
            }

            if (!CzyBramaDwuskrzydlowaSymetryczna())//wszytskie typy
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
