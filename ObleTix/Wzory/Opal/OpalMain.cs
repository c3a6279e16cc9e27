/*
 * Builds the drawing model for one element of the Opal pattern. The constructor that takes XML
 * reads the element type from it and creates the matching element object, and
 * GetElementKonstrukcji passes the call on to that object. SprawdzPoprawnosc is the shared gate
 * that derived classes can call before drawing; it records the first failed condition in
 * BladWzoru.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using ObleTix.Konstrukcje.Poprzeczki;
using ObleTix.Konstrukcje.Wypelnienie;
using System.Windows;
using System;

namespace ObleTix.Wzory.Opal
{
    public class OpalMain : WzorMain, IWzory
    {
        private readonly IWzory m;

        public double szerPrzestrzenElOzd = 630;
        public double wysPrzestrzenElOzd = 340;

        public OpalMain()
        {
        }

        /// <summary>
        /// Only this overload fills m; the parameterless constructor leaves it unset.
        /// </summary>
        public OpalMain(Object xml)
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
                default:
                    break;
            }
        }
        public virtual ElementKonstrukcji GetElementKonstrukcji()
        {
            return m.GetElementKonstrukcji();
        }


        /// <summary>
        /// The checks run in a fixed order and stop at the first failure, so BladWzoru holds
        /// exactly one reason. A forced error outranks bad dimensions, an arched element (CzyLuk)
        /// is rejected together with invalid dimensions, and a bar count of zero is reported as a
        /// spacing error.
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
