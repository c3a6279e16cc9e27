/*
 * Adds to the partial Zawias class one private method that returns a fixed outline as a list of
 * ObiektRysunku drawing objects, built only from Linia segments and Luk arcs. The method takes no
 * input and reads no fields, so each call allocates and returns a new list with the same shapes in
 * the same order. All coordinates are literal numbers in one local frame. Most shapes have a
 * mirror twin across the x-axis, for example the segments at y of about 18 and about -18 running
 * from x 24 to 51.75. The outline spans roughly x -18 to 60 and y -34.5 to 34.5, counting the
 * radius-7 arcs centred at (36, ±27.5).
 */
using System;
using System.Collections.Generic;
using System.Windows;
using ObleTix.Rysunek;

namespace ObleTix.Konstrukcje.PozostaleKonstrukcja
{
    public partial class Zawias : ElementyKonstrukcjiInny
    {
        /// <summary>
        /// Each Luk gets a point, two more points, a radius, two angles and a last value, and the
        /// numbers fit together. The two later points lie at the given radius from the first point,
        /// in the directions of the two angles. For example, centre (51.75, 9.75) with radius 8.25
        /// gives (60, 9.75) at angle 0 and (51.75, 18) at angle π/2. The last value is the
        /// counter-clockwise sweep from the start angle to the end angle, here π/2 - 0 = π/2. Each
        /// Linia gets two end points and false.
        /// </summary>
        private List<ObiektRysunku> GetObiektyGraficzne_M16_90_Wspawany_60()
        {
            // The sweep wraps past a full turn when the end angle is smaller than the start angle.
            // For the arc from 5.70455825627827 to 0.578627050901069, the sweep is 0.5786 + 2π -
            // 5.7046 ≈ 1.15725, matching the value passed. Likewise, 1.5π to 0 gives π/2.
            // Endpoints of touching shapes agree only to about 1e-11, for example 17.9999999999982
            // against 17.9999999999991. Numbers here are therefore best edited by moving both
            // neighbouring endpoints together. Two segments reach beyond the outline: one along y
            // ≈ 0 from x -21.9 to 63.9, and one along x = 36 from y -37.95 to 37.95, past the arcs
            // that end at ±34.5.
            return new List<ObiektRysunku>
            {
#region M16_90_Wspawany_60

                // górna podwójna płaskownik lewa (profil)
                (ObiektRysunku)new Linia(new Point(24, 17.9999999999982), new Point(51.75, 17.9999999999982),
                    false),
                (ObiektRysunku)new Linia(new Point(24, 12.4999999999982), new Point(51.75, 12.4999999999982),
                    false),
                (ObiektRysunku)new Linia(new Point(24, 12.4999999999982), new Point(51.75, 12.4999999999982),
                    false),
                (ObiektRysunku)new Luk(new Point(51.75, 9.74999999999864),
                    new Point(60.0000000000005, 9.74999999999864), new Point(51.75, 17.9999999999991),
                    8.25000000000045, 0, Math.PI * 0.5, Math.PI * 0.5),
                (ObiektRysunku)new Luk(new Point(51.75, 9.74999999999864),
                    new Point(54.4999999999995, 9.74999999999864), new Point(51.75, 12.4999999999982),
                    2.74999999999955, 0, 0.5 * Math.PI, 0.5 * Math.PI),
                (ObiektRysunku)new Linia(new Point(60, 9.74999999999864), new Point(60, -9.75000000000227),
                    false),
                (ObiektRysunku)new Linia(new Point(54.5, 9.74999999999864), new Point(54.5, -9.75000000000227),
                    false),
                (ObiektRysunku)new Linia(new Point(51.75, -18.0000000000018), new Point(24, -18.0000000000018),
                    false),
                (ObiektRysunku)new Linia(new Point(51.75, -12.5000000000018), new Point(24, -12.5000000000018),
                    false),
                (ObiektRysunku)new Luk(new Point(51.75, -9.75000000000227), new Point(51.75, -12.5000000000018),
                    new Point(54.4999999999995, -9.75000000000227), 2.74999999999955, 1.5 * Math.PI, 0,
                    Math.PI * 0.5),
                (ObiektRysunku)new Luk(new Point(51.75, -9.75000000000227), new Point(51.75, -18.0000000000027),
                    new Point(60.0000000000005, -9.75000000000227), 8.25000000000045, 1.5 * Math.PI, 0,
                    Math.PI * 0.5),
                (ObiektRysunku)new Linia(new Point(24, -18.0000000000018),
                    new Point(23.9999999999854, -12.5000000000014), false),
                (ObiektRysunku)new Linia(new Point(23.9999999999854, 12.4999999999986),
                    new Point(24, 17.9999999999982), false),

#endregion

#region M16_90_std

                // prawa
                (ObiektRysunku)new Linia(new Point(-16.0000000000437, 7.99999999999818),
                    new Point(0, 7.99999999999818), false),
                (ObiektRysunku)new Linia(new Point(11.4999999999709, 7.99999999999818),
                    new Point(22.1435935394111, 7.99999999999818), false),
                (ObiektRysunku)new Linia(new Point(22.1435935394111, 7.99999999999818),
                    new Point(22.1435935394111, -8.00000000000182), false),
                (ObiektRysunku)new Linia(new Point(22.1435935394111, -8.00000000000182),
                    new Point(11.4999999999709, -8.00000000000182), false),
                (ObiektRysunku)new Linia(new Point(0, -8.00000000000182),
                    new Point(-16.0000000000437, -8.00000000000182), false),
                (ObiektRysunku)new Luk(new Point(36, -1.81898940354586E-12),
                    new Point(22.1435935394567, -8.00000000001522), new Point(22.6045716753984, -8.7500000000282),
                    16, 3.66519142918906, 3.72021970449086, 0.0550282753018028),
                (ObiektRysunku)new Luk(new Point(36, -1.81898940354586E-12),
                    new Point(49.3954283245994, -8.75000000003154), new Point(49.3954283246016, 8.75000000002456),
                    16, 5.70455825627827, 0.578627050901069, 1.15725410180239),
                (ObiektRysunku)new Luk(new Point(36, -1.81898940354586E-12),
                    new Point(22.6045716753984, 8.75000000002457), new Point(22.1435935394567, 8.00000000001159),
                    16, 2.56296560268872, 2.61799387799053, 0.0550282753018028),
                // atrapa bolca
                (ObiektRysunku)new Luk(new Point(36, 27.4999999999982), new Point(43, 27.4999999999982),
                    new Point(29, 27.4999999999982), 7, 0, Math.PI, Math.PI),
                (ObiektRysunku)new Luk(new Point(36, -27.5000000000018), new Point(29, -27.5000000000018),
                    new Point(43, -27.5000000000018), 7, Math.PI, 0, Math.PI),
                (ObiektRysunku)new Luk(new Point(26.125, -1.81898940354586E-12), new Point(5.50000000000003, 6.49999999999829), new Point(5.50000000000003, -6.50000000000192), 21.625, 2.83629399679926, 3.44689131038033, 0.610597313581071),
                (ObiektRysunku)new Luk(new Point(-10.1250000006112, -1.81898940354586E-12), new Point(10.4999999999915, -6.50000000002887), new Point(10.4999999999915, 6.50000000002523), 21.6250000005829, 5.97788665039624, 0.305298656783346, 0.610597313566693),
                (ObiektRysunku)new Luk(new Point(4.87499999989814, -10.0000000000241), new Point(10.4999999999987, -13.5000000000005), new Point(10.4999999999944, -6.50000000004069), 6.62500000007293, 5.72658598918041, 0.556599318000424, 1.1131986359996),
                (ObiektRysunku)new Luk(new Point(11.1250000001019, -10.0000000000241), new Point(5.50000000001408, -6.50000000002713), new Point(5.50000000000835, -13.5000000000119), 6.62500000007293, 2.58499333558696, 3.69819197159099, 1.11319863600403),
                (ObiektRysunku)new Luk(new Point(4.87499999989814, 10.0000000000205), new Point(10.4999999999944, 6.50000000003705), new Point(10.4999999999987, 13.4999999999968), 6.62500000007293, 5.72658598917916, 0.556599317999172, 1.1131986359996),
                (ObiektRysunku)new Luk(new Point(11.1250000001019, 10.0000000000205), new Point(5.50000000000835, 13.5000000000082), new Point(5.50000000001408, 6.50000000002349), 6.62500000007293, 2.5849933355886, 3.69819197159263, 1.11319863600403),
                (ObiektRysunku)new Linia(new Point(36, -37.9500000000016), new Point(36, 37.9499999999985), false),
                (ObiektRysunku)new Linia(new Point(10.5, 6.49999999999818), new Point(5.5, 6.49999999999818),
                    false),
                (ObiektRysunku)new Linia(new Point(10.5, 13.4999999999982), new Point(5.5, 13.4999999999982),
                    false),
                (ObiektRysunku)new Linia(new Point(10.5, -6.50000000000182), new Point(5.5, -6.50000000000182),
                    false),
                (ObiektRysunku)new Linia(new Point(10.5, -13.5000000000018), new Point(5.5, -13.5000000000018),
                    false),

                (ObiektRysunku)new Linia(new Point(10.5, 13.4999999999982), new Point(5.5, 13.4999999999982),
                    false),
                (ObiektRysunku)new Linia(new Point(11.4999999999709, 10.0000000000205),
                    new Point(11.4999999999709, -10.0000000000241), false),
                (ObiektRysunku)new Linia(new Point(15.1999999998807, 7.99999999999818),
                    new Point(15.1999999998807, -8.00000000000182), false),
                (ObiektRysunku)new Linia(new Point(4.5, 10.0000000000205), new Point(4.5, -10.0000000000241),
                    false),

                // bolce i podkładki
                (ObiektRysunku)new Linia(new Point(44.75, -27.5000000000018), new Point(44.75, -18.0000000000018),
                    false),
                (ObiektRysunku)new Linia(new Point(27.25, -27.5000000000018), new Point(27.25, -18.0000000000018),
                    false),
                (ObiektRysunku)new Linia(new Point(27.25, -27.5000000000018), new Point(44.75, -27.5000000000018),
                    false),
                (ObiektRysunku)new Linia(new Point(27.25, -18.0000000000018), new Point(44.75, -18.0000000000018),
                    false),
                (ObiektRysunku)new Linia(new Point(44.75, 27.4999999999982), new Point(44.75, 17.9999999999982),
                    false),
                (ObiektRysunku)new Linia(new Point(27.25, 27.4999999999982), new Point(27.25, 17.9999999999982),
                    false),
                (ObiektRysunku)new Linia(new Point(27.25, 27.4999999999982), new Point(44.75, 27.4999999999982),
                    false),
                (ObiektRysunku)new Linia(new Point(27.25, 17.9999999999982), new Point(44.75, 17.9999999999982),
                    false),

                (ObiektRysunku)new Linia(new Point(40, -12.1000000000017), new Point(40, -11.2500000000018),
                    false),
                (ObiektRysunku)new Linia(new Point(32, -12.1000000000017), new Point(32, -11.2500000000018),
                    false),
                (ObiektRysunku)new Linia(new Point(43, -11.2500000000018), new Point(43, -8.75000000000182),
                    false),
                (ObiektRysunku)new Linia(new Point(29, -11.2500000000018), new Point(29, -8.75000000000182),
                    false),
                (ObiektRysunku)new Linia(new Point(32, -12.1000000000017), new Point(40, -12.1000000000017),
                    false),
                (ObiektRysunku)new Linia(new Point(29, -11.2500000000018), new Point(43, -11.2500000000018),
                    false),

                (ObiektRysunku)new Linia(new Point(40, 12.0999999999981), new Point(40, 11.2499999999982),
                    false),
                (ObiektRysunku)new Linia(new Point(32, 12.0999999999981), new Point(32, 11.2499999999982),
                    false),
                (ObiektRysunku)new Linia(new Point(43, 11.2499999999982), new Point(43, 8.74999999999818),
                    false),
                (ObiektRysunku)new Linia(new Point(29, 11.2499999999982), new Point(29, 8.74999999999818),
                    false),
                (ObiektRysunku)new Linia(new Point(32, 12.0999999999981), new Point(40, 12.0999999999981),
                    false),
                (ObiektRysunku)new Linia(new Point(44.1815340859757, -8.75000000000182),
                    new Point(44.1815340859757, 8.74999999999818), false),
                (ObiektRysunku)new Linia(new Point(27.8184659140243, -8.75000000000182),
                    new Point(27.8184659140243, 8.74999999999818), false),
                (ObiektRysunku)new Linia(new Point(49.395428324613, -8.75000000000182),
                    new Point(22.604571675387, -8.75000000000182), false),
                (ObiektRysunku)new Linia(new Point(29, 11.2499999999982), new Point(43, 11.2499999999982),
                    false),
                (ObiektRysunku)new Linia(new Point(22.604571675387, 8.74999999999818),
                    new Point(49.395428324613, 8.74999999999818), false),
                (ObiektRysunku)new Linia(new Point(19.999999999869, 7.99999999999818),
                    new Point(19.999999999869, -8.00000000000182), false),
                (ObiektRysunku)new Linia(new Point(17.5999999998749, 7.99999999999818),
                    new Point(17.5999999998749, -8.00000000000182), false),

                (ObiektRysunku)new Linia(new Point(-16.0000000000437, -8.00000000000182),
                    new Point(-18.0000000000437, -4.00000000000182), false),
                (ObiektRysunku)new Linia(new Point(-18.0000000000437, 3.99999999999818),
                    new Point(-16.0000000000437, 7.99999999999818), false),
                (ObiektRysunku)new Linia(new Point(-16.0000000000437, 7.99999999999818),
                    new Point(-16.0000000000437, -8.00000000000182), false),
                (ObiektRysunku)new Linia(new Point(-18.0000000000437, 3.99999999999818),
                    new Point(-18.0000000000437, -4.00000000000182), false),

                (ObiektRysunku)new Linia(new Point(0, 12.4999999999982), new Point(0, -12.5000000000018),
                    false),
                (ObiektRysunku)new Linia(new Point(0, -12.5000000000018), new Point(4.5, -12.5000000000018),
                    false),
                (ObiektRysunku)new Linia(new Point(4.5, -12.5000000000018), new Point(4.5, 12.4999999999982),
                    false),
                (ObiektRysunku)new Linia(new Point(4.5, 12.4999999999982), new Point(0, 12.4999999999982),
                    false),
                (ObiektRysunku)new Linia(new Point(12.7999999998865, 7.99999999999818),
                    new Point(12.7999999998865, -8.00000000000182), false),

                (ObiektRysunku)new Linia(new Point(63.8999999999796, -1.36424205265939E-12),
                    new Point(-21.8999999999942, 4.54747350886464E-13), false),
#endregion
            };
        }
    }
}
