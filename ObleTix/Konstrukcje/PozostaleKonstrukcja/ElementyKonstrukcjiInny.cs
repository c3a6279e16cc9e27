/*
 * Empty subclass of ElementKonstrukcji that the drawable elements derive from.
 */
using ObleTix.Rysunek;

namespace ObleTix.Konstrukcje.PozostaleKonstrukcja
{
    public class ElementyKonstrukcjiInny : ElementKonstrukcji
    {
    }
}
