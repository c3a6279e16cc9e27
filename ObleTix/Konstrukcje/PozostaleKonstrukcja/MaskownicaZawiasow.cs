/*
 * Draws one rectangle as a single closed Ksztalt on the PROFILE layer. GetListaPrymitywow hands
 * off to RysujMaskownice, which first recomputes the four corners from the public position and
 * size fields and then joins them in order around the outline. The corners are held in private
 * fields only between those two steps, so the public fields may change between calls.
 */
using ObleTix.Rysunek;
using System.Collections.Generic;
using System.Windows;

namespace ObleTix.Konstrukcje.PozostaleKonstrukcja
{
    class MaskownicaZawiasow : ElementyKonstrukcjiInny
    {
        public double XWstaw;
        public double YDolnejKrawedzi;
        public string PrzekrojCeownik;
        public int DlugoscCeownik;
        public int SzerokoscCeownik;
        public bool RysowacWypelnienie;
        #region Private Fields
        private readonly string nazwaWarstwy = "PROFILE";
        private Point LDol;
        private Point LGora;
        private Point PDol;
        private Point PGora;
        #endregion

        public override List<ObiektRysunku> GetListaPrymitywow()
        {
            return RysujMaskownice();
        }

        protected virtual List<ObiektRysunku> RysujMaskownice()
        {
            // Must run before the outline is built; otherwise the corner fields would be default
            // points or leftovers from an earlier call.
            this.WyznaczPktCharakterystyczne();

            var wynik = new List<ObiektRysunku>();
            // RysowacWypelnienie decides whether the closed outline is drawn filled.
            var ksztalt = new Ksztalt(this.RysowacWypelnienie);

            ksztalt.DodajDoObwiedni(new Linia(LDol, LGora, false));
            ksztalt.DodajDoObwiedni(new Linia(LGora, PGora, false));
            ksztalt.DodajDoObwiedni(new Linia(PGora, PDol, false));
            ksztalt.DodajDoObwiedni(new Linia(PDol, LDol, false));
            ksztalt.NazwaWarstwyDXF = nazwaWarstwy;
            wynik.Add(ksztalt);

            return wynik;
        }

        protected void WyznaczPktCharakterystyczne()
        {
            LDol = new Point(this.XWstaw, this.YDolnejKrawedzi);
            // The top edge has a smaller Y than the bottom edge. With YDolnejKrawedzi 100 and
            // DlugoscCeownik 30, the top corners sit at Y 70.
            LGora = new Point(this.XWstaw, this.YDolnejKrawedzi - this.DlugoscCeownik);
            PGora = new Point(this.XWstaw + this.SzerokoscCeownik, LGora.Y);
            PDol = new Point(PGora.X, LDol.Y);
        }

    }
}
