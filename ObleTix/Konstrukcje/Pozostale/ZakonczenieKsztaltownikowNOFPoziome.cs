/*
 * Draws a horizontal section end as one closed shape, choosing by CzyPrzeslo between a five-sided
 * profile and a plain triangle. Both are 40 wide and 15 tall around the local origin. The shape is
 * rebuilt on each call from the current pktWstawienia. The returned list is the same instance
 * every time, so the next call clears an earlier result.
 */
using System.Collections.Generic;
using System.Windows;
using ObleTix.Rysunek;

namespace ObleTix.Konstrukcje.Pozostale
{
    public class ZakonczenieKsztaltownikowNOFPoziome : PozostaleMain
    {
        public Point pktWstawienia { get; set; }
        public bool CzyPrzeslo { get; set; }

        protected List<ObiektRysunku> lista = new List<ObiektRysunku>();

        /// <summary>
        /// Results are rebuilt in lista on each call.
        /// </summary>
        public override List<ObiektRysunku> GetListaPrymitywow()
        {
            lista.Clear();
            if (CzyPrzeslo)
            {
                lista.AddRange(ZakonczenieMalachitPrzeslo());
            }
            else
            {
                lista.AddRange(ZakonczenieMalachitNiePrzeslo());
            }

            return lista;
        }

        // z przeslem
        private List<ObiektRysunku> ZakonczenieMalachitPrzeslo()
        {
            // A pentagon with vertical sides 9 high and a peak at 15. It is the only variant put
            // on the PROFILE layer, and it is shifted 5 further in Y than the other.
            var Obrys = new Ksztalt(true, false, 2);
            Obrys.DodajDoObwiedni(new Linia(new Point(-20, 0), new Point(-20, 9)));
            Obrys.DodajDoObwiedni(new Linia(new Point(-20, 9), new Point(0, 15)));
            Obrys.DodajDoObwiedni(new Linia(new Point(0, 15), new Point(20, 9)));
            Obrys.DodajDoObwiedni(new Linia(new Point(20, 9), new Point(20, 0)));
            Obrys.DodajDoObwiedni(new Linia(new Point(20, 0), new Point(-20, 0)));

            Obrys.NazwaWarstwyDXF = "PROFILE";
            Obrys.OdbicieLustrzaneWzdluzOsiX();
            Obrys.TranslacjaOWektor(pktWstawienia.X, pktWstawienia.Y + 5);
            return new List<ObiektRysunku>() { Obrys };
        }

        // bez przesla
        private List<ObiektRysunku> ZakonczenieMalachitNiePrzeslo()
        {
            // A triangle with the same 40 base and 15 apex as the pentagon's outer points. No
            // layer name is set here and there is no extra Y offset.
            var Obrys = new Ksztalt(true, false, 2);
            Obrys.DodajDoObwiedni(new Linia(new Point(20, 0), new Point(0, 15)));
            Obrys.DodajDoObwiedni(new Linia(new Point(0, 15), new Point(-20, 0)));
            Obrys.DodajDoObwiedni(new Linia(new Point(-20, 0), new Point(20, 0)));

            Obrys.OdbicieLustrzaneWzdluzOsiX();
            Obrys.TranslacjaOWektor(pktWstawienia.X, pktWstawienia.Y);
            return new List<ObiektRysunku>() { Obrys };
        }
    }
}
