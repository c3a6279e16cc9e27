/*
 * Builds two hard-coded outlines for the Zawias class as lists of Linia segments and Luk arcs.
 * Both share the same layout around a local frame: a 4-wide rectangle spanning y -50 to 50 with
 * its left edge on x=0, a horizontal line on y=0, and paired segments mirrored about that line.
 * The M16_90_trzpieniowy_20 and M16_90_trzpieniowy_70 methods differ mainly in where the parts
 * right of x=12 sit and where the left end stops. Neither method reads or writes any field, and
 * each call returns a new list. Every Linia here passes false as its third argument, and every Luk
 * passes 4.5 and true.
 */
using ObleTix.Rysunek;
using System.Collections.Generic;
using System.Windows;

namespace ObleTix.Konstrukcje.PozostaleKonstrukcja
{
    public partial class Zawias : ElementyKonstrukcjiInny
    {
        /// <summary>
        /// Returns the M16_90_trzpieniowy_20 outline. Because the list is built on each call, a
        /// caller can change it without affecting later calls. Many coordinates sit about 1e-11 off
        /// round values, such as (59.0, 7.27595761418343E-12). So a shared corner can appear with
        /// slightly different values in two segments, and exact equality tests on endpoints can
        /// fail.
        /// </summary>
        private List<ObiektRysunku> GetObiektyGraficzne_M16_90_trzpieniowy_20()
        {
            // Lines at y=±8 run from x=-18.55 to 43 with gaps at 0–12 and 20–28, where two 8-wide,
            // 27-tall rectangles (x 4–12 and 20–28, y ±13.5) cut across them. The left end closes
            // at x=-18.55 and steps 2 units diagonally to x=-20.55, y=±6. On the right, a 30x120
            // rectangle (x 30–60, y 16–136) sits above a 30x30 one (y -15 to 15) that encloses a
            // 16x24 rectangle (x 43–59). A vertical line at x=45 from y=-56.4 to 162.9 passes
            // through both Luk centres, at y=106 and y=46.
            return new List<ObiektRysunku>
            {
                new Linia(new Point(-18.5474653037199, 8.00000000000728), new Point(0.0, 8.00000000000728), false),
                new Linia(new Point(12.0, 8.00000000000728), new Point(20.0, 8.00000000000728), false),
                new Linia(new Point(28.0, 8.00000000000728), new Point(43.0, 8.00000000000728), false),
                new Linia(new Point(-18.5474653037199, -8.00000000004366), new Point(0.0, -8.0000000000291), false),
                new Linia(new Point(12.0, -8.00000000002001), new Point(20.0, -8.00000000002001), false),
                new Linia(new Point(28.0, -8.00000000000637), new Point(43.0, -7.99999999999636), false),
                new Linia(new Point(0.0, 50.0000000000073), new Point(4.0, 50.0000000000073), false),
                new Linia(new Point(4.0, 50.0000000000073), new Point(4.0, -49.9999999999927), false),
                new Linia(new Point(4.0, -49.9999999999927), new Point(0.0, -49.9999999999927), false),
                new Linia(new Point(30.0, 16.0000000000073), new Point(60.0, 16.0000000000073), false),
                new Linia(new Point(60.0, 16.0000000000073), new Point(60.0, 136.000000000007), false),
                new Linia(new Point(60.0, 136.000000000007), new Point(30.0, 136.000000000007), false),
                new Linia(new Point(30.0, 136.000000000007), new Point(30.0, 16.0000000000073), false),
                new Linia(new Point(30.0, 15.0000000000073), new Point(60.0, 15.0000000000073), false),
                new Linia(new Point(60.0, 15.0000000000073), new Point(60.0, -14.9999999999927), false),
                new Linia(new Point(60.0, -14.9999999999927), new Point(30.0, -14.9999999999927), false),
                new Linia(new Point(30.0, -14.9999999999927), new Point(30.0, 15.0000000000073), false),
                new Linia(new Point(-18.5474653037199, 8.00000000000728), new Point(-18.5474653037199, -8.00000000004366), false),
                new Linia(new Point(-20.5474653037199, 6.00000000000728), new Point(-20.5474653037199, -6.00000000004366), false),
                new Linia(new Point(-20.5474653037199, 6.00000000000728), new Point(-18.5474653037199, 8.00000000000728), false),
                new Linia(new Point(-20.5474653037199, -6.00000000004366), new Point(-18.5474653037199, -8.00000000004366), false),
                new Linia(new Point(45.0, 162.8997495062), new Point(45.0, -56.3854913357318), false),
                new Luk(new Point(45.0, 106.000000000007), 4.5, true),
                new Luk(new Point(45.0, 46.0000000000073), 4.5, true),
                new Linia(new Point(59.0, 7.27595761418343E-12), new Point(59.0, 12.0000000000073), false),
                new Linia(new Point(59.0, 12.0000000000073), new Point(43.0, 12.0000000000073), false),
                new Linia(new Point(43.0, 12.0000000000073), new Point(43.0, -11.9999999999927), false),
                new Linia(new Point(43.0, -11.9999999999927), new Point(59.0, -11.9999999999927), false),
                new Linia(new Point(59.0, -11.9999999999927), new Point(59.0, 7.27595761418343E-12), false),
                new Linia(new Point(28.0, -13.5), new Point(28.0, 13.5), false),
                new Linia(new Point(28.0, 13.5), new Point(28.0, -13.5), false),
                new Linia(new Point(28.0, -13.5), new Point(20.0, -13.5), false),
                new Linia(new Point(20.0, -13.5), new Point(20.0, 13.5), false),
                new Linia(new Point(20.0, 13.5), new Point(28.0, 13.5), false),
                new Linia(new Point(4.0, 13.5), new Point(4.0, -13.5), false),
                new Linia(new Point(4.0, -13.5), new Point(12.0, -13.5), false),
                new Linia(new Point(12.0, -13.5), new Point(12.0, 13.5), false),
                new Linia(new Point(12.0, 13.5), new Point(4.0, 13.5), false),
                new Linia(new Point(83.9048463966355, 0.0), new Point(-43.9048463966319, 0.0), false),
                new Linia(new Point(0.0, 50.0000000000073), new Point(0.0, -49.9999999999927), false)
            };
        }
        /// <summary>
        /// Returns the M16_90_trzpieniowy_70 outline. Everything right of x=12 is shifted by
        /// 9.7535317117581, so 30 becomes 39.7535317117581 and the x=45 vertical line and Luk
        /// centres move to 54.7535317117581. The stepped left end moves from x=-18.55 to -1.2 (step
        /// at -3.2), and the y=0 line runs from -23.45 to 79.28.
        /// </summary>
        private List<ObiektRysunku> GetObiektyGraficzne_M16_90_trzpieniowy_70()
        {
            // This list adds two lines at y=±36 from x=-5.7535 to 13.7535, centred on x=4 since
            // (-5.7535+13.7535)/2=4. The lower right rectangle narrows to 23 wide (x 39.75–62.75),
            // and it has no inner 16x24 rectangle, only a vertical segment on its right side from
            // y -12 to 12. The two Luk entries come last in the list rather than after the
            // vertical line.
            return new List<ObiektRysunku>
            {
                new Linia(new Point(-5.7535317116708, -35.9999999999927), new Point(13.7535317116708, -35.9999999999927), false),
                new Linia(new Point(-1.20005850831512, 8.00000000000728), new Point(0.0, 8.00000000000728), false),
                new Linia(new Point(12.0, 8.00000000000728), new Point(29.0000000000582, 8.00000000000728), false),
                new Linia(new Point(26.7535317116999, 8.00000000000728), new Point(31.7535317115835, 8.00000000000728), false),
                new Linia(new Point(-1.20005850831512, -8.00000000002547), new Point(0.0, -8.0000000000291), false),
                new Linia(new Point(12.0, -8.00000000002183), new Point(29.0000000000582, -8.00000000002183), false),
                new Linia(new Point(26.7535317116999, -8.00000000000728), new Point(31.7535317115835, -8.00000000000364), false),
                new Linia(new Point(0.0, 50.0000000000073), new Point(4.0, 50.0000000000073), false),
                new Linia(new Point(4.0, 50.0000000000073), new Point(4.0, -49.9999999999927), false),
                new Linia(new Point(4.0, -49.9999999999927), new Point(0.0, -49.9999999999927), false),
                new Linia(new Point(39.7535317117581, 16.0000000000073), new Point(69.7535317117581, 16.0000000000073), false),
                new Linia(new Point(69.7535317115835, 16.0000000000073), new Point(69.7535317115835, 136.000000000007), false),
                new Linia(new Point(69.7535317117581, 136.000000000007), new Point(39.7535317117581, 136.000000000007), false),
                new Linia(new Point(39.7535317117581, 136.000000000007), new Point(39.7535317117581, 16.0000000000073), false),
                new Linia(new Point(39.7535317115835, 15.0000000000073), new Point(62.7535317117581, 15.0000000000073), false),
                new Linia(new Point(62.7535317117581, 15.0000000000109), new Point(62.7535317117581, -14.9999999999891), false),
                new Linia(new Point(62.7535317117581, -14.9999999999927), new Point(39.7535317115835, -14.9999999999927), false),
                new Linia(new Point(39.7535317115835, -14.9999999999927), new Point(39.7535317115835, 15.0000000000073), false),
                new Linia(new Point(-1.20005850831512, 8.00000000002547), new Point(-1.20005850831512, -8.00000000002547), false),
                new Linia(new Point(-3.20005850831512, 6.00000000002547), new Point(-3.20005850831512, -6.00000000002547), false),
                new Linia(new Point(-3.20005850831512, 6.00000000002547), new Point(-1.20005850831512, 8.00000000002547), false),
                new Linia(new Point(-3.20005850831512, -6.00000000002547), new Point(-1.20005850831512, -8.00000000002547), false),
                new Linia(new Point(54.7535317117581, 162.899749506199), new Point(54.7535317117581, -56.3854913357318), false),
                new Linia(new Point(62.7535317117581, -11.9999999999927), new Point(62.7535317117581, 12.0000000000073), false),
                new Linia(new Point(39.7535317115835, -13.5), new Point(39.7535317115835, 13.5), false),
                new Linia(new Point(39.7535317115835, 13.5), new Point(39.7535317115835, -13.5), false),
                new Linia(new Point(39.7535317115835, -13.5), new Point(31.7535317115835, -13.5), false),
                new Linia(new Point(31.7535317115835, -13.5), new Point(31.7535317115835, 13.5), false),
                new Linia(new Point(31.7535317115835, 13.5), new Point(39.7535317115835, 13.5), false),
                new Linia(new Point(4.0, 13.5), new Point(4.0, -13.5), false),
                new Linia(new Point(4.0, -13.5), new Point(12.0, -13.5), false),
                new Linia(new Point(12.0, -13.5), new Point(12.0, 13.5), false),
                new Linia(new Point(12.0, 13.5), new Point(4.0, 13.5), false),
                new Linia(new Point(79.2793475424987, 0.0), new Point(-23.4465267967316, 0.0), false),
                new Linia(new Point(0.0, 50.0000000000073), new Point(0.0, -49.9999999999927), false),
                new Linia(new Point(-5.7535317116708, 36.0000000000073), new Point(13.7535317116708, 36.0000000000073), false),
                new Luk(new Point(54.7535317117581, 106.000000000007), 4.5, true),
                new Luk(new Point(54.7535317117581, 46.0000000000073), 4.5, true)
            };
        }
    }
}
