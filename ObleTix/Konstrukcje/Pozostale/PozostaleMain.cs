/*
 * Common base for miscellaneous elements; GetElementKonstrukcji returns null unless overridden.
 */
using ObleTix.Rysunek;

namespace ObleTix.Konstrukcje.Pozostale
{
    public class PozostaleMain : ElementKonstrukcji, IPozostaleMain
    {
        public virtual ElementKonstrukcji GetElementKonstrukcji()
        {
            return null;
        }
    }
}
