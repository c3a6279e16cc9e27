/*
 * Builds the drawing of a vertical-bar fill pattern with a decorative element in the middle, as a
 * list of ObiektRysunku. Rysuj first orders the crossbars, measures the gap between the inner ones
 * and stores these, with two flags for extra outer crossbars, in fields that every later helper
 * reads, so the helpers work only after that step. It then places the ornament, draws short bar
 * stubs joining it to the inner crossbars, bars above the highest crossbar from
 * DlugoscPretowWynikajacaZLuku, and four bars at fixed spacing below the lowest crossbar.
 * LustrzaneOdbicie mirrors the ornament and its stubs.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using ObleTix.Rysunek;
using ObleTix.Konstrukcje.Poprzeczki;
namespace ObleTix.Konstrukcje.Wypelnienie
{
    public class SzmaragdPretyElOzd : KsztaltownikPionowyBase
    {       
        /// <summary>
        /// Full height of the ornament; half of it, 133.92, matches the outline's top and bottom y,
        /// so stubs beside the ornament start at its edge.
        /// </summary>
        private readonly double WysSamSzmarag = 267.84;
        /// <summary>
        /// Spacing between bar axes: bars sit at ±56.1 and ±168.3 from XWstaw, half a spacing and
        /// then one and a half.
        /// </summary>
        private readonly double rozstawPretowWeWzorze = 112.2;
        /// <summary>
        /// Each bar outline spans axis - 7.5 to axis + 7.5, e.g. 48.6 to 63.6 for the axis at 56.1,
        /// the same x values used in the ornament outline.
        /// </summary>
        private readonly double szerPret = 15;
        /// <summary>
        /// One side of two inner stubs is moved by this much, so the two sides of those stubs end
        /// at different heights.
        /// </summary>
        private readonly double deltaPret = 6.21;
        /// <summary>
        /// Set through ref in Rysuj and read later by RysujPretyPrzyOzdobnym and RysujPrety; when
        /// true, the outermost crossbar on that side is skipped when picking the inner crossbars.
        /// </summary>
        private bool JestDodatkowaPoprzeczkaGorna = false;
        private bool JestDodatkowaPoprzeczkaDolna = false;
        /// <summary>
        /// Working state filled at the start of Rysuj; the private helpers index into it, so they
        /// are valid only after that step.
        /// </summary>
        private List<Poprzeczka> PoprzeczkiUporzadkowane;
        private double PrzestrzenMiedzyPoprzeczkami;
        private double PolozeniePoprzeczki;
        public double DlugoscKszt { get; set; }
        public List<Tuple<double,double>> DlugoscPretowWynikajacaZLuku { get; set; }
        public double YPolozenieOzdobnego { get; set; }
        public bool LustrzaneOdbicie { get; set; }
        public override List<ObiektRysunku> GetListaPrymitywow()
        {
            return Rysuj();
        }
        private List<ObiektRysunku> Rysuj()
        {
            // Every helper treats index 0 as the lowest crossbar and the last index as the
            // highest; the list needs at least one crossbar, and two when either extra flag is
            // set.
            PoprzeczkiUporzadkowane = UporzadkujPoprzeczkiOdNajnizszej();
            PrzestrzenMiedzyPoprzeczkami = PoliczPrzestrzenDostepnaMiedzyPoprzeczkamiWewnetrznymi(PoprzeczkiUporzadkowane, ref JestDodatkowaPoprzeczkaGorna, ref JestDodatkowaPoprzeczkaDolna);
            PolozeniePoprzeczki = PolozeniePoprzeczkiDolnejDoRysowaniaElOzdobny(PoprzeczkiUporzadkowane);
            // A YPolozenieOzdobnego of 0 means not set: the ornament then sits half the gap above
            // PolozeniePoprzeczki, e.g. position 1000 and gap 400 put it at y 800.
            double YPolElOzdobnego = YPolozenieOzdobnego != 0 ? YPolozenieOzdobnego : PolozeniePoprzeczki - PrzestrzenMiedzyPoprzeczkami / 2;
            List<ObiektRysunku> obiektyRysunku = new List<ObiektRysunku>();
            // Ornament and stubs share one insertion point so the stubs meet the ornament's
            // outline.
            obiektyRysunku.AddRange(RysujOzdobny(new Point(XWstaw, YPolElOzdobnego)));
            obiektyRysunku.AddRange(RysujPretyPrzyOzdobnym(new Point(XWstaw, YPolElOzdobnego)));
            obiektyRysunku.AddRange(RysujNadGornaPoprzeczka());
            // Two passes draw four bars mirrored about XWstaw: i = 0 gives ±56.1, i = 1 gives
            // ±168.3.
            for (int i = 0; i < 2; i++)
            { 
                obiektyRysunku.AddRange(RysujPrety(XWstaw + rozstawPretowWeWzorze / 2 + i * rozstawPretowWeWzorze));
                obiektyRysunku.AddRange(RysujPrety(XWstaw - rozstawPretowWeWzorze / 2 - i * rozstawPretowWeWzorze));
            }
            return obiektyRysunku;
        }
        /// <summary>
        /// Outline coordinates are local, around (0,0) and within ±197.52 in x and ±133.92 in y;
        /// the loop at the end moves them to the insertion point.
        /// </summary>
        private List<ObiektRysunku> RysujOzdobny(Point pktWstawieniaElOzd)
        {
            Ksztalt prawa = new Ksztalt(true, false, 2);
            prawa.DodajDoObwiedni(new Linia(new Point(-63.6000000000204, 133.921356237312), new Point(-197.52135623731, 0), false ));
            prawa.DodajDoObwiedni(new Linia(new Point(-197.52135623731, 0), new Point(-176.308152801721, 0), false ));
            prawa.DodajDoObwiedni(new Linia(new Point(-176.308152801721, 0), new Point(-48.6000000000204, 127.708152801715), false ));
            prawa.NazwaWarstwyDXF = nazwaWarstwy;

            Ksztalt lewa = new Ksztalt(true, false, 2);
            lewa.DodajDoObwiedni(new Linia(new Point(-63.6000000000204, -133.921356237308), new Point(-197.52135623731, 0), false));
            lewa.DodajDoObwiedni(new Linia(new Point(-197.52135623731, 0), new Point(-176.308152801721, 0), false));
            lewa.DodajDoObwiedni(new Linia(new Point(-176.308152801721, 0), new Point(-56.1000000000204, -120.208152801712), false ));
            lewa.DodajDoObwiedni(new Linia(new Point(-56.1000000000204, -120.208152801712), new Point(64.1081528017094, 0), false ));
            lewa.DodajDoObwiedni(new Linia(new Point(64.1081528017094, 0), new Point(-1.45519152283669E-11, 64.1081528017094), false ));
            lewa.DodajDoObwiedni(new Linia(new Point(-1.45519152283669E-11, 64.1081528017094), new Point(10.60660171778, 74.7147545195112), false ));
            lewa.DodajDoObwiedni(new Linia(new Point(10.60660171778, 74.7147545195112), new Point(85.3213562372985, 0), false ));
            lewa.DodajDoObwiedni(new Linia(new Point(85.3213562372985, 0), new Point(-48.6000000000204, -133.921356237308), false ));
            lewa.NazwaWarstwyDXF = nazwaWarstwy;

            Ksztalt pionowa1 = new Ksztalt(true, false, 2);
            pionowa1.DodajDoObwiedni(new Linia(new Point(48.5999999999913, 133.921356237312), new Point(-85.3213562373276, 0), false ));
            pionowa1.DodajDoObwiedni(new Linia(new Point(-85.3213562373276, 0), new Point(-10.6066017178091, -74.7147545195112), false ));
            pionowa1.DodajDoObwiedni(new Linia(new Point(-10.6066017178091, -74.7147545195112), new Point(-1.45519152283669E-11, -64.1081528017094), false ));
            pionowa1.DodajDoObwiedni(new Linia(new Point(-1.45519152283669E-11, -64.1081528017094), new Point(-64.1081528017385, 0), false ));
            pionowa1.DodajDoObwiedni(new Linia(new Point(-64.1081528017385, 0), new Point(56.0999999999913, 120.208152801715), false ));
            pionowa1.DodajDoObwiedni(new Linia(new Point(56.0999999999913, 120.208152801715), new Point(176.308152801692, 0), false ));
            pionowa1.DodajDoObwiedni(new Linia(new Point(176.308152801692, 0), new Point(197.52135623731, 0), false ));
            pionowa1.DodajDoObwiedni(new Linia(new Point(197.52135623731, 0), new Point(63.5999999999913, 133.921356237312), false ));
            pionowa1.NazwaWarstwyDXF = nazwaWarstwy;

            Ksztalt pionowa2 = new Ksztalt(true, false, 2);
            pionowa2.DodajDoObwiedni(new Linia(new Point(48.5999999999913, -127.708152801712), new Point(176.308152801692, 0), false ) );
            pionowa2.DodajDoObwiedni(new Linia(new Point(176.308152801692, 0), new Point(197.52135623731, 0), false ) );
            pionowa2.DodajDoObwiedni(new Linia(new Point(197.52135623731, 0), new Point(63.5999999999913, -133.921356237312), false ) );
            pionowa2.NazwaWarstwyDXF = nazwaWarstwy;

            // The two loose lines lie on y = 0 between x 64.11 and 85.32 on each side, the same
            // points where outlines lewa and pionowa1 touch that axis.
            List<ObiektRysunku> obiektyRysunku = new List<ObiektRysunku> { prawa, lewa, pionowa1, pionowa2, new Linia(new Point(64.1081528017094, 0), new Point(85.3213562372985, 0 ), false ), new Linia(new Point(-85.3213562373276, 0), new Point(-64.1081528017385, 0 ) , false) };

            foreach (var rys in obiektyRysunku )
            {
                // Flips are applied while the pieces are still in local coordinates; translation
                // comes last so the flips act on the shape before it is placed.
                rys.OdbicieLustrzaneWzdluzOsiX();
                if (LustrzaneOdbicie)
                {
                    rys.OdbicieLustrzaneWzdluzOsiY();
                }
                rys.TranslacjaOWektor(pktWstawieniaElOzd.X, pktWstawieniaElOzd.Y );
            }
            return obiektyRysunku;
        }
        private List<ObiektRysunku> RysujPretyPrzyOzdobnym(Point PktWstawOzdobny)
        {
            double delta = deltaPret;

            // Lower edge of the upper inner crossbar: the highest crossbar, or the one beneath it
            // when an extra top crossbar exists.
            double YKolDolnojPoprzPomiedzy = JestDodatkowaPoprzeczkaGorna == false ? PoprzeczkiUporzadkowane[PoprzeczkiUporzadkowane.Count - 1].YdolnaKrawedz : PoprzeczkiUporzadkowane[PoprzeczkiUporzadkowane.Count - 2].YdolnaKrawedz;
            // Upper edge of the lower inner crossbar, chosen the same way from the bottom.
            double YGornejKolKolPoprzPomiedzy = JestDodatkowaPoprzeczkaDolna == false ? PoprzeczkiUporzadkowane[0].YgornaKrawedz : PoprzeczkiUporzadkowane[1].YgornaKrawedz;

            List<ObiektRysunku> obiektyRysunek = new List<ObiektRysunku>();

            // Each stub is an open outline of three lines: one side from the ornament to the
            // crossbar edge, across the bar width, then back along the other side. x values are
            // relative to XWstaw, added at the end.
            var fragPret1 = new List<Linia>
            {
                new Linia(new Point(-rozstawPretowWeWzorze / 2 - szerPret / 2, PktWstawOzdobny.Y + WysSamSzmarag / 2), new Point(-rozstawPretowWeWzorze / 2 - szerPret / 2, YGornejKolKolPoprzPomiedzy ), false ),
                new Linia(new Point(-rozstawPretowWeWzorze / 2 - szerPret / 2, YGornejKolKolPoprzPomiedzy), new Point(-rozstawPretowWeWzorze / 2 + szerPret / 2, YGornejKolKolPoprzPomiedzy), false ),
                new Linia(new Point(-rozstawPretowWeWzorze / 2 + szerPret / 2, YGornejKolKolPoprzPomiedzy), new Point(-rozstawPretowWeWzorze / 2 + szerPret / 2, PktWstawOzdobny.Y + WysSamSzmarag / 2 ), false )
            };
            obiektyRysunek.AddRange(RysujFragmentPretaPomiedzy(fragPret1));

            // Same stub on the right inner axis; its left side starts deltaPret (6.21) closer to
            // the ornament centre than its right side.
            var fragPret1_1 = new List<Linia>
            {
                new Linia(new Point(rozstawPretowWeWzorze / 2 - szerPret / 2, PktWstawOzdobny.Y + WysSamSzmarag / 2 - delta), new Point(rozstawPretowWeWzorze / 2 - szerPret / 2, YGornejKolKolPoprzPomiedzy), false ),
                new Linia(new Point(rozstawPretowWeWzorze / 2 - szerPret / 2, YGornejKolKolPoprzPomiedzy), new Point(rozstawPretowWeWzorze / 2 + szerPret / 2, YGornejKolKolPoprzPomiedzy), false ),
                new Linia(new Point(rozstawPretowWeWzorze / 2 + szerPret / 2, YGornejKolKolPoprzPomiedzy), new Point(rozstawPretowWeWzorze / 2 + szerPret / 2, PktWstawOzdobny.Y + WysSamSzmarag / 2 ), false)
            };
            obiektyRysunek.AddRange(RysujFragmentPretaPomiedzy(fragPret1_1));


            // Stubs toward the upper inner crossbar start at the ornament's other edge, Y -
            // 133.92; here the right side ends deltaPret short of it, at Y - 127.71.
            var fragment2 = new List<Linia>
            {
                new Linia(new Point(-rozstawPretowWeWzorze / 2 - szerPret / 2, PktWstawOzdobny.Y - WysSamSzmarag / 2), new Point(-rozstawPretowWeWzorze / 2 - szerPret / 2, YKolDolnojPoprzPomiedzy ), false ),
                new Linia(new Point(-rozstawPretowWeWzorze / 2 - szerPret / 2, YKolDolnojPoprzPomiedzy), new Point(-rozstawPretowWeWzorze / 2 + szerPret / 2, YKolDolnojPoprzPomiedzy), false),
                new Linia(new Point(-rozstawPretowWeWzorze / 2 + szerPret / 2,  YKolDolnojPoprzPomiedzy), new Point(-rozstawPretowWeWzorze / 2 + szerPret / 2, PktWstawOzdobny.Y - WysSamSzmarag / 2 + delta ), false )
            };
            obiektyRysunek.AddRange(RysujFragmentPretaPomiedzy(fragment2));

            var fragment2_2 = new List<Linia>
            {
                new Linia(new Point(rozstawPretowWeWzorze / 2 - szerPret / 2, PktWstawOzdobny.Y - WysSamSzmarag / 2), new Point(rozstawPretowWeWzorze / 2 - szerPret / 2, YKolDolnojPoprzPomiedzy ), false ),
                new Linia(new Point(rozstawPretowWeWzorze / 2 - szerPret / 2, YKolDolnojPoprzPomiedzy), new Point(rozstawPretowWeWzorze / 2 + szerPret / 2, YKolDolnojPoprzPomiedzy), false ),
                new Linia(new Point(rozstawPretowWeWzorze / 2 + szerPret / 2, YKolDolnojPoprzPomiedzy), new Point(rozstawPretowWeWzorze / 2 + szerPret / 2, PktWstawOzdobny.Y - WysSamSzmarag / 2), false )
            };
            obiektyRysunek.AddRange(RysujFragmentPretaPomiedzy(fragment2_2));

            // Outer-bar stubs start near the ornament's mid-height instead: one side at Y ± 21.72,
            // the other at Y ± 36.72, which is 15 apart, the bar width.
            var fragment3 = new List<Linia>
            {
                new Linia(new Point(-1.5 * rozstawPretowWeWzorze - szerPret / 2, PktWstawOzdobny.Y + 21.72), new Point(-1.5 * rozstawPretowWeWzorze - szerPret / 2, YGornejKolKolPoprzPomiedzy), false),
                new Linia(new Point(-1.5 * rozstawPretowWeWzorze - szerPret / 2, YGornejKolKolPoprzPomiedzy), new Point(-1.5 * rozstawPretowWeWzorze + szerPret / 2, YGornejKolKolPoprzPomiedzy), false ),
                new Linia(new Point(-1.5 * rozstawPretowWeWzorze + szerPret / 2, YGornejKolKolPoprzPomiedzy), new Point(-1.5 * rozstawPretowWeWzorze + szerPret / 2, PktWstawOzdobny.Y + 36.72 ), false)
            };
            obiektyRysunek.AddRange(RysujFragmentPretaPomiedzy(fragment3));

            var fragment4 = new List<Linia>
            {
                new Linia(new Point(1.5 * rozstawPretowWeWzorze - szerPret / 2, PktWstawOzdobny.Y + 36.72), new Point(1.5 * rozstawPretowWeWzorze - szerPret / 2, YGornejKolKolPoprzPomiedzy ), false ),
                new Linia(new Point(1.5 * rozstawPretowWeWzorze - szerPret / 2, YGornejKolKolPoprzPomiedzy), new Point(1.5 * rozstawPretowWeWzorze +szerPret/2 , YGornejKolKolPoprzPomiedzy), false ),
                new Linia(new Point(1.5 * rozstawPretowWeWzorze + szerPret / 2, YGornejKolKolPoprzPomiedzy),  new Point(1.5 * rozstawPretowWeWzorze + szerPret / 2, PktWstawOzdobny.Y + 21.72), false )
            };
            obiektyRysunek.AddRange(RysujFragmentPretaPomiedzy(fragment4));

            var fragment5 = new List<Linia>()
            {
                new Linia(new Point(-1.5 * rozstawPretowWeWzorze - szerPret / 2, PktWstawOzdobny.Y - 21.72), new Point(-1.5 * rozstawPretowWeWzorze - szerPret / 2, YKolDolnojPoprzPomiedzy ), false ),
                new Linia(new Point(-1.5 * rozstawPretowWeWzorze - szerPret / 2, YKolDolnojPoprzPomiedzy), new Point(-1.5 * rozstawPretowWeWzorze + szerPret / 2, YKolDolnojPoprzPomiedzy ), false ),
                new Linia(new Point(-1.5 * rozstawPretowWeWzorze + szerPret / 2, YKolDolnojPoprzPomiedzy), new Point(-1.5 * rozstawPretowWeWzorze + szerPret / 2, PktWstawOzdobny.Y - 36.72), false )
            };
            obiektyRysunek.AddRange(RysujFragmentPretaPomiedzy(fragment5));

            var fragment6 = new List<Linia>()
            {
                new Linia(new Point(1.5 * rozstawPretowWeWzorze - szerPret / 2, PktWstawOzdobny.Y - 36.72), new Point(1.5 * rozstawPretowWeWzorze - szerPret / 2, YKolDolnojPoprzPomiedzy ), false),
                new Linia(new Point(1.5 * rozstawPretowWeWzorze - szerPret / 2, YKolDolnojPoprzPomiedzy), new Point(1.5 * rozstawPretowWeWzorze + szerPret / 2, YKolDolnojPoprzPomiedzy), false ),
                new Linia(new Point(1.5 * rozstawPretowWeWzorze + szerPret / 2, YKolDolnojPoprzPomiedzy), new Point(1.5 * rozstawPretowWeWzorze + szerPret / 2, PktWstawOzdobny.Y - 21.72), false)
            };
            obiektyRysunek.AddRange(RysujFragmentPretaPomiedzy(fragment6));

            // Stub y values are already absolute, built from PktWstawOzdobny.Y, so only the x
            // shift is applied, after any mirroring.
            foreach (var rys in obiektyRysunek)
            {
                if (LustrzaneOdbicie)
                {
                    rys.OdbicieLustrzaneWzdluzOsiY();
                }
                rys.TranslacjaOWektor(PktWstawOzdobny.X, 0);
            }

            return obiektyRysunek;
        }
        /// <summary>
        /// Draws one bar from YDolnejKrawedziKszt to the lowest crossbar's lower edge, plus the gap
        /// between the two outermost crossbars on each side that has an extra one.
        /// </summary>
        private List<ObiektRysunku> RysujPrety(double XOsiPreta)
        {
            List<ObiektRysunku> obiektyRysunku = new List<ObiektRysunku>();
            obiektyRysunku.AddRange(RysujFragmentPretaPomiedzy(YDolnejKrawedziKszt, PoprzeczkiUporzadkowane[0].YdolnaKrawedz, XOsiPreta));

            // Piece between the highest crossbar's lower edge and the upper edge of the one below
            // it.
            if (JestDodatkowaPoprzeczkaGorna)
            {
                obiektyRysunku.AddRange(RysujFragmentPretaPomiedzy(PoprzeczkiUporzadkowane[PoprzeczkiUporzadkowane.Count - 1].YdolnaKrawedz, PoprzeczkiUporzadkowane[PoprzeczkiUporzadkowane.Count - 2].YgornaKrawedz, XOsiPreta));
            }
            if (JestDodatkowaPoprzeczkaDolna)
            {
                obiektyRysunku.AddRange(RysujFragmentPretaPomiedzy(PoprzeczkiUporzadkowane[1].YdolnaKrawedz, PoprzeczkiUporzadkowane[0].YgornaKrawedz, XOsiPreta));
            }
            return obiektyRysunku;
        }
        /// <summary>
        /// Each tuple is one bar above the highest crossbar: Item1 is its length from
        /// YDolnejKrawedziKszt, Item2 its x axis; e.g. bottom 2000 and Item1 1850 end the bar at y
        /// 150. An empty list adds nothing; a null one throws in the foreach.
        /// </summary>
        private List<ObiektRysunku> RysujNadGornaPoprzeczka()
        {
            List<ObiektRysunku> obiektyRysunku = new List<ObiektRysunku>();
            foreach (var pret in DlugoscPretowWynikajacaZLuku)
            {
                obiektyRysunku.AddRange(RysujFragmentPretaPomiedzy(PoprzeczkiUporzadkowane[PoprzeczkiUporzadkowane.Count - 1].YgornaKrawedz, YDolnejKrawedziKszt - pret.Item1, pret.Item2));
            }
            return obiektyRysunku;
        }
    }
}
