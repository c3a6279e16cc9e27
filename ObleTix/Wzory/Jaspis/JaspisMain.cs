/*
 * Base class for the Jaspis pattern. Its XML constructor chooses the concrete variant from the
 * element type and stores it, and GetElementKonstrukcji forwards to that stored variant. The
 * variants derive from this class, use the parameterless constructor and override
 * GetElementKonstrukcji. The shared helpers check the computed parameters before drawing and set
 * the vertical position of the decorative element.
 */
using ObleTix.Konstrukcje;
using ObleTix.Wzory;
using netDxf.Tables;
using System;
using ObleTix.Konstrukcje.Pozostale;
using System.Windows;

namespace ObleTix.Wzory.Jaspis
{
    public class JaspisMain : WzorMain, IWzory
    {
        /// <summary>
        /// The variant chosen by the XML constructor. It is only assigned there, and the variants
        /// themselves leave it unset.
        /// </summary>
        readonly IWzory wzorJaspisAktualny;


        public JaspisMain()
        {

        }


        /// <summary>
        /// Dispatches on the element type read from the XML. A type outside the four listed cases
        /// leaves the variant unassigned.
        /// </summary>
        public JaspisMain(Object xml)
        {
            switch (ZwrocTypElementuXML(xml))
            {
                case TypElementu.Przeslo:
                    wzorJaspisAktualny = new Przeslo(xml);
                    break;
                case TypElementu.Furtka:
                    wzorJaspisAktualny = new Furtka(xml);
                    break;
                case TypElementu.BramaDwuskrzydlowa:
                    wzorJaspisAktualny = new BramaDwuskrzydlowa(xml);
                    break;
                case TypElementu.BramaPrzesuwna:
                    wzorJaspisAktualny = new BramaPrzesuwna(xml);
                    break;
            }

        }

        public virtual ElementKonstrukcji GetElementKonstrukcji()
        {
            return wzorJaspisAktualny.GetElementKonstrukcji();
        }

        /// <summary>
        /// Runs the checks in a fixed order and stops at the first failure, recording the matching
        /// error code on elKonst. Callers then draw RysujDoIndywidualnegoOpracowania instead of the
        /// pattern.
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
            // A count of zero means the bar layout found no valid spacing.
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
        /// Places the decorative element halfway down the reference span height if one is set,
        /// otherwise halfway down H. For example, H = 1500 gives PktWstaw.Y + 750.
        /// </summary>
        protected void LiczPolozenieElementuOzdobnego()
        {
            if (wysPrzesloOdniesieniaElementOzdobny != 0)
            {
                YPolozeniaElementuOzdobnego = PktWstaw.Y + (wysPrzesloOdniesieniaElementOzdobny) / 2;
            }
            else
            {
                YPolozeniaElementuOzdobnego = PktWstaw.Y + H / 2;
            }
        }

    }
}
