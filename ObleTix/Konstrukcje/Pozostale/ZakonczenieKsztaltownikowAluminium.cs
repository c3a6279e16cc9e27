using System.Collections.Generic;
using System.Windows;
using ObleTix.Rysunek;

namespace ObleTix.Konstrukcje.Pozostale
{
    /// <summary>
    /// Flat cap closing the top of an aluminium profile: a rectangle SzerokoscZakonczenia wide and
    /// WysokoscZakonczenia high, centred on pktWstawienia and standing on it.
    /// </summary>
    public class ZakonczenieKsztaltownikowAluminium : PozostaleMain
    {
        public Point pktWstawienia { get; set; }

        public double SzerokoscZakonczenia { get; set; }

        public double WysokoscZakonczenia { get; set; }

        public override List<ObiektRysunku> GetListaPrymitywow()
        {
            return Zakonczenie();
        }

        private List<ObiektRysunku> Zakonczenie()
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
