using System.Collections.Generic;
using System.Windows;
using ObleTix.Rysunek;

namespace ObleTix.Konstrukcje.Pozostale
{
    /// <summary>
    /// Wycięcie pod skrzynkę instalacyjną: a rectangle WyciecieSzerokosc wide and WyciecieWysokosc
    /// high whose lower left corner is pktWstawienia (the bottom edge of the panel). A cut-out of
    /// zero width or height draws nothing.
    /// </summary>
    public class SkrzynkaWyciecie : PozostaleMain
    {
        public Point pktWstawienia { get; set; }

        public double WyciecieSzerokosc { get; set; }

        public double WyciecieWysokosc { get; set; }

        public override List<ObiektRysunku> GetListaPrymitywow()
        {
            if (WyciecieSzerokosc == 0 || WyciecieWysokosc == 0)
            {
                return new List<ObiektRysunku>();
            }

            double x1 = pktWstawienia.X;
            double x2 = pktWstawienia.X + WyciecieSzerokosc;
            double yDol = pktWstawienia.Y;
            double yGora = pktWstawienia.Y - WyciecieWysokosc;

            // Only the outline is drawn: the cut-out is an opening, not material.
            var Obrys = new Ksztalt(false) { NazwaWarstwyDXF = "0" };
            Obrys.DodajDoObwiedni(new Linia(new Point(x1, yDol), new Point(x1, yGora), false));
            Obrys.DodajDoObwiedni(new Linia(new Point(x1, yGora), new Point(x2, yGora), false));
            Obrys.DodajDoObwiedni(new Linia(new Point(x2, yGora), new Point(x2, yDol), false));
            Obrys.DodajDoObwiedni(new Linia(new Point(x2, yDol), new Point(x1, yDol), false));

            return new List<ObiektRysunku>() { Obrys };
        }
    }
}
