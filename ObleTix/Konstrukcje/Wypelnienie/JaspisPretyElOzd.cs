/*
 * Builds the drawing primitives for a vertical filling of three bars with a cut-out ornament on
 * the middle bar, set between one or two horizontal rails. Rysuj first reads the rails into shared
 * fields: the optional lower rail, the upper rail and the edges where bar pieces stop. Only then
 * does it call the neighbour-bar, centre-bar and ornament helpers, which read those fields instead
 * of taking parameters. Each bar is drawn as separate pieces, and pieces on the plus side of the
 * ornament's Y run to YKrawedziPomocniczejOdDolu while those on the minus side run to the upper
 * rail. PretDlugiPrzyOzdobnym decides whether the centre bar or its two neighbours continue past
 * the upper rail.
 */
using ObleTix.Konstrukcje.Poprzeczki;
using ObleTix.Rysunek;
using System.Collections.Generic;
using System.Windows;

namespace ObleTix.Konstrukcje.Wypelnienie
{
    /// <summary>
    /// Draws in the inherited coordinates: XWstaw is the centre bar's axis, SzerokoscKszt the bar
    /// width and YDolnejKrawedziKszt the profile's bottom end. Every call to GetListaPrymitywow
    /// recomputes the rail-derived fields before drawing.
    /// </summary>
    class JaspisPretyElOzd : KsztaltownikPionowyBase
    {
        /// <summary>
        /// Y of the ornament's centre. Every bar piece next to the ornament ends at a fixed offset
        /// from it: ±152.63 for the centre bar, and ±40.43 or ±60.43 for the neighbours.
        /// </summary>
        public double PolozenieYElementuOzdobnego { get; set; }
        /// <summary>
        /// When true, the centre bar gets the piece beyond the upper rail. When false, the two
        /// neighbours get it instead, so exactly one of the two helpers draws that part.
        /// </summary>
        public bool PretDlugiPrzyOzdobnym { get; set; }
        /// <summary>
        /// Subtracted from YDolnejKrawedziKszt to give the far end of the pieces that run past the
        /// upper rail.
        /// </summary>
        public double DlugoscKszt { get; set; }

        /// <summary>
        /// With two rails, index 0 is the lower rail and index 1 the upper one; with one rail,
        /// index 0 is the upper rail. Rysuj reads index 0 in both branches, so at least one rail
        /// must exist or the List indexer throws.
        /// </summary>
        List<Poprzeczka> PoprzeczkiUporzadkowane;
        /// <summary>
        /// This is set on every call from the current rail count, so it is true only when two
        /// rails are present.
        /// </summary>
        bool JestPoprzeczkaDolna = false;
        /// <summary>
        /// Where the bar pieces on the plus side of the ornament stop: YDolnejKrawedziKszt with one
        /// rail, or the lower rail's top edge with two.
        /// </summary>
        double YKrawedziPomocniczejOdDolu;
        /// <summary>
        /// Bottom edge of the upper rail, where the pieces on the minus side of the ornament stop.
        /// </summary>
        double YDolnejKrawedziPoprzeczkaGorna;
        /// <summary>
        /// Top edge of the upper rail, where the pieces running on to YDolnejKrawedziKszt -
        /// DlugoscKszt start.
        /// </summary>
        double YGornaKrawedzPoprzeczkaGorna;
        /// <summary>
        /// Horizontal distance from XWstaw to each neighbouring bar's axis. The neighbour offsets
        /// 40.43 and 60.43 match it: the ornament edge x + y = 162.63 crosses x = 112.2 at y =
        /// 50.43, and ±10 for the two sides of a 20-wide bar gives 40.43 and 60.43. If this value
        /// changes, those offsets must be recomputed.
        /// </summary>
        readonly double rozstawPretowWeWzorze = 112.2;



        public override List<ObiektRysunku> GetListaPrymitywow()
        {
            return Rysuj();
        }

        private List<ObiektRysunku> Rysuj()
        {
            // The fields are filled here, before any helper runs, because all three helpers read
            // them.
            PoprzeczkiUporzadkowane = UporzadkujPoprzeczkiOdNajnizszej();
            // Any count other than two, including three or more, takes the single-rail branch and
            // uses only index 0.
            JestPoprzeczkaDolna = PoprzeczkiUporzadkowane.Count == 2;

            YKrawedziPomocniczejOdDolu = YDolnejKrawedziKszt;
            // With two rails, pieces below the ornament stop on the lower rail, and the second
            // rail becomes the upper one.
            if (JestPoprzeczkaDolna)
            {
                YKrawedziPomocniczejOdDolu = PoprzeczkiUporzadkowane[0].YgornaKrawedz;
                YDolnejKrawedziPoprzeczkaGorna = PoprzeczkiUporzadkowane[1].YdolnaKrawedz;
                YGornaKrawedzPoprzeczkaGorna = PoprzeczkiUporzadkowane[1].YgornaKrawedz;
            }
            else
            {
                // With one rail, pieces below the ornament run down to the profile end set just
                // above.
                YDolnejKrawedziPoprzeczkaGorna = PoprzeczkiUporzadkowane[0].YdolnaKrawedz;
                YGornaKrawedzPoprzeczkaGorna = PoprzeczkiUporzadkowane[0].YgornaKrawedz;
            }

            List<ObiektRysunku> wynik = new List<ObiektRysunku>();
            // Neighbour bars go in first, then the centre-bar pieces, and the ornament is added
            // last.
            wynik.AddRange(RysujPretySasiednie());
            wynik.AddRange(RysujPretPrzyOzdobnym());
            // The ornament is centred on XWstaw at PolozenieYElementuOzdobnego. Its tips at
            // ±162.63 lie 10 beyond the ±152.63 where the centre pieces end, which is where a
            // 20-wide bar's corners meet the tip's 45° edges.
            wynik.AddRange(RysujOzdobny(new Point(XWstaw,PolozenieYElementuOzdobnego)));
            return wynik;
        }

        /// <summary>
        /// Builds the ornament around the origin and moves it to pktWstawieniaElOzd at the end, so
        /// every coordinate below is relative to the ornament's centre.
        /// </summary>
        private List<ObiektRysunku> RysujOzdobny(Point pktWstawieniaElOzd)
        {
            // Outer outline of 20 segments, symmetric about both axes, with tips at (±162.63, 0)
            // and (0, ±162.63).
            Ksztalt k1 = new Ksztalt(true, false, 2);
            k1.DodajDoObwiedni(new Linia(new Point(-70.7106781186594, 91.9238815542503), new Point(0, 162.634559672906), false));
            k1.DodajDoObwiedni(new Linia(new Point(0, 162.634559672906), new Point(70.7106781186594, 91.9238815542503), false));
            k1.DodajDoObwiedni(new Linia(new Point(70.7106781186594, 91.9238815542503), new Point(14.1421356237261, 35.3553390593261), false));
            k1.DodajDoObwiedni(new Linia(new Point(14.1421356237261, 35.3553390593261), new Point(35.3553390593152, 14.1421356237315), false));
            k1.DodajDoObwiedni(new Linia(new Point(35.3553390593152, 14.1421356237315), new Point(91.9238815542485, 70.710678118654), false));
            k1.DodajDoObwiedni(new Linia(new Point(91.9238815542485, 70.710678118654), new Point(162.634559672908, 0), false));
            k1.DodajDoObwiedni(new Linia(new Point(162.634559672908, 0), new Point(91.9238815542485, -70.7106781186558), false));
            k1.DodajDoObwiedni(new Linia(new Point(91.9238815542485, -70.7106781186558), new Point(35.3553390593152, -14.1421356237315), false));
            k1.DodajDoObwiedni(new Linia(new Point(35.3553390593297, -14.1421356237315), new Point(14.1421356237261, -35.3553390593279), false));
            k1.DodajDoObwiedni(new Linia(new Point(14.1421356237261, -35.3553390593279), new Point(70.7106781186594, -91.9238815542521), false));
            k1.DodajDoObwiedni(new Linia(new Point(70.7106781186594, -91.9238815542521), new Point(0, -162.634559672906), false));
            k1.DodajDoObwiedni(new Linia(new Point(0, -162.634559672906), new Point(-70.7106781186594, -91.9238815542521), false));
            k1.DodajDoObwiedni(new Linia(new Point(-70.7106781186594, -91.9238815542521), new Point(-14.1421356237261, -35.3553390593279), false));
            k1.DodajDoObwiedni(new Linia(new Point(-14.1421356237261, -35.3553390593279), new Point(-35.3553390593152, -14.1421356237315), false));
            k1.DodajDoObwiedni(new Linia(new Point(-35.3553390593297, -14.1421356237315), new Point(-91.9238815542485, -70.7106781186558), false));
            k1.DodajDoObwiedni(new Linia(new Point(-91.9238815542485, -70.7106781186558), new Point(-162.634559672908, 0), false));
            k1.DodajDoObwiedni(new Linia(new Point(-162.634559672908, 0), new Point(-91.9238815542485, 70.710678118654), false));
            k1.DodajDoObwiedni(new Linia(new Point(-91.9238815542485, 70.710678118654), new Point(-35.3553390593152, 14.1421356237297), false));
            k1.DodajDoObwiedni(new Linia(new Point(-35.3553390593152, 14.1421356237315), new Point(-14.1421356237261, 35.3553390593261), false));
            k1.DodajDoObwiedni(new Linia(new Point(-14.1421356237261, 35.3553390593261), new Point(-70.7106781186594, 91.9238815542503), false));
            k1.NazwaWarstwyDXF = nazwaWarstwy;

            // Small central diamond with a half-diagonal of about 21.21.
            Ksztalt k2 = new Ksztalt(true, false, 2);
            k2.DodajDoObwiedni(new Linia(new Point(-21.2132034355891, 0), new Point(0, 21.2132034355964), false));
            k2.DodajDoObwiedni(new Linia(new Point(0, 21.2132034355964), new Point(21.2132034355891, 0), false));
            k2.DodajDoObwiedni(new Linia(new Point(21.2132034355891, 0), new Point(0, -21.2132034355964), false));
            k2.DodajDoObwiedni(new Linia(new Point(0, -21.2132034355964), new Point(-21.2132034355891, 0), false));
            k2.NazwaWarstwyDXF = nazwaWarstwy;

            // Diamond centred at (-91.92, 0) with a half-diagonal of 42.43. k4, k5 and k6 are the
            // same diamond centred at (91.92, 0), (0, 91.92) and (0, -91.92).
            Ksztalt k3 = new Ksztalt(true, false, 2);
            k3.DodajDoObwiedni(new Linia(new Point(-134.350288425456, -1.81898940354586E-12), new Point(-91.9238815542485, 42.4264068711927), false));
            k3.DodajDoObwiedni(new Linia(new Point(-91.9238815542485, 42.4264068711927), new Point(-49.4974746830703, -1.81898940354586E-12), false));
            k3.DodajDoObwiedni(new Linia(new Point(-49.4974746830558, 0), new Point(-91.9238815542485, -42.4264068711946), false));
            k3.DodajDoObwiedni(new Linia(new Point(-91.9238815542485, -42.4264068711946), new Point(-134.350288425456, -1.81898940354586E-12), false));
            k3.NazwaWarstwyDXF = nazwaWarstwy;

            Ksztalt k4 = new Ksztalt(true, false, 2);
            k4.DodajDoObwiedni(new Linia(new Point(91.9238815542485, 42.4264068711909), new Point(134.350288425441, -1.81898940354586E-12), false));
            k4.DodajDoObwiedni(new Linia(new Point(134.350288425441, -1.81898940354586E-12), new Point(91.9238815542485, -42.4264068711946), false));
            k4.DodajDoObwiedni(new Linia(new Point(91.9238815542485, -42.4264068711946), new Point(49.4974746830703, -1.81898940354586E-12), false));
            k4.DodajDoObwiedni(new Linia(new Point(49.4974746830558, -1.81898940354586E-12), new Point(91.9238815542485, 42.4264068711909), false));
            k4.NazwaWarstwyDXF = nazwaWarstwy;

            Ksztalt k5 = new Ksztalt(true, false, 2);
            k5.DodajDoObwiedni(new Linia(new Point(-42.4264068711927, 91.9238815542503), new Point(0, 134.350288425443), false));
            k5.DodajDoObwiedni(new Linia(new Point(0, 134.350288425443), new Point(42.4264068711927, 91.9238815542503), false));
            k5.DodajDoObwiedni(new Linia(new Point(42.4264068711927, 91.9238815542503), new Point(0, 49.4974746830576), false));
            k5.DodajDoObwiedni(new Linia(new Point(0, 49.4974746830576), new Point(-42.4264068711927, 91.9238815542503), false));
            k5.NazwaWarstwyDXF = nazwaWarstwy;

            Ksztalt k6 = new Ksztalt(true, false, 2);
            k6.DodajDoObwiedni(new Linia(new Point(-42.4264068711927, -91.9238815542521), new Point(0, -49.4974746830576), false));
            k6.DodajDoObwiedni(new Linia(new Point(0, -49.4974746830576), new Point(42.4264068711927, -91.9238815542503), false));
            k6.DodajDoObwiedni(new Linia(new Point(42.4264068711927, -91.9238815542503), new Point(0, -134.350288425445), false));
            k6.DodajDoObwiedni(new Linia(new Point(0, -134.350288425445), new Point(-42.4264068711927, -91.9238815542521), false));
            k6.NazwaWarstwyDXF = nazwaWarstwy;
            

            // k2 to k6 become cut-outs of k1, so they reach the drawing only through k1 and are
            // not added to the result on their own.
            k1.DodajDoWyciecia(k2);
            k1.DodajDoWyciecia(k3);
            k1.DodajDoWyciecia(k4);
            k1.DodajDoWyciecia(k5);
            k1.DodajDoWyciecia(k6);

            // The list holds only k1. The mirror is applied while the shape still sits around the
            // origin, before it is moved to the insertion point.
            List<ObiektRysunku> wynik = new List<ObiektRysunku>() { k1 };
            foreach (var prym in wynik)
            {
                prym.OdbicieLustrzaneWzdluzOsiX();
                prym.TranslacjaOWektor(pktWstawieniaElOzd.X, pktWstawieniaElOzd.Y);
            }
            return wynik;
        }

        /// <summary>
        /// Draws the centre bar in up to four pieces: below the lower rail (two rails only), lower
        /// stop to ornament, ornament to upper rail, and past the upper rail (only when
        /// PretDlugiPrzyOzdobnym is true).
        /// </summary>
        private List<ObiektRysunku> RysujPretPrzyOzdobnym()
        {
            List<ObiektRysunku> wynik = new List<ObiektRysunku>();
            // A full-width piece from the profile's bottom end to the lower rail's bottom edge, on
            // axis XWstaw.
            if (JestPoprzeczkaDolna)
                wynik.AddRange(RysujFragmentPretaPomiedzy(YDolnejKrawedziKszt, PoprzeczkiUporzadkowane[0].YdolnaKrawedz, XWstaw));
            
                // Three segments make an outline that is open at the ornament end. Both sides run
                // from PolozenieYElementuOzdobnego + 152.63 to YKrawedziPomocniczejOdDolu, and a
                // cross edge lies along that stop, so the open end rests against the ornament's
                // outline.
                wynik.AddRange(RysujFragmentPretaPomiedzy( new List<Linia> { new Linia(new Point(XWstaw - SzerokoscKszt / 2, PolozenieYElementuOzdobnego + 152.63), new Point(XWstaw - SzerokoscKszt / 2, YKrawedziPomocniczejOdDolu), false),
                                                                             new Linia(new Point(XWstaw - SzerokoscKszt / 2, YKrawedziPomocniczejOdDolu), new Point(XWstaw + SzerokoscKszt / 2, YKrawedziPomocniczejOdDolu), false),
                                                                             new Linia(new Point(XWstaw + SzerokoscKszt / 2, YKrawedziPomocniczejOdDolu), new Point(XWstaw + SzerokoscKszt / 2, PolozenieYElementuOzdobnego + 152.63), false) }));
            
                // The matching piece on the minus side of the ornament, ending at the upper rail's
                // bottom edge.
                wynik.AddRange(RysujFragmentPretaPomiedzy( new List<Linia> { new Linia(new Point(XWstaw - SzerokoscKszt / 2, PolozenieYElementuOzdobnego - 152.63), new Point(XWstaw - SzerokoscKszt / 2, YDolnejKrawedziPoprzeczkaGorna), false),
                                                                             new Linia(new Point(XWstaw - SzerokoscKszt / 2, YDolnejKrawedziPoprzeczkaGorna), new Point(XWstaw + SzerokoscKszt / 2, YDolnejKrawedziPoprzeczkaGorna), false),
                                                                             new Linia(new Point(XWstaw + SzerokoscKszt / 2, YDolnejKrawedziPoprzeczkaGorna), new Point(XWstaw + SzerokoscKszt / 2, PolozenieYElementuOzdobnego - 152.63), false) }));
            
            // The centre bar continues from the upper rail's top edge to YDolnejKrawedziKszt -
            // DlugoscKszt. RysujPretySasiednie draws this part for the neighbours only when the
            // flag is false.
            if (PretDlugiPrzyOzdobnym)
                wynik.AddRange(RysujFragmentPretaPomiedzy(YDolnejKrawedziKszt - DlugoscKszt, YGornaKrawedzPoprzeczkaGorna, XWstaw));

            return wynik;
        }

        /// <summary>
        /// Draws the bars at XWstaw ± rozstawPretowWeWzorze in the same pieces as the centre bar.
        /// The only difference is that their piece past the upper rail depends on
        /// !PretDlugiPrzyOzdobnym.
        /// </summary>
        private List<ObiektRysunku> RysujPretySasiednie()
        {
            List<ObiektRysunku> wynik = new List<ObiektRysunku>();
            // Neighbour pieces below the lower rail exist only when there are two rails.
            if (JestPoprzeczkaDolna)
            {
                wynik.AddRange(RysujFragmentPretaPomiedzy(YDolnejKrawedziKszt, PoprzeczkiUporzadkowane[0].YdolnaKrawedz, XWstaw-rozstawPretowWeWzorze));
                wynik.AddRange(RysujFragmentPretaPomiedzy(YDolnejKrawedziKszt, PoprzeczkiUporzadkowane[0].YdolnaKrawedz, XWstaw + rozstawPretowWeWzorze));
            }
            
            // Left neighbour, plus side. Its outer side stops at +40.43 and its inner side at
            // +60.43, so the open end follows the ornament's slanted edge. The right neighbour
            // swaps the two values.
            wynik.AddRange(RysujFragmentPretaPomiedzy(new List<Linia> { new Linia(new Point(XWstaw - rozstawPretowWeWzorze - SzerokoscKszt / 2, PolozenieYElementuOzdobnego + 40.43), new Point(XWstaw - rozstawPretowWeWzorze - SzerokoscKszt / 2, YKrawedziPomocniczejOdDolu), false),
                                                                         new Linia(new Point(XWstaw - rozstawPretowWeWzorze - SzerokoscKszt / 2, YKrawedziPomocniczejOdDolu), new Point(XWstaw - rozstawPretowWeWzorze + SzerokoscKszt / 2, YKrawedziPomocniczejOdDolu), false),
                                                                         new Linia(new Point(XWstaw - rozstawPretowWeWzorze + SzerokoscKszt / 2, YKrawedziPomocniczejOdDolu), new Point(XWstaw - rozstawPretowWeWzorze + SzerokoscKszt / 2, PolozenieYElementuOzdobnego + 60.43), false) }));

            wynik.AddRange(RysujFragmentPretaPomiedzy(new List<Linia> { new Linia(new Point(XWstaw + rozstawPretowWeWzorze - SzerokoscKszt / 2, PolozenieYElementuOzdobnego + 60.43), new Point(XWstaw + rozstawPretowWeWzorze - SzerokoscKszt / 2, YKrawedziPomocniczejOdDolu), false),
                                                                         new Linia(new Point(XWstaw + rozstawPretowWeWzorze - SzerokoscKszt / 2, YKrawedziPomocniczejOdDolu), new Point(XWstaw + rozstawPretowWeWzorze + SzerokoscKszt / 2, YKrawedziPomocniczejOdDolu), false),
                                                                         new Linia(new Point(XWstaw + rozstawPretowWeWzorze + SzerokoscKszt / 2, YKrawedziPomocniczejOdDolu), new Point(XWstaw + rozstawPretowWeWzorze + SzerokoscKszt / 2, PolozenieYElementuOzdobnego + 40.43), false) }));

            // The same two neighbours on the upper-rail side, with the offsets negated.
            wynik.AddRange(RysujFragmentPretaPomiedzy(new List<Linia> { new Linia(new Point(XWstaw - rozstawPretowWeWzorze - SzerokoscKszt / 2, PolozenieYElementuOzdobnego - 40.43), new Point(XWstaw - rozstawPretowWeWzorze - SzerokoscKszt / 2, YDolnejKrawedziPoprzeczkaGorna), false),
                                                                         new Linia(new Point(XWstaw - rozstawPretowWeWzorze - SzerokoscKszt / 2, YDolnejKrawedziPoprzeczkaGorna), new Point(XWstaw - rozstawPretowWeWzorze + SzerokoscKszt / 2, YDolnejKrawedziPoprzeczkaGorna), false),
                                                                         new Linia(new Point(XWstaw - rozstawPretowWeWzorze + SzerokoscKszt / 2, YDolnejKrawedziPoprzeczkaGorna), new Point(XWstaw - rozstawPretowWeWzorze + SzerokoscKszt / 2, PolozenieYElementuOzdobnego - 60.43), false) }));

            wynik.AddRange(RysujFragmentPretaPomiedzy(new List<Linia> { new Linia(new Point(XWstaw + rozstawPretowWeWzorze - SzerokoscKszt / 2, PolozenieYElementuOzdobnego - 60.43), new Point(XWstaw + rozstawPretowWeWzorze - SzerokoscKszt / 2, YDolnejKrawedziPoprzeczkaGorna), false),
                                                                         new Linia(new Point(XWstaw + rozstawPretowWeWzorze - SzerokoscKszt / 2, YDolnejKrawedziPoprzeczkaGorna), new Point(XWstaw + rozstawPretowWeWzorze + SzerokoscKszt / 2, YDolnejKrawedziPoprzeczkaGorna), false),
                                                                         new Linia(new Point(XWstaw + rozstawPretowWeWzorze + SzerokoscKszt / 2, YDolnejKrawedziPoprzeczkaGorna), new Point(XWstaw + rozstawPretowWeWzorze + SzerokoscKszt / 2, PolozenieYElementuOzdobnego - 40.43), false) }));
            // The neighbours continue past the upper rail only when the centre bar does not.
            if (!PretDlugiPrzyOzdobnym)
            {
                wynik.AddRange(RysujFragmentPretaPomiedzy(YDolnejKrawedziKszt - DlugoscKszt, YGornaKrawedzPoprzeczkaGorna, XWstaw-rozstawPretowWeWzorze));
                wynik.AddRange(RysujFragmentPretaPomiedzy(YDolnejKrawedziKszt - DlugoscKszt, YGornaKrawedzPoprzeczkaGorna, XWstaw + rozstawPretowWeWzorze));
            }
            return wynik;
        }

    }
}
