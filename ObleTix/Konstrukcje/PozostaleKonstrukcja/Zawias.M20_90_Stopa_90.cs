/*
 * Builds a fixed drawing for this hinge variant as a list of straight segments (Linia) and arcs
 * (Luk), with every coordinate written out as a literal in one shared frame. Nothing is computed
 * and no field of the class is read, so the drawing does not depend on the object's state. Each
 * call creates a new list, and its items keep the order of the initializer below.
 */
using System.Collections.Generic;
using ObleTix.Konstrukcje;
using ObleTix.Rysunek;
using System.Windows;

namespace ObleTix.Konstrukcje.PozostaleKonstrukcja
{
    public partial class Zawias : ElementyKonstrukcjiInny
    {


        /// <summary>
        /// Takes no input and returns a new list on every call, so a caller can change the list it
        /// gets without touching the result of later calls. Most of the outline is mirrored across
        /// y = 0. For example, the radius-8.5178 arcs are centered at (10.48, ±12.857) and (18.52,
        /// ±12.857), and the plate edges lie at y = ±28 and y = ±20. Two long lines cross at (55.5,
        /// 0): one is vertical from y = -69.6 to 69.6, the other runs along y ≈ 0 from x = -41.7 to
        /// 96.9. That crossing is also the center of the three radius-22 arcs.
        /// </summary>
        List<ObiektRysunku> GetObiektyGraficzne_M20_90_Stopa_90()
        {
            // The literals for each Luk agree with this reading: center, first point, second
            // point, radius, the angle from the center to the first point, the angle to the
            // second, and the sweep, with angles in radians. Tracing the third arc: from (55.5, 0)
            // to (72.87, -13.5), dx = 17.37 and dy = -13.5, so the distance is sqrt(301.7 +
            // 182.25) = 22. Its angle is 2π - 0.6607 = 5.6225. The sweep is 0.6607 - 5.6225 + 2π =
            // 1.3213. Endpoints that are shared between items match only to about 1e-10, for
            // example 35.9040820577356 against 35.9040820577052, so they are not exactly equal.
            // Some segments appear more than once, either repeated or reversed, and the list keeps
            // every copy.
            return new List<ObiektRysunku>
            {
                new Linia(new Point(18.9999999999418, -9.99999999999955), new Point(35.9040820577356, -9.99999999999955), false),
                new Linia(new Point(34.5, -9.99999999999909), new Point(34.5, 10.0000000000009), false),
                new Linia(new Point(35.9040820577356, 10.0000000000009), new Point(18.9999999999418, 10.0000000000009), false),
                new Linia(new Point(0.0, 10.0000000000005), new Point(-23.0, 10.0000000000005), false),
                new Linia(new Point(-25.5, 7.50000000000091), new Point(-25.5, -7.49999999999909), false),
                new Linia(new Point(-23.0, 10.0000000000009), new Point(-23.0, -9.99999999999909), false),
                new Linia(new Point(24.5, 10.0000000000009), new Point(24.5, -9.99999999999909), false),
                new Linia(new Point(27.0, 10.0000000000009), new Point(27.0, -9.99999999999909), false),
                new Linia(new Point(29.5, 10.0000000000009), new Point(29.5, -9.99999999999909), false),
                new Linia(new Point(32.0, 10.0000000000009), new Point(32.0, -9.99999999999909), false),
                new Linia(new Point(34.5, 10.0000000000009), new Point(34.5, -9.99999999999909), false),
                new Linia(new Point(-25.5, -7.49999999999909), new Point(-23.0, -9.99999999999909), false),
                new Linia(new Point(-25.5, 7.50000000000091), new Point(-23.0, 10.0000000000009), false),
                new Linia(new Point(66.5, 19.5000000000009), new Point(66.5, 18.0000000000009), false),
                new Linia(new Point(66.5, -17.9999999999991), new Point(66.5, -19.4999999999991), false),
                new Linia(new Point(71.5, 18.0000000000009), new Point(71.5, 13.5000000000009), false),
                new Linia(new Point(71.5, -13.4999999999991), new Point(71.5, -17.9999999999991), false),
                new Linia(new Point(44.5, 19.5000000000009), new Point(44.5, 18.0000000000009), false),
                new Linia(new Point(44.5, -17.9999999999991), new Point(44.5, -19.4999999999991), false),
                new Linia(new Point(39.5, 18.0000000000009), new Point(39.5, 13.5000000000009), false),
                new Linia(new Point(39.5, -13.4999999999991), new Point(39.5, -17.9999999999991), false),
                new Linia(new Point(72.8709527660394, -13.4999999999991), new Point(38.1290472339606, -13.4999999999991), false),
                new Linia(new Point(71.5, -17.9999999999991), new Point(39.5, -17.9999999999991), false),
                new Linia(new Point(38.1290472339606, 13.5000000000009), new Point(72.8709527660394, 13.5000000000009), false),
                new Linia(new Point(39.5, 18.0000000000009), new Point(71.5, 18.0000000000009), false),
                new Linia(new Point(66.5, -19.4999999999991), new Point(44.5, -19.4999999999991), false),
                new Linia(new Point(44.5, 19.5000000000009), new Point(66.5, 19.5000000000009), false),
                new Luk(new Point(55.5, 9.09494701772928E-13), new Point(35.9040820577052, -9.99999999994157), new Point(38.129047233889, -13.499999999908), 22.0, 3.6134544908665, 3.80225043770111, 0.188795946834606),
                new Luk(new Point(55.5, 9.09494701772928E-13), new Point(38.129047233889, 13.4999999999098), new Point(35.9040820577052, 9.99999999994339), 22.0, 2.48093486947848, 2.66973081631309, 0.188795946834606),
                new Luk(new Point(55.5, 9.09494701772928E-13), new Point(72.870952766111, -13.499999999908), new Point(72.870952766111, 13.4999999999099), 22.0, 5.62252752306827, 0.660657784111313, 1.32131556822263),
                new Linia(new Point(46.3348486100876, 13.5000000000009), new Point(46.3348486100876, -13.4999999999991), false),
                new Linia(new Point(64.6651513899124, 13.5000000000009), new Point(64.6651513899124, -13.4999999999991), false),
                new Linia(new Point(35.9040820577356, -9.99999999999955), new Point(35.9040820577356, 10.0000000000005), false),
                new Linia(new Point(0.0, -48.5), new Point(0.0, 48.5), false),
                new Linia(new Point(0.0, 48.5), new Point(4.0, 48.5), false),
                new Linia(new Point(4.0, 48.5), new Point(4.0, -48.5), false),
                new Linia(new Point(4.0, -48.5), new Point(0.0, -48.5), false),
                new Linia(new Point(4.0, -32.5), new Point(4.0, 32.5), false),
                new Linia(new Point(10.0, -21.0), new Point(10.0, 21.0), false),
                new Linia(new Point(10.0, -21.0), new Point(4.0, -32.5), false),
                new Linia(new Point(10.0, 21.0), new Point(4.0, 32.5), false),
                new Linia(new Point(18.9999999999418, -12.8571428572195), new Point(18.9999999999418, 12.8571428572195), false),
                new Linia(new Point(17.7142857142608, -17.3571428572072), new Point(11.2857142856665, -17.3571428572072), false),
                new Linia(new Point(17.7142857142608, 17.3571428572068), new Point(11.2857142856665, 17.3571428572068), false),
                new Luk(new Point(37.8035714286234, 0.0), new Point(11.2857142856672, 8.35714285717027), new Point(11.2857142856672, -8.35714285717026), 27.8035714286742, 2.83629399679939, 3.44689131038019, 0.610597313580798),
                new Luk(new Point(-8.80357142948196, 0.0), new Point(17.7142857142444, -8.35714285722002), new Point(17.7142857142444, 8.35714285722001), 27.8035714294236, 5.97788665039581, 0.30529865678378, 0.61059731356756),
                new Luk(new Point(10.4821428569558, 12.8571428572195), new Point(17.7142857142501, 8.35714285722595), new Point(17.7142857142558, 17.357142857204), 8.51785714298239, 5.7265859891794, 0.556599317998931, 1.11319863599912),
                new Linia(new Point(17.7142857142608, 8.35714285717404), new Point(11.2857142856665, 8.35714285717404), false),
                new Luk(new Point(18.5178571429569, 12.8571428572195), new Point(11.2857142856682, 17.3571428572221), new Point(11.2857142856756, 8.35714285720503), 8.51785714298239, 2.58499333558836, 3.69819197159287, 1.11319863600451),
                new Linia(new Point(17.7142857142608, -17.3571428572072), new Point(11.2857142856665, -17.3571428572072), false),
                new Luk(new Point(10.4821428569558, -12.8571428572195), new Point(17.7142857142558, -17.357142857204), new Point(17.7142857142484, -8.35714285722315), 8.51785714298239, 5.72658598918065, 0.55659931800057, 1.1131986359995),
                new Linia(new Point(17.7142857142608, -8.35714285717404), new Point(11.2857142856665, -8.35714285717404), false),
                new Luk(new Point(18.5178571429569, -12.8571428572195), new Point(11.2857142856738, -8.35714285720783), new Point(11.2857142856682, -17.3571428572221), 8.51785714298239, 2.5849933355871, 3.69819197159123, 1.11319863600413),
                new Linia(new Point(40.0, -27.9999999999982), new Point(90.0, -27.9999999999982), false),
                new Linia(new Point(40.0, -19.9999999999982), new Point(85.5, -19.9999999999982), false),
                new Linia(new Point(90.0, -27.9999999999982), new Point(90.0, 28.0000000000018), false),
                new Linia(new Point(85.5, -19.9999999999982), new Point(85.5, 20.0000000000018), false),
                new Linia(new Point(90.0, 28.0000000000018), new Point(40.0, 28.0000000000018), false),
                new Linia(new Point(85.5, 20.0000000000018), new Point(40.0, 20.0000000000018), false),
                new Linia(new Point(40.0, 28.0000000000018), new Point(40.0, 20.0000000000018), false),
                new Linia(new Point(40.0, -19.9999999999982), new Point(40.0, -27.9999999999982), false),
                new Linia(new Point(55.5, -69.5999999999981), new Point(55.5, 69.6000000000013), false),
                new Linia(new Point(96.8999999999942, 1.81898940354586E-12), new Point(-41.6999999999971, -1.81898940354586E-12), false),
                new Linia(new Point(70.5, -27.9999999999982), new Point(40.5, -27.9999999999982), false),
                new Linia(new Point(40.5, -27.9999999999982), new Point(40.5, -30.9999999999982), false),
                new Linia(new Point(40.5, -30.9999999999982), new Point(70.5, -30.9999999999982), false),
                new Linia(new Point(70.5, -30.9999999999982), new Point(70.5, -27.9999999999982), false),
                new Linia(new Point(70.5, 31.0000000000018), new Point(40.5, 31.0000000000018), false),
                new Linia(new Point(40.5, 31.0000000000018), new Point(40.5, 28.0000000000018), false),
                new Linia(new Point(40.5, 28.0000000000018), new Point(70.5, 28.0000000000018), false),
                new Linia(new Point(70.5, 28.0000000000018), new Point(70.5, 31.0000000000018), false),
                new Linia(new Point(40.5, -30.9999999999982), new Point(70.5, -30.9999999999982), false),
                new Linia(new Point(40.5, -46.4999999999982), new Point(70.5, -46.4999999999982), false),
                new Linia(new Point(40.5, -46.4999999999982), new Point(40.5, -30.9999999999982), false),
                new Linia(new Point(70.5, -46.4999999999982), new Point(70.5, -30.9999999999982), false),
                new Luk(new Point(55.5, -46.4999999999982), new Point(44.0, -46.4999999999982), new Point(67.0, -46.4999999999982), 11.5, 3.14159265358979, 0.0, 3.14159265358979),
                new Linia(new Point(40.5, 31.0000000000018), new Point(70.5, 31.0000000000018), false),
                new Linia(new Point(40.5, 46.5000000000018), new Point(70.5, 46.5000000000018), false),
                new Linia(new Point(40.5, 46.5000000000018), new Point(40.5, 31.0000000000018), false),
                new Linia(new Point(70.5, 46.5000000000018), new Point(70.5, 31.0000000000018), false),
                new Luk(new Point(55.5, 46.5000000000018), new Point(67.0, 46.5000000000018), new Point(44.0, 46.5000000000018), 11.5, 0.0, 3.14159265358979, 3.14159265358979),
                new Linia(new Point(-23.0, -9.99999999999955), new Point(0.0, -9.99999999999955), false),
                new Linia(new Point(21.9999999999854, 10.0000000000009), new Point(21.9999999999854, -9.99999999999864), false),
                new Linia(new Point(19.4999999999709, 10.0000000000009), new Point(19.4999999999709, -9.99999999999864), false),
            };
        }
    }
}
