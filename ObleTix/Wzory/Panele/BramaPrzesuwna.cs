/*
 * Draws a panel-type sliding gate after the base check passes, placing it according to the opening
 * direction and the drive type.
 */
using ObleTix.Konstrukcje;
using ObleTix.Konstrukcje.Poprzeczki;
using System.Windows;

namespace ObleTix.Wzory.Panele
{
    public class BramaPrzesuwna : PaneleMain
    {
        private ElementKonstrukcji elemBP;
        public BramaPrzesuwna(object xml)
        {
            DekodujParametryXMLPanele(xml);
        }

       
        public override ElementKonstrukcji GetElementKonstrukcji()
        {
            elemBP = new ElementKonstrukcji();
            if (!SprawdzPoprawnosc(ref elemBP))
            {
                elemBP.AddToListaPrymitywow(RysujDoIndywidualnegoOpracowania());
                return elemBP;
            }
            // Ln is the full gate length; it is stored on the object before the start point is
            // derived from it.
            Ln = PoliczCalkowitaDlugoscBramyPrzesuwnej(false, "");
            Point pktStartBramy = new Point(0, 0);
            // For direction P the drawing starts at the insertion point, moved 20 to the right
            // when the gate is driven by hand.
            if (kierunekOtwieraniaBP == KierunekOtwieraniaBP.P)
            {
                pktStartBramy = new Point(PktWstaw.X, PktWstaw.Y);
                if (NapedBramy == RodzajNapeduBramy.Reczna)
                {
                    pktStartBramy = new Point(PktWstaw.X + 20, PktWstaw.Y);
                }
            }
            else
            {
                // Ln - (Ln - L) reduces to L, so the start lies L to the right of the insertion
                // point. For example, L = 4000 and Ln = 6000 give X + 6000 - 2000 = X + 4000.
                pktStartBramy = new Point(PktWstaw.X + Ln - (Ln - L), PktWstaw.Y);
            }
            elemBP.AddToListaPrymitywow(RysujBramaPrzesuwnaPanelowa(pktStartBramy));
            return elemBP;
        }
    }
}
