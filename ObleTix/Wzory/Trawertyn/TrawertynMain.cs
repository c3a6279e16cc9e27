/*
 * Serves as both the shared base for the Trawertyn span and gate patterns and a dispatcher. The
 * XML constructor picks the concrete pattern from the element type and forwards
 * GetElementKonstrukcji to it, while subclasses use the parameterless constructor and override
 * that method. It also holds dimensions common to the patterns and the ordered validation the
 * subclasses run before drawing.
 */
using netDxf.Entities;
using ObleTix.Konstrukcje;
using System.Windows;
using System.Windows.Media.Media3D;
using static ObleTix.Konstrukcje.Wypelnienie.CeownikWypelnieniaPionowy;
using Point = System.Windows.Point;

namespace ObleTix.Wzory.Trawertyn
{
    public class TrawertynMain : WzorMain, IWzory
    {

        /// <summary>
        /// Set only by the XML constructor; it stays null for element types not listed in the
        /// switch and in subclass instances.
        /// </summary>
        private readonly IWzory m;
        protected int szerCeownik;
        protected int wsuniecieProfliWyp;
        protected int Hprofile;
        protected int odstepSlupaDoPoprzeczkiGornej;

        /// <summary>
        /// Subclass constructors go through this one, so creating a subclass never re-enters the
        /// dispatch switch.
        /// </summary>
        public TrawertynMain() { }
        public TrawertynMain(object xml)
        {
            switch (ZwrocTypElementuXML(xml))
            {
                case TypElementu.Przeslo: m = new Przeslo(xml); break;
                case TypElementu.Furtka: m = new Furtka(xml); break;
                case TypElementu.BramaDwuskrzydlowa: m = new BramaDwuskrzydlowa(xml); break;
                case TypElementu.BramaPrzesuwna: m = new BramaPrzesuwna(xml); break;

                default: break;
            }
        }

        public virtual ElementKonstrukcji GetElementKonstrukcji()
        {
            return m.GetElementKonstrukcji();
        }

        /// <summary>
        /// Checks run in order, and the first failing one sets BladWzoru and returns false, so only
        /// that error is reported; e.g. a forced error hides invalid dimensions. The subclass must
        /// count ilPret before calling, since zero strips is reported as a spacing error.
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
