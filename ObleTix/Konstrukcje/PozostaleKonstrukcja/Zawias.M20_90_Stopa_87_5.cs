/*
 * Builds the fixed outline of one drawing variant of Zawias as a list of straight segments (Linia)
 * and circular arcs (Luk) in one local coordinate frame. Nothing is computed at run time: every
 * coordinate, radius and angle is a literal, so changing the shape means editing the numbers
 * directly. The geometry is mirrored about y = 0, apart from the input order of a few elements.
 * The two long segments that cross at (53, 0) span x from about -44.2 to 94.4 and y from about
 * -69.6 to 69.6, which sets the drawing's overall extent.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using ObleTix.Rysunek;
using netDxf;
using netDxf.Collections;
using netDxf.Tables;
using netDxf.Blocks;

namespace ObleTix.Konstrukcje.PozostaleKonstrukcja
{
    public partial class Zawias : ElementyKonstrukcjiInny
    {
        /// <summary>
        /// Returns a new list on every call, so a caller can add to, remove from or reorder it
        /// without affecting later calls. Several values carry tiny floating-point offsets, such as
        /// 9.99999999999909 for 10 or 1.36e-12 for 0. Keep them when editing, or segments that
        /// should meet at a shared endpoint may no longer coincide exactly. The list holds some
        /// segments twice, in reverse direction, for example the one at x = 32 between y = -10 and
        /// y = 10. Removing one copy changes the element count that any consumer sees.
        /// </summary>
        private List<ObiektRysunku> GetObiektyGraficzne_M20_90_Stopa_87_5()
        {
            // Each Linia takes its two endpoints and a false flag. Each Luk takes, in order, the
            // centre, the start point, the end point, the radius, the start angle, the end angle
            // and the sweep, with angles in radians measured counter-clockwise from +x. For
            // example, the arc centred at (53, 0) with radius 22 starts at (70.37, -13.5). Its
            // start angle is 5.6225 and its end angle is 0.6607. Because it wraps past 2π, its
            // sweep is 0.6607 + (2π − 5.6225) ≈ 1.3213. In the same way, the arc centred at (53,
            // -46.5) with radius 11.5 goes from angle π to 0 with a sweep of π. When changing an
            // arc, keep its points, radius and angles consistent with each other. For instance,
            // the start point (33.40, -10) lies at distance 22 from (53, 0) at angle atan2(-10,
            // -19.60) ≈ 3.6135, which is the value given as its start angle.
            return new List<ObiektRysunku>
            {
                new Linia(new Point(18.9999999999418, -9.99999999999909), new Point(33.4040820577356, -9.99999999999909), false),
                new Linia(new Point(32, -9.99999999999864), new Point(32, 10.0000000000014), false),
                new Linia(new Point(33.4040820577356, 10.0000000000014), new Point(18.9999999999418, 10.0000000000014), false),
                new Linia(new Point(0, 10.0000000000009), new Point(-25.5, 10.0000000000009), false),
                new Linia(new Point(-28, 7.50000000000136), new Point(-28, -7.49999999999864), false),
                new Linia(new Point(-25.5, 10.0000000000014), new Point(-25.5, -9.99999999999864), false),
                new Linia(new Point(22, 10.0000000000014), new Point(22, -9.99999999999864), false),
                new Linia(new Point(24.5, 10.0000000000014), new Point(24.5, -9.99999999999864), false),
                new Linia(new Point(27, 10.0000000000014), new Point(27, -9.99999999999864), false),
                new Linia(new Point(29.5, 10.0000000000014), new Point(29.5, -9.99999999999864), false),
                new Linia(new Point(32, 10.0000000000014), new Point(32, -9.99999999999864), false),
                new Linia(new Point(-28, -7.49999999999864), new Point(-25.5, -9.99999999999864), false),
                new Linia(new Point(-28, 7.50000000000136), new Point(-25.5, 10.0000000000014), false),

                new Linia(new Point(64, 19.5000000000014), new Point(64, 18.0000000000014), false),
                new Linia(new Point(64, -17.9999999999986), new Point(64, -19.4999999999986), false),
                new Linia(new Point(69, 18.0000000000014), new Point(69, 13.5000000000014), false),
                new Linia(new Point(69, -13.4999999999986), new Point(69, -17.9999999999986), false),
                new Linia(new Point(42, 19.5000000000014), new Point(42, 18.0000000000014), false),
                new Linia(new Point(42, -17.9999999999986), new Point(42, -19.4999999999986), false),
                new Linia(new Point(37, 18.0000000000014), new Point(37, 13.5000000000014), false),
                new Linia(new Point(37, -13.4999999999986), new Point(37, -17.9999999999986), false),
                new Linia(new Point(70.3709527660394, -13.4999999999986), new Point(35.6290472339606, -13.4999999999986), false),
                new Linia(new Point(69, -17.9999999999986), new Point(37, -17.9999999999986), false),
                new Linia(new Point(35.6290472339606, 13.5000000000014), new Point(70.3709527660394, 13.5000000000014), false),
                new Linia(new Point(37, 18.0000000000014), new Point(69, 18.0000000000014), false),
                new Linia(new Point(64, -19.4999999999986), new Point(42, -19.4999999999986), false),
                new Linia(new Point(42, 19.5000000000014), new Point(64, 19.5000000000014), false),
                new Luk(new Point(53, 1.36424205265939e-12), new Point(33.4040820577052, -9.99999999994112), new Point(35.629047233889, -13.4999999999076), 22.00000, 3.6134544908665, 3.80225043770111, 0.188795946834606),
                new Luk(new Point(53, 1.36424205265939e-12), new Point(35.629047233889, 13.4999999999103), new Point(33.4040820577052, 9.99999999994385), 22.00000, 2.48093486947848, 2.66973081631309, 0.188795946834606),
                new Luk(new Point(53, 1.36424205265939e-12), new Point(70.370952766111, -13.4999999999076), new Point(70.370952766111, 13.4999999999103), 22.00000, 5.62252752306827, 0.660657784111313, 1.32131556822263),
                new Linia(new Point(43.8348486100876, 13.5000000000014), new Point(43.8348486100876, -13.4999999999986), false),
                new Linia(new Point(62.1651513899124, 13.5000000000014), new Point(62.1651513899124, -13.4999999999986), false),
                new Linia(new Point(33.4040820577356, -9.99999999999909), new Point(33.4040820577356, 10.0000000000009), false),
                new Linia(new Point(0, -48.4999999999995), new Point(0, 48.5000000000005), false),
                new Linia(new Point(0, 48.5000000000005), new Point(4, 48.5000000000005), false),
                new Linia(new Point(4, 48.5000000000005), new Point(4, -48.4999999999995), false),
                new Linia(new Point(4, -48.4999999999995), new Point(0, -48.4999999999995), false),
                new Linia(new Point(4, -32.4999999999995), new Point(4, 32.5000000000005), false),
                new Linia(new Point(10, -20.9999999999995), new Point(10, 21.0000000000005), false),
                new Linia(new Point(10, -20.9999999999995), new Point(4, -32.4999999999995), false),
                new Linia(new Point(10, 21.0000000000005), new Point(4, 32.5000000000005), false),

                new Linia(new Point(18.9999999999418, -12.8571428572191), new Point(18.9999999999418, 12.85714285722), false),
                new Linia(new Point(17.7142857142608, -17.3571428572068), new Point(11.2857142856665, -17.3571428572068), false),
                new Linia(new Point(17.7142857142608, 17.3571428572072), new Point(11.2857142856665, 17.3571428572072), false),
                new Luk(new Point(37.8035714286234, 4.54747350886464e-13), new Point(11.2857142856672, 8.35714285717072), new Point(11.2857142856672, -8.3571428571698), 27.8035714286742, 2.83629399679939, 3.44689131038019, 0.610597313580798),
                new Luk(new Point(-8.80357142948196, 4.54747350886464e-13), new Point(17.7142857142444, -8.35714285721956), new Point(17.7142857142444, 8.35714285722046), 27.8035714294236, 5.97788665039581, 0.30529865678378, 0.61059731356756),
                new Luk(new Point(10.4821428569558, 12.85714285722), new Point(17.7142857142501, 8.3571428572264), new Point(17.7142857142558, 17.3571428572045), 8.51785714298239, 5.7265859891794, 0.556599317998931, 1.11319863599912),
                new Linia(new Point(17.7142857142608, 8.35714285717449), new Point(11.2857142856665, 8.35714285717449), false),
                new Luk(new Point(18.5178571429569, 12.85714285722), new Point(11.2857142856682, 17.3571428572226), new Point(11.2857142856756, 8.35714285720549), 8.51785714298239, 2.58499333558836, 3.69819197159287, 1.11319863600451),
                new Linia(new Point(17.7142857142608, -17.3571428572068), new Point(11.2857142856665, -17.3571428572068), false),
                new Luk(new Point(10.4821428569558, -12.8571428572191), new Point(17.7142857142558, -17.3571428572036), new Point(17.7142857142484, -8.3571428572227), 8.51785714298239, 5.72658598918065, 0.55659931800057, 1.1131986359995),
                new Linia(new Point(17.7142857142608, -8.35714285717359), new Point(11.2857142856665, -8.35714285717359), false),
                new Luk(new Point(18.5178571429569, -12.8571428572191), new Point(11.2857142856738, -8.35714285720737), new Point(11.2857142856682, -17.3571428572217), 8.51785714298239, 2.5849933355871, 3.69819197159123, 1.11319863600413),

                new Linia(new Point(37.5, -27.9999999999977), new Point(87.5, -27.9999999999977), false),
                new Linia(new Point(37.5, -19.9999999999977), new Point(83, -19.9999999999977), false),
                new Linia(new Point(87.5, -27.9999999999977), new Point(87.5, 28.0000000000023), false),
                new Linia(new Point(83, -19.9999999999977), new Point(83, 20.0000000000023), false),
                new Linia(new Point(87.5, 28.0000000000023), new Point(37.5, 28.0000000000023), false),
                new Linia(new Point(83, 20.0000000000023), new Point(37.5, 20.0000000000023), false),
                new Linia(new Point(37.5, 28.0000000000023), new Point(37.5, 20.0000000000023), false),
                new Linia(new Point(37.5, -19.9999999999977), new Point(37.5, -27.9999999999977), false),
                new Linia(new Point(53, -69.5999999999976), new Point(53, 69.6000000000017), false),
                new Linia(new Point(94.3999999999942, 2.27373675443232e-12), new Point(-44.1999999999971, -1.36424205265939e-12), false),
                new Linia(new Point(68, -27.9999999999977), new Point(38, -27.9999999999977), false),
                new Linia(new Point(38, -27.9999999999977), new Point(38, -30.9999999999977), false),
                new Linia(new Point(38, -30.9999999999977), new Point(68, -30.9999999999977), false),
                new Linia(new Point(68, -30.9999999999977), new Point(68, -27.9999999999977), false),
                new Linia(new Point(68, 31.0000000000023), new Point(38, 31.0000000000023), false),
                new Linia(new Point(38, 31.0000000000023), new Point(38, 28.0000000000023), false),
                new Linia(new Point(38, 28.0000000000023), new Point(68, 28.0000000000023), false),
                new Linia(new Point(68, 28.0000000000023), new Point(68, 31.0000000000023), false),
                new Linia(new Point(38, -30.9999999999977), new Point(68, -30.9999999999977), false),
                new Linia(new Point(38, -46.4999999999977), new Point(68, -46.4999999999977), false),
                new Linia(new Point(38, -46.4999999999977), new Point(38, -30.9999999999977), false),
                new Linia(new Point(68, -46.4999999999977), new Point(68, -30.9999999999977), false),
                new Luk(new Point(53, -46.4999999999977), new Point(41.5, -46.4999999999977), new Point(64.5, -46.4999999999977), 11.50000, System.Math.PI, 0, System.Math.PI),
                new Linia(new Point(38, 31.0000000000023), new Point(68, 31.0000000000023), false),
                new Linia(new Point(38, 46.5000000000023), new Point(68, 46.5000000000023), false),
                new Linia(new Point(38, 46.5000000000023), new Point(38, 31.0000000000023), false),
                new Linia(new Point(68, 46.5000000000023), new Point(68, 31.0000000000023), false),
                new Luk(new Point(53, 46.5000000000023), new Point(64.5, 46.5000000000023), new Point(41.5, 46.5000000000023), 11.50000, 0, System.Math.PI, System.Math.PI),
                new Linia(new Point(-25.5, -9.99999999999909), new Point(0, -9.99999999999909), false),

                new Linia(new Point(19.4999999999854, 10.0000000000014), new Point(19.4999999999854, -9.99999999999818), false)
            };
        }
    }
}
