using System.Collections.Generic;
using System.Windows;

namespace ObleTix.Rysunek
{
    /// <summary>
    /// One character of a house number at its insertion point, drawn as Arial Black text. At
    /// scale 1 the character is 100 high, which fits the 72 step between the digits of the boxes.
    /// </summary>
    public class Cyfra
    {
        private readonly char znak;
        private readonly Point pktWstawienia;
        private readonly double skala;

        public Cyfra(char znak, Point pktWstawienia, double skala)
        {
            this.znak = znak;
            this.pktWstawienia = pktWstawienia;
            this.skala = skala;
        }

        public List<ObiektRysunku> GetListaPrymitywow()
        {
            Napis napis = new Napis(pktWstawienia, znak.ToString(), (int)System.Math.Round(100 * skala), "Arial Black");
            return new List<ObiektRysunku>() { napis };
        }
    }
}
