/*
 * Supplies the Zawias class with the fixed outline of one drawing variant as a list of drawing
 * primitives. A single private method builds straight segments (Linia) and arcs (Luk) from literal
 * coordinates. It takes no parameters and reads no fields, so its result depends only on the
 * constants written here. Many shapes come in pairs mirrored across the x axis, such as the
 * segments at y 11.25 and y -11.25. A long segment lying almost on y 0 and a vertical segment at x
 * 36 cross the whole figure.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Controls;
using ObleTix.Rysunek;

namespace ObleTix.Konstrukcje.PozostaleKonstrukcja
{
    public partial class Zawias : ElementyKonstrukcjiInny
    {
        /// <summary>
        /// Builds a new list on every call, so a caller may add, remove or reorder items without
        /// changing what later calls return. Items stay in exactly the order written below; nothing
        /// sorts them or joins them into closed paths. Since Linia and Luk both go into a
        /// List&lt;ObiektRysunku&gt;, both derive from ObiektRysunku. Anything that measures or
        /// draws the result should expect mixed element types in one sequence.
        /// </summary>
        private List<ObiektRysunku> GetObiektyGraficzne_M16_90_Stopa_60()
        {
            return new List<ObiektRysunku>()
            {
                new Linia(new System.Windows.Point(10.9999999999709, 8.0), new System.Windows.Point(22.1435935394111, 8.0)), 
                new Linia(new System.Windows.Point(22.1435935394111, 8.0), new System.Windows.Point(22.1435935394111, -8.0)), 
                new Linia(new System.Windows.Point(22.1435935394111, -8.0), new System.Windows.Point(10.9999999999709, -8.0)), 
                new Linia(new System.Windows.Point(0.0, -8.0), new System.Windows.Point(-16.0000000000437, -8.0)), 
                new Linia(new System.Windows.Point(-18.0000000000437, 4.0), new System.Windows.Point(-18.0000000000437, -4.0)), 
                new Linia(new System.Windows.Point(-16.0000000000437, 8.0), new System.Windows.Point(-16.0000000000437, -8.0)), 
                new Linia(new System.Windows.Point(-18.0000000000437, 4.0), new System.Windows.Point(-16.0000000000437, 8.0)),
                new Linia(new System.Windows.Point(-16.0000000000437, -8.0), new System.Windows.Point(-18.0000000000437, -4.0)),
                new Linia(new System.Windows.Point(17.5999999998749, 8.0), new System.Windows.Point(17.5999999998749, -8.0)),
                new Linia(new System.Windows.Point(19.999999999869, 8.0), new System.Windows.Point(19.999999999869, -8.0)),
                new Linia(new System.Windows.Point(22.604571675387, 8.75), new System.Windows.Point(49.395428324613, 8.75)),
                new Linia(new System.Windows.Point(29.0, 11.25), new System.Windows.Point(43.0, 11.25)),
                new Linia(new System.Windows.Point(49.395428324613, -8.75), new System.Windows.Point(22.604571675387, -8.75)),
                new Linia(new System.Windows.Point(27.8184659140243, -8.75), new System.Windows.Point(27.8184659140243, 8.75)),
                new Linia(new System.Windows.Point(44.1815340859757, -8.75), new System.Windows.Point(44.1815340859757, 8.75)),
                new Luk(new System.Windows.Point(36.0, 0.0), new System.Windows.Point(22.1435935394567, -8.0000000000134), 
                new System.Windows.Point(22.6045716754039, -8.75000000003481), 16.0, 3.66519142918906, 3.72021970449149, 0.055028275302432), 
                new Luk(new System.Windows.Point(36.0, 0.0), new System.Windows.Point(49.3954283245961, -8.75000000003482), 
                new System.Windows.Point(49.3954283245961, 8.75000000003482), 16.0, 5.70455825627789, 0.578627050901699, 1.1572541018034), 
                new Luk(new System.Windows.Point(36.0, 0.0), new System.Windows.Point(22.6045716754039, 8.75000000003481), 
                new System.Windows.Point(22.1435935394567, 8.00000000001341), 16.0, 2.56296560268809, 2.61799387799053, 0.055028275302432),
                new Linia(new System.Windows.Point(32.0, 12.0999999999999), new System.Windows.Point(40.0, 12.0999999999999)), 
                new Linia(new System.Windows.Point(29.0, 11.25), new System.Windows.Point(29.0, 8.75)),
                new Linia(new System.Windows.Point(43.0, 11.25), new System.Windows.Point(43.0, 8.75)), 
                new Linia(new System.Windows.Point(32.0, 12.0999999999999), new System.Windows.Point(32.0, 11.25)), 
                new Linia(new System.Windows.Point(40.0, 12.0999999999999), new System.Windows.Point(40.0, 11.25)),
                new Linia(new System.Windows.Point(29.0, -11.25), new System.Windows.Point(43.0, -11.25)),
                new Linia(new System.Windows.Point(32.0, -12.0999999999999), new System.Windows.Point(40.0, -12.0999999999999)),
                new Linia(new System.Windows.Point(29.0, -11.25), new System.Windows.Point(29.0, -8.75)), 
                new Linia(new System.Windows.Point(43.0, -11.25), new System.Windows.Point(43.0, -8.75)),
                new Linia(new System.Windows.Point(32.0, -12.0999999999999), new System.Windows.Point(32.0, -11.25)), 
                new Linia(new System.Windows.Point(40.0, -12.0999999999999), new System.Windows.Point(40.0, -11.25)),
                new Linia(new System.Windows.Point(27.25, 18.0), new System.Windows.Point(44.75, 18.0)), 
                new Linia(new System.Windows.Point(27.25, 27.5), new System.Windows.Point(44.75, 27.5)),
                new Linia(new System.Windows.Point(27.25, 27.5), new System.Windows.Point(27.25, 18.0)), 
                new Linia(new System.Windows.Point(44.75, 27.5), new System.Windows.Point(44.75, 18.0)),
                new Luk(new System.Windows.Point(36.0, 27.5), new System.Windows.Point(43.0, 27.5), new System.Windows.Point(29.0, 27.5),
                7.0,0.0,Math.PI,Math.PI), 
                new Linia(new System.Windows.Point(27.25, -18.0), new System.Windows.Point(44.75, -18.0)),
                new Linia(new System.Windows.Point(27.25, -27.5), new System.Windows.Point(44.75, -27.5)),
                new Linia(new System.Windows.Point(27.25, -27.5), new System.Windows.Point(27.25, -18.0)), 
                new Linia(new System.Windows.Point(44.75, -27.5), new System.Windows.Point(44.75, -18.0)),
                new Luk(new System.Windows.Point(36.0, -27.5), new System.Windows.Point(29.0, -27.5), new System.Windows.Point(43.0, -27.5),
                       7.0, Math.PI,0.0,Math.PI), 
                new Linia(new System.Windows.Point(0.0, 37.5), new System.Windows.Point(0.0, -37.5)), 
                new Linia(new System.Windows.Point(0.0, -37.5), new System.Windows.Point(4.0, -37.5)),
                new Linia(new System.Windows.Point(4.0, -37.5), new System.Windows.Point(4.0, 37.5)), 
                new Linia(new System.Windows.Point(4.0, 37.5), new System.Windows.Point(0.0, 37.5)),
                new Linia(new System.Windows.Point(10.9999999999709, 10.0000000000223), new System.Windows.Point(10.9999999999709, -10.0000000000223)),
                new Linia(new System.Windows.Point(10.0, 13.5), new System.Windows.Point(5.0, 13.5)),
                new Linia(new System.Windows.Point(10.0, -13.5), new System.Windows.Point(5.0, -13.5)),
                new Luk(new System.Windows.Point(25.625, 0.0),new System.Windows.Point(4.99999999999914, 6.49999999999728), 
                new System.Windows.Point(4.99999999999914, -6.49999999999728),21.625,2.836293996799394,3.446891310380194,0.610597313580797),
                new Luk(new System.Windows.Point(-10.6250000006112, 0.0), new System.Windows.Point(9.99999999999148, -6.50000000002705),
                new System.Windows.Point(9.99999999999148, 6.50000000002705),21.6250000005829,5.977886650396240,0.305298656783346,0.610597313566693),
                new Luk(new System.Windows.Point(4.37499999989814, -10.0000000000223), new System.Windows.Point(9.9999999999979, -13.5000000000000), 
                new System.Windows.Point(9.99999999999519, -6.50000000004022), 6.62500000007293, 5.7265859891801698, 0.556599318000184, 1.1131986359996),
                new Linia(new System.Windows.Point(10.0, -6.5), new System.Windows.Point(5.0, -6.5)), 
                new Luk(new System.Windows.Point(10.6250000001019, -10.0000000000223), new System.Windows.Point(5.00000000001054, -6.500000000031), 
                new System.Windows.Point(5.00000000000919, -13.5000000000114), 6.62500000007293, 2.58499333558797, 3.69819197159123, 1.11319863600326), 
                new Linia(new System.Windows.Point(10.0, 13.5), new System.Windows.Point(5.0, 13.5)), 
                new Luk(new System.Windows.Point(4.37499999989814, 10.0000000000223), new System.Windows.Point(9.99999999999519, 6.50000000004022), 
                new System.Windows.Point(9.9999999999979, 13.5), 6.62500000007293, 5.7265859891794, 0.556599317999412, 1.1131986359996),
                new Linia(new System.Windows.Point(10.0, 6.5), new System.Windows.Point(5.0, 6.5)), 
                new Luk(new System.Windows.Point(10.6250000001019, 10.0000000000223), new System.Windows.Point(5.00000000000919, 13.5000000000114), 
                new System.Windows.Point(5.00000000001054, 6.50000000003101), 6.62500000007293, 2.58499333558836, 3.69819197159162,
                1.11319863600326),
                new Linia(new System.Windows.Point(36.0, -37.9499999999998), new System.Windows.Point(36.0, 37.9500000000003)),
                new Linia(new System.Windows.Point(24.0, 18.0), new System.Windows.Point(51.75, 18.0)), 
                new Linia(new System.Windows.Point(24.0, 12.5), new System.Windows.Point(51.75, 12.5)),
                new Linia(new System.Windows.Point(24.0, 12.5), new System.Windows.Point(51.75, 12.5)),
                new Luk(new System.Windows.Point(51.75, 9.75000000000045), new System.Windows.Point(60.0000000000005, 9.75000000000045),
                new System.Windows.Point(51.75, 18.000000000000921), 8.25000000000045, 0.0, Math.PI/2.0, Math.PI/2.0),
                new Luk(new System.Windows.Point(51.75, 9.75000000000045), new System.Windows.Point(54.4999999999995, 9.75000000000045),
                new System.Windows.Point(51.75, 12.5), 2.74999999999955, 0.0, Math.PI/2.0, Math.PI/2.0), 
                new Linia(new System.Windows.Point(60.0, 9.75000000000045), new System.Windows.Point(60.0, -9.75000000000045)), 
                new Linia(new System.Windows.Point(54.5, 9.75000000000045), new System.Windows.Point(54.5, -9.75000000000045)),
                new Linia(new System.Windows.Point(51.75, -18.0), new System.Windows.Point(24.0, -18.0)), 
                new Linia(new System.Windows.Point(51.75, -12.5), new System.Windows.Point(24.0, -12.5)), 
                new Luk(new System.Windows.Point(51.75, -9.75000000000045), new System.Windows.Point(51.75, -12.5), new
                System.Windows.Point(54.4999999999995, -9.75000000000045), 2.74999999999955, Math.PI*3.0/2.0, 0.0, Math.PI/2.0), 
                new Luk(new System.Windows.Point(51.75, -9.75000000000045), new System.Windows.Point(51.75, -18.000000000000921), 
                new System.Windows.Point(60.0000000000005, -9.750000000000448), 8.25000000000045, Math.PI*3.0/2.0, 0.0, Math.PI/2.0), 
                new Linia(new System.Windows.Point(24.0, -18.0), new System.Windows.Point(23.9999999999854, -12.4999999999995)),
                new Linia(new System.Windows.Point(23.9999999999854, 12.5000000000005), new System.Windows.Point(24.0, 18.0)), 
                new Linia(new System.Windows.Point(-16.0000000000437, 8.0), new System.Windows.Point(0.0, 8.0)),
                new Linia(new System.Windows.Point(15.1999999998807, 8.0), new System.Windows.Point(15.1999999998807, -8.0)),
                new Linia(new System.Windows.Point(63.8999999999942, -1.36424205265939E-12),
                new System.Windows.Point(-21.8999999999796, 4.54747350886464E-13)),
                new Linia(new System.Windows.Point(12.7999999998865, 8.0), new System.Windows.Point(12.7999999998865, -8.0))
            };
        }
    }
}
