/*
 * Builds one fixed drawing for the Zawias class as a list of straight-line and arc primitives in
 * local coordinates. The single private method takes no input and has no branches or shared state,
 * so every call yields the same geometry built from hard-coded points, radii and angles. Most
 * shapes come in pairs mirrored about y = 0, such as the lines at y ≈ 18 and y ≈ -18, and the
 * figure spans x from about -26.9 to 58.9 and y from about -37.95 to 37.95.
 */
using System.Collections.Generic;

namespace ObleTix.Konstrukcje.PozostaleKonstrukcja
{
    public partial class Zawias : ElementyKonstrukcjiInny
    {
        /// <summary>
        /// Returns a newly allocated list with new primitive objects on each call, so a caller may
        /// add, remove or reorder entries without affecting any later call. The order of entries is
        /// the order written below; nothing here sorts or merges them, and nothing checks whether
        /// the segments join into closed outlines.
        /// </summary>
        private List<Rysunek.ObiektRysunku> GetObiektyGraficzne_M16_90_Listwa_75()
        {
            // Coordinates carry floating-point residues such as 17.9999999999983 for 18 or
            // -1.7e-12 for 0, so code comparing these points should allow a tolerance rather than
            // test exact equality. Every Luk entry's arguments fit the pattern of a centre point,
            // a start point, an end point, a radius, a start angle, an end angle and a span in
            // radians. For example, the first arc has centre (46.75, 9.75) and start (55, 9.75),
            // which are 8.25 apart, equal to its radius; its angles run from 0 to π/2 with a span
            // of π/2. The arc with start angle 4.712 (3π/2) and end angle 0 also has a span of
            // π/2, because the sweep wraps past 2π. The vertical line at x = 31 and the long line
            // at y ≈ 0 run through the centre shared by the three radius-16 arcs at (31, 0).
            return new List<Rysunek.ObiektRysunku>
            {
                new Rysunek.Linia(new System.Windows.Point(19.0, 17.9999999999983), new System.Windows.Point(46.75, 17.9999999999983), false),
                new Rysunek.Linia(new System.Windows.Point(19.0, 12.4999999999983), new System.Windows.Point(46.75, 12.4999999999983), false),
                new Rysunek.Linia(new System.Windows.Point(19.0, 12.4999999999983), new System.Windows.Point(46.75, 12.4999999999983), false),
                new Rysunek.Luk(new System.Windows.Point(46.75, 9.74999999999875), new System.Windows.Point(55.0000000000005, 9.74999999999875), new System.Windows.Point(46.75, 17.9999999999992), 8.25000000000045, 0, 1.5707963267949, 1.5707963267949),
                new Rysunek.Luk(new System.Windows.Point(46.75, 9.74999999999875), new System.Windows.Point(49.4999999999995, 9.74999999999875), new System.Windows.Point(46.75, 12.4999999999983), 2.74999999999955, 0, 1.5707963267949, 1.5707963267949),
                new Rysunek.Linia(new System.Windows.Point(55.0, 9.74999999999875), new System.Windows.Point(55.0, -9.75000000000216), false),
                new Rysunek.Linia(new System.Windows.Point(49.5, 9.74999999999875), new System.Windows.Point(49.5, -9.75000000000216), false),
                new Rysunek.Linia(new System.Windows.Point(46.75, -18.0000000000017), new System.Windows.Point(19.0, -18.0000000000017), false),
                new Rysunek.Linia(new System.Windows.Point(46.75, -12.5000000000017), new System.Windows.Point(19.0, -12.5000000000017), false),
                new Rysunek.Luk(new System.Windows.Point(46.75, -9.75000000000216), new System.Windows.Point(46.75, -12.5000000000017), new System.Windows.Point(49.4999999999995, -9.75000000000216), 2.74999999999955, 4.71238898038469, 0, 1.5707963267949),
                new Rysunek.Luk(new System.Windows.Point(46.75, -9.75000000000216), new System.Windows.Point(46.75, -18.0000000000026), new System.Windows.Point(55.0000000000005, -9.75000000000216), 8.25000000000045, 4.71238898038469, 0, 1.5707963267949),
                new Rysunek.Linia(new System.Windows.Point(19.0, -18.0000000000017), new System.Windows.Point(18.9999999999854, -12.5000000000013), false),
                new Rysunek.Linia(new System.Windows.Point(18.9999999999854, 12.4999999999987), new System.Windows.Point(19.0, 17.9999999999983), false),
                new Rysunek.Linia(new System.Windows.Point(-21.0000000000437, 7.99999999999829), new System.Windows.Point(0.00000000000000000000000000000, 7.99999999999829), false),
                new Rysunek.Linia(new System.Windows.Point(6.99999999997090, 7.99999999999875), new System.Windows.Point(17.1435935394111, 7.99999999999829), false),
                new Rysunek.Linia(new System.Windows.Point(17.1435935394111, 7.99999999999829), new System.Windows.Point(17.1435935394111, -8.00000000000171), false),
                new Rysunek.Linia(new System.Windows.Point(17.1435935394111, -8.00000000000171), new System.Windows.Point(6.99999999997090, -8.00000000000171), false),
                new Rysunek.Linia(new System.Windows.Point(0.00000000000000000000000000000, -8.00000000000171), new System.Windows.Point(-21.0000000000437, -8.00000000000171), false),
                new Rysunek.Luk(new System.Windows.Point(31.0000000000000, -1.70530256582424e-12), new System.Windows.Point(17.1435935394567, -8.00000000001511), new System.Windows.Point(17.6045716753968, -8.75000000002554), 16.0000000000000, 3.66519142918906, 3.72021970449067, 0.0550282753016127),
                new Rysunek.Luk(new System.Windows.Point(31.0000000000000, -1.70530256582424e-12), new System.Windows.Point(44.3954283246032, -8.75000000002554), new System.Windows.Point(44.3954283246032, 8.75000000002213), 16.0000000000000, 5.70455825627871, 0.578627050900879, 1.15725410180176),
                new Rysunek.Luk(new System.Windows.Point(31.0000000000000, -1.70530256582424e-12), new System.Windows.Point(17.6045716753968, 8.75000000002213), new System.Windows.Point(17.1435935394567, 8.00000000001170), 16.0000000000000, 2.56296560268891, 2.61799387799053, 0.0550282753016127),
                new Rysunek.Luk(new System.Windows.Point(31.0000000000000, 27.4999999999983), new System.Windows.Point(38.0000000000000, 27.4999999999983), new System.Windows.Point(24.0000000000000, 27.4999999999983), 7.00000000000000, 0, 3.14159265358979, 3.14159265358979),
                new Rysunek.Luk(new System.Windows.Point(31.0000000000000, -27.5000000000017), new System.Windows.Point(24.0000000000000, -27.5000000000017), new System.Windows.Point(38.0000000000000, -27.5000000000017), 7.00000000000000, 3.14159265358979, 0, 3.14159265358979),
                new Rysunek.Luk(new System.Windows.Point(21.6250000000000, -1.70530256582424e-12), new System.Windows.Point(0.999999999999329, 6.49999999999617), new System.Windows.Point(0.999999999999329, -6.49999999999957), 21.6250000000000, 2.83629399679937, 3.44689131038022, 0.610597313580854),
                new Rysunek.Luk(new System.Windows.Point(-14.6250000006112, -1.70530256582424e-12), new System.Windows.Point(5.99999999999077, -6.50000000003099), new System.Windows.Point(5.99999999999077, 6.50000000002758), 21.6250000005829, 5.97788665039613, 0.305298656783455, 0.61059731356691),
                new Rysunek.Luk(new System.Windows.Point(0.374999999898137, -10.0000000000240), new System.Windows.Point(5.99999999999941, -13.4999999999993), new System.Windows.Point(5.99999999999368, -6.50000000003949), 6.62500000007293, 5.72658598918061, 0.556599318000617, 1.11319863599960),
                new Rysunek.Luk(new System.Windows.Point(6.62500000010186, -10.0000000000240), new System.Windows.Point(1.00000000001375, -6.50000000002755), new System.Windows.Point(1.00000000000801, -13.5000000000112), 6.62500000007293, 2.58499333558705, 3.69819197159089, 1.11319863600384),
                new Rysunek.Luk(new System.Windows.Point(0.374999999898137, 10.0000000000206), new System.Windows.Point(5.99999999999368, 6.50000000003608), new System.Windows.Point(5.99999999999941, 13.4999999999959), 6.62500000007293, 5.72658598917897, 0.556599317998978, 1.11319863599960),
                new Rysunek.Luk(new System.Windows.Point(6.62500000010186, 10.0000000000206), new System.Windows.Point(1.00000000000801, 13.5000000000078), new System.Windows.Point(1.00000000001375, 6.50000000002415), 6.62500000007293, 2.58499333558869, 3.69819197159253, 1.11319863600384),
                new Rysunek.Linia(new System.Windows.Point(31.0000000000000, -37.9500000000015), new System.Windows.Point(31.0000000000000, 37.9499999999986), false),
                new Rysunek.Linia(new System.Windows.Point(6.00000000000000, 6.49999999999829), new System.Windows.Point(1.00000000000000, 6.49999999999829), false),
                new Rysunek.Linia(new System.Windows.Point(6.00000000000000, 13.4999999999983), new System.Windows.Point(1.00000000000000, 13.4999999999983), false),
                new Rysunek.Linia(new System.Windows.Point(6.00000000000000, -6.50000000000171), new System.Windows.Point(1.00000000000000, -6.50000000000171), false),
                new Rysunek.Linia(new System.Windows.Point(6.00000000000000, -13.5000000000017), new System.Windows.Point(1.00000000000000, -13.5000000000017), false),
                new Rysunek.Linia(new System.Windows.Point(6.00000000000000, 13.4999999999983), new System.Windows.Point(1.00000000000000, 13.4999999999983), false),
                new Rysunek.Linia(new System.Windows.Point(6.99999999997090, 10.0000000000206), new System.Windows.Point(6.99999999997090, -10.0000000000240), false),
                new Rysunek.Linia(new System.Windows.Point(10.1999999998807, 7.99999999999829), new System.Windows.Point(10.1999999998807, -8.00000000000171), false),
                new Rysunek.Linia(new System.Windows.Point(0.00000000000000000000000000000, 10.0000000000206), new System.Windows.Point(0.00000000000000000000000000000, -10.0000000000240), false),
                new Rysunek.Linia(new System.Windows.Point(39.75, -27.5000000000017), new System.Windows.Point(39.75, -18.0000000000017), false),
                new Rysunek.Linia(new System.Windows.Point(22.25, -27.5000000000017), new System.Windows.Point(22.25, -18.0000000000017), false),
                new Rysunek.Linia(new System.Windows.Point(22.25, -27.5000000000017), new System.Windows.Point(39.75, -27.5000000000017), false),
                new Rysunek.Linia(new System.Windows.Point(22.25, -18.0000000000017), new System.Windows.Point(39.75, -18.0000000000017), false),
                new Rysunek.Linia(new System.Windows.Point(39.75, 27.4999999999983), new System.Windows.Point(39.75, 17.9999999999983), false),
                new Rysunek.Linia(new System.Windows.Point(22.25, 27.4999999999983), new System.Windows.Point(22.25, 17.9999999999983), false),
                new Rysunek.Linia(new System.Windows.Point(22.25, 27.4999999999983), new System.Windows.Point(39.75, 27.4999999999983), false),
                new Rysunek.Linia(new System.Windows.Point(22.25, 17.9999999999983), new System.Windows.Point(39.75, 17.9999999999983), false),
                new Rysunek.Linia(new System.Windows.Point(35.0, -12.1000000000016), new System.Windows.Point(35.0, -11.2500000000017), false),
                new Rysunek.Linia(new System.Windows.Point(27.0, -12.1000000000016), new System.Windows.Point(27.0, -11.2500000000017), false),
                new Rysunek.Linia(new System.Windows.Point(38.0, -11.2500000000017), new System.Windows.Point(38.0, -8.75000000000171), false),
                new Rysunek.Linia(new System.Windows.Point(24.0, -11.2500000000017), new System.Windows.Point(24.0, -8.75000000000171), false),
                new Rysunek.Linia(new System.Windows.Point(27.0, -12.1000000000016), new System.Windows.Point(35.0, -12.1000000000016), false),
                new Rysunek.Linia(new System.Windows.Point(24.0, -11.2500000000017), new System.Windows.Point(38.0, -11.2500000000017), false),
                new Rysunek.Linia(new System.Windows.Point(35.0, 12.0999999999982), new System.Windows.Point(35.0, 11.2499999999983), false),
                new Rysunek.Linia(new System.Windows.Point(27.0, 12.0999999999982), new System.Windows.Point(27.0, 11.2499999999983), false),
                new Rysunek.Linia(new System.Windows.Point(38.0, 11.2499999999983), new System.Windows.Point(38.0, 8.74999999999829), false),
                new Rysunek.Linia(new System.Windows.Point(24.0, 11.2499999999983), new System.Windows.Point(24.0, 8.74999999999829), false),
                new Rysunek.Linia(new System.Windows.Point(27.0, 12.0999999999982), new System.Windows.Point(35.0, 12.0999999999982), false),
                new Rysunek.Linia(new System.Windows.Point(39.1815340859757, -8.75000000000171), new System.Windows.Point(39.1815340859757, 8.74999999999829), false),
                new Rysunek.Linia(new System.Windows.Point(22.8184659140243, -8.75000000000171), new System.Windows.Point(22.8184659140243, 8.74999999999829), false),
                new Rysunek.Linia(new System.Windows.Point(44.395428324613, -8.75000000000171), new System.Windows.Point(17.604571675387, -8.75000000000171), false),
                new Rysunek.Linia(new System.Windows.Point(24.0, 11.2499999999983), new System.Windows.Point(38.0, 11.2499999999983), false),
                new Rysunek.Linia(new System.Windows.Point(17.604571675387, 8.74999999999829), new System.Windows.Point(44.395428324613, 8.74999999999829), false),
                new Rysunek.Linia(new System.Windows.Point(14.999999999869, 7.99999999999829), new System.Windows.Point(14.999999999869, -8.00000000000171), false),
                new Rysunek.Linia(new System.Windows.Point(12.5999999998749, 7.99999999999829), new System.Windows.Point(12.5999999998749, -8.00000000000171), false),
                new Rysunek.Linia(new System.Windows.Point(-21.0000000000437, -8.00000000000171), new System.Windows.Point(-23.0000000000437, -4.00000000000171), false),
                new Rysunek.Linia(new System.Windows.Point(-23.0000000000437, 3.99999999999829), new System.Windows.Point(-21.0000000000437, 7.99999999999829), false),
                new Rysunek.Linia(new System.Windows.Point(-21.0000000000437, 7.99999999999829), new System.Windows.Point(-21.0000000000437, -8.00000000000171), false),
                new Rysunek.Linia(new System.Windows.Point(-23.0000000000437, 3.99999999999829), new System.Windows.Point(-23.0000000000437, -4.00000000000171), false),
                new Rysunek.Linia(new System.Windows.Point(58.8999999999796, -1.25055521493778e-12), new System.Windows.Point(-26.8999999999942, 5.6843418860808e-13), false)
            };
        }
    }
}
