/*
 * Draws a panel-type wicket gate. XML parameters are decoded once in the constructor, and each
 * GetElementKonstrukcji call builds a fresh element. It falls back to the individual-design
 * placeholder when the base check fails, and otherwise uses the shared span-or-wicket routine with
 * the Furtka type.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Poprzeczki;

namespace ObleTix.Wzory.Panele
{
    public class Furtka : PaneleMain
    {
        public ElementKonstrukcji elemFurtka;
        public Furtka(object xml)
        {
            DekodujParametryXMLPanele(xml);
        }

        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemFurtka = new ElementKonstrukcji();
            if (!SprawdzPoprawnosc(ref elemFurtka))
            {
                elemFurtka.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemFurtka;
            }
            elemFurtka.AddToListaPrymitywow(RysujPrzesloLubFurtkaPanelowe(TypElementu.Furtka));
            return elemFurtka;
        }
    }
}
