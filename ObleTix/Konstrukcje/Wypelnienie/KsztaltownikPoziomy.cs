/*
 * Builds the drawing primitives for a horizontal rectangular section, either from a list of lines
 * given by the caller or from the insertion point, length and width. GetListaPrymitywow chooses
 * the path, and a non-empty line list takes precedence. On the computed path,
 * WyznaczPktCharakterystyczne first fixes the four corners and one closed Ksztalt outline is built
 * from them. When czyRomb is set, up to two extra strips are added along the bottom and top edges.
 * Each shape goes to the DXF layer named by nazwaWarstwy.
 */
using netDxf;
using netDxf.Tables;
using ObleTix.Rysunek;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace ObleTix.Konstrukcje.Wypelnienie
{
    internal class KsztaltownikPoziomy : ElementWypelnienia
    {
        /// <summary>
        /// Corner fields are meaningful only after WyznaczPktCharakterystyczne has run, and they
        /// are not refreshed when the properties below change.
        /// </summary>
        protected Point LDol;
        protected Point LGora;
        protected Point PDol;
        protected Point PGora;
        public DoubleCollection StrokeDashArray;

        public double XWstaw { get; set; }
        /// <summary>
        /// This is the Y of LDol and PDol. The section extends SzerokoscKszt toward smaller Y from
        /// here.
        /// </summary>
        public double YDolnejKrawedzi { get; set; }

        public double SzerokoscKszt { get; set; }
        public double DlugoscKszt { get; set; }

        public string Przekroj { get; set; }
        public double DlugoscRzeczywista { get; set; }

        /// <summary>
        /// czyRomb enables the extra strips. Each strip is drawn only when its own length is
        /// greater than zero.
        /// </summary>
        public bool czyRomb { get; set; }
        public double dlugoscScieciaGora { get; set; }
        public double dlugoscScieciaDol { get; set; }

        public Brush KolorSciecia { get; set; }

        public bool RysowacWypelnienie { get; set; } = false;

        protected string nazwaWarstwy = "PROFILE";
        /// <summary>
        /// Starts as an empty list, so the parameterless constructor leads to the computed path.
        /// </summary>
        private readonly List<Linia> listaLiniiDoKsztaltu = new List<Linia>();

        public KsztaltownikPoziomy()
        {

        }

        public KsztaltownikPoziomy(List<Linia> listaLinii)
        {
            // Stores the caller's list reference rather than a copy. If null is passed,
            // GetListaPrymitywow falls back to RysujProfilPoziomy.
            listaLiniiDoKsztaltu = listaLinii;
        }

        public override List<ObiektRysunku> GetListaPrymitywow()
        {
            if (listaLiniiDoKsztaltu != null && listaLiniiDoKsztaltu.Count > 0)
            {
                return RysujProfilPoziomyZLinii();
            }
            else
            {
                return RysujProfilPoziomy();
            }
        }

        /// <summary>
        /// Virtual, so Tasma can replace how the computed outline is built.
        /// </summary>
        protected virtual List<ObiektRysunku> RysujProfilPoziomy()
        {
            
            WyznaczPktCharakterystyczne();
            List<ObiektRysunku> lista = new List<ObiektRysunku>();

            // With Kolor set, the outline uses the Kolor overload. Otherwise it uses the bool
            // overload with RysowacWypelnienie, which defaults to false.
            if (Kolor != null)
            {

                Ksztalt ks =  new Ksztalt(Kolor, StrokeDashArray);
                ks.DodajDoObwiedni(new Linia(LDol, LGora, false));
                ks.DodajDoObwiedni(new Linia(LGora, PGora, false));
                ks.DodajDoObwiedni(new Linia(PGora, PDol, false));
                ks.DodajDoObwiedni(new Linia(PDol, LDol, false));
                ks.NazwaWarstwyDXF = nazwaWarstwy;
                lista.Add(ks);
            }
            else
            {
                Ksztalt ks = new Ksztalt(RysowacWypelnienie, StrokeDashArray);
                ks.DodajDoObwiedni(new Linia(LDol, LGora, false));
                ks.DodajDoObwiedni(new Linia(LGora, PGora, false));
                ks.DodajDoObwiedni(new Linia(PGora, PDol, false));
                ks.DodajDoObwiedni(new Linia(PDol, LDol, false));
                ks.NazwaWarstwyDXF = nazwaWarstwy;
                lista.Add(ks);
            }
            
            if (czyRomb)
            {
                // The bottom strip runs from LDol.Y back toward the top edge, so it lies inside
                // the section. For example, with LDol.Y=500 and dlugoscScieciaDol=5, it spans Y
                // 495 to 500.
                if (dlugoscScieciaDol > 0)
                {
                    Ksztalt ks = new Ksztalt(KolorSciecia, StrokeDashArray);
                    ks.DodajDoObwiedni(new Linia(LDol, new Point(LDol.X, LDol.Y - dlugoscScieciaDol), false));
                    ks.DodajDoObwiedni(new Linia(new Point(LDol.X, LDol.Y - dlugoscScieciaDol), new Point(PDol.X, PDol.Y - dlugoscScieciaDol), false));
                    ks.DodajDoObwiedni(new Linia(new Point(PDol.X, PDol.Y - dlugoscScieciaDol), PDol, false));
                    ks.DodajDoObwiedni(new Linia(PDol,LDol, false));
                    ks.NazwaWarstwyDXF = nazwaWarstwy;
                    lista.Add(ks);
                }
                // The top strip mirrors the bottom one: it goes from LGora.Y toward larger Y,
                // inside the section, and uses KolorSciecia.
                if (dlugoscScieciaGora > 0)
                {
                    Ksztalt ks = new Ksztalt(KolorSciecia, StrokeDashArray);
                    ks.DodajDoObwiedni(new Linia(LGora, new Point(LGora.X, LGora.Y + dlugoscScieciaGora), false));
                    ks.DodajDoObwiedni(new Linia(new Point(LGora.X, LGora.Y + dlugoscScieciaGora), new Point(PGora.X, PGora.Y + dlugoscScieciaGora), false));
                    ks.DodajDoObwiedni(new Linia(new Point(PGora.X, PGora.Y + dlugoscScieciaGora), PGora, false));
                    ks.DodajDoObwiedni(new Linia(PGora, LGora, false));
                    ks.NazwaWarstwyDXF = nazwaWarstwy;
                    lista.Add(ks);
                }


            }

            return lista;
        }
        /// <summary>
        /// Example: XWstaw=100, YDolnejKrawedzi=500, SzerokoscKszt=40, DlugoscKszt=1000 gives LDol
        /// (100,500), LGora (100,460), PGora (1100,460) and PDol (1100,500).
        /// </summary>
        protected void WyznaczPktCharakterystyczne()
        {
            LDol = new Point(XWstaw, YDolnejKrawedzi);
            LGora = new Point(XWstaw, YDolnejKrawedzi - SzerokoscKszt);
            PGora = new Point(XWstaw + DlugoscKszt, LGora.Y);
            PDol = new Point(PGora.X,LDol.Y);
        }

        /// <summary>
        /// Adds the caller's lines in list order to one Ksztalt. On this path Kolor,
        /// StrokeDashArray and the czyRomb strips are not applied.
        /// </summary>
        private List<ObiektRysunku> RysujProfilPoziomyZLinii()
        {
            List<ObiektRysunku> lista = new List<ObiektRysunku>();

            Ksztalt ks = new Ksztalt(RysowacWypelnienie);
            foreach(var l in listaLiniiDoKsztaltu)
                ks.DodajDoObwiedni(l);
            ks.NazwaWarstwyDXF = nazwaWarstwy;
            lista.Add(ks);
            return lista;
        }

    }
}
