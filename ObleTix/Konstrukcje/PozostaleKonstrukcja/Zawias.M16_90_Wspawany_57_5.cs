/*
 * Supplies one fixed set of flat drawing entities, straight segments (Linia) and circular arcs
 * (Luk), as one part of the partial class Zawias. The single method takes no input and reads no
 * fields. It builds every entity from literal coordinates, so there is no shared state and no call
 * order to keep. Most entities come in pairs whose y values are negated, which makes the figure
 * mirror-symmetric about y = 0. Two long segments, one along y ≈ 0 from x = -24.4 to 61.4 and one
 * along x = 33.5 from y = -37.95 to 37.95, cross at (33.5, 0) and reach past every other entity.
 */
using ObleTix.Rysunek;
using System.Collections.Generic;

namespace ObleTix.Konstrukcje.PozostaleKonstrukcja
{
    public partial class Zawias : ElementyKonstrukcjiInny
    {
        /// <summary>
        /// Each call builds and returns a new list, so a caller can add, remove or move items
        /// without changing what the next call returns. Entities keep the order in which they are
        /// written, and nothing here sorts or merges them. Endpoints that should meet are sometimes
        /// written as doubles that differ slightly. For example, 21.5 is paired with
        /// 21.499999999985359, and -12.5 with -12.499999999999539. Any code that joins entities by
        /// their endpoints must therefore allow a tolerance of roughly 1e-10 instead of testing
        /// exact equality.
        /// </summary>
        private List<ObiektRysunku> GetObiektyGraficzne_M16_90_Wspawany_57_5() {
            // Each Luk's numbers fit the order center, start point, end point, radius, start
            // angle, end angle and sweep, with angles in radians measured counterclockwise. A
            // sweep may cross angle 0. For the arc of radius 16 about (33.5, 0), the start angle
            // is 5.7046 and the end angle is 0.5786. The sweep is 0.5786 + (2π − 5.7046) = 1.1573.
            // The end point is then (33.5 + 16·cos 0.5786, 16·sin 0.5786) ≈ (46.895, 8.75), which
            // is where the segment at y = 8.75 ends. Changing any point therefore means changing
            // the matching angles and sweep too.
            return new List<ObiektRysunku>()
            {
new Linia(new System.Windows.Point(21.5,18), new System.Windows.Point(49.25,18), false),
new Linia(new System.Windows.Point(21.5,12.5), new System.Windows.Point(49.25,12.5), false),
new Linia(new System.Windows.Point(21.5,12.5), new System.Windows.Point(49.25,12.5), false),
new Luk(new System.Windows.Point(49.25,9.7500000000004495), new System.Windows.Point(57.500000000000455,9.7500000000004495), new System.Windows.Point(49.25,18.000000000000909), 8.2500000000004493, 0, 1.5707963267948999, 1.5707963267948999),
new Luk(new System.Windows.Point(49.25,9.7500000000004495), new System.Windows.Point(51.999999999999545,9.7500000000004495), new System.Windows.Point(49.25,12.5), 2.7499999999995499, 0, 1.5707963267948999, 1.5707963267948999),
new Linia(new System.Windows.Point(57.5,9.7500000000004495), new System.Windows.Point(57.5,-9.7500000000004495), false),
new Linia(new System.Windows.Point(52,9.7500000000004495), new System.Windows.Point(52,-9.7500000000004495), false),
new Linia(new System.Windows.Point(49.25,-18), new System.Windows.Point(21.5,-18), false),
new Linia(new System.Windows.Point(49.25,-12.5), new System.Windows.Point(21.5,-12.5), false),
new Luk(new System.Windows.Point(49.25,-9.7500000000004495), new System.Windows.Point(49.25,-12.5), new System.Windows.Point(51.999999999999545,-9.7500000000004495), 2.7499999999995499, 4.7123889803846897, 0, 1.5707963267948999),
new Luk(new System.Windows.Point(49.25,-9.7500000000004495), new System.Windows.Point(49.25,-18.000000000000909), new System.Windows.Point(57.500000000000455,-9.7500000000004495), 8.2500000000004493, 4.7123889803846897, 0, 1.5707963267948999),
new Linia(new System.Windows.Point(21.5,-18), new System.Windows.Point(21.499999999985359,-12.499999999999539), false),
new Linia(new System.Windows.Point(21.499999999985359,12.500000000000461), new System.Windows.Point(21.5,18), false),
new Linia(new System.Windows.Point(-18.50000000004365,8), new System.Windows.Point(0,8), false),
new Linia(new System.Windows.Point(11.499999999970896,8), new System.Windows.Point(19.643593539411053,8), false),
new Linia(new System.Windows.Point(19.643593539411053,8), new System.Windows.Point(19.643593539411053,-8), false),
new Linia(new System.Windows.Point(19.643593539411053,-8), new System.Windows.Point(11.499999999970896,-8), false),
new Linia(new System.Windows.Point(0,-8), new System.Windows.Point(-18.50000000004365,-8), false),
new Luk(new System.Windows.Point(33.5,0), new System.Windows.Point(19.64359353945671,-8.0000000000134043), new System.Windows.Point(20.104571675398422,-8.7500000000263763), 16, 3.6651914291890598, 3.7202197044908601, 0.055028275301802574),
new Luk(new System.Windows.Point(33.5,0), new System.Windows.Point(46.895428324599374,-8.7500000000297161), new System.Windows.Point(46.895428324601553,8.7500000000263763), 16, 5.7045582562782697, 0.57862705090106898, 1.15725410180239),
new Luk(new System.Windows.Point(33.5,0), new System.Windows.Point(20.104571675398422,8.7500000000263763), new System.Windows.Point(19.64359353945671,8.0000000000134043), 16, 2.5629656026887201, 2.6179938779905299, 0.055028275301802574),
new Luk(new System.Windows.Point(33.5,27.5), new System.Windows.Point(40.5,27.5), new System.Windows.Point(26.5,27.5), 7, 0, 3.14159265358979, 3.14159265358979),
new Luk(new System.Windows.Point(33.5,-27.5), new System.Windows.Point(26.5,-27.5), new System.Windows.Point(40.5,-27.5), 7, 3.14159265358979, 0, 3.14159265358979),
new Luk(new System.Windows.Point(26.125,0), new System.Windows.Point(5.5000000000000338,6.5000000000001083), new System.Windows.Point(5.5000000000000338,-6.500000000000101), 21.625, 2.8362939967992601, 3.44689131038033, 0.61059731358107096),
new Luk(new System.Windows.Point(-10.125000000612501,0), new System.Windows.Point(10.499999999991542,-6.5000000000270549), new System.Windows.Point(10.499999999991542,6.5000000000270549), 21.625000000582922, 5.9778866503962399, 0.30529865678334623, 0.610597313566693),
new Luk(new System.Windows.Point(4.8749999998981447,-10.000000000022291), new System.Windows.Point(10.499999999998679,-13.499999999998581), new System.Windows.Point(10.499999999994363,-6.500000000038873), 6.6250000000729346, 5.7265859891804099, 0.55659931800042396, 1.1131986359996),
new Luk(new System.Windows.Point(11.12500000010186,-10.000000000022291), new System.Windows.Point(5.500000000014081,-6.5000000000253077), new System.Windows.Point(5.5000000000083493,-13.500000000010003), 6.6250000000729346, 2.5849933355869599, 3.6981919715909902, 1.1131986360040299),
new Luk(new System.Windows.Point(4.8749999998981447,10.000000000022291), new System.Windows.Point(10.499999999994363,6.500000000038873), new System.Windows.Point(10.499999999998679,13.499999999998581), 6.6250000000729346, 5.7265859891791598, 0.55659931799917198, 1.1131986359996),
new Luk(new System.Windows.Point(11.12500000010186,10.000000000022291), new System.Windows.Point(5.5000000000083493,13.500000000010003), new System.Windows.Point(5.500000000014081,6.5000000000253077), 6.6250000000729346, 2.5849933355886001, 3.69819197159263, 1.1131986360040299),
new Linia(new System.Windows.Point(33.5,-37.949999999999797), new System.Windows.Point(33.5,37.950000000000301), false),
new Linia(new System.Windows.Point(10.5,6.5), new System.Windows.Point(5.5,6.5), false),
new Linia(new System.Windows.Point(10.5,13.5), new System.Windows.Point(5.5,13.5), false),
new Linia(new System.Windows.Point(10.5,-6.5), new System.Windows.Point(5.5,-6.5), false),
new Linia(new System.Windows.Point(10.5,-13.5), new System.Windows.Point(5.5,-13.5), false),
new Linia(new System.Windows.Point(10.5,13.5), new System.Windows.Point(5.5,13.5), false),
new Linia(new System.Windows.Point(11.499999999970896,10.000000000022291), new System.Windows.Point(11.499999999970896,-10.000000000022291), false),
new Linia(new System.Windows.Point(12.699999999880666,8), new System.Windows.Point(12.699999999880666,-8), false),
new Linia(new System.Windows.Point(4.5,10.000000000022291), new System.Windows.Point(4.5,-10.000000000022291), false),
new Linia(new System.Windows.Point(42.25,-27.5), new System.Windows.Point(42.25,-18), false),
new Linia(new System.Windows.Point(24.75,-27.5), new System.Windows.Point(24.75,-18), false),
new Linia(new System.Windows.Point(24.75,-27.5), new System.Windows.Point(42.25,-27.5), false),
new Linia(new System.Windows.Point(24.75,-18), new System.Windows.Point(42.25,-18), false),
new Linia(new System.Windows.Point(42.25,27.5), new System.Windows.Point(42.25,18), false),
new Linia(new System.Windows.Point(24.75,27.5), new System.Windows.Point(24.75,18), false),
new Linia(new System.Windows.Point(24.75,27.5), new System.Windows.Point(42.25,27.5), false),
new Linia(new System.Windows.Point(24.75,18), new System.Windows.Point(42.25,18), false),
new Linia(new System.Windows.Point(37.5,-12.099999999999909), new System.Windows.Point(37.5,-11.25), false),
new Linia(new System.Windows.Point(29.5,-12.099999999999909), new System.Windows.Point(29.5,-11.25), false),
new Linia(new System.Windows.Point(40.5,-11.25), new System.Windows.Point(40.5,-8.75), false),
new Linia(new System.Windows.Point(26.5,-11.25), new System.Windows.Point(26.5,-8.75), false),
new Linia(new System.Windows.Point(29.5,-12.099999999999909), new System.Windows.Point(37.5,-12.099999999999909), false),
new Linia(new System.Windows.Point(26.5,-11.25), new System.Windows.Point(40.5,-11.25), false),
new Linia(new System.Windows.Point(37.5,12.099999999999909), new System.Windows.Point(37.5,11.25), false),
new Linia(new System.Windows.Point(29.5,12.099999999999909), new System.Windows.Point(29.5,11.25), false),
new Linia(new System.Windows.Point(40.5,11.25), new System.Windows.Point(40.5,8.75), false),
new Linia(new System.Windows.Point(26.5,11.25), new System.Windows.Point(26.5,8.75), false),
new Linia(new System.Windows.Point(29.5,12.099999999999909), new System.Windows.Point(37.5,12.099999999999909), false),
new Linia(new System.Windows.Point(41.681534085975711,-8.75), new System.Windows.Point(41.681534085975711,8.75), false),
new Linia(new System.Windows.Point(25.318465914024289,-8.75), new System.Windows.Point(25.318465914024289,8.75), false),
new Linia(new System.Windows.Point(46.895428324613029,-8.75), new System.Windows.Point(20.104571675386971,-8.75), false),
new Linia(new System.Windows.Point(26.5,11.25), new System.Windows.Point(40.5,11.25), false),
new Linia(new System.Windows.Point(20.104571675386971,8.75), new System.Windows.Point(46.895428324613029,8.75), false),
new Linia(new System.Windows.Point(17.499999999868951,8), new System.Windows.Point(17.499999999868951,-8), false),
new Linia(new System.Windows.Point(15.099999999874909,8), new System.Windows.Point(15.099999999874909,-8), false),
new Linia(new System.Windows.Point(-18.50000000004365,-8), new System.Windows.Point(-20.50000000004365,-4), false),
new Linia(new System.Windows.Point(-20.50000000004365,4), new System.Windows.Point(-18.50000000004365,8), false),
new Linia(new System.Windows.Point(-18.50000000004365,8), new System.Windows.Point(-18.50000000004365,-8), false),
new Linia(new System.Windows.Point(-20.50000000004365,4), new System.Windows.Point(-20.50000000004365,-4), false),
new Linia(new System.Windows.Point(0,12.5), new System.Windows.Point(0,-12.5), false),
new Linia(new System.Windows.Point(0,-12.5), new System.Windows.Point(4.5,-12.5), false),
new Linia(new System.Windows.Point(4.5,-12.5), new System.Windows.Point(4.5,12.5), false),
new Linia(new System.Windows.Point(4.5,12.5), new System.Windows.Point(0,12.5), false),
new Linia(new System.Windows.Point(61.399999999979601,4.5474735088646412E-13), new System.Windows.Point(-24.399999999994202,2.2737367544323206E-12), false)
            };

        }
    }    

   
}
