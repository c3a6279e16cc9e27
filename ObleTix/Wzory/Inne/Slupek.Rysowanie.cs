using ObleTix.Rysunek;
using System.Collections.Generic;

namespace ObleTix.Wzory.Inne
{
    /// <summary>
    /// Rysowanie stalowego słupka w widoku z przodu.
    /// </summary>
    public partial class Slupek
    {
        private readonly string nazwaWarstwy = "PROFILE";

        /// <summary>
        /// The post is a filled rectangle Szerokosc wide and Dlugosc long, with PktWstaw at the
        /// top-left corner. Szerokosc is the section size held in the PrzekrojSlupa value, so the
        /// cap placed afterwards at Szerokosc / 2 sits on the middle of the top edge.
        /// </summary>
        private List<ObiektRysunku> RysujSlupek()
        {
            Szerokosc = (int)Przekroj;
            WyznaczPktCharakterystyczne();

            List<ObiektRysunku> lista = new List<ObiektRysunku>();
            Ksztalt ks = new Ksztalt(true);
            ks.DodajDoObwiedni(new Linia(LDol, LGora, false));
            ks.DodajDoObwiedni(new Linia(LGora, PGora, false));
            ks.DodajDoObwiedni(new Linia(PGora, PDol, false));
            ks.DodajDoObwiedni(new Linia(PDol, LDol, false));
            ks.NazwaWarstwyDXF = nazwaWarstwy;
            lista.Add(ks);

            return lista;
        }
    }
}
