/*
 * Supplies one fixed outline for the Zawias partial class as a list of drawing primitives:
 * straight Linia segments and Luk arcs, all given by literal coordinates in one local frame. The
 * shape is mostly mirror-symmetric about the x axis and spans x from about -11.9 to 73.9 and y
 * from about -37.95 to 37.95. Nothing is computed or read from fields. The single method only
 * builds and returns the list, so changing the outline means editing the literals directly.
 */
using System.Collections.Generic;
using System.Windows;
using ObleTix.Rysunek;

namespace ObleTix.Konstrukcje.PozostaleKonstrukcja
{
    public partial class Zawias : ElementyKonstrukcjiInny
    {
        /// <summary>
        /// Returns a new list on every call, so a caller can add, remove or transform elements
        /// without affecting later calls. Each Luk takes its center, start point, end point,
        /// radius, start angle, end angle and sweep, with angles in radians, and the literals keep
        /// sweep equal to end minus start modulo 2π. For example, the arc about (46, 0) with radius
        /// 16 starts at 3.66519 rad (210°), where 16·cos 210° ≈ -13.856 and 16·sin 210° = -8 give
        /// the start point (32.1436, -8). It then runs 0.05503 rad to end at 3.72022.
        /// </summary>
        private List<ObiektRysunku> GetObiektyGraficzne_M16_90_Stopa_70()
        {
            // Endpoints of adjacent elements agree only to about 1e-10, not exactly. The Linia
            // ending at (32.1435935394111, -8) meets a Luk that starts at (32.1435935394567,
            // -8.0000000000134), so matching endpoints needs a tolerance. Every angle stays within
            // [0, 2π), so an arc that passes through angle zero has a start angle larger than its
            // end angle. For example, 5.70456 to 0.57863 has sweep 1.15725 = 0.57863 + 2π −
            // 5.70456.
            return new List<ObiektRysunku>()
            {
                new Linia(new Point(23.9999999999418, 8d), new Point(32.1435935394111, 8d), false),
                new Linia(new Point(32.1435935394111, 8d), new Point(32.1435935394111, -8d), false),
                new Linia(new Point(32.1435935394111, -8d), new Point(23.9999999999418, -8d), false),
                new Linia(new Point(10d, -8d), new Point(-6.00000000004366, -8d), false),
                new Linia(new Point(-8.00000000004366, 4d), new Point(-8.00000000004366, -4d), false),
                new Linia(new Point(-6.00000000004366, 8d), new Point(-6.00000000004366, -8d), false),
                new Linia(new Point(-8.00000000004366, 4d), new Point(-6.00000000004366, 8d), false),
                new Linia(new Point(-6.00000000004366, -8d), new Point(-8.00000000004366, -4d), false),
                new Linia(new Point(27.5999999998749, 8d), new Point(27.5999999998749, -8d), false),
                new Linia(new Point(29.999999999869, 8d), new Point(29.999999999869, -8d), false),
                new Linia(new Point(32.604571675387, 8.75d), new Point(59.395428324613, 8.75d), false),
                new Linia(new Point(39d, 11.25d), new Point(53d, 11.25d), false),
                new Linia(new Point(59.395428324613, -8.75d), new Point(32.604571675387, -8.75d), false),
                new Linia(new Point(37.8184659140243, -8.75d), new Point(37.8184659140243, 8.75d), false),
                new Linia(new Point(54.1815340859757, -8.75d), new Point(54.1815340859757, 8.75d), false),
                new Luk(new Point(46d, 0d), new Point(32.1435935394567, -8.0000000000134), new Point(32.6045716754039, -8.75000000003481), 16d, 3.66519142918906, 3.72021970449149, 0.0550282753024325d),
                new Luk(new Point(46d, 0d), new Point(59.3954283245961, -8.75000000003482), new Point(59.3954283245961, 8.75000000003482), 16d, 5.70455825627789, 0.578627050901699d, 1.1572541018034d),
                new Luk(new Point(46d, 0d), new Point(32.6045716754039, 8.75000000003482), new Point(32.1435935394567, 8.00000000001341), 16d, 2.56296560268809, 2.61799387799053, 0.0550282753024325d),
                new Linia(new Point(42d, 12.0999999999999), new Point(50d, 12.0999999999999), false),
                new Linia(new Point(39d, 11.25d), new Point(39d, 8.75d), false),
                new Linia(new Point(53d, 11.25d), new Point(53d, 8.75d), false),
                new Linia(new Point(42d, 12.0999999999999), new Point(42d, 11.25d), false),
                new Linia(new Point(50d, 12.0999999999999), new Point(50d, 11.25d), false),
                new Linia(new Point(39d, -11.25d), new Point(53d, -11.25d), false),
                new Linia(new Point(42d, -12.0999999999999), new Point(50d, -12.0999999999999), false),
                new Linia(new Point(39d, -11.25d), new Point(39d, -8.75d), false),
                new Linia(new Point(53d, -11.25d), new Point(53d, -8.75d), false),
                new Linia(new Point(42d, -12.0999999999999), new Point(42d, -11.25d), false),
                new Linia(new Point(50d, -12.0999999999999), new Point(50d, -11.25d), false),
                new Linia(new Point(37.25d, 18d), new Point(54.75d, 18d), false),
                new Linia(new Point(37.25d, 27.5d), new Point(54.75d, 27.5d), false),
                new Linia(new Point(37.25d, 27.5d), new Point(37.25d, 18d), false),
                new Linia(new Point(54.75d, 27.5d), new Point(54.75d, 18d), false),
                new Luk(new Point(46d, 27.5d), new Point(53d, 27.5d), new Point(39d, 27.5d), 7d, 0d, 3.14159265358979d, 3.14159265358979d),
                new Linia(new Point(37.25d, -18d), new Point(54.75d, -18d), false),
                new Linia(new Point(37.25d, -27.5d), new Point(54.75d, -27.5d), false),
                new Linia(new Point(37.25d, -27.5d), new Point(37.25d, -18d), false),
                new Linia(new Point(54.75d, -27.5d), new Point(54.75d, -18d), false),
                new Luk(new Point(46d, -27.5d), new Point(39d, -27.5d), new Point(53d, -27.5d), 7d, 3.14159265358979d, 0d, 3.14159265358979d),
                new Linia(new Point(0d, 37.5d), new Point(0d, -37.5d), false),
                new Linia(new Point(0d, -37.5d), new Point(4d, -37.5d), false),
                new Linia(new Point(4d, -37.5d), new Point(4d, 37.5d), false),
                new Linia(new Point(4d, 37.5d), new Point(0d, 37.5d), false),
                new Linia(new Point(4d, 22.5d), new Point(4d, -22.5d), false),
                new Linia(new Point(16.9999999999709, 10.0000000000223), new Point(16.9999999999709, -10.0000000000223), false),
                new Linia(new Point(10d, 17.5d), new Point(10d, -17.5d), false),
                new Linia(new Point(10d, 17.5d), new Point(4d, 22.5d), false),
                new Linia(new Point(10d, -17.5d), new Point(4d, -22.5d), false),
                new Linia(new Point(16d, 13.5d), new Point(11d, 13.5d), false),
                new Linia(new Point(16d, -13.5d), new Point(11d, -13.5d), false),
                new Luk(new Point(31.625d, 0d), new Point(11d, 6.50000000000011), new Point(11d, -6.5000000000001), 21.625d, 2.83629399679926, 3.44689131038033, 0.610597313581071d),
                new Luk(new Point(-4.62500000061118, 0d), new Point(15.9999999999915, -6.50000000002705), new Point(15.9999999999915, 6.50000000002705), 21.6250000005829, 5.97788665039624, 0.305298656783346d, 0.610597313566693d),
                new Luk(new Point(10.3749999998981, -10.0000000000223), new Point(15.9999999999987, -13.4999999999986), new Point(15.9999999999944, -6.50000000003887), 6.62500000007293, 5.72658598918041, 0.556599318000424d, 1.1131986359996d),
                new Linia(new Point(16d, -6.5d), new Point(11d, -6.5d), false),
                new Luk(new Point(16.6250000001019, -10.0000000000223), new Point(11.0000000000105, -6.500000000031), new Point(11.0000000000083, -13.50000000001), 6.62500000007293, 2.58499333558797, 3.69819197159099, 1.11319863600302d),
                new Linia(new Point(16d, 13.5d), new Point(11d, 13.5d), false),
                new Luk(new Point(10.3749999998981, 10.0000000000223), new Point(15.9999999999944, 6.50000000003887), new Point(15.9999999999987, 13.4999999999986), 6.62500000007293, 5.72658598917916, 0.556599317999172d, 1.1131986359996d),
                new Linia(new Point(16d, 6.5d), new Point(11d, 6.5d), false),
                new Luk(new Point(16.6250000001019, 10.0000000000223), new Point(11.0000000000083, 13.50000000001), new Point(11.0000000000105, 6.50000000003101), 6.62500000007293, 2.5849933355886, 3.69819197159162, 1.11319863600302d),
                new Linia(new Point(46d, -37.9499999999998), new Point(46d, 37.9500000000003), false),
                new Linia(new Point(34d, 18d), new Point(61.75d, 18d), false),
                new Linia(new Point(34d, 12.5d), new Point(61.75d, 12.5d), false),
                new Linia(new Point(34d, 12.5d), new Point(61.75d, 12.5d), false),
                new Luk(new Point(61.75d, 9.75000000000045), new Point(70.0000000000005, 9.75000000000045), new Point(61.75d, 18.0000000000009), 8.25000000000045, 0d, 1.5707963267949d, 1.5707963267949d),
                new Luk(new Point(61.75d, 9.75000000000045), new Point(64.4999999999995, 9.75000000000045), new Point(61.75d, 12.5d), 2.74999999999955, 0d, 1.5707963267949d, 1.5707963267949d),
                new Linia(new Point(70d, 9.75000000000045), new Point(70d, -9.75000000000045), false),
                new Linia(new Point(64.5d, 9.75000000000045), new Point(64.5d, -9.75000000000045), false),
                new Linia(new Point(61.75d, -18d), new Point(34d, -18d), false),
                new Linia(new Point(61.75d, -12.5d), new Point(34d, -12.5d), false),
                new Luk(new Point(61.75d, -9.75000000000045), new Point(61.75d, -12.5d), new Point(64.4999999999995, -9.75000000000045), 2.74999999999955, 4.71238898038469d, 0d, 1.5707963267949d),
                new Luk(new Point(61.75d, -9.75000000000045), new Point(61.75d, -18.0000000000009), new Point(70.0000000000005, -9.75000000000045), 8.25000000000045, 4.71238898038469d, 0d, 1.5707963267949d),
                new Linia(new Point(34d, -18d), new Point(33.9999999999854, -12.4999999999995), false),
                new Linia(new Point(33.9999999999854, 12.5000000000005), new Point(34d, 18d), false),
                new Linia(new Point(-6.00000000004366, 8d), new Point(10d, 8d), false),
                new Linia(new Point(25.1999999998807, 8d), new Point(25.1999999998807, -8d), false),
                new Linia(new Point(23.9999999999418, 10.0000000000223), new Point(23.9999999999418, -10.0000000000223), false),
                new Linia(new Point(22.9999999999709, 13.5d), new Point(17.9999999999709, 13.5d), false),
                new Linia(new Point(22.9999999999709, -13.5d), new Point(17.9999999999709, -13.5d), false),
                new Luk(new Point(38.6249999999709, 0d), new Point(17.9999999999709, 6.50000000000011), new Point(17.9999999999709, -6.5000000000001), 21.625d, 2.83629399679926, 3.44689131038033, 0.610597313581071d),
                new Luk(new Point(2.37499999935972d, 0d), new Point(22.9999999999624, -6.50000000002705), new Point(22.9999999999624, 6.50000000002705), 21.6250000005829, 5.97788665039624, 0.305298656783346d, 0.610597313566693d),
                new Luk(new Point(17.374999999869, -10.0000000000223), new Point(22.9999999999696, -13.4999999999986), new Point(22.9999999999652, -6.50000000003887), 6.62500000007293, 5.72658598918041, 0.556599318000424d, 1.1131986359996d),
                new Linia(new Point(22.9999999999709, -6.5d), new Point(17.9999999999709, -6.5d), false),
                new Luk(new Point(23.6250000000728, -10.0000000000223), new Point(17.9999999999814, -6.500000000031), new Point(17.9999999999792, -13.50000000001), 6.62500000007293, 2.58499333558797, 3.69819197159099, 1.11319863600302d),
                new Linia(new Point(22.9999999999709, 13.5d), new Point(17.9999999999709, 13.5d), false),
                new Luk(new Point(17.374999999869, 10.0000000000223), new Point(22.9999999999652, 6.50000000003887), new Point(22.9999999999696, 13.4999999999986), 6.62500000007293, 5.72658598917916, 0.556599317999172d, 1.1131986359996d),
                new Linia(new Point(22.9999999999709, 6.5d), new Point(17.9999999999709, 6.5d), false),
                new Luk(new Point(23.6250000000728, 10.0000000000223), new Point(17.9999999999792, 13.50000000001), new Point(17.9999999999814, 6.50000000003101), 6.62500000007293, 2.5849933355886, 3.69819197159162, 1.11319863600302d),
                new Linia(new Point(73.8999999999942, -1.36424205265939e-12), new Point(-11.8999999999796, 4.54747350886464e-13), false)
            };
        }
    }
}
