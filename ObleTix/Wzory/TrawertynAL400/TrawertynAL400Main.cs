/*
 * Serves as the base for the TrawertynAL400 pattern. It holds the profile dimensions and cap
 * heights that subclasses such as Przeslo fill in or read, dispatches an XML description to the
 * builder for its element type, and validates parameters before drawing. Przeslo's constructor
 * chains to the parameterless constructor, so building it from here does not re-enter the
 * dispatch.
 */
using ObleTix.Konstrukcje;
using System;

namespace ObleTix.Wzory.TrawertynAL400
{
    public class TrawertynAL400Main : WzorMain_Malachity, IWzory
    {
        IWzory m;
        protected int szerokoscProfilu;
        /// <summary>
        /// Przeslo sets this to 30 and adds it twice to each fill profile's real length.
        /// </summary>
        protected int wsuniecieProfliWyp;
        protected int odstepSlupaDoPoprzeczkiGornej;
        protected int odstepMiedzyProfilemPierwszymDrugim;

        protected int wysokoscScietejCzesciProfila;
        /// <summary>
        /// This is the parametric end-cap height, and Przeslo passes it to the caps on both posts.
        /// </summary>
        protected double wysZaslepProfilWypel = 1.6;
        protected double wysZaslepProfilOdKlam = 2;
        protected double wysZaslepProfilOdZawias = 2.5;
        public TrawertynAL400Main()
        {

        }
        public TrawertynAL400Main(Object xml)
        {
            // Despite its name, iloscSkrzydel holds the element type read from the XML.
            TypElementu iloscSkrzydel = ZwrocTypElementuXML(xml);

            switch (iloscSkrzydel)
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
        /// Forwards to the builder chosen by the XML constructor. Przeslo overrides this with its
        /// own drawing.
        /// </summary>
        public virtual ElementKonstrukcji GetElementKonstrukcji()
        {
            return m.GetElementKonstrukcji();
        }
        protected Boolean SprawdzPoprawnosc(ref ElementKonstrukcji elKonst)
        {
            if (WymusBladRysowania)
            {
                elKonst.BladWzoru = BladRysowaniaWzoru.WymuszoneZAplikacji;
                return false;
            }
            // Besides bad dimensions, a true CzyLuk is also rejected as invalid input for this
            // pattern.
            if (!CzyPoprawneWymiary() || CzyLuk)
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
            }

            // This check runs only after the dimension and symmetry checks have passed.
            if (BladWstawieniaWycieciaPodSkrzynkeInstalacyjna())
            {

                elKonst.BladWzoru = BladRysowaniaWzoru.NieprawidloweWycieciePodSkrzynke;
                return false;
            }

            return true;
        }

    }
}
