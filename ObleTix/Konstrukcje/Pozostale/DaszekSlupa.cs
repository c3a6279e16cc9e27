using System.Collections.Generic;
using System.Windows;
using ObleTix.Rysunek;

namespace ObleTix.Konstrukcje.Pozostale
{
    /// <summary>
    /// Base of the post caps (D0Zaslepka, D1Kula, D2Koperta, D6Zaslepka, ALUZaslepka, LED). The
    /// derived constructor fills l with the cap's outline for the post cross-section, mirrors it,
    /// moves it to the insertion point raised by DeltaWysokosc and names the layer and block.
    /// </summary>
    public class DaszekSlupa : ElementKonstrukcji
    {
        /// <summary>
        /// Przekrój słupa, na którym stoi daszek
        /// </summary>
        protected PrzekrojSlupa przekroj;

        /// <summary>
        /// Punkt wstawienia daszka: środek górnej krawędzi słupa
        /// </summary>
        protected Point pktWstawienia;

        /// <summary>
        /// Odsunięcie obrysu daszka od punktu wstawienia [mm]
        /// </summary>
        protected double DeltaWysokosc;

        protected string nazwaWarstwy = "0";

        protected string nazwaBloku = "";

        /// <summary>
        /// Obiekty rysunku daszka
        /// </summary>
        public List<ObiektRysunku> l = new List<ObiektRysunku>();

        /// <summary>
        /// Ta sama lista co l
        /// </summary>
        protected List<ObiektRysunku> listaObiektow
        {
            get { return l; }
            set { l = value; }
        }

        /// <summary>
        /// Ta sama lista co l
        /// </summary>
        protected List<ObiektRysunku> Obrys
        {
            get { return l; }
            set { l = value; }
        }

        public DaszekSlupa(PrzekrojSlupa przekrojSlupa, Point pktWstaw)
        {
            przekroj = przekrojSlupa;
            pktWstawienia = pktWstaw;
        }

        /// <summary>
        /// The outline is drawn element by element on screen and exported to DXF as one insert of
        /// the cap's block, at the mirrored insertion point as for the other fittings.
        /// </summary>
        public override List<ObiektRysunku> GetListaPrymitywow()
        {
            Obrazek daszek = new Obrazek(l, nazwaBloku)
            {
                OdbicieLustrzaneWDXF = false,
                PunktWstawienia = new Point(pktWstawienia.X, -(pktWstawienia.Y + DeltaWysokosc)),
                NazwaWarstwyDXF = nazwaWarstwy
            };
            return new List<ObiektRysunku>() { daszek };
        }
    }
}
