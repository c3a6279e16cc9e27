/*
 * Draws a mounting channel as one axis-aligned rectangle in vertical view.
 * WyznaczPktCharakterystyczne turns the insertion X, bottom-edge Y, length and width into four
 * corner points stored in private fields. RysujProfilPionowy calls it first because it then reads
 * those fields to build the outline. The rectangle extends from the bottom edge toward smaller Y
 * by DlugoscCeownik and to the right by SzerokoscCeownik.
 */
using ObleTix.Rysunek;
using System.Collections.Generic;
using System.Windows;

namespace ObleTix.Konstrukcje.PozostaleKonstrukcja
{

    public class CeownikMontazowyZawias : ElementyKonstrukcjiInny
    {
        public double XWstaw, YDolnejKrawedzi;
        public string PrzekrojCeownik;
        public int DlugoscCeownik, SzerokoscCeownik;
        public bool RysowacWypelnienie;
        private Point LDol, LGora, PDol, PGora;
        private readonly string nazwaWarstwy = "PROFILE";
        public override List<ObiektRysunku> GetListaPrymitywow()
        {
            return RysujProfilPionowy();
        }

        protected virtual List<ObiektRysunku> RysujProfilPionowy()
        {
            WyznaczPktCharakterystyczne();
            List<ObiektRysunku> fragment = new List<ObiektRysunku>();
            Ksztalt k = new Ksztalt(RysowacWypelnienie);
            k.DodajDoObwiedni(new Linia(LDol, LGora, false));
            k.DodajDoObwiedni(new Linia(LGora, PGora, false));
            k.DodajDoObwiedni(new Linia(PGora, PDol, false));
            k.DodajDoObwiedni(new Linia(PDol, LDol, false));
            k.NazwaWarstwyDXF = nazwaWarstwy;
            fragment.Add(k);

            return fragment;
        }

        /// <summary>
        /// Example: XWstaw 100, YDolnejKrawedzi 500, DlugoscCeownik 1200 and SzerokoscCeownik 40
        /// give corners (100, 500), (100, -700), (140, -700) and (140, 500).
        /// </summary>
        protected void WyznaczPktCharakterystyczne()
        {
            LDol = new Point(XWstaw, YDolnejKrawedzi);
            LGora = new Point(XWstaw, YDolnejKrawedzi - DlugoscCeownik);
            PGora = new Point(XWstaw + SzerokoscCeownik, LGora.Y);
            PDol = new Point(PGora.X, LDol.Y);
        }
    }
}
