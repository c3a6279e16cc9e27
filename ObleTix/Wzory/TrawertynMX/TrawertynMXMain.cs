/*
 * Dispatches drawing for this pattern. The XML constructor reads the element type, builds the
 * matching span, wicket, double gate or sliding gate implementation, and GetElementKonstrukcji
 * forwards to it. The class also holds dimensions shared by those implementations and the
 * validation sequence they run before drawing.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using System.Windows;

namespace ObleTix.Wzory.TrawertynMX
{
    public class TrawertynMXMain : WzorMain, IWzory
    {
        /// <summary>
        /// Set only by the XML constructor; for an element type not listed in the switch it stays
        /// null.
        /// </summary>
        readonly IWzory m;
        protected int szerCeownik;
        protected int wsuniecieProfliWyp;
        protected int Hprofile;
        protected int odstepSlupaDoPoprzeczkiGornej;
        /// <summary>
        /// Wysokości przeseł o wym. mniejszych lub równych 630mm są bez profilu.
        /// </summary>
        protected readonly int przestrzenNaProfileWzoru = 220;
        /// <summary>
        /// Height of each thin profile in the gap between the last two strips.
        /// </summary>
        protected readonly int szerProfilWzor = 40;
        protected readonly int rozstawProfilWzor = 25;

        /// <summary>
        /// Przeslo's constructor names no base constructor, so it goes through this empty one and
        /// does not dispatch again.
        /// </summary>
        public TrawertynMXMain() { }

        public TrawertynMXMain(dynamic xml)
        {
            TypElementu xmlTypElementu = ZwrocTypElementuXML(xml);
            switch (xmlTypElementu)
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
                default: break;
            }
        }
        /// <summary>
        /// Przeslo overrides this to draw itself rather than forwarding.
        /// </summary>
        public virtual ElementKonstrukcji GetElementKonstrukcji()
        {
            return m.GetElementKonstrukcji();
        }

        /// <summary>
        /// The checks run in a fixed order, and the first failure sets its error code on the
        /// element and returns false. The ilPret check needs the strip count computed beforehand,
        /// as Przeslo's constructor does.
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
