/*
 * Adds nothing to OpalElOzd; its constructor passes the insertion point straight to the base.
 */
using ObleTix.Konstrukcje.Wypelnienie;
using ObleTix.Rysunek;
using System.Windows;

namespace ObleTix.Konstrukcje.Modulowe
{
    public class ElementOzdobnyModul_1:OpalElOzd
    {
        public ElementOzdobnyModul_1(Point pktWstawOzdobny)
            : base(pktWstawOzdobny)
        { }
    }
}
