/*
 * Builds the outline of the D1 ball topper for a post section and reports its height. The
 * constructor sets a fixed vertical offset of 15, names the layer, and calls one of four
 * per-section builders that overwrite the inherited list l. It then mirrors each object and moves
 * it to the insertion point raised by that offset. Each outline is a low base rectangle, a sloped
 * neck with rounded shoulders, and a large arc forming the ball, all symmetric about x = 0. There
 * is no x140 case, so for that section no builder runs and Wysokosc is 0.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using ObleTix.Rysunek;

namespace ObleTix.Konstrukcje.Pozostale
{
    public class D1Kula : DaszekSlupa
    {


        //elewacje wyliczamy w zależności od przekroju
        public double Wysokosc
        {
            // Recomputed from przekroj on every read; nothing is cached.
            get { return WyznaczWysokosc(); }
            
        }

        /// <summary>
        /// Each value is the top of the ball in local coordinates: the big arc's centre y plus its
        /// radius. For example, x60 has centre (0, 50) and radius 30, giving 80, and x100 has (0,
        /// 65) and 50, giving 115. The offset of 15 added in the constructor is not included.
        /// </summary>
        double WyznaczWysokosc()
        {
            double elewacja = 0;

            switch (przekroj)
            {
                case PrzekrojSlupa.x60:
                    elewacja = 80;
                    break;
                case PrzekrojSlupa.x80:
                    elewacja = 100;
                    break;
                case PrzekrojSlupa.x100:
                    elewacja = 115;
                    break;
                case PrzekrojSlupa.x120:
                    elewacja = 140;
                    break;
                
                default:
                    break;
            }

            return elewacja;
        }
       

        public D1Kula (PrzekrojSlupa przekrojSlupa, Point pktWstaw): base(przekrojSlupa, pktWstaw)
        {

            // This offset is added to Y when the objects are moved, so the whole drawing sits 15
            // above the insertion point.
            DeltaWysokosc = 15;

            nazwaWarstwy = "daszek D1 KULA";

            // Builders are called only for their effect on l, and their return values are
            // discarded. With an unlisted section such as x140, both l and nazwaBloku keep
            // whatever they held before this switch.
            switch (przekroj)
            {
                case PrzekrojSlupa.x60:
                    D1_60();
                    nazwaBloku = "D1 KULA 60x60";
                    break;
                case PrzekrojSlupa.x80:
                    D1_80();
                    nazwaBloku = "D1 KULA 80x80";
                    break;
                case PrzekrojSlupa.x100:
                    D1_100();
                    nazwaBloku = "D1 KULA 100x100";
                    break;
                case PrzekrojSlupa.x120:
                    D1_120();
                    nazwaBloku = "D1 KULA 120x120";
                    break;
                default:
                    break;
            }

            // Mirroring is done first, on local coordinates. The move by the insertion point plus
            // DeltaWysokosc comes after it.
            foreach (var item in l)
            {
                item.OdbicieLustrzaneWzdluzOsiX();
                item.TranslacjaOWektor(pktWstaw.X, pktWstaw.Y + DeltaWysokosc);
            }

        }

        //tutaj tworzymy obiekty
        private List<ObiektRysunku> D1_60()
        {
            // The base is a rectangle 2 wider on each side than the section (half width 32 for 60)
            // and 17 high. The big Luk has centre (0, 50) and radius 30: the distance to (19.26,
            // 27) is sqrt(19.26² + 23²) = 30. Its last value, 4.889, equals 2π minus (5.410 −
            // 4.015), so the arc takes the long way round and leaves open only the chord at y 27
            // where it meets the neck. The fillet of radius 3 centred at (29, 17) spans 1.1526
            // rad, and its left mirror starts at 1.989, which is π − 1.1526.
            l= new List<ObiektRysunku>
            {


                new Linia(new Point(-31.9999999999854, 17), new Point(-31.9999999999854, 0)),
                new Linia(new Point(-31.9999999999854, 0), new Point(31.9999999999854, 0)),
                new Linia(new Point(31.9999999999854, 0), new Point(31.9999999999854,17)),
                new Linia(new Point(-31.9999999999854, 17), new Point(31.9999999999854, 17)),
            new Luk(new Point(3.94430452610506e-31, 50), new Point(19.2613602842582, 27), new Point(-19.2613602842582, 27),30,5.40955211402692,4.01522584674246,4.88885903989512),
            new Luk(new Point(28.999999999986, 16.9999999999891), new Point(31.9999999999854, 16.9999999999891), new Point(30.2184153981654, 19.7414346458408),2.99999999999945,0, 1.15257199720865,1.15257199720865),
            new Linia(new Point(30.2184153981654, 19.7414346458408),new Point(19.2613602842582, 27)),
            new Linia(new Point(19.2613602842582, 27), new Point(-19.2613602842582, 27)),
            new Linia(new Point(-19.2613602842582, 27), new Point(-30.2184153981648, 19.7414346458489)),
            new Luk(new Point(-28.9999999999851, 16.9999999999964), new Point(-30.2184153981648, 19.7414346458489), new Point(-31.9999999999854, 16.9999999999964),3.00000000000034, 1.98902065638114, Math.PI, 1.15257199720865)

            };

            return l;

        }

        private List<ObiektRysunku> D1_80()
        {
           // Same construction scaled up, with half width 42, ball centre (0, 60) and radius 40,
           // neck chord at y 26 and fillet radius 4. The fillets keep the same 1.1526 rad span as
           // in the other sections.
           l = new List<ObiektRysunku>
            {

                new Linia(new Point(-41.9999999999782, 17.0005076436646), new Point(-41.9999999999782, 0)),
                new Linia(new Point(-41.9999999999782, 0), new Point(41.9999999999782, 0)),
                new Linia(new Point(41.9999999999782, 0), new Point(41.9999999999782,17.0005076436501)),
                new Linia(new Point(-41.9999999999782, 17.0005076436646), new Point(41.9999999999782, 17.0005076436646)),
                new Luk(new Point(7.27739572957775e-12, 60), new Point(21.0713075057128, 26), new Point(-21.0713075056982, 26),40, 5.26720001336476, 4.15757794740462, 5.17356324121944),
                new Luk(new Point(37.9999999999782, 17.0005076436501), new Point(41.9999999999774, 17.0005076436501), new Point(39.6245538642047, 20.6557538381246),3.99999999999927, 0, 1.15257199721211, 1.15257199721211),
                new Linia(new Point(39.6245538642179, 20.6557538381262),new Point(21.0713075057128, 26)),
                new Linia(new Point(21.0713075057128, 26), new Point(-21.0713075056982, 26)),
                new Linia(new Point(-21.0713075056982, 26), new Point(-39.6245538642179, 20.6557538381408)),
                new Luk(new Point(-37.9999999999782, 17.0005076436596), new Point(-39.6245538642051, 20.6557538381353), new Point(-41.9999999999786, 17.0005076436596),4.00000000000046, 1.98902065637768, Math.PI, 1.15257199721211)
            };

                return l;
        }


        private List<ObiektRysunku> D1_100()
        {
            // For x100: half width 52, ball centre (0, 65) with radius 50, neck chord at y 27,
            // fillet radius 5.
            l= new List<ObiektRysunku>
            {
                new Linia(new Point(-51.9999999999782, 17), new Point(-51.9999999999782, 0)),
                new Linia(new Point(-51.9999999999782, 0), new Point(51.9999999999782, 0)),
                new Linia(new Point(51.9999999999782, 0), new Point(51.9999999999782,17)),
                new Linia(new Point(-51.9999999999782, 17), new Point(51.9999999999782, 17)),
                new Luk(new Point(-7.27595761418343e-12, 64.9999999999882), new Point(32.496153618544, 26.9999999999945), new Point(-32.4961536185585, 26.9999999999945),50, 5.41987219216423, 4.00490576860515, 4.86821888362051),
                new Luk(new Point(46.9999999999791, 17), new Point(51.9999999999782, 17), new Point(49.03069233029, 21.5690577430809),4.99999999999909,0, 1.15257199720602, 1.15257199720602),
                new Linia(new Point(49.03069233029, 21.5690577430809),new Point(32.496153618544, 26.9999999999945)),
                new Linia(new Point(32.496153618544, 26.9999999999945), new Point(-32.4961536185585, 26.9999999999945)),
                new Linia(new Point(-32.4961536185585, 26.9999999999945), new Point(-49.0306923302892, 21.569057743094)),
                new Luk(new Point(-46.9999999999776, 17.0000000000118), new Point(-49.0306923302892, 21.569057743094), new Point(-51.9999999999782, 17.0000000000118),5.00000000000057, 1.98902065638378, Math.PI, 1.15257199720602)

            };

                return l;
        }


        private List<ObiektRysunku> D1_120()
        {
            // For x120: half width 62, ball centre (0, 80) with radius 60, neck chord at y 28,
            // fillet radius 6. The top, 80 + 60 = 140, is the value WyznaczWysokosc returns for
            // x120.
            l = new List<ObiektRysunku>
            {
                new Linia(new Point(-61.9999999999709, 17), new Point(-61.9999999999709, 0)),
                new Linia(new Point(-61.9999999999709, 0), new Point(61.9999999999709, 0)),
                new Linia(new Point(61.9999999999709, 0), new Point(61.9999999999709,17)),
                new Linia(new Point(-61.9999999999709, 17), new Point(61.9999999999709, 17)),
            new Luk(new Point(-2.85429361490456e-14, 80), new Point(29.9332590941915, 28), new Point(-29.9332590941916, 28),60, 5.23470380219074, 4.19007415857864, 5.23855566356749),
            new Luk(new Point(55.999999999972, 16.9999999999782), new Point(61.9999999999709, 16.9999999999782), new Point(58.4368307963307, 22.4828692916816),5.99999999999891,0,1.15257199720865,1.15257199720865),
            new Linia(new Point(58.4368307963307, 22.4828692916816),new Point(29.9332590941915, 28)),
            new Linia(new Point(29.9332590941915, 28), new Point(-29.9332590941916, 28)),
            new Linia(new Point(-29.9332590941916, 28), new Point(-58.4368307963297, 22.4828692916978)),
            new Luk(new Point(-55.9999999999702, 16.9999999999927), new Point(-58.4368307963297, 22.4828692916978), new Point(-61.9999999999709, 16.9999999999927),6.00000000000069, 1.98902065638114, Math.PI, 1.15257199720865)

            };

                return l;
        }
    }
}
