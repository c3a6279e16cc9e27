/*
 * Supplies, as one private part of the partial Zawias class, a fixed drawing made only of straight
 * Rysunek.Linia segments and circular Rysunek.Luk arcs given in absolute coordinates. The method
 * takes no input and reads no instance state, so the only way to change the shape is to edit the
 * literal points. Most items have a partner whose y values are negated, which makes the figure
 * mirror-symmetric about the x axis, so an edit to one half usually needs the matching edit to the
 * other. Many arc end points coincide with line end points, which keeps the outlines joined;
 * moving one end means moving the other.
 */
using System.Collections.Generic;
using System.Windows;

using TextAlignment = System.Windows.TextAlignment;



namespace ObleTix.Konstrukcje.PozostaleKonstrukcja
{
    public partial class Zawias : ElementyKonstrukcjiInny
    {


        /// <summary>
        /// Returns a newly built list, filled with new objects, on every call, so a caller that
        /// alters or reorders its list does not change what the next call returns. The items keep
        /// the order of the literal below, and nothing sorts or groups them. Coordinates span
        /// roughly -14.4 to 71.4 in x and -37.95 to 37.95 in y. Those extremes come from the long
        /// horizontal line at the end and the vertical line at x 43.5, which both reach past every
        /// other shape (x from -10.5 to 67.5, y within ±37.5).
        /// </summary>
        private List<Rysunek.ObiektRysunku> GetObiektyGraficzne_M16_90_Stopa_67_5() 
        {
            // Each Luk call passes a center, a start point, an end point, the radius, the start
            // and end angles in radians measured from the center, and the counterclockwise sweep
            // between them. For the first arc, center (43.5, 0) to start (29.64, -8) gives dx
            // -13.86 and dy -8, so the distance is sqrt(192 + 64) = 16 and the angle is atan2(-8,
            // -13.86) = 3.665. The end (30.10, -8.75) gives 3.720, and 3.720 - 3.665 = 0.055. When
            // an arc crosses angle zero, the sweep wraps around: 0.5786 + (6.2832 - 5.7046) =
            // 1.1572. Every Linia passes false as its last argument.
            return new List<Rysunek.ObiektRysunku>()
            {
                new Rysunek.Linia(new Point(23.9999999999418, 8), new Point(29.6435935394111, 8), false),
                new Rysunek.Linia(new Point(29.6435935394111, 8), new Point(29.6435935394111, -8), false),
                new Rysunek.Linia(new Point(29.6435935394111, -8), new Point(23.9999999999418, -8), false),
                new Rysunek.Linia(new Point(10, -8), new Point(-8.50000000004366, -8), false),
                new Rysunek.Linia(new Point(-10.5000000000437, 4), new Point(-10.5000000000437, -4), false),
                new Rysunek.Linia(new Point(-8.50000000004366, 8), new Point(-8.50000000004366, -8), false),
                new Rysunek.Linia(new Point(-10.5000000000437, 4), new Point(-8.50000000004366, 8), false),
                new Rysunek.Linia(new Point(-8.50000000004366, -8), new Point(-10.5000000000437, -4), false),
                new Rysunek.Linia(new Point(25.0999999998749, 8), new Point(25.0999999998749, -8), false),
                new Rysunek.Linia(new Point(27.499999999869, 8), new Point(27.499999999869, -8), false),
                new Rysunek.Linia(new Point(30.104571675387, 8.75), new Point(56.895428324613, 8.75), false),
                new Rysunek.Linia(new Point(36.5, 11.25), new Point(50.5, 11.25), false),
                new Rysunek.Linia(new Point(56.895428324613, -8.75), new Point(30.104571675387, -8.75), false),
                new Rysunek.Linia(new Point(35.3184659140243, -8.75), new Point(35.3184659140243, 8.75), false),
                new Rysunek.Linia(new Point(51.6815340859757, -8.75), new Point(51.6815340859757, 8.75), false),
                new Rysunek.Luk(new Point(43.5, 0), new Point(29.6435935394567, -8.0000000000134), new Point(30.1045716754039, -8.75000000003481), 16, 3.66519142918906, 3.72021970449149, 0.0550282753024325),
                new Rysunek.Luk(new Point(43.5, 0), new Point(56.8954283245961, -8.75000000003482), new Point(56.8954283245961, 8.75000000003482), 16, 5.70455825627789, 0.578627050901699, 1.1572541018034),
                new Rysunek.Luk(new Point(43.5, 0), new Point(30.1045716754039, 8.75000000003482), new Point(29.6435935394567, 8.00000000001341), 16, 2.56296560268809, 2.61799387799053, 0.0550282753024325),
                new Rysunek.Linia(new Point(39.5, 12.0999999999999), new Point(47.5, 12.0999999999999), false),
                new Rysunek.Linia(new Point(36.5, 11.25), new Point(36.5, 8.75), false),
                new Rysunek.Linia(new Point(50.5, 11.25), new Point(50.5, 8.75), false),
                new Rysunek.Linia(new Point(39.5, 12.0999999999999), new Point(39.5, 11.25), false),
                new Rysunek.Linia(new Point(47.5, 12.0999999999999), new Point(47.5, 11.25), false),
                new Rysunek.Linia(new Point(36.5, -11.25), new Point(50.5, -11.25), false),
                new Rysunek.Linia(new Point(39.5, -12.0999999999999), new Point(47.5, -12.0999999999999), false),
                new Rysunek.Linia(new Point(36.5, -11.25), new Point(36.5, -8.75), false),
                new Rysunek.Linia(new Point(50.5, -11.25), new Point(50.5, -8.75), false),
                new Rysunek.Linia(new Point(39.5, -12.0999999999999), new Point(39.5, -11.25), false),
                new Rysunek.Linia(new Point(47.5, -12.0999999999999), new Point(47.5, -11.25), false),
                new Rysunek.Linia(new Point(34.75, 18), new Point(52.25, 18), false),
                new Rysunek.Linia(new Point(34.75, 27.5), new Point(52.25, 27.5), false),
                new Rysunek.Linia(new Point(34.75, 27.5), new Point(34.75, 18), false),
                new Rysunek.Linia(new Point(52.25, 27.5), new Point(52.25, 18), false),
                new Rysunek.Luk(new Point(43.5, 27.5), new Point(50.5, 27.5), new Point(36.5, 27.5), 7, 0, 3.14159265358979, 3.14159265358979),
                new Rysunek.Linia(new Point(34.75, -18), new Point(52.25, -18), false),
                new Rysunek.Linia(new Point(34.75, -27.5), new Point(52.25, -27.5), false),
                new Rysunek.Linia(new Point(34.75, -27.5), new Point(34.75, -18), false),
                new Rysunek.Linia(new Point(52.25, -27.5), new Point(52.25, -18), false),
                new Rysunek.Luk(new Point(43.5, -27.5), new Point(36.5, -27.5), new Point(50.5, -27.5), 7, 3.14159265358979, 0, 3.14159265358979),
                new Rysunek.Linia(new Point(0, 37.5), new Point(0, -37.5), false),
                new Rysunek.Linia(new Point(0, -37.5), new Point(4, -37.5), false),
                new Rysunek.Linia(new Point(4, -37.5), new Point(4, 37.5), false),
                new Rysunek.Linia(new Point(4, 37.5), new Point(0, 37.5), false),
                new Rysunek.Linia(new Point(4, 22.5), new Point(4, -22.5), false),
                new Rysunek.Linia(new Point(16.9999999999709, 10.0000000000223), new Point(16.9999999999709, -10.0000000000223), false),
                new Rysunek.Linia(new Point(10, 17.5), new Point(10, -17.5), false),
                new Rysunek.Linia(new Point(10, 17.5), new Point(4, 22.5), false),
                new Rysunek.Linia(new Point(10, -17.5), new Point(4, -22.5), false),
                new Rysunek.Linia(new Point(16, 13.5), new Point(11, 13.5), false),
                new Rysunek.Linia(new Point(16, -13.5), new Point(11, -13.5), false),
                new Rysunek.Luk(new Point(31.625, 0), new Point(11, 6.50000000000011), new Point(11, -6.5000000000001), 21.625, 2.83629399679926, 3.44689131038033, 0.610597313581071),
                new Rysunek.Luk(new Point(-4.62500000061118, 0), new Point(15.9999999999915, -6.50000000002705), new Point(15.9999999999915, 6.50000000002705), 21.6250000005829, 5.97788665039624, 0.305298656783346, 0.610597313566693),
                new Rysunek.Luk(new Point(10.3749999998981, -10.0000000000223), new Point(15.9999999999987, -13.4999999999986), new Point(15.9999999999944, -6.50000000003887), 6.62500000007293, 5.72658598918041, 0.556599318000424, 1.1131986359996),
                new Rysunek.Linia(new Point(16, -6.5), new Point(11, -6.5), false),
                new Rysunek.Luk(new Point(16.6250000001019, -10.0000000000223), new Point(11.0000000000105, -6.500000000031), new Point(11.0000000000083, -13.50000000001), 6.62500000007293, 2.58499333558797, 3.69819197159099, 1.11319863600302),
                new Rysunek.Linia(new Point(16, 13.5), new Point(11, 13.5), false),
                new Rysunek.Luk(new Point(10.3749999998981, 10.0000000000223), new Point(15.9999999999944, 6.50000000003887), new Point(15.9999999999987, 13.4999999999986), 6.62500000007293, 5.72658598917916, 0.556599317999172, 1.1131986359996),
                new Rysunek.Linia(new Point(16, 6.5), new Point(11, 6.5), false),
                new Rysunek.Luk(new Point(16.6250000001019, 10.0000000000223), new Point(11.0000000000083, 13.50000000001), new Point(11.0000000000105, 6.50000000003101), 6.62500000007293, 2.5849933355886, 3.69819197159162, 1.11319863600302),
                new Rysunek.Linia(new Point(43.5, -37.9499999999998), new Point(43.5, 37.9500000000003), false),
                new Rysunek.Linia(new Point(31.5, 18), new Point(59.25, 18), false),
                new Rysunek.Linia(new Point(31.5, 12.5), new Point(59.25, 12.5), false),
                new Rysunek.Linia(new Point(31.5, 12.5), new Point(59.25, 12.5), false),
                new Rysunek.Luk(new Point(59.25, 9.75000000000045), new Point(67.5000000000005, 9.75000000000045), new Point(59.25, 18.0000000000009), 8.25000000000045, 0, 1.5707963267949, 1.5707963267949),
                new Rysunek.Luk(new Point(59.25, 9.75000000000045), new Point(61.9999999999995, 9.75000000000045), new Point(59.25, 12.5), 2.74999999999955, 0, 1.5707963267949, 1.5707963267949),
                new Rysunek.Linia(new Point(67.5, 9.75000000000045), new Point(67.5, -9.75000000000045), false),
                new Rysunek.Linia(new Point(62, 9.75000000000045), new Point(62, -9.75000000000045), false),
                new Rysunek.Linia(new Point(59.25, -18), new Point(31.5, -18), false),
                new Rysunek.Linia(new Point(59.25, -12.5), new Point(31.5, -12.5), false),
                new Rysunek.Luk(new Point(59.25, -9.75000000000045), new Point(59.25, -12.5), new Point(61.9999999999995, -9.75000000000045), 2.74999999999955, 4.71238898038469, 0, 1.5707963267949),
                new Rysunek.Luk(new Point(59.25, -9.75000000000045), new Point(59.25, -18.0000000000009), new Point(67.5000000000005, -9.75000000000045), 8.25000000000045, 4.71238898038469, 0, 1.5707963267949),
                new Rysunek.Linia(new Point(31.5, -18), new Point(31.4999999999854, -12.4999999999995), false),
                new Rysunek.Linia(new Point(31.4999999999854, 12.5000000000005), new Point(31.5, 18), false),
                new Rysunek.Linia(new Point(-8.50000000004366, 8), new Point(10, 8), false),
                new Rysunek.Linia(new Point(23.9999999999418, 10.0000000000223), new Point(23.9999999999418, -10.0000000000223), false),
                new Rysunek.Linia(new Point(22.9999999999709, 13.5), new Point(17.9999999999709, 13.5), false),
                new Rysunek.Linia(new Point(22.9999999999709, -13.5), new Point(17.9999999999709, -13.5), false),
                new Rysunek.Luk(new Point(38.6249999999709, 0), new Point(17.9999999999709, 6.50000000000011), new Point(17.9999999999709, -6.5000000000001), 21.625, 2.83629399679926, 3.44689131038033, 0.610597313581071),
                new Rysunek.Luk(new Point(2.37499999935972, 0), new Point(22.9999999999624, -6.50000000002705), new Point(22.9999999999624, 6.50000000002705), 21.6250000005829, 5.97788665039624, 0.305298656783346, 0.610597313566693),
                new Rysunek.Luk(new Point(17.374999999869, -10.0000000000223), new Point(22.9999999999696, -13.4999999999986), new Point(22.9999999999652, -6.50000000003887), 6.62500000007293, 5.72658598918041, 0.556599318000424, 1.1131986359996),
                new Rysunek.Linia(new Point(22.9999999999709, -6.5), new Point(17.9999999999709, -6.5), false),
                new Rysunek.Luk(new Point(23.6250000000728, -10.0000000000223), new Point(17.9999999999814, -6.500000000031), new Point(17.9999999999792, -13.50000000001), 6.62500000007293, 2.58499333558797, 3.69819197159099, 1.11319863600302),
                new Rysunek.Linia(new Point(22.9999999999709, 13.5), new Point(17.9999999999709, 13.5), false),
                new Rysunek.Luk(new Point(17.374999999869, 10.0000000000223), new Point(22.9999999999652, 6.50000000003887), new Point(22.9999999999696, 13.4999999999986), 6.62500000007293, 5.72658598917916, 0.556599317999172, 1.1131986359996),
                new Rysunek.Linia(new Point(22.9999999999709, 6.5), new Point(17.9999999999709, 6.5), false),
                new Rysunek.Luk(new Point(23.6250000000728, 10.0000000000223), new Point(17.9999999999792, 13.50000000001), new Point(17.9999999999814, 6.50000000003101), 6.62500000007293, 2.5849933355886, 3.69819197159162, 1.11319863600302),
                new Rysunek.Linia(new Point(71.3999999999942, -1.36424205265939E-12), new Point(-14.3999999999796, 4.54747350886464E-13), false)
};
       
        }

    }
}
