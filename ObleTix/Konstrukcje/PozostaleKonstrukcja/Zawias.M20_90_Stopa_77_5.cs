/*
 * Builds a fixed set of drawing primitives for one variant of the partial Zawias class: straight
 * segments defined by two end points, and arcs defined by a centre, two end points, a radius and
 * three angles. Every coordinate is a literal, and no instance state or parameter is read, so the
 * result does not depend on earlier calls or on object setup. The outline is largely
 * mirror-symmetric about y = 0. Its main parts are a group of arcs of radius 22 centred at (43,
 * 0), two long lines crossing at that point, and two semicircles of radius 11.5 centred at (43,
 * ±46.5).
 */
using ObleTix.Rysunek;
using System.Collections.Generic;
using System.Windows;

namespace ObleTix.Konstrukcje.PozostaleKonstrukcja
{
    public partial class Zawias : ElementyKonstrukcjiInny
    {
        /// <summary>
        /// Allocates a fresh list and fresh primitives on each call, so a caller may edit or
        /// reorder the result without affecting later calls. Because the method is private, only
        /// code inside Zawias can reach it. Order follows the literal sequence below, and some
        /// segments appear more than once with their end points swapped. Every Linia here receives
        /// false as its third argument. For each Luk, the first point is the centre, the next two
        /// points lie on the circle, and the fourth argument is the radius. For example, (23.404,
        /// −10) sits √(19.596² + 10²) = √484 = 22 from (43, 0).
        /// </summary>
        private List<ObiektRysunku> GetObiektyGraficzne_M20_90_Stopa_77_5()
        {
            return new List<ObiektRysunku>
            {
                new Linia(new Point(12.9999999999418, -9.99999999999955), new Point(23.4040820577356, -9.99999999999955), false),
                new Linia(new Point(22, -9.99999999999909), new Point(22, 10.0000000000009), false),
                new Linia(new Point(23.4040820577356, 10.0000000000009), new Point(12.9999999999418, 10.0000000000009), false),
                new Linia(new Point(0, 10.0000000000005), new Point(-35.5, 10.0000000000005), false),
                new Linia(new Point(-38, 7.50000000000091), new Point(-38, -7.49999999999909), false),
                new Linia(new Point(-35.5, 10.0000000000009), new Point(-35.5, -9.99999999999909), false),
                new Linia(new Point(14.5, 10.0000000000009), new Point(14.5, -9.99999999999909), false),
                new Linia(new Point(17, 10.0000000000009), new Point(17, -9.99999999999909), false),
                new Linia(new Point(19.5, 10.0000000000009), new Point(19.5, -9.99999999999909), false),
                new Linia(new Point(22, 10.0000000000009), new Point(22, -9.99999999999909), false),
                new Linia(new Point(-38, -7.49999999999909), new Point(-35.5, -9.99999999999909), false),
                new Linia(new Point(-38, 7.50000000000091), new Point(-35.5, 10.0000000000009), false),
                new Linia(new Point(54, 19.5000000000009), new Point(54, 18.0000000000009), false),
                new Linia(new Point(54, -17.9999999999991), new Point(54, -19.4999999999991), false),
                new Linia(new Point(59, 18.0000000000009), new Point(59, 13.5000000000009), false),
                new Linia(new Point(59, -13.4999999999991), new Point(59, -17.9999999999991), false),
                new Linia(new Point(32, 19.5000000000009), new Point(32, 18.0000000000009), false),
                new Linia(new Point(32, -17.9999999999991), new Point(32, -19.4999999999991), false),
                new Linia(new Point(27, 18.0000000000009), new Point(27, 13.5000000000009), false),
                new Linia(new Point(27, -13.4999999999991), new Point(27, -17.9999999999991), false),
                new Linia(new Point(60.3709527660394, -13.4999999999991), new Point(25.6290472339606, -13.4999999999991), false),
                new Linia(new Point(59, -17.9999999999991), new Point(27, -17.9999999999991), false),
                new Linia(new Point(25.6290472339606, 13.5000000000009), new Point(60.3709527660394, 13.5000000000009), false),
                new Linia(new Point(27, 18.0000000000009), new Point(59, 18.0000000000009), false),
                new Linia(new Point(54, -19.4999999999991), new Point(32, -19.4999999999991), false),
                new Linia(new Point(32, 19.5000000000009), new Point(54, 19.5000000000009), false),
                new Luk(new Point(43, 9.09494701772928E-13), new Point(23.404082057697, -9.99999999992553), new Point(25.629047233889, -13.499999999908), 22, 3.61345449086568, 3.80225043770111, 0.188795946835425),
                new Luk(new Point(43, 9.09494701772928E-13), new Point(25.629047233889, 13.4999999999098), new Point(23.404082057697, 9.99999999992736), 22, 2.48093486947848, 2.6697308163139, 0.188795946835425),
                new Luk(new Point(43, 9.09494701772928E-13), new Point(60.370952766111, -13.499999999908), new Point(60.370952766111, 13.4999999999099), 22, 5.62252752306827, 0.660657784111313, 1.32131556822263),
                new Linia(new Point(33.8348486100876, 13.5000000000009), new Point(33.8348486100876, -13.4999999999991), false),
                new Linia(new Point(52.1651513899124, 13.5000000000009), new Point(52.1651513899124, -13.4999999999991), false),
                new Linia(new Point(23.4040820577356, -9.99999999999955), new Point(23.4040820577356, 10.0000000000005), false),
                new Linia(new Point(0, -48.5), new Point(0, 48.5), false),
                new Linia(new Point(0, 48.5), new Point(4, 48.5), false),
                new Linia(new Point(4, 48.5), new Point(4, -48.5), false),
                new Linia(new Point(4, -48.5), new Point(0, -48.5), false),
                new Linia(new Point(4, -21), new Point(4, 21), false),
                new Linia(new Point(12.9999999999418, -12.8571428572195), new Point(12.9999999999418, 12.8571428572195), false),
                new Linia(new Point(11.7142857142608, -17.3571428572072), new Point(5.28571428566647, -17.3571428572072), false),
                new Linia(new Point(11.7142857142608, 17.3571428572068), new Point(5.28571428566647, 17.3571428572068), false),
                new Luk(new Point(31.8035714286234, 0), new Point(5.28571428566715, 8.35714285717025), new Point(5.28571428566715, -8.35714285717025), 27.8035714286742, 2.83629399679939, 3.44689131038019, 0.610597313580797),
                new Luk(new Point(-14.803571429482, 0), new Point(11.7142857142444, -8.35714285722002), new Point(11.7142857142444, 8.35714285722001), 27.8035714294236, 5.97788665039581, 0.30529865678378, 0.61059731356756),
                new Luk(new Point(4.48214285695576, 12.8571428572195), new Point(11.7142857142462, 8.35714285721968), new Point(11.7142857142558, 17.357142857204), 8.51785714298239, 5.72658598917854, 0.556599317998931, 1.11319863599998),
                new Linia(new Point(11.7142857142608, 8.35714285717404), new Point(5.28571428566647, 8.35714285717404), false),
                new Luk(new Point(12.5178571429569, 12.8571428572195), new Point(5.28571428566819, 17.3571428572221), new Point(5.28571428567166, 8.3571428572113), 8.51785714298239, 2.58499333558836, 3.698191971592, 1.11319863600365),
                new Linia(new Point(11.7142857142608, -17.3571428572072), new Point(5.28571428566647, -17.3571428572072), false),
                new Luk(new Point(4.48214285695576, -12.8571428572195), new Point(11.7142857142558, -17.357142857204), new Point(11.7142857142462, -8.35714285721968), 8.51785714298239, 5.72658598918065, 0.556599318001051, 1.11319863599998),
                new Linia(new Point(11.7142857142608, -8.35714285717404), new Point(5.28571428566647, -8.35714285717404), false),
                new Luk(new Point(12.5178571429569, -12.8571428572195), new Point(5.28571428567167, -8.3571428572113), new Point(5.28571428566819, -17.3571428572221), 8.51785714298239, 2.58499333558758, 3.69819197159123, 1.11319863600365),
                new Linia(new Point(27.5, -27.9999999999982), new Point(77.5, -27.9999999999982), false),
                new Linia(new Point(27.5, -19.9999999999982), new Point(73, -19.9999999999982), false),
                new Linia(new Point(77.5, -27.9999999999982), new Point(77.5, 28.0000000000018), false),
                new Linia(new Point(73, -19.9999999999982), new Point(73, 20.0000000000018), false),
                new Linia(new Point(77.5, 28.0000000000018), new Point(27.5, 28.0000000000018), false),
                new Linia(new Point(73, 20.0000000000018), new Point(27.5, 20.0000000000018), false),
                new Linia(new Point(27.5, 28.0000000000018), new Point(27.5, 20.0000000000018), false),
                new Linia(new Point(27.5, -19.9999999999982), new Point(27.5, -27.9999999999982), false),
                new Linia(new Point(43, -69.5999999999981), new Point(43, 69.6000000000013), false),
                new Linia(new Point(84.3999999999942, 1.81898940354586E-12), new Point(-54.1999999999971, -1.81898940354586E-12), false),
                new Linia(new Point(58, -27.9999999999982), new Point(28, -27.9999999999982), false),
                new Linia(new Point(28, -27.9999999999982), new Point(28, -30.9999999999982), false),
                new Linia(new Point(28, -30.9999999999982), new Point(58, -30.9999999999982), false),
                new Linia(new Point(58, -30.9999999999982), new Point(58, -27.9999999999982), false),
                new Linia(new Point(58, 31.0000000000018), new Point(28, 31.0000000000018), false),
                new Linia(new Point(28, 31.0000000000018), new Point(28, 28.0000000000018), false),
                new Linia(new Point(28, 28.0000000000018), new Point(58, 28.0000000000018), false),
                new Linia(new Point(58, 28.0000000000018), new Point(58, 31.0000000000018), false),
                new Linia(new Point(28, -30.9999999999982), new Point(58, -30.9999999999982), false),
                new Linia(new Point(28, -46.4999999999982), new Point(58, -46.4999999999982), false),
                new Linia(new Point(28, -46.4999999999982), new Point(28, -30.9999999999982), false),
                new Linia(new Point(58, -46.4999999999982), new Point(58, -30.9999999999982), false),
                new Luk(new Point(43, -46.4999999999982), new Point(31.5, -46.4999999999982), new Point(54.5, -46.4999999999982), 11.5, 3.141592653589793, 0.0, 3.141592653589793),
                new Linia(new Point(28, 31.0000000000018), new Point(58, 31.0000000000018), false),
                new Linia(new Point(28, 46.5000000000018), new Point(58, 46.5000000000018), false),
                new Linia(new Point(28, 46.5000000000018), new Point(28, 31.0000000000018), false),
                new Linia(new Point(58, 46.5000000000018), new Point(58, 31.0000000000018), false),
                new Luk(new Point(43, 46.5000000000018), new Point(54.5, 46.5000000000018), new Point(31.5, 46.5000000000018), 11.5, 0.0, 3.141592653589793, 3.141592653589793),
                new Linia(new Point(-35.5, -9.99999999999955), new Point(0, -9.99999999999955), false)
            };

        }
    }
}
