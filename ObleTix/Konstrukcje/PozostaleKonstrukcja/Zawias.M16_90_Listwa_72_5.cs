/*
 * Builds a hinge outline as a fixed set of straight segments and circular arcs in local drawing
 * coordinates, with most shapes mirrored across y = 0. Nothing is computed: every point, radius
 * and angle is a literal, and no class state is read or written. A new list is allocated on each
 * call, so a caller can change the list it gets without affecting later calls. Coordinates run
 * from about x = -29.4 to 56.4 and y = -37.95 to 37.95.
 */
using ObleTix.Rysunek;
using System.Collections.Generic;

namespace ObleTix.Konstrukcje.PozostaleKonstrukcja
{
    public partial class Zawias : ElementyKonstrukcjiInny
    {
        /// <summary>
        /// Returns the Linia and Luk objects typed as ObiektRysunku, in the order they are listed.
        /// The Luk arguments fit the reading centre, start point, end point, radius, start angle,
        /// end angle and sweep, with angles in radians. For example, the first arc is centred at
        /// (44.25, 9.75) with radius 8.25. It starts at angle 0, which gives (44.25 + 8.25, 9.75) =
        /// (52.5, 9.75). It ends at π/2 (1.5707963267949), which gives (44.25, 9.75 + 8.25) =
        /// (44.25, 18). Its sweep is π/2 − 0.
        /// </summary>
        private List<ObiektRysunku> GetObiektyGraficzne_M16_90_Listwa_72_5()
        {
            // The sweep is not always end angle minus start angle. The arc centred at (28.5, 0)
            // with radius 16 starts at 5.70455825627871 and ends at 0.578627050900879, so it
            // passes through angle 0. Its sweep, 1.15725410180176, equals (2π − 5.70455825627871)
            // + 0.578627050900879. Shared endpoints also match only approximately. One segment
            // ends at (16.4999999999854, -12.4999999999995), while its neighbours end at (16.5,
            // -12.5), so linking pieces by exact equality would leave them apart. The vertical
            // line at x = 28.5 passes through that arc's centre and the two radius-7 arc centres
            // at y = ±27.5. The last line runs along the x axis.
            return new List<ObiektRysunku>()
            {
                new Linia(new System.Windows.Point(16.5, 18), new System.Windows.Point(44.25, 18), false),
                new Linia(new System.Windows.Point(16.5, 12.5), new System.Windows.Point(44.25, 12.5), false),
                new Linia(new System.Windows.Point(16.5, 12.5), new System.Windows.Point(44.25, 12.5), false),
                new Luk(new System.Windows.Point(44.25, 9.75000000000045), new System.Windows.Point(52.5000000000005, 9.75000000000045), new System.Windows.Point(44.25, 18.0000000000009), 8.25000000000045, 0, 1.5707963267949, 1.5707963267949),
                new Luk(new System.Windows.Point(44.25, 9.75000000000045), new System.Windows.Point(46.9999999999995, 9.75000000000045), new System.Windows.Point(44.25000000000, 12.5000000000), 2.74999999999955, 0, 1.5707963267949, 1.5707963267949),
                new Linia(new System.Windows.Point(52.5, 9.75000000000045), new System.Windows.Point(52.5, -9.75000000000045), false),
                new Linia(new System.Windows.Point(47, 9.75000000000045), new System.Windows.Point(47, -9.75000000000045), false),
                new Linia(new System.Windows.Point(44.25, -18), new System.Windows.Point(16.5, -18), false),
                new Linia(new System.Windows.Point(44.25, -12.5), new System.Windows.Point(16.5, -12.5), false),
                new Luk(new System.Windows.Point(44.25, -9.75000000000045), new System.Windows.Point(44.25, -12.5000000000000), new System.Windows.Point(46.9999999999995, -9.75000000000045), 2.74999999999955, 4.71238898038469, 0, 1.5707963267949),
                new Luk(new System.Windows.Point(44.25, -9.75000000000045), new System.Windows.Point(44.25, -18.0000000000009), new System.Windows.Point(52.5000000000005, -9.75000000000045), 8.25000000000045, 4.71238898038469, 0, 1.5707963267949),
                new Linia(new System.Windows.Point(16.5, -18), new System.Windows.Point(16.4999999999854, -12.4999999999995), false),
                new Linia(new System.Windows.Point(16.4999999999854, 12.5000000000005), new System.Windows.Point(16.5, 18), false),
                new Linia(new System.Windows.Point(-23.5000000000437, 8), new System.Windows.Point(0, 8), false),
                new Linia(new System.Windows.Point(6.9999999999709, 8.00000000000034), new System.Windows.Point(14.6435935394111, 8), false),
                new Linia(new System.Windows.Point(14.6435935394111, 8), new System.Windows.Point(14.6435935394111, -8.0000000000), false),
                new Linia(new System.Windows.Point(14.6435935394111, -8), new System.Windows.Point(6.9999999999709, -8), false),
                new Linia(new System.Windows.Point(0, -8), new System.Windows.Point(-23.5000000000437, -8.0000000000), false),
                new Luk(new System.Windows.Point(28.5, 0), new System.Windows.Point(14.6435935394567, -8.0000000000134), new System.Windows.Point(15.1045716753968, -8.75000000002383), 16, 3.66519142918906, 3.72021970449067, 0.0550282753016127),
                new Luk(new System.Windows.Point(28.5, 0), new System.Windows.Point(41.8954283246032, -8.75000000002384), new System.Windows.Point(41.8954283246032, 8.75000000002384), 16, 5.70455825627871, 0.578627050900879, 1.15725410180176),
                new Luk(new System.Windows.Point(28.5, 0), new System.Windows.Point(15.1045716753968, 8.75000000002384), new System.Windows.Point(14.6435935394567, 8.00000000001341), 16, 2.56296560268891, 2.61799387799053, 0.0550282753016127),
                new Luk(new System.Windows.Point(28.5, 27.5), new System.Windows.Point(35.5, 27.5), new System.Windows.Point(21.5, 27.5), 7, 0, 3.14159265358979, 3.14159265358979),
                new Luk(new System.Windows.Point(28.5, -27.5), new System.Windows.Point(21.5, -27.5), new System.Windows.Point(35.5, -27.5), 7, 3.14159265358979, 0, 3.14159265358979),
                new Luk(new System.Windows.Point(21.625, 0), new System.Windows.Point(0.999999999999329, 6.49999999999787), new System.Windows.Point(0.999999999999329, -6.49999999999787), 21.625, 2.83629399679937, 3.44689131038022, 0.610597313580854),
                new Luk(new System.Windows.Point(-14.6250000006112, 0), new System.Windows.Point(5.99999999999077, -6.50000000002929), new System.Windows.Point(5.99999999999077, 6.50000000002928), 21.6250000005829, 5.97788665039613, 0.305298656783455, 0.61059731356691),
                new Luk(new System.Windows.Point(0.374999999898137, -10.0000000000223), new System.Windows.Point(5.99999999999941, -13.4999999999976), new System.Windows.Point(5.99999999999368, -6.50000000003778), 6.62500000007293, 5.72658598918061, 0.556599318000617, 1.1131986359996),
                new Luk(new System.Windows.Point(6.62500000010186, -10.0000000000223), new System.Windows.Point(1.00000000001375, -6.50000000002585), new System.Windows.Point(1.00000000000801, -13.5000000000095), 6.62500000007293, 2.58499333558705, 3.69819197159089, 1.11319863600384),
                new Luk(new System.Windows.Point(0.374999999898137, 10.0000000000223), new System.Windows.Point(5.99999999999368, 6.50000000003778), new System.Windows.Point(5.99999999999941, 13.4999999999976), 6.62500000007293, 5.72658598917897, 0.556599317998978, 1.1131986359996),
                new Luk(new System.Windows.Point(6.62500000010186, 10.0000000000223), new System.Windows.Point(1.00000000000801, 13.5000000000095), new System.Windows.Point(1.00000000001375, 6.50000000002585), 6.62500000007293, 2.58499333558869, 3.69819197159253, 1.11319863600384),
                new Linia(new System.Windows.Point(28.5, -37.9499999999998), new System.Windows.Point(28.5, 37.9500000000003), false),
                new Linia(new System.Windows.Point(6, 6.5), new System.Windows.Point(1, 6.5), false),
                new Linia(new System.Windows.Point(6, 13.5), new System.Windows.Point(1, 13.5), false),
                new Linia(new System.Windows.Point(6, -6.5), new System.Windows.Point(1, -6.5), false),
                new Linia(new System.Windows.Point(6, -13.5), new System.Windows.Point(1, -13.5), false),
                new Linia(new System.Windows.Point(6, 13.5), new System.Windows.Point(1, 13.5), false),
                new Linia(new System.Windows.Point(6.9999999999709, 10.0000000000223), new System.Windows.Point(6.9999999999709, -10.0000000000223), false),
                new Linia(new System.Windows.Point(7.69999999988067, 8), new System.Windows.Point(7.69999999988067, -8.0000000000), false),
                new Linia(new System.Windows.Point(0, 10.0000000000223), new System.Windows.Point(0, -10.0000000000223), false),
                new Linia(new System.Windows.Point(37.25, -27.5), new System.Windows.Point(37.25, -18), false),
                new Linia(new System.Windows.Point(19.75, -27.5), new System.Windows.Point(19.75, -18), false),
                new Linia(new System.Windows.Point(19.75, -27.5), new System.Windows.Point(37.25, -27.5), false),
                new Linia(new System.Windows.Point(19.75, -18), new System.Windows.Point(37.25, -18), false),
                new Linia(new System.Windows.Point(37.25, 27.5), new System.Windows.Point(37.25, 18), false),
                new Linia(new System.Windows.Point(19.75, 27.5), new System.Windows.Point(19.75, 18), false),
                new Linia(new System.Windows.Point(19.75, 27.5), new System.Windows.Point(37.25, 27.5), false),
                new Linia(new System.Windows.Point(19.75, 18), new System.Windows.Point(37.25, 18), false),
                new Linia(new System.Windows.Point(32.5, -12.0999999999999), new System.Windows.Point(32.5, -11.25), false),
                new Linia(new System.Windows.Point(24.5, -12.0999999999999), new System.Windows.Point(24.5, -11.25), false),
                new Linia(new System.Windows.Point(35.5, -11.25), new System.Windows.Point(35.5, -8.75), false),
                new Linia(new System.Windows.Point(21.5, -11.25), new System.Windows.Point(21.5, -8.75), false),
                new Linia(new System.Windows.Point(24.5, -12.0999999999999), new System.Windows.Point(32.5, -12.0999999999999), false),
                new Linia(new System.Windows.Point(21.5, -11.25), new System.Windows.Point(35.5, -11.25), false),
                new Linia(new System.Windows.Point(32.5, 12.0999999999999), new System.Windows.Point(32.5, 11.25), false),
                new Linia(new System.Windows.Point(24.5, 12.0999999999999), new System.Windows.Point(24.5, 11.25), false),
                new Linia(new System.Windows.Point(35.5, 11.25), new System.Windows.Point(35.5, 8.75), false),
                new Linia(new System.Windows.Point(21.5, 11.25), new System.Windows.Point(21.5, 8.75), false),
                new Linia(new System.Windows.Point(24.5, 12.0999999999999), new System.Windows.Point(32.5, 12.0999999999999), false),
                new Linia(new System.Windows.Point(36.6815340859757, -8.75), new System.Windows.Point(36.6815340859757, 8.75), false),
                new Linia(new System.Windows.Point(20.3184659140243, -8.75), new System.Windows.Point(20.3184659140243, 8.75), false),
                new Linia(new System.Windows.Point(41.895428324613, -8.75), new System.Windows.Point(15.104571675387, -8.75), false),
                new Linia(new System.Windows.Point(21.5, 11.25), new System.Windows.Point(35.5, 11.25), false),
                new Linia(new System.Windows.Point(15.104571675387, 8.75), new System.Windows.Point(41.895428324613, 8.75), false),
                new Linia(new System.Windows.Point(12.499999999869, 8), new System.Windows.Point(12.499999999869, -8.0000000000), false),
                new Linia(new System.Windows.Point(10.0999999998749, 8), new System.Windows.Point(10.0999999998749, -8.0000000000), false),
                new Linia(new System.Windows.Point(-23.5000000000437, -8.0000000000), new System.Windows.Point(-25.5000000000437, -4.0000000000), false),
                new Linia(new System.Windows.Point(-25.5000000000437, 4), new System.Windows.Point(-23.5000000000437, 8), false),
                new Linia(new System.Windows.Point(-23.5000000000437, 8), new System.Windows.Point(-23.5000000000437, -8.0000000000), false),
                new Linia(new System.Windows.Point(-25.5000000000437, 4), new System.Windows.Point(-25.5000000000437, -4.0000000000), false),
                new Linia(new System.Windows.Point(56.3999999999796, 4.54747350886464E-13), new System.Windows.Point(-29.3999999999942, 2.27373675443232E-12), false)
            };
        }
    }
}
