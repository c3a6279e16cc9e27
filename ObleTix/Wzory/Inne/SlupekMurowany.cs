/*
 * Draws a masonry post as a filled rectangle overlaid with a brick pattern. The constructor
 * decodes the inherited XML fields, and each GetElementKonstrukcji call builds a new element from
 * RysujSlupekMurowany. That method computes the corners, may shrink the brick width, then lays
 * horizontal joints every 90 and vertical joints that are shifted on odd courses. Every shape and
 * line goes to the PROFILE layer.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using G3 = ObleTix;
using ObleTix.Konstrukcje;
using ObleTix.Rysunek;

namespace ObleTix.Wzory.Inne
{
    /// <summary>
    /// Slupek murowany z cegieki
    /// </summary>
    public class SlupekMurowany : SlupekMain, IWzory
    {

        #region Zmienne Prywarne
        //ZmiennePrywatne
        private ElementKonstrukcji elemSlup;
        private Point LDol;
        private Point LGora;
        private Point PDol;
        private Point PGora;
        /// <summary>
        /// Half the width left over after whole bricks, used to shift the joints of odd courses;
        /// set by PoliczIleCegielekNaWarstwe.
        /// </summary>
        private double p1;
        /// <summary>
        /// Not readonly because drawing may scale it by 0.8, and the scaled value carries over into
        /// later calls.
        /// </summary>
        private double szerCegielki = 160.0;
        private readonly double wysCegielki = 90.0;
        private readonly string nazwaWarstwy = "PROFILE";
        #endregion
        #region Konstruktory

        /// <summary>
        /// Tworzy nowy slupek na podstawie danych z XML
        /// </summary>
        /// <param name="xml"></param>
        public SlupekMurowany(object xml)
        {
            DekodujParametryXML(xml);
        }

        #endregion
        public ElementKonstrukcji GetElementKonstrukcji()
        {
            elemSlup = new ElementKonstrukcji();
            elemSlup.AddToListaPrymitywow(RysujSlupekMurowany());

            return elemSlup;
        }

        /// <summary>
        /// Metoda rysujaca slupek murowany z cegielek
        /// </summary>
        /// <returns></returns>
        private List<Rysunek.ObiektRysunku> RysujSlupekMurowany()
        {
            WyznaczPktCharakterystyczne();
            // Shrinks the bricks when the leftover width is under 30 % of a brick. For example,
            // width 340 leaves 20, which is under 48, so the bricks become 128.
            if (((SzerokoscSlupa % szerCegielki) < szerCegielki*0.3)) szerCegielki*=0.8;
            List<ObiektRysunku> lista = new List<ObiektRysunku>();
            Ksztalt k = new Ksztalt(Brushes.SandyBrown);
            k.DodajDoObwiedni(new G3.Rysunek.Linia(LDol, LGora, false));
            k.DodajDoObwiedni(new G3.Rysunek.Linia(LGora, PGora, false));
            k.DodajDoObwiedni(new G3.Rysunek.Linia(PGora, PDol, false));
            k.DodajDoObwiedni(new G3.Rysunek.Linia(PDol, LDol, false));
            k.NazwaWarstwyDXF =nazwaWarstwy;
            lista.Add(k);
            //wyglad cegiełek
            int ileWarstw = PoliczIleWarstwCegielek();
            // Runs ileWarstw + 1 times. In the last course the vertical joints end at Y + Dlugosc
            // instead of a full course height.
            for (int i = 0; i <= ileWarstw; i++) //petla po warstwach
            {
                lista.Add(new G3.Rysunek.Linia(new Point(PktWstaw.X, PktWstaw.Y + i * wysCegielki), new Point((PktWstaw.X + SzerokoscSlupa), PktWstaw.Y + i * wysCegielki), false) { NazwaWarstwyDXF = nazwaWarstwy});
                //wyznaczanie ile cegielek na wstawę -szerokosc wstawy/szerokosc cegielki
                int cegielkiPerLine = PoliczIleCegielekNaWarstwe();
                // Draws cegielkiPerLine + 1 joints. With width 340 and 128 bricks that is 3
                // joints: at offsets 0, 128 and 256 on even courses, and 42, 170 and 298 on odd
                // ones.
                for (int j = 0; j <= cegielkiPerLine; j++)
                {
                    double rownanie11 = (i == 0) ? PktWstaw.Y : PktWstaw.Y + i * wysCegielki;

                    double rownanie12 = (i == ileWarstw) ? PktWstaw.Y + Dlugosc : PktWstaw.Y + (i + 1) * wysCegielki;
                    if ((i % 2) == 0)
                    {
                        lista.Add(new G3.Rysunek.Linia(new Point(PktWstaw.X + j * szerCegielki, rownanie11), new Point(PktWstaw.X + j * szerCegielki, rownanie12), false){NazwaWarstwyDXF=nazwaWarstwy});
                    }
                    else
                    {
                        lista.Add(new G3.Rysunek.Linia(new Point(PktWstaw.X + p1 + j * szerCegielki, rownanie11), new Point(PktWstaw.X + p1 + j * szerCegielki, rownanie12), false){NazwaWarstwyDXF = nazwaWarstwy});
                    }
                }
            }
            return lista;
        }

        /// <summary>
        /// Wyznaczenie pektów charakterystycznych elementu na podstawie PKT wstawiania
        /// </summary>
        private void WyznaczPktCharakterystyczne()
        {
            LDol = new Point(PktWstaw.X, PktWstaw.Y + Dlugosc);
            LGora = new Point(PktWstaw.X, PktWstaw.Y);
            PDol = new Point(PktWstaw.X + SzerokoscSlupa, PktWstaw.Y + Dlugosc);
            PGora = new Point(PktWstaw.X + SzerokoscSlupa, PktWstaw.Y);
        }

        /// <summary>
        ///Wyliczanie Cegielek na podstawie Wysokości cegielki i dlugości availabe space
        /// </summary>
        /// <returns></returns>
        private int PoliczIleWarstwCegielek()
        {
            // Truncates the result, so Dlugosc 1000 gives 11.
            return (int)(this.Dlugosc / wysCegielki);
        }
        /// <summary>
        ///Wyliczanie Cegielek na podstawie szerokości cegielki i szerokości available space
        /// </summary>
        /// <returns></returns>
        private int PoliczIleCegielekNaWarstwe()
        {
            int cegielkiPerLine = (int)(this.SzerokoscSlupa / szerCegielki);
            // Sets p1 as a side effect, which must happen before odd courses use it. For example,
            // (340 - 256) / 2 gives 42.
            p1 = (SzerokoscSlupa - cegielkiPerLine * szerCegielki) / 2;
            return cegielkiPerLine;
        }

    }
}
