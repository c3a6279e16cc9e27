/*
 * Builds two fixed outline drawings for the Zawias element as lists of line and arc objects in one
 * local coordinate frame, with no input and no shared state. Each method returns a newly built
 * list of new Linia and Luk objects on every call, so a caller can change or transform the result
 * without touching later calls. The _30 variant holds the full outline, most of it mirrored about
 * y = 0. Every segment of the _20 variant also appears in the _30 list, and it covers only the
 * left part, from x = -8 to x = 17. Nothing here depends on call order.
 */
using System.Collections.Generic;
using System.Windows;
using ObleTix.Rysunek;

namespace ObleTix.Konstrukcje.PozostaleKonstrukcja
{
    public partial class Zawias : ElementyKonstrukcjiInny
    {
        /// <summary>
        /// The outline spans x = -11.9 to 73.9 and y = -37.95 to 37.95, limits set by the long
        /// horizontal line along y = 0 and the vertical line at x = 46. At the left is a plate from
        /// x = 0 to 4 and y = -37.5 to 37.5, stepping in to x = 10 at y = ±17.5. An arc profile
        /// between x = 11 and 17 is repeated between x = 18 and 24, with every x raised by 7 and
        /// every y kept, so centre 31.625 becomes 38.625. Further right, half circles of radius 7
        /// sit at (46, ±27.5).
        /// </summary>
        private List<ObiektRysunku> GetObiektyGraficzne_M16_90_Stopa_30()
        {
            // In each Luk, the first point lies at the fifth argument's distance from the next two
            // points. The sixth and seventh arguments are those points' angles in radians, and the
            // last is the sweep from the first angle up to the second. For example, centre (46, 0)
            // at radius 16 and 3.66519 rad (210°) gives 46 + 16·cos 210° = 32.1436 and 16·sin 210°
            // = -8, with sweep 3.72022 - 3.66519 = 0.05503. Across zero, from 5.70456 to 0.57863,
            // the sweep is 0.57863 + 2π - 5.70456 = 1.15725. Quarter arcs at (61.75, ±9.75) with
            // radii 8.25 and 2.75 reach x = 70 and 64.5.
            return new List<ObiektRysunku>
                    {
                        new Linia(new Point(23.9999999999418, 8),new Point(32.1435935394111, 8), false),
                        new Linia(new Point(32.1435935394111, 8),new Point(32.1435935394111, -8), false),
                        new Linia(new Point(32.1435935394111, -8),new Point(23.9999999999418, -8), false),
                        new Linia(new Point(10, -8),new Point(-6.00000000004366, -8), false),
                        new Linia(new Point(-8.00000000004366, 4),new Point(-8.00000000004366, -4), false),
                        new Linia(new Point(-6.00000000004366, 8),new Point(-6.00000000004366, -8), false),
                        new Linia(new Point(-8.00000000004366, 4),new Point(-6.00000000004366, 8), false),
                        new Linia(new Point(-6.00000000004366, -8),new Point(-8.00000000004366, -4), false),
                        new Linia(new Point(27.5999999998749, 8),new Point(27.5999999998749, -8), false),
                        new Linia(new Point(29.999999999869, 8),new Point(29.999999999869, -8), false),
                        new Linia(new Point(32.604571675387, 8.75),new Point(59.395428324613, 8.75), false),
                        new Linia(new Point(39, 11.25),new Point(53, 11.25), false),
                        new Linia(new Point(59.395428324613, -8.75),new Point(32.604571675387, -8.75), false),
                        new Linia(new Point(37.8184659140243, -8.75),new Point(37.8184659140243, 8.75), false),
                        new Linia(new Point(54.1815340859757, -8.75),new Point(54.1815340859757, 8.75), false),
                        new Luk(new Point(46, 0.000000000000),new Point(32.1435935394567, -8.0000000000134), new Point(32.6045716754039, -8.75000000003481), 16.000000000, 3.66519142918906, 3.72021970449149, 0.05502827530243250),
                        new Luk(new Point(46, 0.000000000000),new Point(59.3954283245961, -8.75000000003482), new Point(59.3954283245961, 8.75000000003482), 16.000000000, 5.70455825627789, 0.578627050901699, 1.1572541018034),
                        new Luk(new Point(46, 0.000000000000),new Point(32.6045716754039, 8.75000000003482), new Point(32.1435935394567, 8.00000000001341), 16.000000000, 2.56296560268809, 2.61799387799053, 0.05502827530243250),
                        new Linia(new Point(42, 12.0999999999999),new Point(50, 12.0999999999999), false),
                        new Linia(new Point(39, 11.25),new Point(39, 8.75), false),
                        new Linia(new Point(53, 11.25),new Point(53, 8.75), false),
                        new Linia(new Point(42, 12.0999999999999),new Point(42, 11.25), false),
                        new Linia(new Point(50, 12.0999999999999),new Point(50, 11.25), false),
                        new Linia(new Point(39, -11.25),new Point(53, -11.25), false),
                        new Linia(new Point(42, -12.0999999999999),new Point(50, -12.0999999999999), false),
                        new Linia(new Point(39, -11.25),new Point(39, -8.75), false),
                        new Linia(new Point(53, -11.25),new Point(53, -8.75), false),
                        new Linia(new Point(42, -12.0999999999999),new Point(42, -11.25), false),
                        new Linia(new Point(50, -12.0999999999999),new Point(50, -11.25), false),
                        new Linia(new Point(37.25, 18),new Point(54.75, 18), false),
                        new Linia(new Point(37.25, 27.5),new Point(54.75, 27.5), false),
                        new Linia(new Point(37.25, 27.5),new Point(37.25, 18), false),
                        new Linia(new Point(54.75, 27.5),new Point(54.75, 18), false),
                        new Luk(new Point(46, 27.5),new Point(53, 27.5), new Point(39, 27.5), 7.0000000000, 0.00000000000, 3.14159265358979, 3.14159265358979),
                        new Linia(new Point(37.25, -18),new Point(54.75, -18), false),
                        new Linia(new Point(37.25, -27.5),new Point(54.75, -27.5), false),
                        new Linia(new Point(37.25, -27.5),new Point(37.25, -18), false),
                        new Linia(new Point(54.75, -27.5),new Point(54.75, -18), false),
                        new Luk(new Point(46, -27.5),new Point(39, -27.5), new Point(53, -27.5), 7.0000000000, 3.14159265358979, 0.00000000000, 3.14159265358979),
                        new Linia(new Point(0, 37.5),new Point(0, -37.5), false),
                        new Linia(new Point(0, -37.5),new Point(4, -37.5), false),
                        new Linia(new Point(4, -37.5),new Point(4, 37.5), false),
                        new Linia(new Point(4, 37.5),new Point(0, 37.5), false),
                        new Linia(new Point(4, 22.5),new Point(4, -22.5), false),
                        new Linia(new Point(16.9999999999709, 10.0000000000223),new Point(16.9999999999709, -10.0000000000223), false),
                        new Linia(new Point(10, 17.5),new Point(10, -17.5), false),
                        new Linia(new Point(10, 17.5),new Point(4, 22.5), false),
                        new Linia(new Point(10, -17.5),new Point(4, -22.5), false),
                        new Linia(new Point(16, 13.5),new Point(11, 13.5), false),
                        new Linia(new Point(16, -13.5),new Point(11, -13.5), false),
                        new Luk(new Point(31.625, 0),new Point(11, 6.50000000000011), new Point(11, -6.5000000000001), 21.625000000, 2.83629399679926, 3.44689131038033, 0.6105973135810710),
                        new Luk(new Point(-4.625000000611180, 0.0000000000000),new Point(15.9999999999915, -6.50000000002705), new Point(15.9999999999915, 6.50000000002705), 21.6250000005829, 5.97788665039624, 0.3052986567833460, 0.6105973135666930),
                        new Luk(new Point(10.3749999998981, -10.0000000000223),new Point(15.9999999999987, -13.4999999999986), new Point(15.9999999999944, -6.50000000003887), 6.62500000007293, 5.72658598918041, 0.556599318000424, 1.1131986359996),
                        new Linia(new Point(16, -6.5),new Point(11, -6.5), false),
                        new Luk(new Point(16.6250000001019, -10.0000000000223),new Point(11.0000000000105, -6.500000000031), new Point(11.0000000000083, -13.50000000001), 6.62500000007293, 2.58499333558797, 3.69819197159099, 1.11319863600302),
                        new Linia(new Point(16, 13.5),new Point(11, 13.5), false),
                        new Luk(new Point(10.3749999998981, 10.0000000000223),new Point(15.9999999999944, 6.50000000003887), new Point(15.9999999999987, 13.4999999999986), 6.62500000007293, 5.72658598917916, 0.556599317999172, 1.1131986359996),
                        new Linia(new Point(16, 6.5),new Point(11, 6.5), false),
                        new Luk(new Point(16.6250000001019, 10.0000000000223),new Point(11.0000000000083, 13.50000000001), new Point(11.0000000000105, 6.50000000003101), 6.62500000007293, 2.5849933355886, 3.69819197159162, 1.11319863600302),
                        new Linia(new Point(46, -37.9499999999998),new Point(46, 37.9500000000003), false),
                        new Linia(new Point(34, 18),new Point(61.75, 18), false),
                        new Linia(new Point(34, 12.5),new Point(61.75, 12.5), false),
                        new Linia(new Point(34, 12.5),new Point(61.75, 12.5), false),
                        new Luk(new Point(61.75, 9.75000000000045),new Point(70.00000000000050, 9.75000000000045), new Point(61.7500000000000, 18.0000000000009), 8.25000000000045, 0.00000000000,1.57079632679490, 1.57079632679490),
                        new Luk(new Point(61.75, 9.75000000000045),new Point(64.49999999999950, 9.75000000000045), new Point(61.7500000000000, 12.5), 2.74999999999955, 0.00000000000,1.57079632679490, 1.57079632679490),
                        new Linia(new Point(70, 9.75000000000045),new Point(70, -9.75000000000045), false),
                        new Linia(new Point(64.5, 9.75000000000045),new Point(64.5, -9.75000000000045), false),
                        new Linia(new Point(61.75, -18),new Point(34, -18), false),
                        new Linia(new Point(61.75, -12.5),new Point(34, -12.5), false),
                        new Luk(new Point(61.75, -9.75000000000045),new Point(61.7500000000000, -12.5), new Point(64.4999999999995, -9.75000000000045), 2.74999999999955, 4.712388980384690, 0.00000000000,1.57079632679490),
                        new Luk(new Point(61.75, -9.75000000000045),new Point(61.7500000000000, -18.0000000000009), new Point(70.0000000000005, -9.75000000000045), 8.25000000000045, 4.712388980384690, 0.00000000000,1.57079632679490),
                        new Linia(new Point(34, -18),new Point(33.9999999999854, -12.4999999999995), false),
                        new Linia(new Point(33.9999999999854, 12.5000000000005),new Point(34, 18), false),
                        new Linia(new Point(-6.00000000004366, 8),new Point(10, 8), false),
                        new Linia(new Point(25.1999999998807, 8),new Point(25.1999999998807, -8), false),
                        new Linia(new Point(23.9999999999418, 10.0000000000223),new Point(23.9999999999418, -10.0000000000223), false),
                        new Linia(new Point(22.9999999999709, 13.5),new Point(17.9999999999709, 13.5), false),
                        new Linia(new Point(22.9999999999709, -13.5),new Point(17.9999999999709, -13.5), false),
                        new Luk(new Point(38.6249999999709, 0),new Point(17.9999999999709, 6.50000000000011), new Point(17.9999999999709, -6.5000000000001), 21.625000000, 2.83629399679926, 3.44689131038033, 0.6105973135810710),
                        new Luk(new Point(2.37499999935972, 0.0000000000000),new Point(22.9999999999624, -6.50000000002705), new Point(22.9999999999624, 6.50000000002705), 21.6250000005829, 5.97788665039624, 0.3052986567833460, 0.6105973135666930),
                        new Luk(new Point(17.3749999998690, -10.0000000000223),new Point(22.9999999999696, -13.4999999999986), new Point(22.9999999999652, -6.50000000003887), 6.62500000007293, 5.72658598918041, 0.556599318000424, 1.1131986359996),
                        new Linia(new Point(22.9999999999709, -6.5),new Point(17.9999999999709, -6.5), false),
                        new Luk(new Point(23.6250000000728, -10.0000000000223),new Point(17.9999999999814, -6.500000000031), new Point(17.9999999999792, -13.50000000001), 6.62500000007293, 2.58499333558797, 3.69819197159099, 1.11319863600302),
                        new Linia(new Point(22.9999999999709, 13.5),new Point(17.9999999999709, 13.5), false),
                        new Luk(new Point(17.3749999998690, 10.0000000000223),new Point(22.9999999999652, 6.50000000003887), new Point(22.9999999999696, 13.4999999999986), 6.62500000007293, 5.72658598917916, 0.556599317999172, 1.1131986359996),
                        new Linia(new Point(22.9999999999709, 6.5),new Point(17.9999999999709, 6.5), false),
                        new Luk(new Point(23.6250000000728, 10.0000000000223),new Point(17.9999999999792, 13.50000000001), new Point(17.9999999999814, 6.50000000003101), 6.62500000007293, 2.5849933355886, 3.69819197159162, 1.11319863600302),
                        new Linia(new Point(73.8999999999942, -1.36424205265939e-12),new Point(-11.8999999999796, 4.54747350886464e-13), false)
                    };
        }

        /// <summary>
        /// The _20 outline holds only straight segments. It has the same plate from x = 0 to 4,
        /// with its bevel to x = 10 at y = ±17.5. It also has the piece from x = -8 to 10 between y
        /// = ±8, with its left end chamfered by 2 in x and 4 in y. Finally, it has the short
        /// horizontals from x = 11 to 16 at y = ±6.5 and ±13.5, plus the vertical at x = 17. All of
        /// these are copied coordinate for coordinate from the _30 list, without the arcs that join
        /// those horizontals there.
        /// </summary>
        private List<ObiektRysunku> GetObiektyGraficzne_M16_90_Stopa_20()
        {
            // Values such as 16.9999999999709 and -6.00000000004366 sit slightly off whole
            // numbers, so an exact equality test against 17 or -6 fails. They are identical in
            // both methods, so shared points match each other exactly.
            return new List<ObiektRysunku>
                    {
                        new Linia(new Point(10, -8),new Point(-6.00000000004366, -8), false),
                        new Linia(new Point(-8.00000000004366, 4),new Point(-8.00000000004366, -4), false),
                        new Linia(new Point(-6.00000000004366, 8),new Point(-6.00000000004366, -8), false),
                        new Linia(new Point(-8.00000000004366, 4),new Point(-6.00000000004366, 8), false),
                        new Linia(new Point(-6.00000000004366, -8),new Point(-8.00000000004366, -4), false),
                        new Linia(new Point(0, 37.5),new Point(0, -37.5), false),
                        new Linia(new Point(0, -37.5),new Point(4, -37.5), false),
                        new Linia(new Point(4, -37.5),new Point(4, 37.5), false),
                        new Linia(new Point(4, 37.5),new Point(0, 37.5), false),
                        new Linia(new Point(4, 22.5),new Point(4, -22.5), false),
                        new Linia(new Point(10, 17.5),new Point(10, -17.5), false),
                        new Linia(new Point(10, 17.5),new Point(4, 22.5), false),
                        new Linia(new Point(10, -17.5),new Point(4, -22.5), false),
                        new Linia(new Point(16, 13.5),new Point(11, 13.5), false),
                        new Linia(new Point(16, -13.5),new Point(11, -13.5), false),
                        new Linia(new Point(16, -6.5),new Point(11, -6.5), false),
                        new Linia(new Point(16, 6.5),new Point(11, 6.5), false),
                        new Linia(new Point(16.9999999999709, 10.0000000000223),new Point(16.9999999999709, -10.0000000000223), false),
                        new Linia(new Point(16, 6.5),new Point(11, 6.5), false),
                        new Linia(new Point(16, -6.5),new Point(11, -6.5), false),
                        new Linia(new Point(-6.00000000004366, 8),new Point(10, 8), false)
                    };
        }
    }
}
