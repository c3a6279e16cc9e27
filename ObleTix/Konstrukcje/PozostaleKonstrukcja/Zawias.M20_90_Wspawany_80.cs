/*
 * Builds, as part of the Zawias class, a fixed outline drawing made only of Linia segments and Luk
 * arcs, with every coordinate written out as a literal. Nothing is read from fields or parameters,
 * so each call returns an equal, newly allocated list that a caller can change without affecting
 * later calls. Most shapes are mirrored about y = 0: a bar from x = -35.5 to 24.5 with 2.5 by 2.5
 * bevels at its left end, a plate at x 0 to 4 spanning y ±22.5, a ring of radius 22 around (45.5,
 * 0), and a frame from x = 30 to 80 with two tabs ending in half circles.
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
        /// Every Linia gets false as its third argument. Each Luk receives a center, two end
        /// points, a radius and three angles in radians, and in every call here the third angle
        /// equals the second minus the first, taken modulo 2π. For example, the arc centered at
        /// (45.5, 0) starting at (25.904, -10) has radius sqrt(19.596² + 10²) = 22 and starts at
        /// atan2(-10, -19.596) = 3.6135. It ends at 3.8023, a sweep of 0.1888. The arc from 5.6225
        /// to 0.6607 wraps through zero, so its sweep is 0.6607 + 2π - 5.6225 = 1.3213.
        /// </summary>
        private List<ObiektRysunku> GetObiektyGraficzne_M20_90_Wspawany_80()
            {
            // The vertical line at x = 45.5 and the horizontal line at y = 0 cross at (45.5, 0),
            // the shared center of the radius-22 arcs. The frame is two nested rectangles, outer x
            // 30..80 by y ±28 and inner x 30..75.5 by y ±20, joined at x = 30. Above and below it
            // sit strips at y 28..31 and tabs at y 31..46.5, all spanning x 30.5..60.5. Each tab
            // is capped by a half circle of radius 11.5 centered at (45.5, ±46.5), so it runs from
            // x = 34 to 57 and reaches y = ±58. The vertical line's ends at ±69.6 therefore lie
            // 11.6 beyond the tabs.
            return
                new List<ObiektRysunku>
                {
                    new Linia(new Point(0, 10), new Point(-33, 10), false),
                    new Linia(new Point(-35.5, 7.5), new Point(-35.5, -7.5), false),
                    new Linia(new Point(-33, 10), new Point(-33, -10), false),
                    new Linia(new Point(22, 10), new Point(22,-10), false),
                    new Linia(new Point(22, 10), new Point(22, -10), false),
                    new Linia(new Point(24.5, 10), new Point(24.5,-10), false),
                    new Linia(new Point(-35.5, -7.5), new Point(-33, -10), false),
                    new Linia(new Point(-35.5, 7.5), new Point(-33, 10), false),
                    new Linia(new Point(56.5, 19.5), new Point(56.5, 18), false),
                    new Linia(new Point(56.5, -18), new Point(56.5, -19.5),false),
                    new Linia(new Point(61.5, 18), new Point(61.5, 13.5), false),
                    new Linia(new Point(61.5, -13.5), new Point(61.5,-18), false),
                    new Linia(new Point(34.5, 19.5), new Point(34.5, 18), false),
                    new Linia(new Point(34.5, -18), new Point(34.5, -19.5), false),
                    new Linia(new Point(29.5, 18), new Point(29.5, 13.5) ,false),
                    new Linia(new Point(29.5, -13.5), new Point(29.5, -18), false),
                    new Linia(new Point(62.87095276613, -13.5), new Point(28.12904723399, -13.5), false),
                    new Linia(new Point(61.5, -18), new Point(29.5, -18), false),
                    new Linia(new Point(28.12904723399, 13.5), new Point(62.87095276613, 13.5), false),
                    new Linia(new Point(29.5, 18), new Point(61.5, 18), false),
                    new Linia(new Point(56.5, -19.5), new Point(34.5, -19.5), false),
                    new Linia(new Point(34.5, 19.5), new Point(56.5, 19.5), false),
        
                    new Luk(new Point(45.5, 0), new Point(25.90408205773, -9.99999999994066),new Point(28.1290472339108, -13.4999999999071), 22, 3.61345449, 3.80225044, 0.18879595 ),
                    new Luk(new Point(45.5, 0), new Point(28.1290472339108, 13.4999999999108),new Point(25.90408205773, 9.9999999999443), 22,2.48093487, 2.66973082, 0.18879595),
                    new Luk(new Point(45.5, 0), new Point(62.87095276613, -13.4999999999071),new Point(62.87095276613, 13.4999999999108), 22,5.62252752, 0.66065778, 1.32131557),
                    new Linia(new Point(36.33484861011, 13.5), new Point(36.33484861011, -13.5), false),
                    new Linia(new Point(54.66515138993, 13.5), new Point(54.66515138993, -13.5), false),
                    new Linia(new Point(25.90408205776, -10), new Point(25.90408205776, 10), false),
                    
                    new Linia(new Point(12.9999999999491, -12.8571428572191), new Point(12.9999999999491, 12.85714285722), false),
                    new Linia(new Point(11.714285714268, -17.3571428572068), new Point(5.28571428567375, -17.3571428572068),false),
                    new Linia(new Point(11.714285714268, 17.3571428572072), new Point(5.28571428567375, 17.3571428572072), false),
                    new Luk(new Point( 31.8035714286307, 0), new Point(5.28571428567443, 8.35714285717072),new Point(5.28571428567443, -8.3571428571698),27.8035714286742, 2.83629399679939,3.44689131038019, 0.610597313580798),
                    new Luk(new Point( -14.8035714294747, 0), new Point(11.7142857142385, -8.35714285726132),new Point(11.7142857142385, 8.35714285726222),27.8035714294236,5.97788665039423, 0.305298656785355, 0.610597313570709),
                    new Luk(new Point(4.48214285696304, 12.85714285722), new Point( 11.7142857142591, 8.3571428572292),new Point(11.714285714263, 17.3571428572045), 8.51785714298239, 5.72658598917979, 0.556599317998931, 1.11319863599873),
                    new Linia(new Point(11.714285714268, 8.35714285717449), new Point(5.28571428567375, 8.35714285717449), false),
                    new Luk(new Point(12.5178571429642, 12.85714285722), new Point(5.2857142856772, 17.3571428572254),new Point(5.28571428568284, 8.35714285720549), 8.51785714298239, 2.58499333558797, 3.69819197159287, 1.1131986360049),
                    
                    new Linia(new Point(11.714285714268, -17.3571428572068), new Point(5.28571428567375, -17.3571428572068),false),
                    new Luk(new Point(4.48214285696304, -12.8571428572191), new Point(11.714285714263, -17.3571428572036),new Point(11.7142857142592, -8.35714285722829), 8.51785714298239, 5.72658598918065, 0.556599317999798, 1.11319863599873),
                    new Linia(new Point(11.714285714268, -8.35714285717359), new Point(5.28571428567375, -8.35714285717359), false),
                    new Luk(new Point(12.5178571429642, -12.8571428572191), new Point(5.28571428568284, -8.35714285720458),new Point(5.2857142856772, -17.3571428572245), 8.51785714298239, 2.58499333558672, 3.69819197159162, 1.1131986360049),

                    new Linia(new Point(30, -28), new Point(80, -28), false),
                    new Linia(new Point(30, -20), new Point(75.5, -20), false),
                   
                    new Linia(new Point(80, -28), new Point(80, 28), false),
                    new Linia(new Point(75.5, -20), new Point(75.5, 20), false),
                    new Linia(new Point(80, 28), new Point(30, 28), false),
                    new Linia(new Point(75.5, 20), new Point(30, 20), false),
                    new Linia(new Point(30, 28), new Point(30, 20), false),
                    new Linia(new Point(30, -20), new Point(30, -28), false),

                    new Linia(new Point(45.5, -69.6), new Point(45.5, 69.6), false),
                    new Linia(new Point(86.9, 0), new Point(-51.7, 0), false),

                    new Linia(new Point(60.5, -28), new Point( 30.5,  -28),false),
                    new Linia(new Point(30.5, -28),new Point( 30.5,  -31), false),
                    new Linia(new Point(30.5, -31),new Point( 60.5,  -31), false),
                    new Linia(new Point( 60.5,  -31),new Point( 60.5,  -28), false),

                    new Linia(new Point( 60.5,  31),  new Point( 30.5, 31),false),
                    new Linia(new Point( 30.5,  31 ),new Point( 30.5,  28), false),
                    new Linia(new Point( 30.5,  28),new Point( 60.5,  28), false),
                    new Linia(new Point(  60.5, 28),new Point( 60.5,  31), false),

                    new Linia(new Point(  30.5, -31),new Point( 60.5,  -31), false),
                    new Linia(new Point(  30.5, -46.5), new Point(  60.5,  -46.5), false),
                    new Linia(new Point(  30.5, -46.5), new Point(  30.5,  -31), false),
                    new Linia(new Point(  60.5, -46.5), new Point(  60.5,  -31), false),

                    new Luk(new Point( 45.5, -46.5), new Point( 34, -46.5), new Point( 57, -46.5), 11.5, Math.PI, 0, Math.PI),

                    new Linia(new Point( 30.5, 31), new Point( 60.5, 31), false),
                    new Linia(new Point( 30.5, 46.5), new Point( 60.5, 46.5), false),
                    new Linia(new Point( 30.5, 46.5), new Point( 30.5, 31), false),
                    new Linia(new Point( 60.5, 46.5), new Point( 60.5, 31), false),

                    new Luk(new Point(45.5,46.5),  new Point(57,46.5), new Point(34, 46.5),11.5, 0 ,  Math.PI, Math.PI),

                    new Linia(new Point(-33, -10), new Point(0, -10), false),
                    new Linia(new Point(4, -12.85714285722), new Point(4, 12.85714285722), false),
                    new Linia(new Point(12.9999999999491, -12.8571428572191), new Point(12.9999999999491, 12.85714285722), false),
                    new Linia(new Point(0, -22.5), new Point(4, -22.5), false),
                    new Linia(new Point(4, -22.5), new Point(4, 22.5), false),
                    new Linia(new Point(4, 22.5), new Point(0, 22.5),false),
                    new Linia(new Point(0, 22.5), new Point(0, -22.5), false),

                    new Linia(new Point(12.9999999999491, -10), new Point(25.90408205773, -10), false),
                    new Linia(new Point(24.5, -10), new Point(24.5, 10), false),
                    new Linia(new Point(25.90408205776, 10), new Point(12.9999999999491, 10), false),
                    new Linia(new Point(19.5, 10), new Point(19.5, -10), false),
                    new Linia(new Point(17, 10), new Point(17, -10), false),
                    new Linia(new Point(14.5, 10), new Point(14.5, -10), false),
            };
            }
    }
}
