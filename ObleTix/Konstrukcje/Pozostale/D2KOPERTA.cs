/*
 * Builds 2D outlines of three kinds of post-top pieces, one shape per post section, as lists of
 * Linia and Luk objects. Each shape is drawn in local coordinates with its base on y = 0 and its
 * width centred on x = 0. In each constructor, a section switch picks a builder and a block name,
 * and the builder replaces the inherited listaObiektow list. A final loop then mirrors every
 * element and moves it to the insertion point. Wysokosc is recomputed from the section on every
 * read, through a separate switch that sits beside the constructor's switch.
 */
using ObleTix.Rysunek;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Baml2006;


namespace ObleTix.Konstrukcje.Pozostale
{
    /// <summary>
    /// Outline of a gabled roof: a rectangular body with rounded upper corners, topped by two
    /// sloping lines that meet at a peak on x = 0. It is shifted up by DeltaWysokosc when placed.
    /// </summary>
    public class D2Koperta : DaszekSlupa
    {
        /// <summary>
        /// Wysokość wstawianego elementu
        /// </summary>
        public double Wysokosc { get { return WyznaczWysokosc(); } }

        /// <summary>
        /// Wyznacza wysokość klosza w zależności od wielkości słupa
        /// </summary>
        /// <returns></returns>
        private double WyznaczWysokosc()
        {
            // Stays 0 for any section not listed below, for example x200, so Wysokosc reads 0 for
            // it.
            double elewacja = 0;
            // Each value equals the peak y of the matching outline in local coordinates, before
            // the DeltaWysokosc shift. D2_60 peaks at (0, 33), D2_80 at 35, and the other three
            // sizes at 40.
            switch (przekroj)
            {
                case PrzekrojSlupa.x60:
                    elewacja = 33;
                    break;
                case PrzekrojSlupa.x80:
                    elewacja = 35;
                    break;
                case PrzekrojSlupa.x100:
                    elewacja = 40;
                    break;
                case PrzekrojSlupa.x120:
                    elewacja = 40;
                    break;
                case PrzekrojSlupa.x140:
                    elewacja = 40;
                    break;

            }
            return elewacja;
        }

        /// <summary>
        /// Order matters here. The builder must fill listaObiektow before the loop transforms it,
        /// and DeltaWysokosc must hold its final value before the loop uses it.
        /// </summary>
        public D2Koperta(PrzekrojSlupa przekrojSlupa, Point pktWstaw) : base(przekrojSlupa, pktWstaw)
        {

            // Default upward offset added to every element's y during placement. For x140 it is
            // raised to 20 after the switch.
            DeltaWysokosc = 15;

            nazwaWarstwy = "daszek D2 KOPERTA";

            // Each of the five cases fills listaObiektow as a side effect; the returned list is
            // not used. For any other section, neither listaObiektow nor nazwaBloku is assigned
            // here.
            switch (przekroj)
            {

                case PrzekrojSlupa.x60:
                    D2_60();
                    nazwaBloku = "D2 KOPERTA 60x60";
                    break;

                case PrzekrojSlupa.x80:
                    D2_80();
                    nazwaBloku = "D2 KOPERTA 80x80";
                    break;

                case PrzekrojSlupa.x100:
                    D2_100();
                    nazwaBloku = "D2 KOPERTA 100x100";
                    break;

                case PrzekrojSlupa.x120:
                    D2_120();
                    nazwaBloku = "D2 KOPERTA 120x120";
                    break;
                case PrzekrojSlupa.x140:
                    D2_140();
                    nazwaBloku = "D2 KOPERTA 140x140";
                    break;

            }

            // The x140 outline has a body 23 tall instead of 17, and it gets the larger offset of
            // 20. This check must stay after the switch, otherwise the value would still be 15
            // when the loop runs.
            if (przekroj == PrzekrojSlupa.x140)
            {
                DeltaWysokosc = 20;
            }

            // Mirroring runs first, while the shape is still in local coordinates centred on x =
            // 0, and the shift comes second. With pktWstaw (100, 200) and the x60 section, the
            // offset applied is (100, 215).
            foreach (var ent in listaObiektow)
            {
                ent.OdbicieLustrzaneWzdluzOsiX();
                ent.TranslacjaOWektor(pktWstaw.X, pktWstaw.Y + DeltaWysokosc);
            }
        }


        /// <summary>
        /// Rectangle from x = -32 to 32 and y = 0 to 17, plus a radius-3 arc at each upper corner
        /// and two lines rising from the arc ends to the peak (0, 33). The list is stored in the
        /// shared field and also returned.
        /// </summary>
        private List<ObiektRysunku> D2_60()
        {
            // In each Luk, the second and third points lie 3 from the first point, at angles 0 and
            // about 1.1526 rad from it. The last argument, 1.1526, equals the difference between
            // the two angle arguments. On the left arc this is π - 1.989. Each roof line starts at
            // an arc's upper end, so the outline has no gap.
            listaObiektow = new List<ObiektRysunku>()
            {
                new Linia(new Point(-31.9999999999854, 17),     new Point(-31.9999999999854, 0),    false),
                new Linia(new Point(-31.9999999999854, 0),      new Point(31.9999999999854, 0),     false),
                new Linia(new Point(31.9999999999854, 0),       new Point(31.9999999999854, 17),    false),
                new Linia(new Point(-31.9999999999854, 17),     new Point(31.9999999999854, 17),    false),
                new Luk(new Point(28.9999999999859, 16.9999999999891),new Point(31.9999999999854, 16.9999999999891),new Point(30.2184153981653, 19.7414346458408),2.99999999999945, 0, 1.15257199720865, 1.15257199720865),
                new Linia(new Point(30.2184153981652, 19.7414346458409),new Point(0, 33),              false),
                new Linia(new Point(0, 33),                     new Point(-30.2184153981648, 19.741434645849), false),
                new Luk(new Point(-28.999999999985, 16.9999999999964),new Point(-30.2184153981647, 19.7414346458489), new Point(-31.9999999999853, 16.9999999999964),3.00000000000034, 1.98902065638114, 3.14159265358979, 1.15257199720865),

            };
            return listaObiektow;
        }


        /// <summary>
        /// Same layout as D2_60, scaled: half-width 42, arc radius 4, peak (0, 35). The top edge
        /// sits at y ≈ 17.0005 rather than exactly 17.
        /// </summary>
        private List<ObiektRysunku> D2_80()
        {
            listaObiektow = new List<ObiektRysunku>()
            {
                // boki
                new Linia(new Point(-41.9999999999782, 17.0005076436646),   new Point(-41.9999999999782, 0), false),
                new Linia(new Point(-41.9999999999782, 0),                  new Point(41.9999999999782, 0), false),
                new Linia(new Point(41.9999999999782, 0),                   new Point(41.9999999999782, 17.0005076436501), false),
                new Linia(new Point(-41.9999999999782, 17.0005076436646),   new Point(41.9999999999782, 17.0005076436646), false),
                new Luk(new Point(37.9999999999782, 17.0005076436501),      new Point(41.9999999999774, 17.0005076436501), new Point(39.6245538642047, 20.6557538381246), 3.99999999999927, 0, 1.15257199721211, 1.15257199721211),
                new Linia(new Point(39.6245538642179, 20.6557538381262),    new Point(0, 35),false),
                new Linia(new Point(0, 35),                                 new Point(-39.6245538642179, 20.6557538381408), false),
                new Luk(new Point(-37.9999999999782, 17.0005076436596),     new Point(-39.6245538642051, 20.6557538381353),new Point(-41.9999999999786, 17.0005076436596), 4.00000000000046, 1.98902065637768, 3.14159265358979, 1.15257199721211),

            };
            return listaObiektow;
        }

        /// <summary>
        /// Half-width 52, arc radius 5, peak (0, 40); the body stays 17 tall.
        /// </summary>
        private List<ObiektRysunku> D2_100()
        {
            listaObiektow = new List<ObiektRysunku>()
            {
                // boki
                new Linia(new Point(-51.9999999999782, 17),     new Point(-51.9999999999782, 0),  false),
                new Linia(new Point(-51.9999999999782, 0),      new Point(51.9999999999782, 0),  false),
                new Linia(new Point(51.9999999999782, 0),       new Point(51.9999999999782, 17),  false),
                new Linia(new Point(-51.9999999999782, 17),     new Point(51.9999999999782, 17),  false),
                new Luk(new Point(46.9999999999791, 17),        new Point(51.9999999999782, 17),        new Point(49.03069233029, 21.5690577430809), 4.99999999999909, 0,1.15257199720602, 1.15257199720602),
                new Linia(new Point(49.0306923302901, 21.569057743081),       new Point(0, 40),      false),
                new Linia(new Point(0, 40),                      new Point(-49.0306923302892, 21.5690577430942), false),
                new Luk(new Point(-46.9999999999777, 17.0000000000118),      new Point(-49.0306923302893, 21.569057743094),  new Point(-51.9999999999783, 17.0000000000118), 5.00000000000057, 1.98902065638378, 3.14159265358979, 1.15257199720602),

            };
            return listaObiektow;
        }

        /// <summary>
        /// Half-width 62, arc radius 6, peak (0, 40). The peak matches x100, so this roof is lower
        /// relative to its width.
        /// </summary>
        private List<ObiektRysunku> D2_120()
        {
            listaObiektow = new List<ObiektRysunku>()
            {
                // boki
                new Linia(new Point(-61.9999999999709, 17),       new Point(-61.9999999999709, 0),  false),
                new Linia(new Point(-61.9999999999709, 0),        new Point(61.9999999999709, 0),  false),
                new Linia(new Point(61.9999999999709, 0),         new Point(61.9999999999709, 17),  false),
                new Linia(new Point(-61.9999999999709, 17),       new Point(61.9999999999709, 17),  false),
                new Luk(new Point(55.9999999999718, 16.9999999999782),        new Point(61.9999999999707, 16.9999999999782),        new Point(58.4368307963305, 22.4828692916816), 5.99999999999891, 0, 1.15257199720865, 1.15257199720865),
                new Linia(new Point(58.4368307963309, 22.4828692916817),                    new Point(0, 40),  false),
                new Linia(new Point(0, 40),                       new Point(-58.4368307963296, 22.4828692916976),  false),
                new Luk(new Point(-55.99999999997, 16.9999999999927),      new Point(-58.4368307963294, 22.4828692916978),  new Point(-61.9999999999707, 16.9999999999927), 6.00000000000069, 1.98902065638114, 3.14159265358979, 1.15257199720865),

            };
            return listaObiektow;
        }

        /// <summary>
        /// Half-width 74 and a body 23 tall, with radius-6 arcs whose upper ends reach y ≈ 28.48
        /// and a peak at (0, 40). The roof lines rise only about 11.5 over a run of about 70.
        /// </summary>
        private List<ObiektRysunku> D2_140()
        {
            listaObiektow = new List<ObiektRysunku>()
            {
                // boki
                new Linia(new Point(-73.9999999999709, 23.0000000000036 ),       new Point(-73.9999999999709, 0), false),
                new Linia(new Point(-73.9999999999709, 0),        new Point(73.9999999999709, 0),  false),
                new Linia(new Point(73.9999999999709, 0),         new Point(73.9999999999709, 23.0000000000027), false),
                new Linia(new Point(-73.9999999999709, 23.0000000000036),       new Point(73.9999999999714, 23.0000000000023), false),
                new Luk(new Point(67.9999999999718, 22.9999999999818),        new Point(73.9999999999707, 22.9999999999818),        new Point(70.4368307963305, 28.4828692916853), 5.99999999999891, 0, 1.15257199720865, 1.15257199720865),
                new Linia(new Point(70.4368307963305, 28.4828692916853),                    new Point(0, 40),  false),
                new Linia(new Point(0, 40),                       new Point(-70.4368307963296, 28.4828692917013),  false),
                new Luk(new Point(-67.99999999997, 22.9999999999964),       new Point(-70.4368307963294, 28.4828692917014),  new Point(-73.9999999999707, 22.9999999999964), 6.00000000000069, 1.98902065638114, 3.14159265358979, 1.15257199720865),

            };

            return listaObiektow;
        }


    }


    /// <summary>
    /// Uproszczony daszek ALU
    /// </summary>
    public class D6Zaslepka : DaszekSlupa, IDaszekSlupa
    {
        /// <summary>
        /// Wysokość wstawianego elementu
        /// </summary>
        public double Wysokosc { get { return WyznaczWysokosc(); } }

        /// <summary>
        /// Wyznacza wysokość klosza w zależności od wielkości słupa
        /// </summary>
        /// <returns></returns>
        private double WyznaczWysokosc()
        {
            // 0 for sections not listed. The x120 and x140 entries return 6.5 and 7, yet the
            // constructor below builds no outline for those sections.
            double elewacja = 0;
            switch (przekroj)
            {
                case PrzekrojSlupa.x60:
                    elewacja = 22;
                    break;
                case PrzekrojSlupa.x80:
                    elewacja = 30;
                    break;
                case PrzekrojSlupa.x100:
                    elewacja = 35;
                    break;
                case PrzekrojSlupa.x120:
                    elewacja = 6.5;
                    break;
                case PrzekrojSlupa.x140:
                    elewacja = 7;
                    break;

            }
            return elewacja;
        }

        /// <summary>
        /// Builds only the x60, x80 and x100 shapes. DeltaWysokosc is 0, and the loop adds
        /// pktWstaw.Y directly without using it.
        /// </summary>
        public D6Zaslepka(PrzekrojSlupa przekrojSlupa, Point pktWstaw) : base(przekrojSlupa, pktWstaw)
        {

            DeltaWysokosc = 0;

            nazwaWarstwy = "daszek D0 zaślepka";

            // Three cases; any other section leaves listaObiektow and nazwaBloku unassigned here.
            switch (przekroj)
            {

                case PrzekrojSlupa.x60:
                    ALU_60();
                    nazwaBloku = "ALU zaślepka 60x60";
                    break;

                case PrzekrojSlupa.x80:
                    ALU_80();
                    nazwaBloku = "ALU zaślepka 80x80";
                    break;

                case PrzekrojSlupa.x100:
                    ALU_100();
                    nazwaBloku = "ALU zaślepka 100x100";
                    break;

            }

            // Mirror in local coordinates, then shift by the insertion point alone. For pktWstaw
            // (10, 20) every element moves by (10, 20).
            foreach (var ent in listaObiektow)
            {
                ent.OdbicieLustrzaneWzdluzOsiX();
                ent.TranslacjaOWektor(pktWstaw.X, pktWstaw.Y);
            }
        }

        /// <summary>
        /// A flat rectangle 60 wide (x from -30 to 30) and 4 tall, made of four separate lines with
        /// no arcs.
        /// </summary>
        private List<ObiektRysunku> ALU_60()
        {
            listaObiektow = new List<ObiektRysunku>()
            {
                new Linia(new Point(30, 0), new Point(-30, 0), false),
                new Linia(new Point(30, 4), new Point(-30, 4), false),
                new Linia(new Point(-30, 4), new Point(-30, 0), false),
                new Linia(new Point(30, 4), new Point(30, 0), false)
            };
            return listaObiektow;
        }

        /// <summary>
        /// Same four-line rectangle, 80 wide and 4 tall.
        /// </summary>
        private List<ObiektRysunku> ALU_80()
        {
            listaObiektow = new List<ObiektRysunku>()
            {
                new Linia(new Point(40, 0), new Point(-40, 0), false),
                new Linia(new Point(40, 4), new Point(-40, 4), false),
                new Linia(new Point(-40, 4), new Point(-40, 0), false),
                new Linia(new Point(40, 4), new Point(40, 0), false)
            };
            return listaObiektow;
        }

        /// <summary>
        /// Same four-line rectangle, 100 wide and 4 tall.
        /// </summary>
        private List<ObiektRysunku> ALU_100()
        {
            listaObiektow = new List<ObiektRysunku>()
            {
                new Linia(new Point(50, 0), new Point(-50, 0), false),
                new Linia(new Point(50, 4), new Point(-50, 4), false),
                new Linia(new Point(-50, 4), new Point(-50, 0), false),
                new Linia(new Point(50, 4), new Point(50, 0), false)
            };
            return listaObiektow;
        }
    }

    /// <summary>
    /// Flat cap outlines 5 units tall for the x100, x120, x140 and x200 sections. They are placed
    /// with no vertical offset, and the only curves used are straight Linia segments.
    /// </summary>
    public class ALUZaslepka : DaszekSlupa, IDaszekSlupa
    {
        /// <summary>
        /// Wysokość wstawianego elementu
        /// </summary>
        public double Wysokosc { get { return WyznaczWysokosc(); } }

        /// <summary>
        /// Wyznacza wysokość klosza w zależności od wielkości słupa
        /// </summary>
        /// <returns></returns>
        private double WyznaczWysokosc()
        {
            // x200 has no case, so Wysokosc reads 0 for it even though the constructor builds a
            // shape for it. The x60 and x80 values are returned although no outline is built for
            // those sections.
            double elewacja = 0;
            switch (przekroj)
            {
                case PrzekrojSlupa.x60:
                    elewacja = 22;
                    break;
                case PrzekrojSlupa.x80:
                    elewacja = 30;
                    break;
                case PrzekrojSlupa.x100:
                    // 5 equals the height of the rectangle built by ALU_100.
                    elewacja = 5;
                    break;
                case PrzekrojSlupa.x120:
                    elewacja = 6.5;
                    break;
                case PrzekrojSlupa.x140:
                    elewacja = 7;
                    break;

            }
            return elewacja;
        }

        public ALUZaslepka(PrzekrojSlupa przekrojSlupa, Point pktWstaw) : base(przekrojSlupa, pktWstaw)
        {

            DeltaWysokosc = 0;

            nazwaWarstwy = "ALU zaślepka";

            // Four cases: x100, x120, x140 and x200. For x60, x80 or any other section, nothing is
            // assigned to listaObiektow or nazwaBloku here.
            switch (przekroj)
            {
                case PrzekrojSlupa.x100:
                    ALU_100();
                    nazwaBloku = "ALU zaślepka 100x100";
                    break;

                case PrzekrojSlupa.x120:
                    ALU_120();
                    nazwaBloku = "ALU zaślepka 120x120";
                    break;

                case PrzekrojSlupa.x140:
                    ALU_140();
                    nazwaBloku = "ALU zaślepka 140x140";
                    break;

                case PrzekrojSlupa.x200:
                    ALU_200();
                    nazwaBloku = "ALU zaślepka 200x100";
                    break;
            }

            // Same placement as in D6Zaslepka: mirror first in local coordinates, then shift by
            // pktWstaw with no extra height.
            foreach (var ent in listaObiektow)
            {
                ent.OdbicieLustrzaneWzdluzOsiX();
                ent.TranslacjaOWektor(pktWstaw.X, pktWstaw.Y);
            }
        }

        /// <summary>
        /// Rectangle 100 wide (x from -50 to 50) and 5 tall. It is one unit taller than the
        /// D6Zaslepka shape of the same width.
        /// </summary>
        private List<ObiektRysunku> ALU_100()
        {
            listaObiektow = new List<ObiektRysunku>()
            {
                new Linia(new Point(50, 0), new Point(-50, 0), false),
                new Linia(new Point(50, 5), new Point(-50, 5), false),
                new Linia(new Point(-50, 5), new Point(-50, 0), false),
                new Linia(new Point(50, 5), new Point(50, 0), false)
            };
            return listaObiektow;
        }

        /// <summary>
        /// Rectangle 120 wide and 5 tall.
        /// </summary>
        private List<ObiektRysunku> ALU_120()
        {
            listaObiektow = new List<ObiektRysunku>()
            {
                new Linia(new Point(60, 0),       new Point(-60, 0),        false),
                new Linia(new Point(60, 5),        new Point(-60, 5),         false),
                new Linia(new Point(-60, 5),       new Point(-60, 0),        false),
                new Linia(new Point(60, 5),        new Point(60,  0),         false)
            };
            return listaObiektow;
        }

        /// <summary>
        /// Rectangle 140 wide and 5 tall.
        /// </summary>
        private List<ObiektRysunku> ALU_140()
        {
            listaObiektow = new List<ObiektRysunku>()
            {
                new Linia(new Point(70, 0),       new Point(-70, 0),        false),
                new Linia(new Point(70, 5),        new Point(-70, 5),         false),
                new Linia(new Point(-70, 5),       new Point(-70, 0),        false),
                new Linia(new Point(70, 5),        new Point(70,  0),         false)
            };
            return listaObiektow;
        }


        /// <summary>
        /// Rectangle 200 wide (x from -100 to 100) and 5 tall, chosen for the x200 section.
        /// </summary>
        private List<ObiektRysunku> ALU_200()
        {
            listaObiektow = new List<ObiektRysunku>()
{
                new Linia(new Point(100, 0),       new Point(-100,0),        false),
                new Linia(new Point(100, 5),        new Point(-100, 5),         false),
                new Linia(new Point(-100, 5),       new Point(-100, 0),        false),
                new Linia(new Point(100, 5),        new Point(100,  0),         false)
            };
            return listaObiektow;
        }
    }

}
