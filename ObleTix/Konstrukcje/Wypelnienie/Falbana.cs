/*
 * Draws a silver-filled rectangle DostepnaPrzestrzenNaFalbane wide and WysokoscFalbany high,
 * starting at XWstaw and running right or left as RysujOdLewejDoPrawej says. Vertical cut lines
 * divide it into whole 70-unit segments centred in the space. GetListaPrymitywow recomputes
 * direction, segment count, margin and corners on every call, so the properties must be set before
 * it.
 */
using ObleTix.Rysunek;
using System.Collections.Generic;
using System.Windows;
namespace ObleTix.Konstrukcje.Wypelnienie
{
    class Falbana : ElementWypelnienia
    {
        private readonly double szerSegmentuFablany = 70;
        private readonly string nazwaWarstwy = "PROFILE";
        private int ileCalych;
        private double odsuniecie;
        /// <summary>
        /// +1 or -1, multiplied into every x offset so one set of formulas draws rightward or
        /// leftward from XWstaw.
        /// </summary>
        private int wspKier = 1;
        private Point LDol;
        private Point LGora;
        private Point PDol;
        private Point PGora;
        public double XWstaw { get; set; }
        public double YDolnejKrawedzi { get; set; }
        public double DostepnaPrzestrzenNaFalbane { get; set; }
        public bool RysujOdLewejDoPrawej { get; set; }
        public double WysokoscFalbany { get; set; }
        public override List<ObiektRysunku> GetListaPrymitywow()
        {
            return RysujFalbane();
        }
        private List<ObiektRysunku> RysujFalbane()
        {
            // Direction is fixed first because WyznaczPktCharakterystyczne uses wspKier for the
            // far corners.
            if (RysujOdLewejDoPrawej)
            {
                wspKier = 1;
            }
            else
            {
                wspKier = -1;
            }
            LiczParametryFalbany();
            WyznaczPktCharakterystyczne();
            List<ObiektRysunku> obiektyRysunku = new List<ObiektRysunku>();
            Ksztalt prostokat = new Ksztalt(System.Windows.Media.Brushes.Silver);
            prostokat.DodajDoObwiedni(new Linia(LDol, LGora, false));
            prostokat.DodajDoObwiedni(new Linia(LGora, PGora, false));
            prostokat.DodajDoObwiedni(new Linia(PGora, PDol, false));
            prostokat.DodajDoObwiedni(new Linia(PDol, LDol, false));
            prostokat.NazwaWarstwyDXF = nazwaWarstwy;
            obiektyRysunku.Add(prostokat);

            // Example: space 250 gives 3 whole segments and margin 20, so cut lines fall 20, 90,
            // 160 and 230 units from XWstaw.
            double xWstawWycinka = XWstaw + wspKier * odsuniecie;
            // The <= yields ileCalych + 1 lines, one at each end of every whole segment; a space
            // under 70 gives a single line at its centre.
            for (int i = 0; i <= ileCalych; i++)
            {
                Linia wyciecie = new Linia(new Point(xWstawWycinka, YDolnejKrawedzi), new Point(xWstawWycinka, YDolnejKrawedzi - WysokoscFalbany), false);
                wyciecie.NazwaWarstwyDXF = nazwaWarstwy;
                obiektyRysunku.Add(wyciecie);
                xWstawWycinka += wspKier * szerSegmentuFablany;
            }
            return obiektyRysunku;
        }
        private void LiczParametryFalbany()
        {
            // The truncating cast counts only whole segments; the leftover is split evenly into
            // the two margins.
            ileCalych = (int)(DostepnaPrzestrzenNaFalbane / szerSegmentuFablany);
            odsuniecie = (DostepnaPrzestrzenNaFalbane - ileCalych * szerSegmentuFablany) / 2; 
        }
        private void WyznaczPktCharakterystyczne()
        {
            LDol = new Point(XWstaw, YDolnejKrawedzi);
            // Top corners sit at YDolnejKrawedzi minus the height, so upward means smaller y here.
            LGora = new Point(XWstaw, YDolnejKrawedzi - WysokoscFalbany);

            PDol = new Point(XWstaw + wspKier * DostepnaPrzestrzenNaFalbane, YDolnejKrawedzi);
            PGora = new Point(XWstaw + wspKier * DostepnaPrzestrzenNaFalbane, YDolnejKrawedzi - WysokoscFalbany);
        }
    }
}
