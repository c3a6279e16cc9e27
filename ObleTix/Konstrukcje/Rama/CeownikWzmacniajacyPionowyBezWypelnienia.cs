/*
 * Draws a vertical profile as the outline of a rectangle made of four dashed lines, with no fill.
 * WyznaczPktCharakterystyczne sets the corner points and must run before they are read.
 */
using ObleTix.Rysunek;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace ObleTix.Konstrukcje.Rama
{
    class CeownikWzmacniajacyPionowyBezWypelnienia : ProfilRamyPionowy
    {
        protected override List<ObiektRysunku> RysujProfilPionowy()
        {
            WyznaczPktCharakterystyczne();
            List<ObiektRysunku> lista = new List<ObiektRysunku>();

            // The pattern 20, 10 alternates dash and gap lengths, and all four edges share this
            // one collection.
            DoubleCollection linieBrunatne = new DoubleCollection() { 20, 10 };
            lista.Add(new Linia(LDol, LGora, linieBrunatne));
            lista.Add(new Linia(LGora, PGora,linieBrunatne));
            lista.Add(new Linia(PGora, PDol, linieBrunatne));
            lista.Add(new Linia(PDol, LDol,linieBrunatne));


            return lista;
        }
    }
}
