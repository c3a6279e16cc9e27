/*
 * Entry point for the Rubin1 pattern. The XML constructor reads the element type, creates the
 * matching element class and forwards GetElementKonstrukcji to it. Derived element classes use the
 * parameterless constructor, call SprawdzPoprawnosc before drawing, and can place a decorative
 * element from a reference span height.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Poprzeczki;
using System;

namespace ObleTix.Wzory.Rubin1
{
    public class Rubin1Main : WzorMain, IWzory
    {
        private readonly IWzory m;
        public Rubin1Main()
        {
        }
        public Rubin1Main(Object xml)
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
        /// The checks stop at the first failure, in this order: forced error, dimensions, symmetry
        /// of a double-leaf gate, zero bar count, box cut-out. Arched elements are accepted here.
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

        /// <summary>
        /// Half the gap between the crossbar and a point 100 from the bottom. For example, height
        /// 1500 gives (1500 - 150 - 100) / 2 = 625, and height 2000 gives (2000 - 250 - 100) / 2 =
        /// 825.
        /// </summary>
        private double PolozenieOzdobnegoDlaPrzesla(double HPrzesla)
        {
            var polKraw = HPrzesla;
            var wysPoprzeczki = HPrzesla <= 1700 ? 150 : 250;
            const double odleglOdSS = 100;
            return (polKraw - wysPoprzeczki - odleglOdSS) / 2;
        }
        /// <summary>
        /// Does nothing when the reference height is 0. Otherwise it measures down from the top
        /// crossbar, lowered by wysLuku when arched.
        /// </summary>
        protected void LiczPolozenieElementuOzdobnego()
        {
            if (wysPrzesloOdniesieniaElementOzdobny != 0)
            {
                var HPrzeslaOgniowej = CzyLuk ? PktWstaw.Y + wysLuku + wysPG : PktWstaw.Y + wysPG;
                YPolozeniaElementuOzdobnego = HPrzeslaOgniowej + PolozenieOzdobnegoDlaPrzesla(wysPrzesloOdniesieniaElementOzdobny);

            }
        }
    }
}
