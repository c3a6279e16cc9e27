/*
 * Shared base for the Szmaragd variants that also dispatches to them. The XML constructor builds
 * the subclass matching the element type read from the XML, and the base GetElementKonstrukcji
 * forwards to it. Subclasses use the parameterless constructor and override that method.
 */
using ObleTix.Wzory.Szmaragd;
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Pozostale;
using System.Windows;


namespace ObleTix.Wzory.Szmaragd
{
    public class SzmaragdMain : WzorMain, IWzory
    {
        /// <summary>
        /// Set only by the XML constructor; for a type with no case below it stays unassigned.
        /// </summary>
        private readonly IWzory m;
        /// <summary>
        /// Group count and bar-run sizes filled in by subclasses such as Przeslo.
        /// </summary>
        protected int ileOzdobnych;
        protected int ilePretowZewnetrznych;
        protected int ilePretowPomiedzy;


        public SzmaragdMain()
        {
        }

        public SzmaragdMain(object xml)
        {
            TypElementu element = ZwrocTypElementuXML(xml);
            switch (element)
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
            }
        }

        public virtual Konstrukcje.ElementKonstrukcji GetElementKonstrukcji()
        {
           return m.GetElementKonstrukcji(); 
        }


        /// <summary>
        /// Checks run in order and stop at the first failure, whose cause is stored in BladWzoru.
        /// The minimum height is 850 when arched and 700 otherwise.
        /// </summary>
        protected bool SprawdzPoprawnosc(ref Konstrukcje.ElementKonstrukcji elKonst)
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
            int YMin = CzyLuk ? 850 : 700;
            if (H < YMin)
            {
                elKonst.BladWzoru = BladRysowaniaWzoru.NieprawidloweParametryWejsciowe;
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
        /// Half of the height left after a 150 top offset (250 above 1700) and a 100 bottom offset;
        /// 1500 gives (1500 - 150 - 100)/2 = 625.
        /// </summary>
        private double PolozenieOzdobnegoDlaPrzesla(double HPrzesla)
        {
            double YBramy = HPrzesla;
            double YPoczatkuOzdobnego = HPrzesla <= 1700 ? 150 : 250;
            double YKoncaOzdobnego = 100;

            return (YBramy - YPoczatkuOzdobnego - YKoncaOzdobnego) / 2;
        }

        protected void LiczPolozenieElementuOzdobnego()
        {
            // A reference height of 0 leaves YPolozeniaElementuOzdobnego unchanged; otherwise the
            // offset is measured from the top rail level, lowered by the arc height when arched.
            if (wysPrzesloOdniesieniaElementOzdobny != 0)
            {
                double YOdniesienia = (CzyLuk ? PktWstaw.Y +wysLuku + wysPG : PktWstaw.Y + wysPG);
                YPolozeniaElementuOzdobnego = YOdniesienia + PolozenieOzdobnegoDlaPrzesla(wysPrzesloOdniesieniaElementOzdobny);
            }
        }

    }
}
