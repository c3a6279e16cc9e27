using System.Collections.Generic;
using System.Windows;
using ObleTix.Rysunek;

namespace ObleTix.Konstrukcje.Pozostale
{
    /// <summary>
    /// Cap on top of a post of the universal system: a plate SzerokoscZakonczenia wide and
    /// WysokoscZakonczenia high, centred on pktWstawienia and standing on it.
    /// </summary>
    public class ZaslepkaUniwersalny : PozostaleMain
    {
        public Point pktWstawienia { get; set; }

        public double SzerokoscZakonczenia { get; set; }

        public double WysokoscZakonczenia { get; set; }

        public override List<ObiektRysunku> GetListaPrymitywow()
        {
            return Zaslepka();
        }

        private List<ObiektRysunku> Zaslepka()
        {
            var Obrys = new Ksztalt(true, false, 2);
            Obrys.DodajDoObwiedni(new Linia(new Point(-SzerokoscZakonczenia / 2d, 0), new Point(SzerokoscZakonczenia / 2d, 0)));
            Obrys.DodajDoObwiedni(new Linia(new Point(SzerokoscZakonczenia / 2d, 0), new Point(SzerokoscZakonczenia / 2d, WysokoscZakonczenia)));
            Obrys.DodajDoObwiedni(new Linia(new Point(SzerokoscZakonczenia / 2d, WysokoscZakonczenia), new Point(-SzerokoscZakonczenia / 2d, WysokoscZakonczenia)));
            Obrys.DodajDoObwiedni(new Linia(new Point(-SzerokoscZakonczenia / 2d, WysokoscZakonczenia), new Point(-SzerokoscZakonczenia / 2d, 0)));

            // Mirrored before the shift, so the cap ends up above the insertion point.
            Obrys.OdbicieLustrzaneWzdluzOsiX();
            Obrys.TranslacjaOWektor(pktWstawienia.X, pktWstawienia.Y);

            return new List<ObiektRysunku>() { Obrys };
        }
    }
}
