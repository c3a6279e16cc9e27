/*
 * Builds the front-view drawing of a door pull handle as one named block used both on screen and
 * in DXF export. GetListaPrymitywow picks one drawing routine by the antaba kind. Each routine
 * defines rectangles, Luk elements and lines in local coordinates and applies
 * OdbicieLustrzaneWzdluzOsiX to every primitive. When the handle is not on the right it also
 * applies OdbicieLustrzaneWzdluzOsiY, then translates everything to pktWstawienia shifted by a
 * per-variant offset. The result is wrapped in one Obrazek whose DXF insertion point repeats that
 * offset with Y negated. The offset fields deltaY and deltaX are overwritten by whichever routine
 * runs, so they keep what the last call left.
 */
using ObleTix.Rysunek;
using System.Collections.Generic;
using System.Windows;


namespace ObleTix.Konstrukcje.PozostaleKonstrukcja
{
    /// <summary>
    /// The public fields are set by the caller before GetListaPrymitywow is called; none of them is
    /// checked here.
    /// </summary>
    public class Antaba : ElementyKonstrukcjiInny
    {
        /// <summary>
        /// Reference point of the handle. Every variant translates its local geometry by this point
        /// plus a variant offset, and the DXF insertion point uses the same X with the sign of Y
        /// flipped.
        /// </summary>
        public Point pktWstawienia;
        /// <summary>
        /// When false, each primitive also goes through OdbicieLustrzaneWzdluzOsiY and the block is
        /// flagged for mirroring in DXF. The colour and sodalit variants also choose their X offset
        /// from it.
        /// </summary>
        public bool antabaPoPrawej;
        public RodzajAntaba antaba;
        /// <summary>
        /// Read only by the sodalit variant, where it sets how far below the top edge the bottom
        /// edge, the lower Luk and the side lines lie, so zero collapses the outline and a negative
        /// value inverts it.
        /// </summary>
        public double wysokoscAntabySodalit;
        public double wysokoscWstawieniaKlamkiSodalit;
        /// <summary>
        /// Fill used only by the two colour variants. If it is null when they run, it is replaced
        /// with LightGray, and that value stays in the field for later calls.
        /// </summary>
        public System.Windows.Media.Brush kolorAntaby;
        public bool rysuOdZeraPoX;
        /// <summary>
        /// When true, the colour variants add the local top of the long bar (150 for the 800
        /// handle, 450 for the 1400 handle) to the Y translation; otherwise the Y offset is zero.
        /// </summary>
        public bool rysuOdZeraPoY;
        /// <summary>
        /// Vertical offset subtracted from pktWstawienia.Y. The initial 100 is never read, because
        /// each variant that reads this field (600, 680, 800, sodalit) assigns it first.
        /// </summary>
        private double deltaY = 100;
        /// <summary>
        /// Starts at 0 and is set to 50 or 40 only when the handle is on the right. The colour
        /// variants set it back to 0 for a left-side draw.
        /// </summary>
        private double deltaX;
        /// <summary>
        /// Layer name put on the Obrazek block for DXF output.
        /// </summary>
        private readonly string nazwaWarstwy = "PROFILE";
        public override List<ObiektRysunku> GetListaPrymitywow()
        {
            return RysujAntaba();
        }
        /// <summary>
        /// Dispatches on antaba. A kind not listed here yields an empty list, so nothing is drawn
        /// and no error is raised.
        /// </summary>
        private List<ObiektRysunku> RysujAntaba()
        {
            if (antaba == RodzajAntaba.a600) return RysujAntaba600();
            if (antaba == RodzajAntaba.a680) return RysujAntaba680();
            if (antaba == RodzajAntaba.a800) return RysujAntaba800();
            if (antaba == RodzajAntaba.a800kolor) return RysujAntaba800Kolor();
            if (antaba == RodzajAntaba.a1400kolor) return RysujAntaba1400Kolor();
            if (antaba == RodzajAntaba.sodalit) return RysujAntabaSodalit();
            return new List<ObiektRysunku>();
        }
        /// <summary>
        /// Draws the 600 handle: a 40-wide bar from local Y 75 to -525 (600 long), two 80 by 40
        /// stand-offs centred on Y 0 and Y -450, and two Luk elements of radius 5.5 centred at
        /// (5.5, 0) and (5.5, -450).
        /// </summary>
        private List<ObiektRysunku> RysujAntaba600()
        {
            // With pktWstawienia = (1000, 2000) this gives a translation of (1000, 1810) and a DXF
            // insertion point of (1000, -1810).
            deltaY = 190;
            List<ObiektRysunku> fragment = new List<ObiektRysunku>();

            Ksztalt k1 = new Ksztalt(true);
            k1.DodajDoObwiedni(new Linia(new Point(-100.000000000291, 75), new Point(-100.000000000291, -525), false));
            k1.DodajDoObwiedni(new Linia(new Point(-100.000000000291, -525), new Point(-60.000000000291, -525), false));
            k1.DodajDoObwiedni(new Linia(new Point(-60.000000000291, -525), new Point(-60.000000000291, 75), false));
            k1.DodajDoObwiedni(new Linia(new Point(-60.000000000291, 75), new Point(-100.000000000291, 75), false));

            Ksztalt k2 = new Ksztalt(true);
            k2.DodajDoObwiedni(new Linia(new Point(20, 20), new Point(20, -20), false));
            k2.DodajDoObwiedni(new Linia(new Point(20, -20), new Point(-60, -20), false));
            k2.DodajDoObwiedni(new Linia(new Point(-60, -20), new Point(-60, 20), false));
            k2.DodajDoObwiedni(new Linia(new Point(-60, 20), new Point(20, 20), false));

            Ksztalt k3 = new Ksztalt(true);
            k3.DodajDoObwiedni(new Linia(new Point(20, -470), new Point(20, -430), false));
            k3.DodajDoObwiedni(new Linia(new Point(20, -430), new Point(-60, -430), false));
            k3.DodajDoObwiedni(new Linia(new Point(-60, -430), new Point(-60, -470), false));
            k3.DodajDoObwiedni(new Linia(new Point(-60, -470), new Point(20, -470), false));

            fragment.Add(k1);
            fragment.Add(k2);
            fragment.Add(k3);
            fragment.Add(new Luk(new Point(5.5,0), 5.5, true));
            fragment.Add(new Luk(new Point(5.5, -450), 5.5, true));

            // The reflections run before the translation, so they act on the local coordinates
            // defined above. All three steps are applied to every primitive so the pieces stay
            // aligned with each other.
            foreach (var s in fragment)
            {
                s.OdbicieLustrzaneWzdluzOsiX();
                if (!antabaPoPrawej) s.OdbicieLustrzaneWzdluzOsiY();
                s.TranslacjaOWektor(pktWstawienia.X, pktWstawienia.Y - deltaY);
            }
            // A single Obrazek wraps all five pieces. Its DXF insertion point is the same
            // translation with Y negated, and OdbicieLustrzaneWDXF carries the left-side mirroring
            // into the export.
            Obrazek dx = new Obrazek(fragment, "antaba h600 widok");
            dx.OdbicieLustrzaneWDXF = !antabaPoPrawej;
            dx.PunktWstawienia = new Point(pktWstawienia.X, -(pktWstawienia.Y - deltaY));
            dx.NazwaWarstwyDXF = nazwaWarstwy;
            return new List<ObiektRysunku> { dx };

        }
        /// <summary>
        /// Same layout as the 600 handle, except the bar spans Y 90 to -590 (680 long) and the
        /// second stand-off and second Luk move to Y -500.
        /// </summary>
        private List<ObiektRysunku> RysujAntaba680()
        {
            // With pktWstawienia.Y = 2000 the translation Y is 1785 and the DXF insertion Y is
            // -1785.
            deltaY = 215;
            List<ObiektRysunku> fragment = new List<ObiektRysunku>();

            Ksztalt k1 = new Ksztalt(true);
            k1.DodajDoObwiedni(new Linia(new Point(-100.000000000291, 90), new Point(-100.000000000291, -590), false));
            k1.DodajDoObwiedni(new Linia(new Point(-100.000000000291, -590), new Point(-60.000000000291, -590), false));
            k1.DodajDoObwiedni(new Linia(new Point(-60.000000000291, -590), new Point(-60.000000000291, 90), false));
            k1.DodajDoObwiedni(new Linia(new Point(-60.000000000291, 90), new Point(-100.000000000291, 90), false));

            Ksztalt k2 = new Ksztalt(true);
            k2.DodajDoObwiedni(new Linia(new Point(20, 20), new Point(20, -20), false));
            k2.DodajDoObwiedni(new Linia(new Point(20, -20), new Point(-60, -20), false));
            k2.DodajDoObwiedni(new Linia(new Point(-60, -20), new Point(-60, 20), false));
            k2.DodajDoObwiedni(new Linia(new Point(-60, 20), new Point(20, 20), false));

            Ksztalt k3 = new Ksztalt(true);
            k3.DodajDoObwiedni(new Linia(new Point(20, -520), new Point(20, -480), false));
            k3.DodajDoObwiedni(new Linia(new Point(20, -480), new Point(-60, -480), false));
            k3.DodajDoObwiedni(new Linia(new Point(-60, -480), new Point(-60, -520), false));
            k3.DodajDoObwiedni(new Linia(new Point(-60, -520), new Point(20, -520), false));

            fragment.Add(k1);
            fragment.Add(k2);
            fragment.Add(k3);
            fragment.Add(new Luk(new Point(5.5, 0), 5.5, true));
            fragment.Add(new Luk(new Point(5.5, -500), 5.5, true));

            foreach (var s in fragment)
            {
                s.OdbicieLustrzaneWzdluzOsiX();
                if (!antabaPoPrawej) s.OdbicieLustrzaneWzdluzOsiY();
                s.TranslacjaOWektor(pktWstawienia.X, pktWstawienia.Y - deltaY);
            }
            Obrazek dx = new Obrazek(fragment, "antaba h680 widok");
            dx.OdbicieLustrzaneWDXF = !antabaPoPrawej;
            dx.PunktWstawienia = new Point(pktWstawienia.X, -(pktWstawienia.Y - deltaY));
            dx.NazwaWarstwyDXF = nazwaWarstwy;
            return new List<ObiektRysunku> { dx };

        }
        /// <summary>
        /// Uses the same stand-off and Luk positions as the 680 handle. Only the bar grows, to Y
        /// 150 to -650 (800 long), and deltaY is the same 215.
        /// </summary>
        private List<ObiektRysunku> RysujAntaba800()
        {
            deltaY = 215;
            List<ObiektRysunku> fragment = new List<ObiektRysunku>();

            Ksztalt k1 = new Ksztalt(true);
            k1.DodajDoObwiedni(new Linia(new Point(-100.000000000291, 150), new Point(-100.000000000291, -650), false));
            k1.DodajDoObwiedni(new Linia(new Point(-100.000000000291, -650), new Point(-60.000000000291, -650), false));
            k1.DodajDoObwiedni(new Linia(new Point(-60.000000000291, -650), new Point(-60.000000000291, 150), false));
            k1.DodajDoObwiedni(new Linia(new Point(-60.000000000291, 150), new Point(-100.000000000291, 150), false));

            Ksztalt k2 = new Ksztalt(true);
            k2.DodajDoObwiedni(new Linia(new Point(20, 20), new Point(20, -20), false));
            k2.DodajDoObwiedni(new Linia(new Point(20, -20), new Point(-60, -20), false));
            k2.DodajDoObwiedni(new Linia(new Point(-60, -20), new Point(-60, 20), false));
            k2.DodajDoObwiedni(new Linia(new Point(-60, 20), new Point(20, 20), false));

            Ksztalt k3 = new Ksztalt(true);
            k3.DodajDoObwiedni(new Linia(new Point(20, -520), new Point(20, -480), false));
            k3.DodajDoObwiedni(new Linia(new Point(20, -480), new Point(-60, -480), false));
            k3.DodajDoObwiedni(new Linia(new Point(-60, -480), new Point(-60, -520), false));
            k3.DodajDoObwiedni(new Linia(new Point(-60, -520), new Point(20, -520), false));

            fragment.Add(k1);
            fragment.Add(k2);
            fragment.Add(k3);
            fragment.Add(new Luk(new Point(5.5, 0), 5.5, true));
            fragment.Add(new Luk(new Point(5.5, -500), 5.5, true));

            foreach (var s in fragment)
            {
                s.OdbicieLustrzaneWzdluzOsiX();
                if (!antabaPoPrawej) s.OdbicieLustrzaneWzdluzOsiY();
                s.TranslacjaOWektor(pktWstawienia.X, pktWstawienia.Y - deltaY);
            }
            Obrazek dx = new Obrazek(fragment, "antaba h800 widok");
            dx.OdbicieLustrzaneWDXF = !antabaPoPrawej;
            dx.PunktWstawienia = new Point(pktWstawienia.X, -(pktWstawienia.Y - deltaY));
            dx.NazwaWarstwyDXF = nazwaWarstwy;
            return new List<ObiektRysunku> { dx };

        }

        /// <summary>
        /// Colour version of the 800 geometry. The shapes are filled with kolorAntaby, and
        /// placement uses delta and deltaX instead of deltaY, so the value assigned to deltaY is
        /// not read in this method.
        /// </summary>
        private List<ObiektRysunku> RysujAntaba800Kolor()
        {
            double delta = 0;
            deltaY = 215;
            deltaX = antabaPoPrawej ? 50 : 0;
            if (kolorAntaby == null) kolorAntaby = System.Windows.Media.Brushes.LightGray;
            List<ObiektRysunku> fragment = new List<ObiektRysunku>();

            Ksztalt k1 = new Ksztalt(kolorAntaby);
            k1.DodajDoObwiedni(new Linia(new Point(-100.000000000291, 150), new Point(-100.000000000291, -650), false));
            k1.DodajDoObwiedni(new Linia(new Point(-100.000000000291, -650), new Point(-60.000000000291, -650), false));
            k1.DodajDoObwiedni(new Linia(new Point(-60.000000000291, -650), new Point(-60.000000000291, 150), false));
            k1.DodajDoObwiedni(new Linia(new Point(-60.000000000291, 150), new Point(-100.000000000291, 150), false));

            Ksztalt k2 = new Ksztalt(kolorAntaby);
            k2.DodajDoObwiedni(new Linia(new Point(20, 20), new Point(20, -20), false));
            k2.DodajDoObwiedni(new Linia(new Point(20, -20), new Point(-60, -20), false));
            k2.DodajDoObwiedni(new Linia(new Point(-60, -20), new Point(-60, 20), false));
            k2.DodajDoObwiedni(new Linia(new Point(-60, 20), new Point(20, 20), false));

            Ksztalt k3 = new Ksztalt(kolorAntaby);
            k3.DodajDoObwiedni(new Linia(new Point(20, -520), new Point(20, -480), false));
            k3.DodajDoObwiedni(new Linia(new Point(20, -480), new Point(-60, -480), false));
            k3.DodajDoObwiedni(new Linia(new Point(-60, -480), new Point(-60, -520), false));
            k3.DodajDoObwiedni(new Linia(new Point(-60, -520), new Point(20, -520), false));

            fragment.Add(k1);
            fragment.Add(k2);
            fragment.Add(k3);
            fragment.Add(new Luk(new Point(5.5, 0), 5.5, true));
            fragment.Add(new Luk(new Point(5.5, -500), 5.5, true));

            // With the handle on the right, pktWstawienia = (1000, 2000) and rysuOdZeraPoY true,
            // every primitive moves by (950, 2150) and the DXF insertion point is (950, -2150).
            // With rysuOdZeraPoY false, the Y values are 2000 and -2000.
            if (rysuOdZeraPoY) { delta = 150; }
            foreach (var s in fragment)
            {
                s.OdbicieLustrzaneWzdluzOsiX();
                if (!antabaPoPrawej) s.OdbicieLustrzaneWzdluzOsiY();
                // The screen geometry is shifted by deltaX, and so is the DXF insertion point below.
                s.TranslacjaOWektor(pktWstawienia.X - deltaX, pktWstawienia.Y + delta);
            }
            Obrazek dx = new Obrazek(fragment, "antaba h800 widok");
            dx.OdbicieLustrzaneWDXF = !antabaPoPrawej;
            dx.PunktWstawienia = new Point(pktWstawienia.X - deltaX, -(pktWstawienia.Y + delta));
            dx.NazwaWarstwyDXF = nazwaWarstwy;
            return new List<ObiektRysunku> { dx };

        }
        /// <summary>
        /// Colour version with a 1400-long bar from Y 450 to -950. The stand-offs and Luk elements
        /// sit at the same Y 0 and -500 as in the 800 handle, and deltaY is neither set nor read.
        /// </summary>
        private List<ObiektRysunku> RysujAntaba1400Kolor()
        {
            double delta = 0;
            // The right-side shift here is 40, not 50.
            deltaX = antabaPoPrawej ? 40 : 0;
            if (kolorAntaby == null) kolorAntaby = System.Windows.Media.Brushes.LightGray;
            List<ObiektRysunku> fragment = new List<ObiektRysunku>();

            Ksztalt k1 = new Ksztalt(kolorAntaby);
            k1.DodajDoObwiedni(new Linia(new Point(-100.000000000291, 450), new Point(-100.000000000291, -950), false));
            k1.DodajDoObwiedni(new Linia(new Point(-100.000000000291, -950), new Point(-60.000000000291, -950), false));
            k1.DodajDoObwiedni(new Linia(new Point(-60.000000000291, -950), new Point(-60.000000000291, 450), false));
            k1.DodajDoObwiedni(new Linia(new Point(-60.000000000291, 450), new Point(-100.000000000291, 450), false));

            Ksztalt k2 = new Ksztalt(kolorAntaby);
            k2.DodajDoObwiedni(new Linia(new Point(20, 20), new Point(20, -20), false));
            k2.DodajDoObwiedni(new Linia(new Point(20, -20), new Point(-60, -20), false));
            k2.DodajDoObwiedni(new Linia(new Point(-60, -20), new Point(-60, 20), false));
            k2.DodajDoObwiedni(new Linia(new Point(-60, 20), new Point(20, 20), false));

            Ksztalt k3 = new Ksztalt(kolorAntaby);
            k3.DodajDoObwiedni(new Linia(new Point(20, -520), new Point(20, -480), false));
            k3.DodajDoObwiedni(new Linia(new Point(20, -480), new Point(-60, -480), false));
            k3.DodajDoObwiedni(new Linia(new Point(-60, -480), new Point(-60, -520), false));
            k3.DodajDoObwiedni(new Linia(new Point(-60, -520), new Point(20, -520), false));

            fragment.Add(k1);
            fragment.Add(k2);
            fragment.Add(k3);
            fragment.Add(new Luk(new Point(5.5, 0), 5.5, true));
            fragment.Add(new Luk(new Point(5.5, -500), 5.5, true));

            // 450 is the bar's local top. On the left side with pktWstawienia = (1000, 2000) and
            // rysuOdZeraPoY true, the translation is (1000, 2450).
            if (rysuOdZeraPoY) { delta = 450; }
            foreach (var s in fragment)
            {
                s.OdbicieLustrzaneWzdluzOsiX();
                if (!antabaPoPrawej) s.OdbicieLustrzaneWzdluzOsiY();
                s.TranslacjaOWektor(pktWstawienia.X - deltaX, pktWstawienia.Y + delta);
            }
            Obrazek dx = new Obrazek(fragment, "antaba h1400 widok");
            dx.OdbicieLustrzaneWDXF = !antabaPoPrawej;
            // As in the 800 colour variant, the DXF insertion point follows delta and deltaX.
            dx.PunktWstawienia = new Point(pktWstawienia.X - deltaX, -(pktWstawienia.Y + delta));
            dx.NazwaWarstwyDXF = nazwaWarstwy;
            return new List<ObiektRysunku> { dx };

        }
        /// <summary>
        /// Draws the sodalit handle, whose height comes from wysokoscAntabySodalit. The Luk
        /// elements here use an eight-argument constructor whose values are passed as written.
        /// </summary>
        private List<ObiektRysunku> RysujAntabaSodalit()
        {
            deltaY = 0;
            // The sign follows the side, so the X translation is pktWstawienia.X - 35 on the right
            // and pktWstawienia.X + 35 on the left. For X = 1000 that gives 965 or 1035.
            double k = antabaPoPrawej ? 35 : -35;

            List<ObiektRysunku> fragment = new List<ObiektRysunku>();

            // Outline of three edges: from (-50, 0) to the origin, down the right side to the
            // bottom edge, then back to x -50.
            Ksztalt k1 = new Ksztalt(true);
            k1.DodajDoObwiedni(new Linia(new Point(-50, 0), new Point(0, 0), false));
            k1.DodajDoObwiedni(new Linia(new Point(0, 0), new Point(0, -wysokoscAntabySodalit), false));
            k1.DodajDoObwiedni(new Linia(new Point(0, -wysokoscAntabySodalit), new Point(-50, -wysokoscAntabySodalit), false));

            fragment.Add(k1);
            // The remaining lines and Luk elements are added as separate primitives, not through
            // DodajDoObwiedni. They get the same reflections and translation but are not part of
            // the Ksztalt outline.
            fragment.Add(new Linia(new Point(-5.82076609134674E-11, 0), new Point(-49.7291462908033, 0), false));
            fragment.Add(new Luk(new Point(-47.9499751222902, -4.67699201639698), new Point(-49.7291462909723, -1.14256160088644E-10), new Point(-52.9430843392039, -5.006483618435), 5.00396886159797, 1.9343009259167, 3.20748638178388, 1.27318545586718));
            // The lower arc and the side line end at the bottom edge, wysokoscAntabySodalit down.
            fragment.Add(new Luk(new Point(-47.5388086052844, -wysokoscAntabySodalit - 0.16185178624), new Point(-52.9430843391461, -wysokoscAntabySodalit), new Point(-49.98341972561, -wysokoscAntabySodalit), 5.40669882687507, 3.11165276552902, 4.24322039425717, 1.13156762872815));
            fragment.Add(new Linia(new Point(-49.9834197256132, -wysokoscAntabySodalit), new Point(-3.84170562028885E-9, -wysokoscAntabySodalit), false));
            // Vertical side near x -52.94. It joins points that the two Luk calls also use: one at
            // the bottom edge and one at Y about -5.006.
            fragment.Add(new Linia(new Point(-52.943084339262, -wysokoscAntabySodalit), new Point(-52.9430843392038, -5.00648361843832), false));
            fragment.Add(new Linia(new Point(0, 0), new Point(-3.84170562028885E-9, -wysokoscAntabySodalit), false));

            foreach (var s in fragment)
            {
                s.OdbicieLustrzaneWzdluzOsiX();
                if (!antabaPoPrawej) s.OdbicieLustrzaneWzdluzOsiY();
                // deltaY was just set to 0, so only X is offset; the Y translation is
                // pktWstawienia.Y unchanged.
                s.TranslacjaOWektor(pktWstawienia.X - k, pktWstawienia.Y - deltaY);

            }
            Obrazek dx = new Obrazek(fragment, "antaba sodalit widok");
            dx.OdbicieLustrzaneWDXF = !antabaPoPrawej;
            dx.PunktWstawienia = new Point(pktWstawienia.X - k, -(pktWstawienia.Y - deltaY));
            dx.NazwaWarstwyDXF = nazwaWarstwy;
            return new List<ObiektRysunku> { dx };


        }
    }
}
