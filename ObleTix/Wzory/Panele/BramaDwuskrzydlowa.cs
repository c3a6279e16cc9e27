/*
 * Draws a panel-type double-leaf gate. The constructor decodes the XML parameters, and each
 * GetElementKonstrukcji call builds a new element, runs the base check and draws either the
 * individual-design placeholder or the gate.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Poprzeczki;

namespace ObleTix.Wzory.Panele
{
    public class BramaDwuskrzydlowa : PaneleMain
    {
        private ElementKonstrukcji elemBD;
        public BramaDwuskrzydlowa(object xml)
        {
            DekodujParametryXMLPanele(xml);
        }

        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemBD = new ElementKonstrukcji();
            if (!SprawdzPoprawnosc(ref elemBD))
            {
                elemBD.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemBD;
            }
            elemBD.AddToListaPrymitywow(RysujBramaDwuskrzydlowaPanelowa());
            return elemBD;
        }
    }
}
