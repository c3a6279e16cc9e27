/*
 * Shared base for the SodalitMD1 pattern. When built from XML, it reads the element type and
 * delegates drawing to a span, gate, double-leaf gate or sliding gate object. The span and gate
 * classes derive from it, inherit its common fields and call SprawdzPoprawnosc before drawing.
 */
using System.Windows;
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Rama;
using ObleTix.Konstrukcje.Wypelnienie;
using ObleTix.Konstrukcje.Poprzeczki;
using ObleTix.Konstrukcje.PozostaleKonstrukcja;
using ObleTix.Konstrukcje.Pozostale;

namespace ObleTix.Wzory.SodalitMD1
{
    public class SodalitMD1Main : WzorMain, IWzory
    {
        /// <summary>
        /// Set only by the XML constructor; an unrecognised element type leaves it unset.
        /// </summary>
        private readonly IWzory _Wzor;

        /// <summary>
        /// Used by derived classes, whose constructors call it implicitly and which override
        /// GetElementKonstrukcji.
        /// </summary>
        public SodalitMD1Main() { }

        public SodalitMD1Main(object xml)
        {
            TypElementu typElementu = ZwrocTypElementuXML(xml);
            switch (typElementu)
            {
                case TypElementu.Przeslo:
                    _Wzor = new Przeslo(xml);
                    break;
                case TypElementu.Furtka:
                    _Wzor = new Furtka(xml);
                    break;
                case TypElementu.BramaDwuskrzydlowa:
                    _Wzor = new BramaDwuskrzydlowa(xml);
                    break;
                case TypElementu.BramaPrzesuwna:
                    _Wzor = new BramaPrzesuwna(xml);
                    break;
                default:
                    break;
            }
        }

        virtual public ElementKonstrukcji GetElementKonstrukcji()
        {
            return _Wzor.GetElementKonstrukcji();
        }

        /// <summary>
        /// Checks run in a fixed order, and only the first failure is recorded in BladWzoru. ilPret
        /// must already be set by the subclass constructor, since 0 bars counts as an error.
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
    }
}
