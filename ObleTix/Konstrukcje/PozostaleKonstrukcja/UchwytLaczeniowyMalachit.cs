/*
 * Draws a fixed-size stepped outline as one filled Ksztalt on the PROFILE layer. The outline is
 * anchored at pktWstawienia and spans 80 along X and 85 along Y. CzyPoLewejStronieElementu only
 * chooses which way along X it extends.
 */
using ObleTix.Rysunek;
using System.Collections.Generic;
using System.Windows;


namespace ObleTix.Konstrukcje.PozostaleKonstrukcja
{
    public class UchwytLaczeniowyMalachit : ElementyKonstrukcjiInny
    {
        public bool CzyPoLewejStronieElementu = true;
        public Point pktWstawienia;

        private readonly string nazwaWarstwy = "PROFILE";

        public override List<ObiektRysunku> GetListaPrymitywow()
        {
            // znak mirrors every X offset. A value of 1 extends toward larger X and -1 toward
            // smaller X. With pktWstawienia (0,0) and the flag false, the second corner lands at
            // (-80, 0).
            int znak = 1;

            if (this.CzyPoLewejStronieElementu)
                znak = 1;
            else
                znak = -1;

            List<ObiektRysunku> prymitywy = new List<ObiektRysunku>();
            Ksztalt ksztalt = new Ksztalt(true);
            // The six edges run in order around the outline: 80 wide up to Y+50, then 45 wide up
            // to Y+85, then back down to the anchor, so the shape closes.
            ksztalt.DodajDoObwiedni(new Linia(new Point(pktWstawienia.X, pktWstawienia.Y), new Point(pktWstawienia.X + znak * 80, pktWstawienia.Y), false));
            ksztalt.DodajDoObwiedni(new Linia(new Point(pktWstawienia.X + znak * 80, pktWstawienia.Y), new Point(pktWstawienia.X + znak * 80, pktWstawienia.Y + 50), false));
            ksztalt.DodajDoObwiedni(new Linia(new Point(pktWstawienia.X + znak * 80, pktWstawienia.Y + 50), new Point(pktWstawienia.X + znak * 45, pktWstawienia.Y + 50), false));
            ksztalt.DodajDoObwiedni(new Linia(new Point(pktWstawienia.X + znak * 45, pktWstawienia.Y + 50), new Point(pktWstawienia.X + znak * 45, pktWstawienia.Y + 85), false));
            ksztalt.DodajDoObwiedni(new Linia(new Point(pktWstawienia.X + znak * 45, pktWstawienia.Y + 85), new Point(pktWstawienia.X, pktWstawienia.Y + 85), false));
            ksztalt.DodajDoObwiedni(new Linia(new Point(pktWstawienia.X, pktWstawienia.Y + 85), new Point(pktWstawienia.X, pktWstawienia.Y), false));
            ksztalt.NazwaWarstwyDXF = nazwaWarstwy;
            prymitywy.Add(ksztalt);

            return prymitywy;
        }
    }
}
