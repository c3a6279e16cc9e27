/*
 * Holds the hinge's state (the outline delegate, mounting type, hinge kind, insertion point and
 * side flag) and one stored outline, for the M20, 90-degree, foot-mounted, 65 mm model. When
 * drawing, the class builds a private method name from rodzajZawiasu, the angle and mounting
 * picked from typMontazu, and PrzestrzenNaZawias. It binds the matching method to
 * GetObiektyGraficzne by reflection and calls it. The returned primitives are mirrored across X,
 * also across Y when ZawiasyPrawe is set, and then moved to pktWstawienia. typMontazu,
 * rodzajZawiasu, PrzestrzenNaZawias and ZawiasyPrawe are read on each drawing call, so changes to
 * them take effect the next time the hinge is drawn.
 */
using ObleTix.Rysunek;
using System;
using System.Collections.Generic;
using System.Windows;

namespace ObleTix.Konstrukcje.PozostaleKonstrukcja
{
    /// <summary>
    /// A hinge on a gate, wicket gate or fence construction. Its position comes from pktWstawienia,
    /// and ZawiasyPrawe states on which side of the hinge the post holding that point lies. The
    /// outline depends on the hinge model, and only the M20, 90 degree, 65 mm foot model has
    /// geometry here.
    /// </summary>
    public partial class Zawias : ElementyKonstrukcjiInny
    {
        /// <summary>
        /// Metoda zwraca obiekty graficzne dla danego elementu konstrukcji
        /// </summary>
        private Func<List<ObiektRysunku>> GetObiektyGraficzne;

        /// <summary>
        /// The mounting type of the gate or wicket gate this hinge belongs to.
        /// </summary>
        public TypMontazuFurtkaBrama typMontazu;
        /// <summary>
        /// The hinge kind, which the per-model outline methods correspond to.
        /// </summary>
        public RodzajZawiasu rodzajZawiasu;

        /// <summary>
        /// Punkt lewego górnego rogu zawiasu 
        /// </summary>
        public Point pktWstawienia;

        // Określa czy slupek z puntkem pktWstawienia znajdue się po lewej, czy po prawej
        public bool ZawiasyPrawe;

        /// <summary>
        /// Zwraca obiekty graficzne modelu M20,90 stopa 65mm (75mm)
        /// </summary>
        private List<ObiektRysunku> GetObiektyGraficzne_M20_90_Stopa_65()
        {
            // The outline is in local millimetres, with X = 0 on the mounting face. The mounting
            // plate spans X 0 to 4 and Y -50 to 50, and the outermost edge lies at X = 65. The
            // lookup reaches this method only when rodzajZawiasu prints as M20 and the angle is 90
            // with mounting "Stopa" (a non-welded zawiasy90 or an unlisted mounting), and
            // PrzestrzenNaZawias is 65. Formatting 65 with the invariant culture gives "65", so
            // the name ends in _65. A new list is built on every call, so the in-place mirroring
            // and shifting never change the stored coordinates.
            return new List<ObiektRysunku>()
            {
                //obrys 4 trójkątów 
                new Linia(new Point(22.4999999998545, 19.3749999997235),
                          new Point(22.4999999998545, 13.1249999996144)),

                new Linia(new Point(22.4999999998545, -13.1250000003492),
                          new Point(22.4999999998545, -19.3750000002037)),

                new Linia(new Point(58.7499999998545, 13.1249999996144),
                          new Point(58.7499999998545, -13.1250000003492)),

                new Linia(new Point(22.4999999998545, -19.3750000002037),
                          new Point(65, -19.3750000002037)),

                new Linia(new Point(22.4999999998545, -13.1250000003492),
                          new Point(58.7499999998545, -13.1250000003492)),

                new Linia(new Point(22.4999999998545, 19.3749999997235),
                          new Point(65, 19.3749999997235)),

                new Linia(new Point(22.4999999998545, 13.1249999996144),
                          new Point(58.7499999998545, 13.1249999996144)),

                new Linia(new Point(65, 19.3749999997235),
                          new Point(65, -19.3750000002037)),


                //środek zawiasu czerwona część 
                new Linia(new Point(26.5097816076887, -11.250000000131),//stopa
                          new Point(27.7597816076886, -12.500000000131)),

                new Linia(new Point(56.5097816076595, 11.2499999998872),//stopa
                          new Point(56.5097816076595, -11.2500000000946)),

                new Linia(new Point(55.2597816076595, -12.5000000000946),//stopa
                          new Point(56.5097816076595, -11.2500000000946)),

                new Linia(new Point(55.2597816076595, 12.4999999998872),//stopa
                          new Point(56.5097816076595, 11.2499999998872)),

                new Linia(new Point(26.5097816076595, 11.2499999999054),//stopa
                          new Point(26.5097816076887, -11.250000000131)),

                new Linia(new Point(27.7597816076595, 12.4999999999054),//stopa
                          new Point(26.5097816076595, 11.2499999999054)),

                new Linia(new Point(26.5097816076887, 8.46641249988897),//rolka prawa
                          new Point(26.5097816076887, -8.46641250011453)),

                new Linia(new Point(26.5097816076887,-10.0000000001128),//rolka górna
                          new Point(26.5097816076887, 9.99999999988722)),

                new Linia(new Point(26.5097816076887, 9.99999999988722),//rolka górna
                          new Point(13.9999999999709, 9.99999999988813)),

                new Linia(new Point(26.5097816076887,-10.0000000001128),//rolka dolna
                          new Point(13.9999999999709, -10.0000000001114)),

                new Luk(new Point(32.5514482742874, -9.45874e-11),
                        new Point(51.5097816076915, -12.5000000000059),
                        new Point(51.5097816076915, 12.4999999998167),
                        22.7083333333436, 5.70027171822883, 0.582913588950758, 1.16582717790151),

                new Luk(new Point(50.4681149410026, -9.45874e-11),
                        new Point(31.5097816075985, 12.4999999998167),
                        new Point(31.5097816075985, -12.5000000000058),
                        22.7083333333436, 2.55867906463904, 3.72450624254055, 1.16582717790151),



                //górna druga blacha 
                new Linia(new Point(52.7597816076304, 22.4373534902552),
                          new Point(30.2597816076304, 22.4373534902552)),

                new Linia(new Point(52.7597816076304, 19.9373534902552),
                          new Point(30.2597816076304, 19.9373534902552)),

                new Linia(new Point(52.7597816076304, 22.4373534902552),
                          new Point(52.7597816076304, 19.9373534902552)),

                new Linia(new Point(30.2597816076304, 22.4373534902552),
                          new Point(30.2597816076304, 19.9373534902552)),


                //dolna druga blacha 
                new Linia(new Point(52.7597816076304, -22.702161897163),
                          new Point(30.2597816076304, -22.702161897163)),

                new Linia(new Point(52.7597816076304, -20.202161897163),
                          new Point(30.2597816076304, -20.202161897163)),

                new Linia(new Point(52.7597816076304, -22.702161897163),
                          new Point(52.7597816076304, -20.202161897163)),

                new Linia(new Point(30.2597816076304, -22.702161897163),
                          new Point(30.2597816076304, -20.202161897163)),


                //górny blat
                new Linia(new Point(27.7597816076595, 12.4999999999054),
                          new Point(55.2597816076304, 12.4999999999054)),

                new Linia(new Point(27.7597816076886, -12.500000000131),
                          new Point(55.2597816076886, -12.500000000131)),


                //rolka pod stopa z zieloną oś 
                new Linia(new Point(26.5097816076595, 8.46641249988897),
                          new Point(26.5097816076887, -8.46641250011453)),

                new Linia(new Point(20.2597816076595, 9.99999999988722),
                          new Point(20.2597816076886, -10.0000000001128)),

                new Linia(new Point(23.3847816076595, 9.99999999988722),
                          new Point(23.3847816076887, -10.0000000001128)),


                //L w kształcie zawiasu Blok z dziurami 
                new Linia(new Point(13.9999999999854, 14.7349125000414),
                          new Point(13.9999999999854, -14.734912499966)),

                new Linia(new Point(5.68540753608978, 19.6465500000272),
                          new Point(12.3145924639393, 19.6465500000268)),

                new Luk(new Point(6.00051592399541, 14.7349125001069),
                        new Point(12.3145924639349, 9.82327500017542),
                        new Point(12.3145924639349, 19.6465500000383),
                        7.99948407604809, 5.62207414309267, 0.661111164086909, 1.32222232817382),

                new Luk(new Point(-15.469825000051, 1.3642E-12),
                        new Point(12.3145924636711, -9.82327500055791),
                        new Point(12.3145924636712, 9.82327500056049),
                        29.4698250000742, 5.94334839770623, 0.339836909473356, 0.679673818946716),

                new Luk(new Point(6.00051592399541, -14.7349124999587),
                        new Point(12.3145924639526, -19.646549999904),
                        new Point(12.3145924639527, -9.82327500001343),
                        7.99948407607061, 5.62207414309267, 0.661111164086909, 1.32222232817382),

                new Linia(new Point(12.3145924639102, -19.646549999954),
                          new Point(5.68540753617708, -19.6465499999545)),

                new Luk(new Point(11.9994840760628, -14.73491249996),
                        new Point(5.68540753612334, -9.82327500002853),
                        new Point(5.68540753612334, -19.6465499998915),
                        7.99948407604809, 2.48048148950288, 3.80270381767671, 1.32222232817383),

                new Luk(new Point(33.4698250000511, 0),
                        new Point(5.685407536329, 9.82327500055927),
                        new Point(5.685407536329, -9.82327500055927),
                        29.4698250000742, 2.80175574411643, 3.48142956306315, 0.679673818946721),

                new Luk(new Point(11.9994840760628, 14.7349125001056),
                        new Point(5.68540753610557, 19.6465500000509),
                        new Point(5.68540753610556, 9.8232750001603),
                        7.99948407607061, 2.48048148950288, 3.80270381767671, 1.32222232817383),


                new Linia(new Point(12.3145924639393, 19.6465500000268),
                          new Point(5.68540753608978, 19.6465500000272)),

                new Linia(new Point(13.9999999999854, 9.82327499999565),
                          new Point(4, 9.82327499999519)),

                new Linia(new Point(13.9999999999854, -9.8232750000102),
                          new Point(4, -9.82327500000974)),

                //L w kształcie zawiasu Blok z dziurami WSTAWIENIE DO MODELOWEJ KONSTRUKCJI 
                //Blacha ze środkowym zieloną częścią, kluczem płaskim itd. Razem obrys 
                new Linia(new Point(0, 50),
                          new Point(4, 50)),

                new Linia(new Point(4, 50),
                          new Point(4, -50)),

                new Linia(new Point(4, -50),
                          new Point(0, -50)),

                new Linia(new Point(0, -50),
                          new Point(0, 50)),


                //zaznaczona czerwona część zawiasów dla wielu elementów wychodzących poza obrys 
                new Linia(new Point(17.1347816076595, 9.99999999988267),
                          new Point(17.1347816076886, -10.0000000001173))
            };
        }
    }
}
