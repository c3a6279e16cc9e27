/*
 * Builds the outline of a post cap carrying an LED lamp as a list of lines and arcs held in the
 * inherited Obrys, chosen by cross-section. The constructor sets the inherited layer and block
 * names and lets one of four LED_ methods overwrite Obrys with fixed coordinates. Those
 * coordinates are drawn around x = 0, with the bottom edge at y = 0 and the apex at y = 30. It
 * then moves every object into place. The LED_ call must come before the loop, because the loop
 * transforms whatever Obrys holds at that point.
 */
using System.Collections.Generic;
using System.Windows;
using ObleTix.Rysunek;

namespace ObleTix.Konstrukcje.Pozostale
{
    /// <summary>
    /// Klasa reprezentuje daszek słupa z lampą LED
    /// </summary>
    public class LED : DaszekSlupa, IDaszekSlupa
    {
        /// <summary>
        /// Wysokość daszka [mm]
        /// </summary>
        public double Wysokosc
        {
            // Fixed at 30 for every section, because each outline below reaches its apex at (0,
            // 30) before the constructor's transform.
            get { return 30; }
        }

        /// <summary>
        /// Konstruktor daszka z lampą LED
        /// </summary>
        /// <param name="przekrojSlupa">Przekrój słupa (80, 100, 120 i 140)</param>
        /// <param name="pktWstaw">Punkt wstawienia daszka</param>
        public LED(PrzekrojSlupa przekrojSlupa, Point pktWstaw) : base(przekrojSlupa, pktWstaw)
        {
            // Vertical offset added to the insertion point Y in the loop below; with pktWstaw =
            // (100, 200) every object is translated by (100, 202.5).
            DeltaWysokosc = 2.5;
            // Inherited layer name shared by all four sections; only the block name below depends
            // on the section.
            nazwaWarstwy = "daszek lampa LED";
            // Switches on the inherited przekroj, not on the parameter. For a value outside the
            // four cases no LED_ method runs, so Obrys and nazwaBloku are not assigned here and
            // the loop works on whatever Obrys already holds.
            switch (przekroj)
            {
                case PrzekrojSlupa.x80:
                    // The returned list is discarded; the call matters for its assignment to
                    // Obrys.
                    LED_80();
                    nazwaBloku = "LED 80x80";
                    break;
                case PrzekrojSlupa.x100:
                    LED_100();
                    nazwaBloku = "LED 100x100";
                    break;
                case PrzekrojSlupa.x120:
                    LED_120();
                    nazwaBloku = "LED 120x120";
                    break;
                case PrzekrojSlupa.x140:
                    LED_140();
                    nazwaBloku = "LED 140x140";
                    break;
            }
            // Order matters: each object goes through the call named for a mirror along the X axis
            // first and only then is shifted. This keeps the reflection about the local origin of
            // the fixed coordinates; swapping the two calls would also reflect the insertion
            // offset.
            foreach (var obiekt in Obrys)
            {
                obiekt.OdbicieLustrzaneWzdluzOsiX();
                // The cap is placed DeltaWysokosc (2.5) above pktWstaw.Y rather than exactly on
                // it.
                obiekt.TranslacjaOWektor(pktWstaw.X, pktWstaw.Y + DeltaWysokosc);
            }
        }

        /// <summary>
        /// Rysunek daszka dla przekroju 80
        /// </summary>
        private List<ObiektRysunku> LED_80()
        {
            // Outline for section 80 is 95 wide (80 + 15): a bottom edge from -42.5 to 42.5 at y =
            // 0, chamfers up to ±47.5 at y = 10, a step to a band at y = 12.5, and sides rising to
            // about y = 22.3. From there a rounded corner on each side and two sloping lines meet
            // at the apex (0, 30). In each Luk the first point lies 3 from the other two points,
            // matching the fourth argument. The left arc's start angle 1.6757 equals π - 1.4659,
            // so the left corner is the right one reflected about x = 0.
            Obrys = new List<ObiektRysunku>()
            {
                new Linia(new Point(-47.5f, 12.500000000000512), new Point(47.5, 12.500000000000512)),
                new Linia(new Point(47.5f, 10.00000000000089), new Point(42.5f, 0)),
                new Linia(new Point(-47.5f, 10.00000000000089), new Point(-42.5f, 0)),
                new Linia(new Point(47.5f, 10.00000000000089), new Point(47.5f, 12.500000000000892)),
                new Linia(new Point(-47.5f, 10.00000000000089), new Point(-47.5f, 12.500000000000892)),
                new Linia(new Point(-42.5f, 0), new Point(42.5f, 0)),
                new Linia(new Point(0, 30.00000000000138), new Point(44.81405435355456, 25.282731120673407)),
                new Luk(new Point(44.50000000000009, 22.2992147619093), new Point(47.5, 22.2992147619093),
                    new Point(44.81405435355456, 25.282731120673407), 2.99999999999990,
                    0.0000000000000035527136788006245, 1.4659193880645212, 1.46591938806452),
                new Linia(new Point(47.5f, 22.2992147619093), new Point(47.5f, 12.500000000000892)),
                new Linia(new Point(0, 30.00000000000138), new Point(-44.8140543535537, 25.282731120679721)),
                new Luk(new Point(-44.50000000000009, 22.29921476191563), new Point(-44.8140543535537, 25.2827311206797),
                    new Point(-47.5, 22.299214761916089), 2.99999999999986, 1.6756732655249518,
                    3.1415926535896178, 1.4659193880646615),
                new Linia(new Point(-47.5f, 22.299214761916089), new Point(-47.5f, 12.500000000000512)),
            };
            // Assigns the inherited Obrys as well as returning it; the constructor relies on the
            // assignment, not on the return value.
            return Obrys;
        }

        /// <summary>
        /// Same profile as LED_80 widened by 10 on each side: the half-width grows from 47.5 to
        /// 57.5, which is 115 overall for section 100. Every y value, arc radius and angle stays
        /// the same.
        /// </summary>
        private List<ObiektRysunku> LED_100()
        {
            // Values such as 3.6e-12 and -2.7e-12 are zero at drawing scale, so this outline is
            // symmetric about x = 0 like the others.
            Obrys = new List<ObiektRysunku>()
            {
                new Linia(new Point(-57.499999999999091, 12.500000000000512), new Point(57.500000000000909, 12.500000000000512)),
                new Linia(new Point(57.500000000000909, 10.0000000000045),
                    new Point(52.500000000000909, 3.6379788070917114e-012)),
                new Linia(new Point(-57.499999999999091, 10.00000000000089),
                    new Point(-52.499999999999091, 0)),
                new Linia(new Point(57.500000000000909, 10.0000000000045),
                    new Point(57.500000000000909, 12.5000000000045)),
                new Linia(new Point(-57.499999999999091, 10.00000000000089),
                    new Point(-57.499999999999091, 12.500000000000892)),
                new Linia(new Point(-52.499999999999091, 0),
                    new Point(52.499999999999091, 0)),
                new Linia(new Point(-2.7284841053187847e-012, 30.000000000002728),
                    new Point(54.814054353555536, 25.282731120677039)),
                new Luk(new Point(54.500000000001009, 22.299214761912915),
                    new Point(57.500000000000909, 22.299214761912915),
                    new Point(54.814054353555536, 25.282731120677039), 2.99999999999990,
                    0.0000000000000035527136788006245, 1.4659193880645212, 1.46591938806452),
                new Linia(new Point(57.500000000000909, 22.299214761912915),
                    new Point(57.500000000000909, 12.5000000000045)),
                new Linia(new Point(-2.7284841053187847e-012, 30.000000000002728),
                    new Point(-54.81405435355282, 25.282731120679721)),
                new Luk(new Point(-54.4999999999992, 22.299214761915632),
                    new Point(-54.81405435355282, 25.282731120679721),
                    new Point(-57.499999999999091, 22.299214761916089), 2.99999999999986, 1.6756732655249518,
                    3.1415926535896178, 1.4659193880646615),
                new Linia(new Point(-57.499999999999091, 22.299214761916089),
                    new Point(-57.499999999999091, 12.500000000000512))
            };
            return Obrys;
        }

        /// <summary>
        /// Section 120 has half-width 67.5, giving 135 overall, again the section plus 15. The
        /// bottom edge is 5 narrower on each side, at ±62.5.
        /// </summary>
        private List<ObiektRysunku> LED_120()
        {
            Obrys = new List<ObiektRysunku>()
            {
                new Linia(new Point(-67.499999999999091, 12.500000000000512), new Point(67.500000000000909, 12.500000000000512)),
                new Linia(new Point(67.500000000000909, 10.0000000000045),
                    new Point(62.500000000000909, 3.6379788070917114e-012)),
                new Linia(new Point(-67.499999999999091, 10.00000000000089),
                    new Point(-62.499999999999091, 0)),
                new Linia(new Point(67.500000000000909, 10.0000000000045),
                    new Point(67.500000000000909, 12.5000000000045)),
                new Linia(new Point(-67.499999999999091, 10.00000000000089),
                    new Point(-67.499999999999091, 12.500000000000892)),
                new Linia(new Point(-62.499999999999091, 0),
                    new Point(62.499999999999091, 0)),
                new Linia(new Point(9.0949470177292824e-013, 30.000000000002728),
                    new Point(64.814054353555536, 25.282731120677039)),
                new Luk(new Point(64.500000000001009, 22.299214761912915),
                    new Point(67.500000000000909, 22.299214761912915),
                    new Point(64.814054353555536, 25.282731120677039), 2.99999999999990,
                    0.0000000000000035527136788006245, 1.4659193880645212, 1.46591938806452),
                new Linia(new Point(67.500000000000909, 22.299214761912915),
                    new Point(67.500000000000909, 12.5000000000045)),
                new Linia(new Point(9.0949470177292824e-013, 30.0000000000036),
                    new Point(-64.81405435355282, 25.282731120679721)),
                new Luk(new Point(-64.4999999999992, 22.299214761915632),
                    new Point(-64.81405435355282, 25.282731120679721),
                    new Point(-67.499999999999091, 22.299214761916089), 2.99999999999986, 1.6756732655249518,
                    3.1415926535896178, 1.4659193880646615),
                new Linia(new Point(-67.499999999999091, 22.299214761916089),
                    new Point(-67.499999999999091, 12.500000000000512))
            };
            return Obrys;
        }

        /// <summary>
        /// Section 140 has half-width 77.5 and bottom edge ±72.5, giving 155 overall. A further
        /// section needs another method like this with the same vertical profile, plus a matching
        /// case in the constructor.
        /// </summary>
        private List<ObiektRysunku> LED_140()
        {
            Obrys = new List<ObiektRysunku>()
            {
                new Linia(new Point(-77.499999999999091, 12.500000000000512), new Point(77.500000000000909, 12.500000000000512)),
                new Linia(new Point(77.500000000000909, 10.0000000000045),
                    new Point(72.500000000000909, 3.6379788070917114e-012)),
                new Linia(new Point(-77.499999999999091, 10.00000000000089),
                    new Point(-72.499999999999091, 0)),
                new Linia(new Point(77.500000000000909, 10.0000000000045),
                    new Point(77.500000000000909, 12.5000000000045)),
                new Linia(new Point(-77.499999999999091, 10.00000000000089),
                    new Point(-77.499999999999091, 12.500000000000892)),
                new Linia(new Point(-72.499999999999091, 0),
                    new Point(72.499999999999091, 0)),
                new Linia(new Point(9.0949470177292824e-013, 30.000000000002728),
                    new Point(74.814054353555536, 25.282731120677039)),
                new Luk(new Point(74.500000000001009, 22.299214761912915),
                    new Point(77.500000000000909, 22.299214761912915),
                    new Point(74.814054353555536, 25.282731120677039), 2.99999999999990,
                    0.0000000000000035527136788006245, 1.4659193880645212, 1.46591938806452),
                new Linia(new Point(77.500000000000909, 22.299214761912915),
                    new Point(77.500000000000909, 12.5000000000045)),
                new Linia(new Point(9.0949470177292824e-013, 30.000000000002728),
                    new Point(-74.81405435355282, 25.282731120679721)),
                new Luk(new Point(-74.4999999999992, 22.299214761915632),
                    new Point(-74.81405435355282, 25.282731120679721),
                    new Point(-77.499999999999091, 22.299214761916089), 2.99999999999986, 1.6756732655249518,
                    3.1415926535896178, 1.4659193880646615),
                new Linia(new Point(-77.499999999999091, 22.299214761916089),
                    new Point(-77.499999999999091, 12.500000000000512))
            };
            return Obrys;
        }
    }
}
