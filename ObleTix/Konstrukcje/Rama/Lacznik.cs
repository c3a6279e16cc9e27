/*
 * Builds an L-shaped connector outline 80 wide and 85 tall, with the step at (45, 50). When
 * CzyPrawe is set, the outline is mirrored, and it is then moved to pktWstawienia.
 */
using ObleTix.Rysunek;
using System.Collections.Generic;
using System.Windows;

namespace ObleTix.Konstrukcje.Rama
{
    class Lacznik : ElementKonstrukcji
    {
        protected List<ObiektRysunku> lista = new List<ObiektRysunku>();
        public Point pktWstawienia { get; set; }

        public bool CzyPrawe { get; set; }

        /// <summary>
        /// Every call hands back the same list instance, so a list a caller got earlier changes
        /// when this method is called again.
        /// </summary>
        public override List<ObiektRysunku> GetListaPrymitywow()
        {
            // Each call rebuilds the same field list.
            lista.Clear();
            lista.AddRange(LacznikLewyMalachitPrzeslo());
            return lista;
        }
        private List<ObiektRysunku> LacznikLewyMalachitPrzeslo ()
        {
            Ksztalt ksztalt = new Ksztalt(true,false,2);
            ksztalt.DodajDoObwiedni(new Linia(new Point(0,0),new Point(80,0), false));
            ksztalt.DodajDoObwiedni(new Linia(new Point(80, 0), new Point(80, 50), false));
            ksztalt.DodajDoObwiedni(new Linia(new Point(80, 50), new Point(45, 50), false));
            ksztalt.DodajDoObwiedni(new Linia(new Point(45, 50), new Point(45, 85), false));
            ksztalt.DodajDoObwiedni(new Linia(new Point(45, 85), new Point(0, 85), false));
            ksztalt.DodajDoObwiedni(new Linia(new Point(0, 85), new Point(0, 0), false));
            ksztalt.NazwaWarstwyDXF = "PROFILE";
            // The mirroring runs on the local outline before the translation, so the shape is
            // flipped about its own origin and not about the insertion point.
            if (CzyPrawe)
            {
                ksztalt.OdbicieLustrzaneWzdluzOsiY();
            }
            ksztalt.TranslacjaOWektor(pktWstawienia.X, pktWstawienia.Y);
            return new List<ObiektRysunku>() { ksztalt };
        }
    }
}
