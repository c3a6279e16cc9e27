/*
 * Supplies, for a Zawias drawing, a fixed set of straight segments (Linia) and circular arcs (Luk)
 * with hard-coded coordinates, built anew on every call. Nothing is computed or read from instance
 * state: the geometry is a constant literal, so changing the shape means editing the numbers
 * themselves. The figure is laid out around the point (35.5, 0), where a vertical line from y
 * −69.6 to 69.6 and a horizontal line from x −61.7 to 76.9 cross, and many parts appear as mirror
 * pairs across y = 0. The method is private, so only members of this partial class can call it.
 */
using ObleTix.Rysunek;
using System.Collections.Generic;
using System.Windows;

namespace ObleTix.Konstrukcje.PozostaleKonstrukcja
{
    public partial class Zawias : ElementyKonstrukcjiInny
    {
        /// <summary>
        /// Each Luk is given a center, a start point, an end point, a radius and three angles in
        /// radians, and the numbers fit start angle, end angle and the sweep from start to end. For
        /// the first arc, the start (15.904, −10) lies 22 from the center (35.5, 0), because
        /// 19.596² + 10² = 484. Its angle is π + atan(10/19.596) ≈ 3.6135, and 3.8023 − 3.6135 ≈
        /// 0.1888 is the sweep. The third radius-22 arc runs from 5.6225 past 2π to 0.6607, so its
        /// sweep of 1.3213 is counted across the wrap rather than as end minus start.
        /// </summary>
        private List<ObiektRysunku> GetObiektyGraficzne_M20_90_Listwa_90()
        {
            // Arc endpoints coincide with segment endpoints, so the outline closes. The radius-22
            // arcs meet the lines at y = ±10 near x 15.904, and at y = ±13.5 near x 18.129 and
            // 52.871, up to small floating residue such as 15.9040820577707 against
            // 15.9040820578011. The two radius-11.5 semicircles centered at (35.5, ±46.5) sweep π
            // from angle π to 0 and from 0 to π. They pass angle 3π/2 and π/2, reaching y −58 and
            // 58, beyond the rectangles spanning y −46.5 to −31 and 31 to 46.5. Every Linia here
            // passes false as its third argument.
            return new List<ObiektRysunku>
            {
                new Linia(new System.Windows.Point(8.99999999999272, -9.99999999999935), new System.Windows.Point(15.9040820578011, -9.99999999999935), false),
                new Linia(new System.Windows.Point(14.5000000000655, -9.99999999999889), new System.Windows.Point(14.5000000000655, 10.0000000000011), false),
                new Linia(new System.Windows.Point(15.9040820578011, 10.0000000000011), new System.Windows.Point(8.99999999999272, 10.0000000000011), false),
                new Linia(new System.Windows.Point(5.0931703299284E-11, 10.0000000000007), new System.Windows.Point(-42.9999999999345, 10.0000000000007), false),
                new Linia(new System.Windows.Point(-45.4999999999345, 7.50000000000111), new System.Windows.Point(-45.4999999999345, -7.49999999999889), false),
                new Linia(new System.Windows.Point(-42.9999999999345, 10.0000000000011), new System.Windows.Point(-42.9999999999345, -9.99999999999889), false),
                new Linia(new System.Windows.Point(14.5000000000655, 10.0000000000011), new System.Windows.Point(14.5000000000655, -9.99999999999889), false),
                new Linia(new System.Windows.Point(-45.4999999999345, -7.49999999999889), new System.Windows.Point(-42.9999999999345, -9.99999999999889), false),
                new Linia(new System.Windows.Point(-45.4999999999345, 7.50000000000111), new System.Windows.Point(-42.9999999999345, 10.0000000000011), false),
                new Linia(new System.Windows.Point(46.5000000000655, 19.5000000000011), new System.Windows.Point(46.5000000000655, 18.0000000000011), false),
                new Linia(new System.Windows.Point(46.5000000000655, -17.9999999999989), new System.Windows.Point(46.5000000000655, -19.4999999999989), false),
                new Linia(new System.Windows.Point(51.5000000000655, 18.0000000000011), new System.Windows.Point(51.5000000000655, 13.5000000000011), false),
                new Linia(new System.Windows.Point(51.5000000000655, -13.4999999999989), new System.Windows.Point(51.5000000000655, -17.9999999999989), false),
                new Linia(new System.Windows.Point(24.5000000000655, 19.5000000000011), new System.Windows.Point(24.5000000000655, 18.0000000000011), false),
                new Linia(new System.Windows.Point(24.5000000000655, -17.9999999999989), new System.Windows.Point(24.5000000000655, -19.4999999999989), false),
                new Linia(new System.Windows.Point(19.5000000000655, 18.0000000000011), new System.Windows.Point(19.5000000000655, 13.5000000000011), false),
                new Linia(new System.Windows.Point(19.5000000000655, -13.4999999999989), new System.Windows.Point(19.5000000000655, -17.9999999999989), false),
                new Linia(new System.Windows.Point(52.8709527661049, -13.4999999999989), new System.Windows.Point(18.1290472340261, -13.4999999999989), false),
                new Linia(new System.Windows.Point(51.5000000000655, -17.9999999999989), new System.Windows.Point(19.5000000000655, -17.9999999999989), false),
                new Linia(new System.Windows.Point(18.1290472340261, 13.5000000000011), new System.Windows.Point(52.8709527661049, 13.5000000000011), false),
                new Linia(new System.Windows.Point(19.5000000000655, 18.0000000000011), new System.Windows.Point(51.5000000000655, 18.0000000000011), false),
                new Linia(new System.Windows.Point(46.5000000000655, -19.4999999999989), new System.Windows.Point(24.5000000000655, -19.4999999999989), false),
                new Linia(new System.Windows.Point(24.5000000000655, 19.5000000000011), new System.Windows.Point(46.5000000000655, 19.5000000000011), false),
                new Luk(new System.Windows.Point(35.5000000000655, 1.10844666778576E-12), new System.Windows.Point(15.9040820577707, -9.99999999994137), new System.Windows.Point(18.1290472339557, -13.4999999999094), 22, 3.6134544908665, 3.8022504377012, 0.188795946834696),
                new Luk(new System.Windows.Point(35.5000000000655, 1.10844666778576E-12), new System.Windows.Point(18.1290472339557, 13.4999999999116), new System.Windows.Point(15.9040820577707, 9.99999999994359), 22, 2.48093486947839, 2.66973081631309, 0.188795946834696),
                new Luk(new System.Windows.Point(35.5000000000655, 1.10844666778576E-12), new System.Windows.Point(52.8709527661752, -13.4999999999094), new System.Windows.Point(52.8709527661753, 13.4999999999116), 22, 5.62252752306818, 0.660657784111403, 1.32131556822281),
                new Linia(new System.Windows.Point(26.3348486101531, 13.5000000000011), new System.Windows.Point(26.3348486101531, -13.4999999999989), false),
                new Linia(new System.Windows.Point(44.6651513899778, 13.5000000000011), new System.Windows.Point(44.6651513899778, -13.4999999999989), false),
                new Linia(new System.Windows.Point(15.9040820578011, -9.99999999999935), new System.Windows.Point(15.9040820578011, 10.0000000000007), false),
                new Linia(new System.Windows.Point(8.99999999999272, -12.8571428572198), new System.Windows.Point(8.99999999999272, 12.8571428572193), false),
                new Linia(new System.Windows.Point(7.7142857143117, -17.3571428572075), new System.Windows.Point(1.2857142857174, -17.3571428572075), false),
                new Linia(new System.Windows.Point(7.7142857143117, 17.3571428572065), new System.Windows.Point(1.2857142857174, 17.3571428572065), false),
                new Luk(new System.Windows.Point(27.8035714286743, -2.55795384873636E-13), new System.Windows.Point(1.28571428571718, 8.35714285716712), new System.Windows.Point(1.28571428571718, -8.35714285716763), 27.8035714286742, 2.8362939967995, 3.44689131038008, 0.61059731358058),
                new Luk(new System.Windows.Point(-18.803571429431, -2.55795384873636E-13), new System.Windows.Point(7.71428571429171, -8.35714285723179), new System.Windows.Point(7.71428571429171, 8.35714285723127), 27.8035714294236, 5.97788665039537, 0.305298656784214, 0.610597313568428),
                new Luk(new System.Windows.Point(0.482142857006693, 12.8571428572193), new System.Windows.Point(7.7142857143002, 8.3571428572243), new System.Windows.Point(7.71428571430758, 17.3571428572024), 8.51785714298239, 5.72658598917921, 0.556599317998738, 1.11319863599911),
                new Linia(new System.Windows.Point(7.7142857143117, 8.35714285717378), new System.Windows.Point(1.2857142857174, 8.35714285717378), false),
                new Luk(new System.Windows.Point(8.51785714300786, 12.8571428572193), new System.Windows.Point(1.28571428571869, 17.3571428572212), new System.Windows.Point(1.28571428572606, 8.35714285720548), 8.51785714298239, 2.58499333558845, 3.69819197159277, 1.11319863600432),
                new Linia(new System.Windows.Point(7.7142857143117, -17.3571428572075), new System.Windows.Point(1.2857142857174, -17.3571428572075), false),
                new Luk(new System.Windows.Point(0.482142857006693, -12.8571428572198), new System.Windows.Point(7.71428571430757, -17.3571428572029), new System.Windows.Point(7.7142857143002, -8.35714285722481), 8.51785714298239, 5.72658598918085, 0.556599318000377, 1.11319863599912),
                new Linia(new System.Windows.Point(7.7142857143117, -8.3571428571743), new System.Windows.Point(1.2857142857174, -8.3571428571743), false),
                new Luk(new System.Windows.Point(8.51785714300786, -12.8571428572198), new System.Windows.Point(1.28571428572606, -8.35714285720599), new System.Windows.Point(1.28571428571869, -17.3571428572217), 8.51785714298239, 2.58499333558681, 3.69819197159113, 1.11319863600432),
                new Linia(new System.Windows.Point(20.0000000000655, -27.999999999998), new System.Windows.Point(70.0000000000655, -27.999999999998), false),
                new Linia(new System.Windows.Point(20.0000000000655, -19.999999999998), new System.Windows.Point(65.5000000000655, -19.999999999998), false),
                new Linia(new System.Windows.Point(70.0000000000655, -27.999999999998), new System.Windows.Point(70.0000000000655, 28.000000000002), false),
                new Linia(new System.Windows.Point(65.5000000000655, -19.999999999998), new System.Windows.Point(65.5000000000655, 20.000000000002), false),
                new Linia(new System.Windows.Point(70.0000000000655, 28.000000000002), new System.Windows.Point(20.0000000000655, 28.000000000002), false),
                new Linia(new System.Windows.Point(65.5000000000655, 20.000000000002), new System.Windows.Point(20.0000000000655, 20.000000000002), false),
                new Linia(new System.Windows.Point(20.0000000000655, 28.000000000002), new System.Windows.Point(20.0000000000655, 20.000000000002), false),
                new Linia(new System.Windows.Point(20.0000000000655, -19.999999999998), new System.Windows.Point(20.0000000000655, -27.999999999998), false),
                new Linia(new System.Windows.Point(35.5000000000655, -69.5999999999979), new System.Windows.Point(35.5000000000655, 69.6000000000015), false),
                new Linia(new System.Windows.Point(76.9000000000597, 2.01794136955868E-12), new System.Windows.Point(-61.6999999999316, -1.62003743753303E-12), false),
                new Linia(new System.Windows.Point(50.5000000000655, -27.999999999998), new System.Windows.Point(20.5000000000655, -27.999999999998), false),
                new Linia(new System.Windows.Point(20.5000000000655, -27.999999999998), new System.Windows.Point(20.5000000000655, -30.999999999998), false),
                new Linia(new System.Windows.Point(20.5000000000655, -30.999999999998), new System.Windows.Point(50.5000000000655, -30.999999999998), false),
                new Linia(new System.Windows.Point(50.5000000000655, -30.999999999998), new System.Windows.Point(50.5000000000655, -27.999999999998), false),
                new Linia(new System.Windows.Point(50.5000000000655, 31.000000000002), new System.Windows.Point(20.5000000000655, 31.000000000002), false),
                new Linia(new System.Windows.Point(20.5000000000655, 31.000000000002), new System.Windows.Point(20.5000000000655, 28.000000000002), false),
                new Linia(new System.Windows.Point(20.5000000000655, 28.000000000002), new System.Windows.Point(50.5000000000655, 28.000000000002), false),
                new Linia(new System.Windows.Point(50.5000000000655, 28.000000000002), new System.Windows.Point(50.5000000000655, 31.000000000002), false),
                new Linia(new System.Windows.Point(20.5000000000655, -30.999999999998), new System.Windows.Point(50.5000000000655, -30.999999999998), false),
                new Linia(new System.Windows.Point(20.5000000000655, -46.499999999998), new System.Windows.Point(50.5000000000655, -46.499999999998), false),
                new Linia(new System.Windows.Point(20.5000000000655, -46.499999999998), new System.Windows.Point(20.5000000000655, -30.999999999998), false),
                new Linia(new System.Windows.Point(50.5000000000655, -46.499999999998), new System.Windows.Point(50.5000000000655, -30.999999999998), false),
                new Luk(new System.Windows.Point(35.5000000000655, -46.499999999998), new System.Windows.Point(24.0000000000655, -46.499999999998), new System.Windows.Point(47.0000000000655, -46.499999999998), 11.5, 3.14159265358979, 0, 3.14159265358979),
                new Linia(new System.Windows.Point(20.5000000000655, 31.000000000002), new System.Windows.Point(50.5000000000655, 31.000000000002), false),
                new Linia(new System.Windows.Point(20.5000000000655, 46.500000000002), new System.Windows.Point(50.5000000000655, 46.500000000002), false),
                new Linia(new System.Windows.Point(20.5000000000655, 46.500000000002), new System.Windows.Point(20.5000000000655, 31.000000000002), false),
                new Linia(new System.Windows.Point(50.5000000000655, 46.500000000002), new System.Windows.Point(50.5000000000655, 31.000000000002), false),
                new Luk(new System.Windows.Point(35.5000000000655, 46.500000000002), new System.Windows.Point(47.0000000000655, 46.500000000002), new System.Windows.Point(24.0000000000655, 46.500000000002), 11.5, 0, 3.14159265358979, 3.14159265358979),
                new Linia(new System.Windows.Point(-42.9999999999345, -9.99999999999935), new System.Windows.Point(5.0931703299284E-11, -9.99999999999935), false),
                new Linia(new System.Windows.Point(5.0931703299284E-11, -12.8571428572198), new System.Windows.Point(5.0931703299284E-11, 12.8571428572193), false),
                new Linia(new System.Windows.Point(8.99999999999272, -12.8571428572198), new System.Windows.Point(8.99999999999272, 12.8571428572193), false),
                new Linia(new System.Windows.Point(12.5000000000655, 10.0000000000007), new System.Windows.Point(12.5000000000655, -9.99999999999935), false),
                new Linia(new System.Windows.Point(10.5000000000655, 10.0000000000007), new System.Windows.Point(10.5000000000655, -9.99999999999935), false),
            };

        }
    }
}
