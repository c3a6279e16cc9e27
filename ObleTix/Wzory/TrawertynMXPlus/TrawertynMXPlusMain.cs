/*
 * Base and dispatcher for the TrawertynMXPlus patterns, built like the universal system's. The XML
 * constructor picks a pattern by element type and forwards GetElementKonstrukcji to it. It also
 * holds pattern dimensions for subclasses and a validation that rejects arched designs.
 */
using System.Windows;
using ObleTix.Konstrukcje;

namespace ObleTix.Wzory.TrawertynMXPlus
{
    public class TrawertynMXPlusMain : WzorMain, IWzory
    {
        private readonly IWzory m;
        /// <summary>
        /// Fixed pattern dimensions shared with subclasses. The readonly ones cannot change after
        /// construction, while szerTasmy and szerTasmyRys can be reassigned.
        /// </summary>
        protected double szerTasmy = 30d;
        protected double szerTasmyRys = 190d;
        protected readonly int przestrzenNaProfileWzoru = 220;
        protected readonly int szerProfilWzor = 40;
        protected readonly int rozstawProfilWzor = 25;
        /// <summary>
        /// These are not assigned in this class, so they read zero until a subclass sets them.
        /// </summary>
        protected int szerCeownik;
        protected int wsuniecieProfliWyp;
        protected int Hprofile;
        protected int odstepSlupaDoPoprzeczkiGornej;

        public TrawertynMXPlusMain()
        {

        }
        public TrawertynMXPlusMain(object xml)
        {
            // Any element type not listed leaves m unset, so only these four can be drawn through
            // this wrapper.
            TypElementu typElementu = ZwrocTypElementuXML(xml);
            switch (typElementu)
            {
                case (TypElementu.Przeslo):
                    m = new Przeslo(xml);
                    break;
                case (TypElementu.Furtka):
                    m = new Furtka(xml);
                    break;
                case (TypElementu.BramaDwuskrzydlowa):
                    m = new BramaDwuskrzydlowa(xml);
                    break;
                case (TypElementu.BramaPrzesuwna):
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
        protected bool SprawdzPoprawnosc(ref ElementKonstrukcji elKonst)
        {
            if (WymusBladRysowania)
            {
                elKonst.BladWzoru = BladRysowaniaWzoru.WymuszoneZAplikacji;
                return false;
            }
            // Unlike the universal system, an arch (CzyLuk) is reported as invalid input
            // parameters rather than drawn.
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
            // Zero bars fails the pattern even when the dimensions passed.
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
