/*
 * Draws a panel-type fence span. The constructor decodes the XML, and each GetElementKonstrukcji
 * call builds a new element, showing the individual-design placeholder if the base check fails and
 * otherwise the shared span-or-wicket drawing with the Przeslo type.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Poprzeczki;

namespace ObleTix.Wzory.Panele
{
    public class Przeslo : PaneleMain
    {
       private ElementKonstrukcji elemPrzeslo;
        public Przeslo(object xml)
        {
            DekodujParametryXMLPanele(xml);
        }

        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemPrzeslo = new ElementKonstrukcji();
            if (!SprawdzPoprawnosc(ref elemPrzeslo))
            {
                elemPrzeslo.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemPrzeslo;
            }
            elemPrzeslo.AddToListaPrymitywow(RysujPrzesloLubFurtkaPanelowe(TypElementu.Przeslo));
            return elemPrzeslo;
        }
    }
}
