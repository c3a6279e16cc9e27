/*
 * Builds the fixed 2D outline for two Zawias variants as lists of Linia segments and Luk arcs with
 * hard-coded System.Windows.Point coordinates. Each method returns a newly built list, so a caller
 * can change or extend it without affecting later calls. Neither method reads instance state, so
 * the result depends only on which one is called. In both outlines the origin lies on an edge of a
 * vertical rectangle: x from -5 to 0, y ±25 in the first, and x from 0 to 4, y ±22.5 in the
 * second. Every Luk is given as centre, start point, end point, radius and three angles in
 * radians.
 */
using System.Collections.Generic;
using System.Windows;
using netDxf;
using ObleTix.Rysunek;

namespace ObleTix.Konstrukcje.PozostaleKonstrukcja
{
    public partial class Zawias : ElementyKonstrukcjiInny
    {
        #region GetObiektyGraficzne_M16_180_DoPosesji_20()

        /// <summary>
        /// Zwraca kolekcję obiektów graficznych dla typu M16_180_DoPosesji_20
        /// </summary>
        private List<ObiektRysunku> GetObiektyGraficzne_M16_180_DoPosesji_20()
        {
            // The outline is mirror-symmetric about the x axis: each element at positive y has a
            // partner with y negated, for example the segments at y = 8 and y = -8 between x =
            // -20.001396 and -12. The six arcs, the y = ±13.5 segments and the y = ±6.5 segments
            // join end to end into one closed contour between x = -11 and x = -6. For the first
            // Luk, the centre is (-26.625, 0) and the start is (-6, -6.5). The offset (20.625,
            // -6.5) has length 21.625, which is the radius. Its angle atan2(-6.5, 20.625) ≈
            // -0.305299 is stored as 5.977887 = 2π - 0.305299. The end angle is 0.305299, and the
            // last value, 0.610597, is their difference.
            return new List<ObiektRysunku>()
         {
            new Linia(new Point( -12.000000,  -8.000000), new Point( -20.001396,  -8.000000)),
            new Linia(new Point( -20.001396,   8.000000), new Point( -12.000000,   8.000000)),
            new Linia(new Point( -16.601396,  -8.000000), new Point( -16.601396,   8.000000)),
            new Linia(new Point( -19.001396,  -8.000000), new Point( -19.001396,   8.000000)),
            new Linia(new Point( -12.000000, -10.000000), new Point( -12.000000,  10.000000)),
            new Linia(new Point( -11.000000, -13.500000), new Point(  -6.000000, -13.500000)),
            new Linia(new Point( -11.000000,  13.500000), new Point(  -6.000000,  13.500000)),
            new Luk(new Point( -26.625000,   0.000000), new Point(  -6.000000,  -6.500000), new Point(  -6.000000,   6.500000), 21.625000, 5.977887, 0.305299, 0.610597),
            new Luk(new Point(   9.625000,   0.000000), new Point( -11.000000,   6.500000), new Point( -11.000000,  -6.500000), 21.625000, 2.836294, 3.446891, 0.610597),
            new Luk(new Point(  -5.375000,  10.000000), new Point( -11.000000,  13.500000), new Point( -11.000000,   6.500000), 6.625000, 2.584993, 3.698192, 1.113199),
            new Linia(new Point( -11.000000,   6.500000), new Point(  -6.000000,   6.500000)),
            new Luk(new Point( -11.625000,  10.000000), new Point(  -6.000000,   6.500000), new Point(  -6.000000,  13.500000), 6.625000, 5.726586, 0.556599, 1.113199),
            new Linia(new Point( -11.000000, -13.500000), new Point(  -6.000000, -13.500000)),
            new Luk(new Point(  -5.375000, -10.000000), new Point( -11.000000,  -6.500000), new Point( -11.000000, -13.500000), 6.625000, 2.584993, 3.698192, 1.113199),
            new Linia(new Point( -11.000000,  -6.500000), new Point(  -6.000000,  -6.500000)),
            new Luk(new Point( -11.625000, -10.000000), new Point(  -6.000000, -13.500000), new Point(  -6.000000,  -6.500000), 6.625000, 5.726586, 0.556599, 1.113199),
            new Linia(new Point(  -5.000000,  25.000000), new Point(  -5.000000, -25.000000)),
            new Linia(new Point(  -5.000000, -25.000000), new Point(   0.000000, -25.000000)),
            new Linia(new Point(   0.000000, -25.000000), new Point(   0.000000,  25.000000)),
            new Linia(new Point(   0.000000,  25.000000), new Point(  -5.000000,  25.000000)),
            new Linia(new Point( -14.201396,  -8.000000), new Point( -14.201396,   8.000000)),
            new Linia(new Point( -20.001396,   8.000000), new Point( -20.001396,  -8.000000))
         };
        }

        #endregion GetObiektyGraficzne_M16_180_DoPosesji_20

        #region GetObiektyGraficzne_M20_90_Wspawany_77_5()

        /// <summary>
        /// Zwraca kolekcję obiektów graficznych dla typu M20_90_Wspawany_77_5
        /// </summary>
        private List<ObiektRysunku> GetObiektyGraficzne_M20_90_Wspawany_77_5()
        {
            // The three radius-22 arcs share the centre (43, 0). Check one endpoint: (60.370953 -
            // 43)² + 13.5² = 301.75 + 182.25 = 484 = 22². The segments through x = 43 and y = 0
            // cross at that same centre. The six arcs around x = 4…13 have the same angle values
            // as the M16 contour. Their radii are larger by the same factor, 27.803571 / 21.625 =
            // 8.517857 / 6.625 ≈ 1.2857. The two radius-11.5 arcs close the boxes at y = ±46.5.
            // With angles π → 0, the lower arc sweeps π below y = -46.5; with 0 → π, the upper arc
            // sweeps π above y = 46.5. The last value stores that sweep, 3.141593. Some segments
            // appear twice with the same endpoints.
            return new List<ObiektRysunku>()
         {
            new Linia(new Point(   0.000000,  10.000000), new Point( -35.500000,  10.000000)),
            new Linia(new Point( -38.000000,   7.500000), new Point( -38.000000,  -7.500000)),
            new Linia(new Point( -35.500000,  10.000000), new Point( -35.500000, -10.000000)),
            new Linia(new Point(  19.500000,  10.000000), new Point(  19.500000, -10.000000)),
            new Linia(new Point(  19.500000,  10.000000), new Point(  19.500000, -10.000000)),
            new Linia(new Point(  22.000000,  10.000000), new Point(  22.000000, -10.000000)),
            new Linia(new Point( -38.000000,  -7.500000), new Point( -35.500000, -10.000000)),
            new Linia(new Point( -38.000000,   7.500000), new Point( -35.500000,  10.000000)),
            new Linia(new Point(  54.000000,  19.500000), new Point(  54.000000,  18.000000)),
            new Linia(new Point(  54.000000, -18.000000), new Point(  54.000000, -19.500000)),
            new Linia(new Point(  59.000000,  18.000000), new Point(  59.000000,  13.500000)),
            new Linia(new Point(  59.000000, -13.500000), new Point(  59.000000, -18.000000)),
            new Linia(new Point(  32.000000,  19.500000), new Point(  32.000000,  18.000000)),
            new Linia(new Point(  32.000000, -18.000000), new Point(  32.000000, -19.500000)),
            new Linia(new Point(  27.000000,  18.000000), new Point(  27.000000,  13.500000)),
            new Linia(new Point(  27.000000, -13.500000), new Point(  27.000000, -18.000000)),
            new Linia(new Point(  60.370953, -13.500000), new Point(  25.629047, -13.500000)),
            new Linia(new Point(  59.000000, -18.000000), new Point(  27.000000, -18.000000)),
            new Linia(new Point(  25.629047,  13.500000), new Point(  60.370953,  13.500000)),
            new Linia(new Point(  27.000000,  18.000000), new Point(  59.000000,  18.000000)),
            new Linia(new Point(  54.000000, -19.500000), new Point(  32.000000, -19.500000)),
            new Linia(new Point(  32.000000,  19.500000), new Point(  54.000000,  19.500000)),
            new Luk(new Point(  43.000000,   0.000000), new Point(  23.404082, -10.000000), new Point(  25.629047, -13.500000), 22.000000, 3.613454, 3.802250, 0.188796),
            new Luk(new Point(  43.000000,   0.000000), new Point(  25.629047,  13.500000), new Point(  23.404082,  10.000000), 22.000000, 2.480935, 2.669731, 0.188796),
            new Luk(new Point(  43.000000,   0.000000), new Point(  60.370953, -13.500000), new Point(  60.370953,  13.500000), 22.000000, 5.622528, 0.660658, 1.321316),
            new Linia(new Point(  33.834849,  13.500000), new Point(  33.834849, -13.500000)),
            new Linia(new Point(  52.165151,  13.500000), new Point(  52.165151, -13.500000)),
            new Linia(new Point(  23.404082, -10.000000), new Point(  23.404082,  10.000000)),
            new Linia(new Point(  13.000000, -12.857143), new Point(  13.000000,  12.857143)),
            new Linia(new Point(  11.714286, -17.357143), new Point(   5.285714, -17.357143)),
            new Linia(new Point(  11.714286,  17.357143), new Point(   5.285714,  17.357143)),
            new Luk(new Point(  31.803571,   0.000000), new Point(   5.285714,   8.357143), new Point(   5.285714,  -8.357143), 27.803571, 2.836294, 3.446891, 0.610597),
            new Luk(new Point( -14.803571,   0.000000), new Point(  11.714286,  -8.357143), new Point(  11.714286,   8.357143), 27.803571, 5.977887, 0.305299, 0.610597),
            new Luk(new Point(   4.482143,  12.857143), new Point(  11.714286,   8.357143), new Point(  11.714286,  17.357143), 8.517857, 5.726586, 0.556599, 1.113199),
            new Linia(new Point(  11.714286,   8.357143), new Point(   5.285714,   8.357143)),
            new Luk(new Point(  12.517857,  12.857143), new Point(   5.285714,  17.357143), new Point(   5.285714,   8.357143), 8.517857, 2.584993, 3.698192, 1.113199),
            new Linia(new Point(  11.714286, -17.357143), new Point(   5.285714, -17.357143)),
            new Luk(new Point(   4.482143, -12.857143), new Point(  11.714286, -17.357143), new Point(  11.714286,  -8.357143), 8.517857, 5.726586, 0.556599, 1.113199),
            new Linia(new Point(  11.714286,  -8.357143), new Point(   5.285714,  -8.357143)),
            new Luk(new Point(  12.517857, -12.857143), new Point(   5.285714,  -8.357143), new Point(   5.285714, -17.357143), 8.517857, 2.584993, 3.698192, 1.113199),
            new Linia(new Point(  27.500000, -28.000000), new Point(  77.500000, -28.000000)),
            new Linia(new Point(  27.500000, -20.000000), new Point(  73.000000, -20.000000)),
            new Linia(new Point(  77.500000, -28.000000), new Point(  77.500000,  28.000000)),
            new Linia(new Point(  73.000000, -20.000000), new Point(  73.000000,  20.000000)),
            new Linia(new Point(  77.500000,  28.000000), new Point(  27.500000,  28.000000)),
            new Linia(new Point(  73.000000,  20.000000), new Point(  27.500000,  20.000000)),
            new Linia(new Point(  27.500000,  28.000000), new Point(  27.500000,  20.000000)),
            new Linia(new Point(  27.500000, -20.000000), new Point(  27.500000, -28.000000)),
            new Linia(new Point(  43.000000, -69.600000), new Point(  43.000000,  69.600000)),
            new Linia(new Point(  84.400000,   0.000000), new Point( -54.200000,   0.000000)),
            new Linia(new Point(  58.000000, -28.000000), new Point(  28.000000, -28.000000)),
            new Linia(new Point(  28.000000, -28.000000), new Point(  28.000000, -31.000000)),
            new Linia(new Point(  28.000000, -31.000000), new Point(  58.000000, -31.000000)),
            new Linia(new Point(  58.000000, -31.000000), new Point(  58.000000, -28.000000)),
            new Linia(new Point(  58.000000,  31.000000), new Point(  28.000000,  31.000000)),
            new Linia(new Point(  28.000000,  31.000000), new Point(  28.000000,  28.000000)),
            new Linia(new Point(  28.000000,  28.000000), new Point(  58.000000,  28.000000)),
            new Linia(new Point(  58.000000,  28.000000), new Point(  58.000000,  31.000000)),
            new Linia(new Point(  28.000000, -31.000000), new Point(  58.000000, -31.000000)),
            new Linia(new Point(  28.000000, -46.500000), new Point(  58.000000, -46.500000)),
            new Linia(new Point(  28.000000, -46.500000), new Point(  28.000000, -31.000000)),
            new Linia(new Point(  58.000000, -46.500000), new Point(  58.000000, -31.000000)),
            new Luk(new Point(  43.000000, -46.500000), new Point(  31.500000, -46.500000), new Point(  54.500000, -46.500000), 11.500000, 3.141593, 0.000000, 3.141593),
            new Linia(new Point(  28.000000,  31.000000), new Point(  58.000000,  31.000000)),
            new Linia(new Point(  28.000000,  46.500000), new Point(  58.000000,  46.500000)),
            new Linia(new Point(  28.000000,  46.500000), new Point(  28.000000,  31.000000)),
            new Linia(new Point(  58.000000,  46.500000), new Point(  58.000000,  31.000000)),
            new Luk(new Point(  43.000000,  46.500000), new Point(  54.500000,  46.500000), new Point(  31.500000,  46.500000), 11.500000, 0.000000, 3.141593, 3.141593),
            new Linia(new Point( -35.500000, -10.000000), new Point(   0.000000, -10.000000)),
            new Linia(new Point(   4.000000, -12.857143), new Point(   4.000000,  12.857143)),
            new Linia(new Point(  13.000000, -12.857143), new Point(  13.000000,  12.857143)),
            new Linia(new Point(   0.000000, -22.500000), new Point(   4.000000, -22.500000)),
            new Linia(new Point(   4.000000, -22.500000), new Point(   4.000000,  22.500000)),
            new Linia(new Point(   4.000000,  22.500000), new Point(   0.000000,  22.500000)),
            new Linia(new Point(   0.000000,  22.500000), new Point(   0.000000, -22.500000)),
            new Linia(new Point(  13.000000, -10.000000), new Point(  23.404082, -10.000000)),
            new Linia(new Point(  22.000000, -10.000000), new Point(  22.000000,  10.000000)),
            new Linia(new Point(  23.404082,  10.000000), new Point(  13.000000,  10.000000)),
            new Linia(new Point(  17.000000,  10.000000), new Point(  17.000000, -10.000000)),
            new Linia(new Point(  14.500000,  10.000000), new Point(  14.500000, -10.000000))
         };
        }

        #endregion GetObiektyGraficzne_M20_90_Wspawany_77_5
    }
}
