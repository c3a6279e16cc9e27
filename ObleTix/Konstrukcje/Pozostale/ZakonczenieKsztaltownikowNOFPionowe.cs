/*
 * Draws a vertical section end as a triangle of configurable width and height, rebuilt from the
 * current property values on every request.
 */
using System.Collections.Generic;
using System.Windows;
using ObleTix.Rysunek;

namespace ObleTix.Konstrukcje.Pozostale
{
    public class ZakonczenieKsztaltownikowNOFPionowe : PozostaleMain
    {
        public Point pktWstawienia { get; set; }

        public double SzerokoscZakonczenia { get; set; }

        public double WysokoscZakonczenia { get; set; }

        protected List<ObiektRysunku> lista = new List<ObiektRysunku>();

        public override List<ObiektRysunku> GetListaPrymitywow()
        {
            // Each call refills the same list.
            lista.Clear();
            lista.AddRange(Zakonczenie());
            return lista;
        }

        private List<ObiektRysunku> Zakonczenie()
        {
            var Obrys = new Ksztalt(true, false, 2);
            // The base spans ±width/2 at y = 0 and the apex sits at the given height; with width
            // 40 and height 15 the base runs from -20 to 20. Unset properties stay 0 and give a
            // degenerate triangle at the insertion point.
            Obrys.DodajDoObwiedni(new Linia(new Point(SzerokoscZakonczenia / 2d, 0), new Point(0, WysokoscZakonczenia)));
            Obrys.DodajDoObwiedni(
                new Linia(new Point(0, WysokoscZakonczenia), new Point(-SzerokoscZakonczenia / 2d, 0)));
            Obrys.DodajDoObwiedni(
                new Linia(new Point(-SzerokoscZakonczenia / 2d, 0), new Point(SzerokoscZakonczenia / 2d, 0)));

            // The mirror comes before the shift, so the insertion point itself is not reflected.
            Obrys.OdbicieLustrzaneWzdluzOsiX();
            Obrys.TranslacjaOWektor(pktWstawienia.X, pktWstawienia.Y);

            return new List<ObiektRysunku>() { Obrys };
        }
    }
}
