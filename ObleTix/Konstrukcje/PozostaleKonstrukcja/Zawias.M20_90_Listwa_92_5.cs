/*
 * Builds one fixed drawing of the Zawias part as a list of drawing primitives, using only literal
 * coordinates with no parameters, fields or shared state. The single method returns straight
 * segments (Linia, each with two endpoints and a false flag) and arcs (Luk) in one collection
 * initializer. Nothing is computed, so any change to the shape means editing the literals by hand.
 * Points where a segment meets an arc must stay equal in both entries, or the outline will no
 * longer close.
 */
using ObleTix.Rysunek;
using System.Collections.Generic;

namespace ObleTix.Konstrukcje.PozostaleKonstrukcja
{
    public partial class Zawias : ElementyKonstrukcjiInny
    {
        /// <summary>
        /// Returns a newly built list on every call, with new objects each time, so a caller that
        /// changes the list or its items does not affect later calls. There is no input and no
        /// branching, so the result is never null or empty. The coordinates span x from -43 to 79.4
        /// and y from -69.6 to 69.6, and the drawing is largely mirrored about y = 0. For example,
        /// the box from x 23 to 53 over y 28 to 31 has a partner over y -31 to -28. The half arcs
        /// of radius 11.5 centred at (38, ±46.5) also mirror each other, each bulging away from y =
        /// 0.
        /// </summary>
        private List<ObiektRysunku> GetObiektyGraficzne_M20_90_Listwa_92_5()
        {
            // In every Luk here, the first point is at the radius from the next two points. The
            // three numbers after the radius are consistent with a start angle, an end angle and a
            // counterclockwise sweep, all in radians. For example, the first arc has centre (38,
            // 0) and starts at (18.404, -10). That offset, (-19.596, -10), has length 22 and angle
            // about 3.613. The end point (20.629, -13.5) gives about 3.802, and 3.802 - 3.613 =
            // 0.189. In the third arc the angles wrap through zero, giving (2π - 5.623) + 0.661 =
            // 1.321. Segment ends match these arcs: 18.404 = 38 - √(22² - 10²) and 20.629 = 38 -
            // √(22² - 13.5²). Moving a centre or radius therefore also means moving those segment
            // endpoints.
            return new List<ObiektRysunku>()
            {
                new Linia(new System.Windows.Point(8.99999999999272, -9.99999999999909), new System.Windows.Point(18.4040820578011, -9.99999999999909), false),
                new Linia(new System.Windows.Point(17.0000000000655, -9.99999999999864), new System.Windows.Point(17.0000000000655, 10.0000000000014), false),
                new Linia(new System.Windows.Point(18.4040820578011, 10.0000000000014), new System.Windows.Point(8.99999999999272, 10.0000000000014), false),
                new Linia(new System.Windows.Point(0, 10.0000000000009), new System.Windows.Point(-40.4999999999345, 10.0000000000009), false),
                new Linia(new System.Windows.Point(-42.9999999999345, 7.50000000000136), new System.Windows.Point(-42.9999999999345, -7.49999999999864), false),
                new Linia(new System.Windows.Point(-40.4999999999345, 10.0000000000014), new System.Windows.Point(-40.4999999999345, -9.99999999999864), false),
                new Linia(new System.Windows.Point(17.0000000000655, 10.0000000000014), new System.Windows.Point(17.0000000000655, -9.99999999999864), false),
                new Linia(new System.Windows.Point(-42.9999999999345, -7.49999999999864), new System.Windows.Point(-40.4999999999345, -9.99999999999864), false),
                new Linia(new System.Windows.Point(-42.9999999999345, 7.50000000000136), new System.Windows.Point(-40.4999999999345, 10.0000000000014), false),
                new Linia(new System.Windows.Point(49.0000000000655, 19.5000000000014), new System.Windows.Point(49.0000000000655, 18.0000000000014), false),
                new Linia(new System.Windows.Point(49.0000000000655, -17.9999999999986), new System.Windows.Point(49.0000000000655, -19.4999999999986), false),
                new Linia(new System.Windows.Point(54.0000000000655, 18.0000000000014), new System.Windows.Point(54.0000000000655, 13.5000000000014), false),
                new Linia(new System.Windows.Point(54.0000000000655, -13.4999999999986), new System.Windows.Point(54.0000000000655, -17.9999999999986), false),
                new Linia(new System.Windows.Point(27.0000000000655, 19.5000000000014), new System.Windows.Point(27.0000000000655, 18.0000000000014), false),
                new Linia(new System.Windows.Point(27.0000000000655, -17.9999999999986), new System.Windows.Point(27.0000000000655, -19.4999999999986), false),
                new Linia(new System.Windows.Point(22.0000000000655, 18.0000000000014), new System.Windows.Point(22.0000000000655, 13.5000000000014), false),
                new Linia(new System.Windows.Point(22.0000000000655, -13.4999999999986), new System.Windows.Point(22.0000000000655, -17.9999999999986), false),
                new Linia(new System.Windows.Point(55.3709527661049, -13.4999999999986), new System.Windows.Point(20.6290472340261, -13.4999999999986), false),
                new Linia(new System.Windows.Point(54.0000000000655, -17.9999999999986), new System.Windows.Point(22.0000000000655, -17.9999999999986), false),
                new Linia(new System.Windows.Point(20.6290472340261, 13.5000000000014), new System.Windows.Point(55.3709527661049, 13.5000000000014), false),
                new Linia(new System.Windows.Point(22.0000000000655, 18.0000000000014), new System.Windows.Point(54.0000000000655, 18.0000000000014), false),
                new Linia(new System.Windows.Point(49.0000000000655, -19.4999999999986), new System.Windows.Point(27.0000000000655, -19.4999999999986), false),
                new Linia(new System.Windows.Point(27.0000000000655, 19.5000000000014), new System.Windows.Point(49.0000000000655, 19.5000000000014), false),
                new Luk(new System.Windows.Point(38.0000000000655, 1.36424205265939E-12), new System.Windows.Point(18.4040820577707, -9.99999999994112), new System.Windows.Point(20.6290472339557, -13.4999999999091), 22.0, 3.6134544908665, 3.8022504377012, 0.188795946834696),
                new Luk(new System.Windows.Point(38.0000000000655, 1.36424205265939E-12), new System.Windows.Point(20.6290472339557, 13.4999999999119), new System.Windows.Point(18.4040820577707, 9.99999999994385), 22.0, 2.48093486947839, 2.66973081631309, 0.188795946834696),
                new Luk(new System.Windows.Point(38.0000000000655, 1.36424205265939E-12), new System.Windows.Point(55.3709527661752, -13.4999999999091), new System.Windows.Point(55.3709527661753, 13.4999999999119), 22.0, 5.62252752306818, 0.660657784111403, 1.32131556822281),
                new Linia(new System.Windows.Point(28.8348486101531, 13.5000000000014), new System.Windows.Point(28.8348486101531, -13.4999999999986), false),
                new Linia(new System.Windows.Point(47.1651513899778, 13.5000000000014), new System.Windows.Point(47.1651513899778, -13.4999999999986), false),
                new Linia(new System.Windows.Point(18.4040820578011, -9.99999999999909), new System.Windows.Point(18.4040820578011, 10.0000000000009), false),
                new Linia(new System.Windows.Point(8.99999999999272, -12.8571428572195), new System.Windows.Point(8.99999999999272, 12.8571428572195), false),
                new Linia(new System.Windows.Point(7.7142857143117, -17.3571428572072), new System.Windows.Point(1.2857142857174, -17.3571428572072), false),
                new Linia(new System.Windows.Point(7.7142857143117, 17.3571428572068), new System.Windows.Point(1.2857142857174, 17.3571428572068), false),
                new Luk(new System.Windows.Point(27.8035714286743, 0), new System.Windows.Point(1.28571428571718, 8.35714285716738), new System.Windows.Point(1.28571428571718, -8.35714285716737), 27.8035714286742, 2.8362939967995, 3.44689131038008, 0.61059731358058),
                new Luk(new System.Windows.Point(-18.803571429431, 0), new System.Windows.Point(7.71428571429171, -8.35714285723153), new System.Windows.Point(7.71428571429171, 8.35714285723153), 27.8035714294236, 5.97788665039537, 0.305298656784214, 0.610597313568428),
                new Luk(new System.Windows.Point(0.482142857006693, 12.8571428572195), new System.Windows.Point(7.7142857143002, 8.35714285722455), new System.Windows.Point(7.71428571430758, 17.3571428572026), 8.51785714298239, 5.72658598917921, 0.556599317998738, 1.11319863599911),
                new Linia(new System.Windows.Point(7.7142857143117, 8.35714285717404), new System.Windows.Point(1.2857142857174, 8.35714285717404), false),
                new Luk(new System.Windows.Point(8.51785714300786, 12.8571428572195), new System.Windows.Point(1.28571428571869, 17.3571428572214), new System.Windows.Point(1.28571428572606, 8.35714285720573), 8.51785714298239, 2.58499333558845, 3.69819197159277, 1.11319863600432),
                new Linia(new System.Windows.Point(7.7142857143117, -17.3571428572072), new System.Windows.Point(1.2857142857174, -17.3571428572072), false),
                new Luk(new System.Windows.Point(0.482142857006693, -12.8571428572195), new System.Windows.Point(7.71428571430757, -17.3571428572026), new System.Windows.Point(7.7142857143002, -8.35714285722456), 8.51785714298239, 5.72658598918085, 0.556599318000377, 1.11319863599912),
                new Linia(new System.Windows.Point(7.7142857143117, -8.35714285717404), new System.Windows.Point(1.2857142857174, -8.35714285717404), false),
                new Luk(new System.Windows.Point(8.51785714300786, -12.8571428572195), new System.Windows.Point(1.28571428572606, -8.35714285720573), new System.Windows.Point(1.28571428571869, -17.3571428572214), 8.51785714298239, 2.58499333558681, 3.69819197159113, 1.11319863600432),
                new Linia(new System.Windows.Point(22.5000000000655, -27.9999999999977), new System.Windows.Point(72.5000000000655, -27.9999999999977), false),
                new Linia(new System.Windows.Point(22.5000000000655, -19.9999999999977), new System.Windows.Point(68.0000000000655, -19.9999999999977), false),
                new Linia(new System.Windows.Point(72.5000000000655, -27.9999999999977), new System.Windows.Point(72.5000000000655, 28.0000000000023), false),
                new Linia(new System.Windows.Point(68.0000000000655, -19.9999999999977), new System.Windows.Point(68.0000000000655, 20.0000000000023), false),
                new Linia(new System.Windows.Point(72.5000000000655, 28.0000000000023), new System.Windows.Point(22.5000000000655, 28.0000000000023), false),
                new Linia(new System.Windows.Point(68.0000000000655, 20.0000000000023), new System.Windows.Point(22.5000000000655, 20.0000000000023), false),
                new Linia(new System.Windows.Point(22.5000000000655, 28.0000000000023), new System.Windows.Point(22.5000000000655, 20.0000000000023), false),
                new Linia(new System.Windows.Point(22.5000000000655, -19.9999999999977), new System.Windows.Point(22.5000000000655, -27.9999999999977), false),
                new Linia(new System.Windows.Point(38.0000000000655, -69.5999999999976), new System.Windows.Point(38.0000000000655, 69.6000000000017), false),
                new Linia(new System.Windows.Point(79.4000000000597, 2.27373675443232E-12), new System.Windows.Point(-59.1999999999316, -1.36424205265939E-12), false),
                new Linia(new System.Windows.Point(53.0000000000655, -27.9999999999977), new System.Windows.Point(23.0000000000655, -27.9999999999977), false),
                new Linia(new System.Windows.Point(23.0000000000655, -27.9999999999977), new System.Windows.Point(23.0000000000655, -30.9999999999977), false),
                new Linia(new System.Windows.Point(23.0000000000655, -30.9999999999977), new System.Windows.Point(53.0000000000655, -30.9999999999977), false),
                new Linia(new System.Windows.Point(53.0000000000655, -30.9999999999977), new System.Windows.Point(53.0000000000655, -27.9999999999977), false),
                new Linia(new System.Windows.Point(53.0000000000655, 31.0000000000023), new System.Windows.Point(23.0000000000655, 31.0000000000023), false),
                new Linia(new System.Windows.Point(23.0000000000655, 31.0000000000023), new System.Windows.Point(23.0000000000655, 28.0000000000023), false),
                new Linia(new System.Windows.Point(23.0000000000655, 28.0000000000023), new System.Windows.Point(53.0000000000655, 28.0000000000023), false),
                new Linia(new System.Windows.Point(53.0000000000655, 28.0000000000023), new System.Windows.Point(53.0000000000655, 31.0000000000023), false),
                new Linia(new System.Windows.Point(23.0000000000655, -30.9999999999977), new System.Windows.Point(53.0000000000655, -30.9999999999977), false),
                new Linia(new System.Windows.Point(23.0000000000655, -46.4999999999977), new System.Windows.Point(53.0000000000655, -46.4999999999977), false),
                new Linia(new System.Windows.Point(23.0000000000655, -46.4999999999977), new System.Windows.Point(23.0000000000655, -30.9999999999977), false),
                new Linia(new System.Windows.Point(53.0000000000655, -46.4999999999977), new System.Windows.Point(53.0000000000655, -30.9999999999977), false),
                new Luk(new System.Windows.Point(38.0000000000655, -46.4999999999977), new System.Windows.Point(26.5000000000655, -46.4999999999977), new System.Windows.Point(49.5000000000655, -46.4999999999977), 11.5, 3.14159265358979, 0.0, 3.14159265358979),
                new Linia(new System.Windows.Point(23.0000000000655, 31.0000000000023), new System.Windows.Point(53.0000000000655, 31.0000000000023), false),
                new Linia(new System.Windows.Point(23.0000000000655, 46.5000000000023), new System.Windows.Point(53.0000000000655, 46.5000000000023), false),
                new Linia(new System.Windows.Point(23.0000000000655, 46.5000000000023), new System.Windows.Point(23.0000000000655, 31.0000000000023), false),
                new Linia(new System.Windows.Point(53.0000000000655, 46.5000000000023), new System.Windows.Point(53.0000000000655, 31.0000000000023), false),
                new Luk(new System.Windows.Point(38.0000000000655, 46.5000000000023), new System.Windows.Point(49.5000000000655, 46.5000000000023), new System.Windows.Point(26.5000000000655, 46.5000000000023), 11.5, 0.0, 3.14159265358979, 3.14159265358979),
                new Linia(new System.Windows.Point(-40.4999999999345, -9.99999999999909), new System.Windows.Point(0, -9.99999999999909), false),
                new Linia(new System.Windows.Point(5.0931703299284E-11, -12.8571428572195), new System.Windows.Point(5.0931703299284E-11, 12.8571428572195), false),
                new Linia(new System.Windows.Point(8.99999999999272, -12.8571428572195), new System.Windows.Point(8.99999999999272, 12.8571428572195), false),
                new Linia(new System.Windows.Point(15.0000000000655, 10.0000000000009), new System.Windows.Point(15.0000000000655, -9.99999999999909), false),
                new Linia(new System.Windows.Point(13.0000000000655, 10.0000000000009), new System.Windows.Point(13.0000000000655, -9.99999999999909), false),
                new Linia(new System.Windows.Point(11.0000000000655, 10.0000000000009), new System.Windows.Point(11.0000000000655, -9.99999999999909), false)
            };
        }
    }
}
