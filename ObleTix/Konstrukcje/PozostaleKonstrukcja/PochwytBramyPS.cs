/*
 * Builds a fixed vector drawing of a gate handle and wraps it in one named picture placed at the
 * insertion point. The outline is a 40 by 710 bar from y = -355 to 355, with two 75 by 35 arms
 * reaching out to x = 95, drawn both as closed shapes on the PROFILE layer and as loose lines.
 * Every primitive is mirrored, mirrored again across Y unless zamekPoPrawej is set, and then
 * shifted by pktWstawienia. The caller gets back a list holding only that picture.
 */
using System.Collections.Generic;
using System.Windows;
using ObleTix.Rysunek;

namespace ObleTix.Konstrukcje.PozostaleKonstrukcja
{
    class PochwytBramyPS : ElementyKonstrukcjiInny
    {
        public Point pktWstawienia;

        /// <summary>
        /// Layer given to the finished picture; the primitives inside it are put on PROFILE
        /// instead.
        /// </summary>
        private readonly string nazwaWarstwy = "0";

        public RodzajZamka rodzajZamka;

        /// <summary>
        /// When false, the drawing is flipped across the Y axis and the picture is marked as
        /// mirrored for DXF.
        /// </summary>
        public bool zamekPoPrawej = false;

        public bool czyElektrozaczep = false;

        /// <summary>
        /// Vertical offset added to the insertion point; it is reset at the start of each drawing
        /// so repeated calls do not pile up shifts.
        /// </summary>
        private double deltaY = 0;

        public override List<ObiektRysunku> GetListaPrymitywow()
        {
            return RysujPochwytPS();
        }

        private List<ObiektRysunku> RysujPochwytPS()
        {
            deltaY = 0;

            // Closed outline of the bar: x from 0 to 40 and y from -355 to 355.
            Ksztalt prostokat1 = new Ksztalt(true, false, 2);

            prostokat1.DodajDoObwiedni(new Linia(new Point(0, -355), new Point(40.0000000000146, -355), false));
            prostokat1.DodajDoObwiedni(new Linia(new Point(40.0000000000146, -355), new Point(40.0000000000146, 355), false));
            prostokat1.DodajDoObwiedni(new Linia(new Point(40.0000000000146, 355), new Point(0, 355), false));
            prostokat1.DodajDoObwiedni(new Linia(new Point(0, 355), new Point(0, -355), false));

            prostokat1.NazwaWarstwyDXF = "PROFILE";

            // Lower arm: x from 20 to 95 and y from about -322.5 to -287.5, so it is 75 wide and
            // 35 high.
            Ksztalt prostokat2 = new Ksztalt(true, false, 2);

            prostokat2.DodajDoObwiedni(new Linia(new Point(20, -322.500000000029), new Point(95, -322.500000000029), false));
            prostokat2.DodajDoObwiedni(new Linia(new Point(95, -322.500000000029), new Point(95, -287.499999999971), false));
            prostokat2.DodajDoObwiedni(new Linia(new Point(95, -287.499999999971), new Point(20, -287.499999999971), false));
            prostokat2.DodajDoObwiedni(new Linia(new Point(20, -287.499999999971), new Point(20, -322.500000000029), false));

            prostokat2.NazwaWarstwyDXF = "PROFILE";

            // Upper arm, the same size as the lower one and placed symmetrically about y = 0.
            Ksztalt prostokat3 = new Ksztalt(true, false, 2);

            prostokat3.DodajDoObwiedni(new Linia(new Point(20, 322.500000000029), new Point(95, 322.500000000029), false));
            prostokat3.DodajDoObwiedni(new Linia(new Point(95, 322.500000000029), new Point(95, 287.499999999971), false));
            prostokat3.DodajDoObwiedni(new Linia(new Point(95, 287.499999999971), new Point(20, 287.499999999971), false));
            prostokat3.DodajDoObwiedni(new Linia(new Point(20, 287.499999999971), new Point(20, 322.500000000029), false));

            prostokat3.NazwaWarstwyDXF = "PROFILE";

            // Loose lines for the visible edges: the bar's inner edge at x = 40, the 5 mm end caps
            // between |y| = 350 and 355, and the edges of both arms.
            List<ObiektRysunku> listaObiektow = new List<ObiektRysunku>
            {
                new Linia(new Point(40, 287.499999999971), new Point(40, -287.499999999971), false),
                new Linia(new Point(0, 350), new Point(0, 355), false),
                new Linia(new Point(0, 355), new Point(40.0000000000146, 355), false),
                new Linia(new Point(40.0000000000146, 355), new Point(40.0000000000146, 350), false),
                new Linia(new Point(40.0000000000146, 350), new Point(0, 350), false),
                new Linia(new Point(0, -350), new Point(0, -355), false),
                new Linia(new Point(0, -355), new Point(40.0000000000146, -355), false),
                new Linia(new Point(40.0000000000146, -355), new Point(40.0000000000146, -350), false),
                new Linia(new Point(40.0000000000146, -350), new Point(0, -350), false),
                new Linia(new Point(20, 287.499999999971), new Point(95, 287.499999999971), false),
                new Linia(new Point(95, 287.499999999971), new Point(95, 322.500000000029), false),
                new Linia(new Point(95, 322.500000000029), new Point(20, 322.500000000029), false),
                new Linia(new Point(20, 322.500000000029), new Point(20, 287.499999999971), false),
                new Linia(new Point(40, -322.500000000029), new Point(40, -350), false),
                new Linia(new Point(40, -350), new Point(0, -350), false),
                new Linia(new Point(0, -350), new Point(0, 350), false),
                new Linia(new Point(0, 350), new Point(40, 350), false),
                new Linia(new Point(40, 350), new Point(40, 322.500000000029), false),
                new Linia(new Point(20, -287.499999999971), new Point(95, -287.499999999971), false),
                new Linia(new Point(95, -287.499999999971), new Point(95, -322.500000000029), false),
                new Linia(new Point(95, -322.500000000029), new Point(20, -322.500000000029), false),
                new Linia(new Point(20, -322.500000000029), new Point(20, -287.499999999971), false),
            };

            // Each shape is inserted at index 0, so the final order is prostokat1, prostokat3,
            // prostokat2, followed by the lines.
            listaObiektow.Insert(0, (ObiektRysunku)prostokat2);
            listaObiektow.Insert(0, (ObiektRysunku)prostokat3);
            listaObiektow.Insert(0, (ObiektRysunku)prostokat1);

            foreach (ObiektRysunku obiekt in listaObiektow)
            {
                obiekt.OdbicieLustrzaneWzdluzOsiX();

                // The primitives and the DXF flag on the picture both depend on the same
                // condition, so they stay in step.
                if (!this.zamekPoPrawej)
                    obiekt.OdbicieLustrzaneWzdluzOsiY();

                // For example, pktWstawienia (100, 200) moves every primitive by (100, 200).
                obiekt.TranslacjaOWektor(this.pktWstawienia.X, this.pktWstawienia.Y + deltaY);
            }

            // The picture's own insertion point uses the negated Y, so the same example gives
            // (100, -200).
            Obrazek obrazek = new Obrazek(listaObiektow, "Pochwyt PS UNI Widok")
            {
                OdbicieLustrzaneWDXF = this.zamekPoPrawej ? false : true,
                PunktWstawienia = new Point(this.pktWstawienia.X, -(this.pktWstawienia.Y + deltaY)),
                NazwaWarstwyDXF = this.nazwaWarstwy
            };

            return new List<ObiektRysunku>
            {
                obrazek
            };
        }
    }
}
