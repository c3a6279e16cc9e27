/*
 * Builds the outline of the D0 cap for a post of a given section as a list of drawing objects, and
 * reports the cap's height. The constructor picks one of five per-section builders, each of which
 * overwrites the inherited list l, then mirrors every object and moves it to the insertion point.
 * Wysokosc is computed on each read from the same section, and for every listed section it equals
 * the highest y of the outline that section's builder draws. Unlike D1Kula, the move adds no
 * DeltaWysokosc, so the cap sits right at the insertion point.
 */
using ObleTix.Rysunek;
using System;
using System.Windows;
using System.Collections.Generic;

namespace ObleTix.Konstrukcje.Pozostale
{
   
    public class D0Zaslepka : DaszekSlupa , IDaszekSlupa
    {

        //inny sposób liczenia elewacji

       
        public double Wysokosc
        {
            get { return WyznaczWysokosc(); }
            
        }

        /// <summary>
        /// Example: for x80 this returns 30, the y of the apex (0, 30) drawn in D0_80. For x120 it
        /// returns 6.5, the top edge of the flat plate. A section with no case here gives 0.
        /// </summary>
        double WyznaczWysokosc()
        {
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


                default:
                    break;
            }

            return elewacja;
        }

        public D0Zaslepka(PrzekrojSlupa przekrojSlupa, Point pktWstaw) : base(przekrojSlupa, pktWstaw)
        {
            //poprawka na wysokość kapsla pod daszkiem
            DeltaWysokosc = 0;

            nazwaWarstwy = "daszek D0 zaślepka";

            // The builders are called only for their effect on l, and their returned lists are
            // ignored. If the section matches no case, no builder runs and nazwaBloku is not set
            // here, so l keeps whatever it held before.
            switch (przekroj)
            {
                case PrzekrojSlupa.x60:
                    D0_60();
                    nazwaBloku = "D0 zaślepka 60x60";
                    break;
                case PrzekrojSlupa.x80:
                    D0_80();
                    nazwaBloku = "D0 zaślepka 80x80";
                    break;
                case PrzekrojSlupa.x100:
                    D0_100();
                    nazwaBloku = "D0 zaślepka 100x100";
                    break;
                case PrzekrojSlupa.x120:
                    D0_120();
                    nazwaBloku = "D0 zaślepka 120x120";
                    break;
                case PrzekrojSlupa.x140:
                    D0_140();
                    nazwaBloku = "D0 zaślepka 140x140";
                    break;
                default:
                    break;
            }

            // Order matters: each object is first mirrored in its local coordinates around the
            // origin and only then moved by the insertion point's X and Y.
            foreach (var item in l)
            {
                item.OdbicieLustrzaneWzdluzOsiX();
                item.TranslacjaOWektor(pktWstaw.X, pktWstaw.Y);
            }

        }



        /// <summary>
        /// The x60 cap is a base strip 60 wide and 5 high, with a gable rising from both top
        /// corners to the apex (0, 22). D0_80 and D0_100 repeat this shape at 80 by 6 with apex 30
        /// and at 100 by 6.25 with apex 35.
        /// </summary>
        private List<ObiektRysunku> D0_60()
        {
            l = new List<ObiektRysunku>
            {
               new Linia(new Point(30, 0), new Point(-30, 0)),
            new Linia(new Point(30, 5), new Point(-30, 5)),
            new Linia(new Point(30, 5), new Point(0, 22)),
            new Linia(new Point(0, 22), new Point(-30, 5)),
            new Linia(new Point(-30, 5), new Point(-30, 0)),
            new Linia(new Point(30, 5),new Point(30,0))
            };


                return l;

        }

        private List<ObiektRysunku> D0_80()
        {

             l= new List<ObiektRysunku>
            {
            new Linia(new Point(40, 0), new Point(-40, 0)),
            new Linia(new Point(40, 6), new Point(-40, 6)),
            new Linia(new Point(40, 6), new Point(0, 30)),
            new Linia(new Point(0, 30), new Point(-40, 6)),
            new Linia(new Point(-40, 6), new Point(-40, 0)),
            new Linia(new Point(40, 6),new Point(40, 0))
            };


                return l;
        }


        private List<ObiektRysunku> D0_100()
        {
           l = new List<ObiektRysunku>
            {
                  new Linia(new Point(50, 0), new Point(-50, 0)),
                new Linia(new Point(50, 6.25), new Point(-50, 6.25)),
                new Linia(new Point(50, 6.25), new Point(0, 35)),
                new Linia(new Point(0, 35), new Point(-50, 6.25)),
                new Linia(new Point(-50, 6.25), new Point(-50, 0)),
                new Linia(new Point(50, 6.25),new Point(50,0))
            };


                return l;
        }


        /// <summary>
        /// The x120 cap is a flat plate 120 wide whose top corners are rounded with radius 3. Each
        /// Luk is centred 3 in from the side, e.g. at (57, 3.5), and turns a quarter (π/2) from the
        /// side at y 3.5 to the top at y 6.5. The y value 4.55e-13 is effectively 0 and closes the
        /// outline at the base.
        /// </summary>
        private List<ObiektRysunku> D0_120()
        {
            l = new List<ObiektRysunku>
            {
                   new Linia(new Point(60, 0), new Point(-60, 0)),
                new Linia(new Point(60, 0), new Point(60, 3.5)),

                new Luk(new Point(57,3.5), new Point(60, 3.5), new Point(57, 6.5),3,0, 0.5*Math.PI,Math.PI/2),
                new Linia(new Point(57, 6.5), new Point(-57, 6.5)),
                new Luk(new Point(-57,3.5), new Point(-57, 6.5), new Point(-60, 3.5),3,0.5*Math.PI, Math.PI, Math.PI/2),
                new Linia(new Point(-60, 3.5), new Point(-60, 4.54747350886464e-13))

            };

                return l;
        }



        /// <summary>
        /// Same plate as x120, here 140 wide and 7 high with corner radius 3, listed starting from
        /// the left side instead of the right.
        /// </summary>
        private List<ObiektRysunku> D0_140()
        {
            l = new List<ObiektRysunku>
            {
                   new Linia(new Point(70, 0), new Point(-70, 0)),
                new Linia(new Point(-70, 4.54747350886464e-13), new Point(-70, 4)),

                new Luk(new Point(-67,4), new Point(-67, 7), new Point(-70, 4),3,0.5*Math.PI, Math.PI,Math.PI/2),
                new Linia(new Point(-67, 7), new Point(67, 7)),
                new Luk(new Point(67,4), new Point(70, 4), new Point(67, 7),3,0, 0.5*Math.PI,Math.PI/2),
                new Linia(new Point(70, 4), new Point(70, 0))
            };

                return l;
        }

    }
}
