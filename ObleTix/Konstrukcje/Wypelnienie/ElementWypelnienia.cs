/*
 * Empty subclass of ElementKonstrukcji that Falbana derives from; it adds no members.
 */
using ObleTix.Konstrukcje.Poprzeczki;
namespace ObleTix.Konstrukcje.Wypelnienie
{
    public class ElementWypelnienia : ElementKonstrukcji
    {

        public ElementWypelnienia()
        {
  
        }

    }
}
