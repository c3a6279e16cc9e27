/*
 * Base of the Rubin2 pattern. The XML constructor reads the element type and builds the matching
 * gate or panel into m, and GetElementKonstrukcji forwards to it unless a subclass overrides it.
 * Subclasses use the parameterless constructor and share the validation chain and the
 * ornament-height helper.
 */
using ObleTix.Konstrukcje;
using System.Windows;

namespace ObleTix.Wzory.Rubin2
{
    public class Rubin2Main : WzorMain, IWzory
    {
        /// <summary>
        /// The concrete pattern chosen by the XML constructor; it stays unset for other element
        /// types and when the parameterless constructor is used.
        /// </summary>
        readonly IWzory m;

        protected double wysPolozeniaElemOzd;
        protected double przestrzenWPionieDoWypelnienia;

        /// <summary>
        /// Subclass constructors chain here implicitly; chaining to the XML constructor instead
        /// would create another subclass inside each one.
        /// </summary>
        public Rubin2Main() { }

        //rubin xml
        public Rubin2Main(object xml)
        {
            TypElementu TE = ZwrocTypElementuXML(xml);
            switch (TE)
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
        /// The checks run in a fixed order, and the first failure sets BladWzoru and returns false.
        /// For example, ilPret = 0 after a failed spacing search gives
        /// BladWzoruRozstawPretowWypelnienia.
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

        private double PolozenieOzdobnegoDlaPrzesla(double HPrzesla)
        {
            return HPrzesla / 2;
        }

        private double PolozenieOzdobnegoDlaBP(double HPrzesla)
        {
            return HPrzesla / 2 - DRamy - odsunYGora;
        }

        /// <summary>
        /// Leaves YPolozeniaElementuOzdobnego untouched when no reference height is set. A
        /// reference of 1500 gives 750, or for BramaPrzesuwna 1500 / 2 - DRamy - odsunYGora, which
        /// is 705 with DRamy = 40 and odsunYGora = 5.
        /// </summary>
        protected void LiczPolozenieElementuOzdobnego()
        {
            if (wysPrzesloOdniesieniaElementOzdobny != 0)
            {
                if (this is BramaPrzesuwna) //oddzielna funkcja dla bp
                {
                    YPolozeniaElementuOzdobnego = PolozenieOzdobnegoDlaBP(wysPrzesloOdniesieniaElementOzdobny);
                }
                else
                {
                    YPolozeniaElementuOzdobnego = PolozenieOzdobnegoDlaPrzesla(wysPrzesloOdniesieniaElementOzdobny);
                }
            }
        }


    }
}
