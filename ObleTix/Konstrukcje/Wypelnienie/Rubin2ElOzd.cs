/*
 * Produces a fixed decorative pattern and the horizontal profiles that join it to the sides of the
 * opening. The pattern is four six-edge shapes plus a twelve-edge cross, all given as hard-coded
 * coordinates around a centre at 0,0. Each shape is mirrored and then shifted to the stored
 * insertion point whenever GetListaPrymitywow is called. GetProfilePrzyRubin2 uses the same
 * insertion point and the left and right side distances set by the constructor. It returns three
 * profiles on each side, whose inner ends follow the cross arms and the middle of the pattern.
 * Every shape goes on the "PROFILE" layer.
 */
using ObleTix.Rysunek;
using System.Collections.Generic;
using System.Windows;

namespace ObleTix.Konstrukcje.Wypelnienie
{
    public class Rubin2ElOzd : ElementWypelnienia
    {
        /// <summary>
        /// Overall pattern size. Half of it, 160.8, is the top and bottom extent of the second and
        /// fourth shapes, and the x where the middle side profiles end.
        /// </summary>
        public double szerRubin2 { get; } = 321.6;
        public double wysRubin2 { get; } = 321.6;
        /// <summary>
        /// A copy of the insertion point given to the constructor. Drawing and profile building
        /// both read it.
        /// </summary>
        System.Windows.Point pktWstawienia;
        readonly double szerokoscCalegoWzoru;
        readonly double szerokoscNaLewoOdRubin2;
        readonly double szerokoscNaPrawoOdRubin2;
        readonly string nazwaWarstwyDXF = "PROFILE";

        /// <summary>
        /// Symmetric case: each side gets half of szerokoscCalosci. For example, 1000 gives 500 to
        /// the left and 500 to the right.
        /// </summary>
        public Rubin2ElOzd(Point punktWstawienia, double szerokoscCalosci)
        {
            this.pktWstawienia = new Point(punktWstawienia.X, punktWstawienia.Y);
            this.szerokoscCalegoWzoru = szerokoscCalosci;
            this.szerokoscNaLewoOdRubin2 = szerokoscCalosci / 2d;
            this.szerokoscNaPrawoOdRubin2 = szerokoscCalosci / 2d;

        }
        /// <summary>
        /// Asymmetric case: the two side distances are set directly, and szerokoscCalegoWzoru keeps
        /// its default of 0.
        /// </summary>
        public Rubin2ElOzd(Point punktWstawienia, double odlegloscOdSrodkaDoLewej, double odlegloscOdSrodkaDoPrawej)
        {
            this.pktWstawienia = new Point(punktWstawienia.X, punktWstawienia.Y);
            this.szerokoscNaLewoOdRubin2 = odlegloscOdSrodkaDoLewej;
            this.szerokoscNaPrawoOdRubin2 = odlegloscOdSrodkaDoPrawej;

        }
        /// <summary>
        /// Builds a fresh list of primitives on each call, placed at pktWstawienia.
        /// </summary>
        public override List<ObiektRysunku> GetListaPrymitywow()
        {
            return RysujRubin2(this.pktWstawienia, nazwaWarstwyDXF);
        }
        /// <summary>
        /// Builds the five shapes at the origin, then mirrors and shifts each one. A new list is
        /// built on every call, so repeated calls never stack transformations.
        /// </summary>
        List<ObiektRysunku> RysujRubin2(Point pktWstawieniaElOzd, string nazwaWarstwy)
        {
            // First shape: the left diamond arm, spanning x from about -160.55 to -79.79 and y
            // within about ±78.
            Ksztalt Rdiament1 = new Ksztalt(true, false, 2d);
            //Środek wzoru to 0,0
            Rdiament1.DodajDoObwiedni(new Linia(new Point(-90.0352324132691, 78.016141412947), new Point(-160.551373826223, 7.50000000002183)));
            Rdiament1.DodajDoObwiedni(new Linia(new Point(-160.551373826223, 7.50000000002183), new Point(-160.551373826223, -7.49999999997817)));
            Rdiament1.DodajDoObwiedni(new Linia(new Point(-160.551373826282, -7.49999999997817), new Point(-90.0352324133273, -78.0161414129252)));
            Rdiament1.DodajDoObwiedni(new Linia(new Point(-90.0352324133273, -78.0161414129252), new Point(-79.7864077693666, -67.0517626212968)));
            Rdiament1.DodajDoObwiedni(new Linia(new Point(-79.7864077693666, -67.0517626212968), new Point(-146.838170390634, 7.27595761418343e-12)));
            Rdiament1.DodajDoObwiedni(new Linia(new Point(-146.838170390634, 7.27595761418343e-12), new Point(-79.7864077693666, 67.051762621275)));

            Rdiament1.NazwaWarstwyDXF = nazwaWarstwy;

            //Rdiament2
            Ksztalt Rdiament2 = new Ksztalt(true, false, 2d);
            // Second shape: the arm on the positive-y side, reaching y = 160.8 with a flat 15-wide
            // tip from x -7.25 to 7.75.
            Rdiament2.DodajDoObwiedni(new Linia(new Point(-72.3475087645929, 95.7038650616814), new Point(-7.25137382623507, 160.80000000001)));
            Rdiament2.DodajDoObwiedni(new Linia(new Point(-7.25137382623507, 160.80000000001), new Point(7.74862617376493, 160.80000000001)));
            Rdiament2.DodajDoObwiedni(new Linia(new Point(7.74862617376493, 160.80000000001), new Point(72.5877483931254, 95.9608777806352)));
            Rdiament2.DodajDoObwiedni(new Linia(new Point(72.5877483931254, 95.9608777806352), new Point(62.3389237491647, 84.9964989889777)));
            Rdiament2.DodajDoObwiedni(new Linia(new Point(62.3389237491647, 84.9964989889777), new Point(0.248626173764933, 147.086796564407)));
            Rdiament2.DodajDoObwiedni(new Linia(new Point(0.248626173764933, 147.086796564407), new Point(-62.0986841206322, 84.7394862700239)));
            Rdiament2.NazwaWarstwyDXF = nazwaWarstwy;

            //Rdiament3

            Ksztalt Rdiament3 = new Ksztalt(true, false, 2d);
            // Third shape: the right arm, the counterpart of the first with x up to about 161.05.
            Rdiament3.DodajDoObwiedni(new Linia(new Point(90.2754720418598, -78.2731541318863), new Point(161.048770424619, -7.49985574912716)));
            Rdiament3.DodajDoObwiedni(new Linia(new Point(161.048770424619, -7.49999999997817), new Point(161.048770424561, 7.49985574919992)));

            Rdiament3.DodajDoObwiedni(new Linia(new Point(161.048770424561, 7.49985574919992), new Point(90.2754720418598, 78.2731541319008)));
            Rdiament3.DodajDoObwiedni(new Linia(new Point(90.2754720418598, 78.2731541319008), new Point(80.0266473978991, 67.3087753402506)));
            Rdiament3.DodajDoObwiedni(new Linia(new Point(80.0266473978991, 67.3087753402506), new Point(147.335422738164, 7.27595761418343e-12)));
            Rdiament3.DodajDoObwiedni(new Linia(new Point(147.335422738164, 7.27595761418343e-12), new Point(80.0266473978991, -67.308775340236)));
            Rdiament3.NazwaWarstwyDXF = nazwaWarstwy;

            //Rdiament4
            Ksztalt Rdiament4 = new Ksztalt(true, false, 2d);
            // Fourth shape: the same as the second with y negated.
            Rdiament4.DodajDoObwiedni(new Linia(new Point(-72.3475087645929, -95.7038650616814), new Point(-7.25137382623507, -160.799999999996)));
            Rdiament4.DodajDoObwiedni(new Linia(new Point(-7.25137382623507, -160.799999999996), new Point(7.74862617376493, -160.799999999996)));
            Rdiament4.DodajDoObwiedni(new Linia(new Point(7.74862617376493, -160.799999999996), new Point(72.5877483931254, -95.9608777806425)));
            Rdiament4.DodajDoObwiedni(new Linia(new Point(72.5877483931254, -95.9608777806425), new Point(62.3389237491647, -84.996498988985)));
            Rdiament4.DodajDoObwiedni(new Linia(new Point(62.3389237491647, -84.996498988985), new Point(0.248626173764933, -147.086796564392)));
            Rdiament4.DodajDoObwiedni(new Linia(new Point(0.248626173764933, -147.086796564392), new Point(-62.0986841206322, -84.7394862700094)));

            Rdiament4.NazwaWarstwyDXF = nazwaWarstwy;
            Ksztalt Krzyz1 = new Ksztalt(true, false, 2d);
            // krzyż;
            Krzyz1.DodajDoObwiedni(new Linia(new Point(110.303965233092, -99.7000000000044), new Point(17.1105580718722, -7.27595761418343e-12)));
            Krzyz1.DodajDoObwiedni(new Linia(new Point(17.1105580718722, -7.27595761418343e-12), new Point(110.303965233092, 99.7000000000189)));
            Krzyz1.DodajDoObwiedni(new Linia(new Point(110.303965233092, 99.7000000000189), new Point(99.4513062511687, 124.700000000019)));

            Krzyz1.DodajDoObwiedni(new Linia(new Point(99.4513062511687, 124.700000000019), new Point(0, 18.3051858680847)));
            Krzyz1.DodajDoObwiedni(new Linia(new Point(0, 18.3051858680847), new Point(-99.4513062511687, 124.700000000019)));

            Krzyz1.DodajDoObwiedni(new Linia(new Point(-99.4513062511687, 124.700000000019), new Point(-110.303965233092, 99.7000000000189)));
            Krzyz1.DodajDoObwiedni(new Linia(new Point(-110.303965233092, 99.7000000000189), new Point(-17.110558071814, -7.27595761418343e-12)));
            Krzyz1.DodajDoObwiedni(new Linia(new Point(-17.110558071814, -7.27595761418343e-12), new Point(-110.303965233092, -99.7000000000044)));
            Krzyz1.DodajDoObwiedni(new Linia(new Point(-110.303965233092, -99.7000000000044), new Point(-99.4513062511687, -124.700000000004)));
            Krzyz1.DodajDoObwiedni(new Linia(new Point(-99.4513062511687, -124.700000000004), new Point(0, -18.3051858680847)));

            Krzyz1.DodajDoObwiedni(new Linia(new Point(0, -18.3051858680847), new Point(99.4513062511105, -124.700000000004)));
            Krzyz1.DodajDoObwiedni(new Linia(new Point(99.4513062511105, -124.700000000004), new Point(110.303965233092, -99.7000000000044)));
            Krzyz1.NazwaWarstwyDXF = nazwaWarstwy;
            // Lists the shapes in drawing order: four arms first, then the cross.
            List<ObiektRysunku> Wynik = new List<ObiektRysunku>() { Rdiament1, Rdiament2, Rdiament3, Rdiament4, Krzyz1  };
            foreach (ObiektRysunku PrymitywWzoru in Wynik)
            {
                // Mirroring runs before the shift, while the coordinates are still relative to the
                // pattern centre. Each primitive is transformed in place.
                PrymitywWzoru.OdbicieLustrzaneWzdluzOsiX();
                PrymitywWzoru.TranslacjaOWektor(pktWstawieniaElOzd.X, pktWstawieniaElOzd.Y);
            }
            return Wynik;
        }
        /// <summary>
        /// Returns six KsztaltownikPoziomy in this order: left -124.7, left middle, left +124.7,
        /// then the right side in the same order. Each outline is three edges listed from the outer
        /// side inward and back out. The list has no edge along the outer x. The profile
        /// coordinates are not mirrored, but the y offsets come in ± pairs, so the set lines up
        /// with the mirrored cross.
        /// </summary>
        public List<ElementKonstrukcji> GetProfilePrzyRubin2()
        {
            List<Linia> LiniePoLewej = new List<Linia>();
            // The band runs from y-124.7 to y-99.7, which is 25 deep and matches SzerokoscKszt =
            // 25. Its inner edge follows the cross arm end from x-99.45 to x-110.3.
            LiniePoLewej.Add(new Linia(new Point(pktWstawienia.X - szerokoscNaLewoOdRubin2, pktWstawienia.Y - 124.7), new Point(pktWstawienia.X - 99.45, pktWstawienia.Y - 124.7)));
            LiniePoLewej.Add(new Linia(new Point(pktWstawienia.X - 99.45, pktWstawienia.Y - 124.7), new Point(pktWstawienia.X - 110.3, pktWstawienia.Y - 99.7)));
            LiniePoLewej.Add(new Linia(new Point(pktWstawienia.X - 110.3, pktWstawienia.Y - 99.7), new Point(pktWstawienia.X - szerokoscNaLewoOdRubin2, pktWstawienia.Y - 99.7)));
            // For a 500 side distance, the length is 500 - 99.45 = 400.55. The length is zero or
            // negative when the side distance is 99.45 or less; nothing here checks this.
            KsztaltownikPoziomy PrzyRubin2LewyDol = new KsztaltownikPoziomy(LiniePoLewej)
            {
                SzerokoscKszt = 25,
                Przekroj = "25x25x1.5",
                RysowacWypelnienie = true,
                DlugoscRzeczywista = szerokoscNaLewoOdRubin2 - 99.45
            };

            List<Linia> LiniePoLewej1 = new List<Linia>();
            // The middle band spans y±7.5, 15 deep to match the 15 section. It stops at the
            // vertical edge x - 160.8.
            LiniePoLewej1.Add(new Linia(new Point(pktWstawienia.X - szerokoscNaLewoOdRubin2, pktWstawienia.Y - 7.5), new Point(pktWstawienia.X - szerRubin2 / 2, pktWstawienia.Y - 7.5)));
            LiniePoLewej1.Add(new Linia(new Point(pktWstawienia.X - szerRubin2 / 2, pktWstawienia.Y - 7.5), new Point(pktWstawienia.X - szerRubin2 / 2, pktWstawienia.Y + 7.5)));
            LiniePoLewej1.Add(new Linia(new Point(pktWstawienia.X - szerRubin2 / 2, pktWstawienia.Y + 7.5), new Point(pktWstawienia.X - szerokoscNaLewoOdRubin2, pktWstawienia.Y + 7.5)));
            // For a 500 side distance, the length is 500 - 160.8 = 339.2.
            KsztaltownikPoziomy PrzyRubin2LewyDo = new KsztaltownikPoziomy(LiniePoLewej1)
            {
                SzerokoscKszt = 15,
                Przekroj = "15x15x1.0",
                RysowacWypelnienie = true,
                DlugoscRzeczywista = szerokoscNaLewoOdRubin2 - szerRubin2 / 2
            };



            List<Linia> LiniePoLewej2 = new List<Linia>();
            // The y-mirrored partner of the first left profile, built from the same x values with
            // +124.7 and +99.7.
            LiniePoLewej2.Add(new Linia(new Point(pktWstawienia.X - szerokoscNaLewoOdRubin2, pktWstawienia.Y + 124.7), new Point(pktWstawienia.X - 99.45, pktWstawienia.Y + 124.7)));
            LiniePoLewej2.Add(new Linia(new Point(pktWstawienia.X - 99.45, pktWstawienia.Y + 124.7), new Point(pktWstawienia.X - 110.3, pktWstawienia.Y + 99.7)));
            LiniePoLewej2.Add(new Linia(new Point(pktWstawienia.X - 110.3, pktWstawienia.Y + 99.7), new Point(pktWstawienia.X - szerokoscNaLewoOdRubin2, pktWstawienia.Y + 99.7)));
            KsztaltownikPoziomy PrzyRubin2LewyGora = new KsztaltownikPoziomy(LiniePoLewej2)
            {
                SzerokoscKszt = 25,
                Przekroj = "25x25x1.5",
                RysowacWypelnienie = true,
                DlugoscRzeczywista = szerokoscNaLewoOdRubin2 - 99.45
            };

            //Prawa strona

            List<Linia> LiniePoPrawej = new List<Linia>();
            // The right-side profiles mirror the left ones in x and use szerokoscNaPrawoOdRubin2
            // for the outer end and the length.
            LiniePoPrawej.Add(new Linia(new Point(pktWstawienia.X + szerokoscNaPrawoOdRubin2, pktWstawienia.Y - 124.7), new Point(pktWstawienia.X + 99.45, pktWstawienia.Y - 124.7)));
            LiniePoPrawej.Add(new Linia(new Point(pktWstawienia.X + 99.45, pktWstawienia.Y - 124.7), new Point(pktWstawienia.X + 110.3, pktWstawienia.Y - 99.7)));
            LiniePoPrawej.Add(new Linia(new Point(pktWstawienia.X + 110.3, pktWstawienia.Y - 99.7), new Point(pktWstawienia.X + szerokoscNaPrawoOdRubin2, pktWstawienia.Y - 99.7)));
            KsztaltownikPoziomy PrzyRubin2PrawyDol = new KsztaltownikPoziomy(LiniePoPrawej)
            {
                SzerokoscKszt = 25,
                Przekroj = "25x25x1.5",
                RysowacWypelnienie = true,
                DlugoscRzeczywista = szerokoscNaPrawoOdRubin2 - 99.45
            };

            List<Linia> LiniePoPrawej1 = new List<Linia>();
            // The right middle band ends at x + 160.8. With unequal side distances, its length
            // differs from the left band's.
            LiniePoPrawej1.Add(new Linia(new Point(pktWstawienia.X + szerokoscNaPrawoOdRubin2, pktWstawienia.Y - 7.5), new Point(pktWstawienia.X + szerRubin2 / 2, pktWstawienia.Y - 7.5)));
            LiniePoPrawej1.Add(new Linia(new Point(pktWstawienia.X + szerRubin2 / 2, pktWstawienia.Y - 7.5), new Point(pktWstawienia.X + szerRubin2 / 2, pktWstawienia.Y + 7.5)));
            LiniePoPrawej1.Add(new Linia(new Point(pktWstawienia.X + szerRubin2 / 2, pktWstawienia.Y + 7.5), new Point(pktWstawienia.X + szerokoscNaPrawoOdRubin2, pktWstawienia.Y + 7.5)));
            KsztaltownikPoziomy PrzyRubin2PrawyDo = new KsztaltownikPoziomy(LiniePoPrawej1)
            {
                SzerokoscKszt = 15,
                Przekroj = "15x15x1.0",
                RysowacWypelnienie = true,
                DlugoscRzeczywista = szerokoscNaPrawoOdRubin2 - szerRubin2 / 2
            };



            List<Linia> LiniePoPrawej2 = new List<Linia>();
            LiniePoPrawej2.Add(new Linia(new Point(pktWstawienia.X + szerokoscNaPrawoOdRubin2, pktWstawienia.Y + 124.7), new Point(pktWstawienia.X + 99.45, pktWstawienia.Y + 124.7)));
            LiniePoPrawej2.Add(new Linia(new Point(pktWstawienia.X + 99.45, pktWstawienia.Y + 124.7), new Point(pktWstawienia.X + 110.3, pktWstawienia.Y + 99.7)));
            LiniePoPrawej2.Add(new Linia(new Point(pktWstawienia.X + 110.3, pktWstawienia.Y + 99.7), new Point(pktWstawienia.X + szerokoscNaPrawoOdRubin2, pktWstawienia.Y + 99.7)));
            KsztaltownikPoziomy PrzyRubin2PrawyGora = new KsztaltownikPoziomy(LiniePoPrawej2)
            {
                SzerokoscKszt = 25,
                Przekroj = "25x25x1.5",
                RysowacWypelnienie = true,
                DlugoscRzeczywista = szerokoscNaPrawoOdRubin2 - 99.45
            };
            // The left-side profiles come first, and each side is listed in the same y order.
            return new List<ElementKonstrukcji>() { PrzyRubin2LewyDol, PrzyRubin2LewyDo, PrzyRubin2LewyGora, PrzyRubin2PrawyDol, PrzyRubin2PrawyDo, PrzyRubin2PrawyGora };
        }


    }
}
