/*
 * Builds a closed rectangular outline and hands it out as drawing primitives. Each class centres a
 * rectangle of the given width on x = 0, running from y = 0 up to a height. It adds the rectangle
 * to the inherited lista, then mirrors and translates every item in lista to the insertion point.
 * AL uses a fixed height of 4, while ALParametryczna takes the height as an argument. Both return
 * lista itself and leave the shortening length to the base class.
 */
using ObleTix.Rysunek;
using System.Collections.Generic;
using System.Windows;

namespace ObleTix.Konstrukcje.Pozostale
{
    public class AL : ZakonczeniePreta, IZakonczeniePreta
    {
        /// <summary>
        /// Expression-bodied, so every read gives 4; the constructor uses it as the rectangle's
        /// height.
        /// </summary>
        public double Wysokosc => 4;
        public bool czySkrocPret => false;

        public double SzerokoscZaslepki;
        public AL(Point pktWstawienia, double szerokoscZaslepki)
            : base(pktWstawienia)
        {

            // Corners are centred on x = 0. For szerokoscZaslepki = 20 and height 4 they are
            // (-10,0), (10,0), (10,4) and (-10,4).
            Point Punkt1 = new Point(-(szerokoscZaslepki / 2), 0);
            Point Punkt2 = new Point((szerokoscZaslepki / 2), 0);
            Point Punkt3 = new Point((szerokoscZaslepki / 2), Wysokosc);
            Point Punkt4 = new Point(-(szerokoscZaslepki / 2), Wysokosc);

            Ksztalt ksztaltZaslepki = new Ksztalt(true);
            // The edges run 1→4→3→2→1, so each edge starts where the previous one ends and the
            // outline closes on its first point.
            ksztaltZaslepki.DodajDoObwiedni(new Linia(Punkt1, Punkt4, false));
            ksztaltZaslepki.DodajDoObwiedni(new Linia(Punkt4, Punkt3, false));
            ksztaltZaslepki.DodajDoObwiedni(new Linia(Punkt3, Punkt2, false));
            ksztaltZaslepki.DodajDoObwiedni(new Linia(Punkt2, Punkt1, false));
            ksztaltZaslepki.NazwaWarstwyDXF = "PROFILE";

            lista.Add(ksztaltZaslepki);
            // Mirroring comes before translation, so the insertion-point offset is applied to the
            // already mirrored geometry and is not itself mirrored.
            foreach (var item in lista)
            {
                item.OdbicieLustrzaneWzdluzOsiX();
                item.TranslacjaOWektor(pktWstawienia.X, pktWstawienia.Y);
            }

        }

        public override List<ObiektRysunku> GetListaPrymitywow()
        {
            // Returns the same list the constructor filled, not a copy, so a caller that edits it
            // changes this object.
            return lista;
        }
        public override double SkrocPretODlugosc()
        {
            return base.SkrocPretODlugosc();
        }
    }

    public class ALParametryczna : ZakonczeniePreta
    {
        public double SzerokoscZaslepki;
        public bool czySkrocPret => false;
        public double Wysokosc = 4;
        /// <summary>
        /// Zaslepka Aluminiowa
        /// </summary>
        /// <param name="szerokoscZaslepki">Szerokosc zaslepki</param>
        public ALParametryczna(Point pktWstawienia, double szerokoscZaslepki, double wysokosc)
            : base(pktWstawienia)
        {

            // Same rectangle as in AL, but the top edge sits at the wysokosc argument instead of
            // at 4.
            Point Punkt1 = new Point(-(szerokoscZaslepki / 2), 0);
            Point Punkt2 = new Point((szerokoscZaslepki / 2), 0);
            Point Punkt3 = new Point((szerokoscZaslepki / 2), wysokosc);
            Point Punkt4 = new Point(-(szerokoscZaslepki / 2), wysokosc);

            Ksztalt ksztaltZaslepki = new Ksztalt(true);
            ksztaltZaslepki.DodajDoObwiedni(new Linia(Punkt1, Punkt4, false));
            ksztaltZaslepki.DodajDoObwiedni(new Linia(Punkt4, Punkt3, false));
            ksztaltZaslepki.DodajDoObwiedni(new Linia(Punkt3, Punkt2, false));
            ksztaltZaslepki.DodajDoObwiedni(new Linia(Punkt2, Punkt1, false));
            ksztaltZaslepki.NazwaWarstwyDXF = "PROFILE";

            lista.Add(ksztaltZaslepki);
            foreach (var item in lista)
            {
                item.OdbicieLustrzaneWzdluzOsiX();
                item.TranslacjaOWektor(pktWstawienia.X, pktWstawienia.Y);
            }
        }

        public override List<ObiektRysunku> GetListaPrymitywow()
        {
            return lista;
        }
        public override double SkrocPretODlugosc()
        {
            return base.SkrocPretODlugosc();
        }
    }
}
