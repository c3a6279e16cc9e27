/*
 * Base class for this pattern. Built from XML, it picks a concrete element by type and forwards
 * GetElementKonstrukcji to it. Subclasses such as Furtka use the parameterless constructor and
 * override GetElementKonstrukcji themselves. It also supplies the shared profile fields, the cap
 * heights and the ordered validation in SprawdzPoprawnosc.
 */
using System.Windows;
using ObleTix.Konstrukcje;

namespace ObleTix.Wzory.TrawertynAL200
{
    public class TrawertynAL200Main : WzorMain_Malachity, IWzory
    {
        /// <summary>
        /// Delegate built by the XML constructor; it stays unassigned for any element type outside
        /// the four handled cases.
        /// </summary>
        private readonly IWzory m;
        protected int szerokoscProfilu; 
        protected int wsuniecieProfliWyp;
        protected int odstepSlupaDoPoprzeczkiGornej; 
        protected int odstepMiedzyProfilemPierwszymDrugim;
        protected int wysokoscScietejCzesciProfila;

        /// <summary>
        /// Cap heights used for the inner infill profiles, the lock-side frame profile and the
        /// hinge-side frame profile.
        /// </summary>
        protected double wysZaslepProfilWypel = 1.6;
        protected double wysZaslepProfilOdKlam = 2;
        protected double wysZaslepProfilOdZawias = 2.5;


        /// <summary>
        /// Subclass constructors without an explicit base call chain here, so no second pattern
        /// object is built.
        /// </summary>
        public TrawertynAL200Main()
        {
        }

        public TrawertynAL200Main(object xml)
        {
            var typ = ZwrocTypElementuXML(xml);
            switch (typ)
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

        public virtual Konstrukcje.ElementKonstrukcji GetElementKonstrukcji()
        {
            return m.GetElementKonstrukcji();
        }

        /// <summary>
        /// Checks run in order and the first failing one sets the error and returns false. A zero
        /// ilPret only records its error and keeps going, so it returns true unless the later
        /// cut-out check fails and overwrites that code.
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
                elKonst.BladWzoru = BladRysowaniaWzoru.BladWzoruRozstawPretowWypelnienia;

            if (BladWstawieniaWycieciaPodSkrzynkeInstalacyjna())
            {
                elKonst.BladWzoru = BladRysowaniaWzoru.NieprawidloweWycieciePodSkrzynke;
                return false;
            }

            return true;
        }
    }
}
