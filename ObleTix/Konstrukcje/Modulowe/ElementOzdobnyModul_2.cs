/*
 * Builds a fixed decorative pattern in local coordinates as a list of Ksztalt shapes. Three
 * chevrons are drawn as mirrored pairs of 45-degree bands. Horizontal strips run from each chevron
 * arm out to plus or minus half the given width, so only the strips stretch with the width while
 * the chevrons keep their size. Every shape is then mirrored, put on the PROFILE layer and moved
 * to the insertion point. Each call builds new objects, so these transforms never pile up between
 * calls.
 */
using System.Collections.Generic;
using ObleTix.Konstrukcje.Wypelnienie;
using ObleTix.Rysunek;
using System.Windows;

namespace ObleTix.Konstrukcje.Modulowe
{
    internal class ElementOzdobnyModul_2 : ElementWypelnienia
    {
        /// <summary>
        /// Local origin of the pattern; every shape is shifted by it as the last step.
        /// </summary>
        private Point pWstaw;
        /// <summary>
        /// Full width that the side strips span. Their outer ends sit at minus and plus half of it,
        /// so 1000 gives x = -500 and x = 500.
        /// </summary>
        private readonly double szerElOzd;

        public ElementOzdobnyModul_2(Point pktWstawOzdobny, double szerokoscOzdobnego)
        {
            pWstaw = pktWstawOzdobny;
            this.szerElOzd = szerokoscOzdobnego;
        }
        public override List<ObiektRysunku> GetListaPrymitywow()
        {
            return RysujElementOzdobny();
        }

        private List<ObiektRysunku> RysujElementOzdobny()
        {
            List<ObiektRysunku> lPrymitywow = new List<ObiektRysunku>();
            Ksztalt uk1 = new Ksztalt(true);

            // Left arm of the smallest chevron. The edge from the apex near (0, 50) to (-50, 0)
            // and the edge from (-56.2, 15) to (0, 71.2) both run at 45 degrees, so the band
            // between them keeps a constant width.
            uk1.DodajDoObwiedni(new Linia(new Point(5.82076609134674E-11, 50.0000436695482), new Point(-50, 4.36695263488218E-05)));
            uk1.DodajDoObwiedni(new Linia(new Point(-50, 4.36695263488218E-05), new Point(-56.2132034355891, 15.0000436695263)));
            uk1.DodajDoObwiedni(new Linia(new Point(-56.2132034355891, 15.0000436695263), new Point(0, 71.2132471051154)));
            uk1.DodajDoObwiedni(new Linia(new Point(0, 71.2132471051154), new Point(5.82076609134674E-11, 50.0000436695482)));

            Ksztalt uk2 = new Ksztalt(true);

            // Mirror image of uk1 across x = 0, with every x negated.
            uk2.DodajDoObwiedni(new Linia(new Point(5.82076609134674E-11, 50.0000436695482), new Point(50, 4.36695263488218E-05)));
            uk2.DodajDoObwiedni(new Linia(new Point(50, 4.36695263488218E-05), new Point(56.2132034356473, 15.0000436695263)));
            uk2.DodajDoObwiedni(new Linia(new Point(56.2132034356473, 15.0000436695263), new Point(0, 71.2132471051154)));
            uk2.DodajDoObwiedni(new Linia(new Point(0, 71.2132471051154), new Point(5.82076609134674E-11, 50.0000436695482)));

            Ksztalt uk3 = new Ksztalt(true);

            // Middle chevron, the same 45-degree band as uk1. Its apex is 162.2 higher (212.2
            // against 50) and its arm reaches x = -100 instead of -50.
            uk3.DodajDoObwiedni(new Linia(new Point(5.82076609134674E-11, 212.200043669553), new Point(-100, 112.200043669531)));
            uk3.DodajDoObwiedni(new Linia(new Point(-100, 112.200043669531), new Point(-106.213203435531, 127.200043669531)));
            uk3.DodajDoObwiedni(new Linia(new Point(-106.213203435531, 127.200043669531), new Point(0, 233.413247105113)));
            uk3.DodajDoObwiedni(new Linia(new Point(0, 233.413247105113), new Point(5.82076609134674E-11, 212.200043669553)));

            Ksztalt uk4 = new Ksztalt(true);

            uk4.DodajDoObwiedni(new Linia(new Point(5.82076609134674E-11, 212.200043669553), new Point(100, 112.200043669531)));
            uk4.DodajDoObwiedni(new Linia(new Point(100, 112.200043669531), new Point(106.213203435647, 127.200043669531)));
            uk4.DodajDoObwiedni(new Linia(new Point(106.213203435647, 127.200043669531), new Point(0, 233.413247105113)));
            uk4.DodajDoObwiedni(new Linia(new Point(0, 233.413247105113), new Point(5.82076609134674E-11, 212.200043669553)));

            Ksztalt uk5 = new Ksztalt(true);

            // Largest chevron, again 162.2 higher, with its apex at 374.4 and arms reaching 150 to
            // each side; uk6 mirrors it.
            uk5.DodajDoObwiedni(new Linia(new Point(1.16415321826935E-10, 374.400043669571), new Point(-150, 224.400043669528)));
            uk5.DodajDoObwiedni(new Linia(new Point(-150, 224.400043669528), new Point(-156.213203435531, 239.400043669528)));
            uk5.DodajDoObwiedni(new Linia(new Point(-156.213203435531, 239.400043669528), new Point(0, 395.613247105088)));
            uk5.DodajDoObwiedni(new Linia(new Point(0, 395.613247105088), new Point(1.16415321826935E-10, 374.400043669571)));

            Ksztalt uk6 = new Ksztalt(true);

            uk6.DodajDoObwiedni(new Linia(new Point(1.16415321826935E-10, 374.400043669571), new Point(150.000000000058, 224.400043669528)));
            uk6.DodajDoObwiedni(new Linia(new Point(150.000000000058, 224.400043669528), new Point(156.213203435647, 239.400043669528)));
            uk6.DodajDoObwiedni(new Linia(new Point(156.213203435647, 239.400043669528), new Point(0, 395.613247105088)));
            uk6.DodajDoObwiedni(new Linia(new Point(0, 395.613247105088), new Point(1.16415321826935E-10, 374.400043669571)));

            lPrymitywow.Add(uk1);
            lPrymitywow.Add(uk2);
            lPrymitywow.Add(uk3);
            lPrymitywow.Add(uk4);
            lPrymitywow.Add(uk5);
            lPrymitywow.Add(uk6);

            Ksztalt ukg = new Ksztalt(true);

            // Left strip for the largest chevron. It starts at -szerElOzd/2 and runs at y 239.4
            // and 224.4, the heights of uk5's outer corners (-156.2, 239.4) and (-150, 224.4), so
            // strip and arm meet edge to edge. With szerElOzd = 1000 it spans x from -500 to about
            // -156.
            ukg.DodajDoObwiedni(new Linia(new Point(-szerElOzd / 2, 239.400043669528), new Point(-156.213203435647, 239.400043669528)));
            ukg.DodajDoObwiedni(new Linia(new Point(-156.213203435647, 239.400043669528), new Point(-150, 224.400043669528)));
            ukg.DodajDoObwiedni(new Linia(new Point(-150, 224.400043669528), new Point(-szerElOzd / 2, 224.400043669528)));

            Ksztalt ukd = new Ksztalt(true);

            // Right counterpart of ukg, built from the same points with x negated.
            ukd.DodajDoObwiedni(new Linia(new Point(szerElOzd / 2, 239.400043669528), new Point(156.213203435647, 239.400043669528)));
            ukd.DodajDoObwiedni(new Linia(new Point(156.213203435647, 239.400043669528), new Point(150, 224.400043669528)));
            ukd.DodajDoObwiedni(new Linia(new Point(150, 224.400043669528), new Point(szerElOzd / 2, 224.400043669528)));

            // Strips for the middle chevron, joined at the outer corners of uk3 and uk4 at y 112.2
            // and 127.2.
            Ksztalt uks = new Ksztalt(true);

            uks.DodajDoObwiedni(new Linia(new Point(-szerElOzd / 2, 127.200043669531), new Point(-106.213203435531, 127.200043669531)));
            uks.DodajDoObwiedni(new Linia(new Point(-106.213203435531, 127.200043669531), new Point(-100, 112.200043669531)));
            uks.DodajDoObwiedni(new Linia(new Point(-100, 112.200043669531), new Point(-szerElOzd / 2, 112.200043669531)));

            Ksztalt ukn = new Ksztalt(true);

            ukn.DodajDoObwiedni(new Linia(new Point(szerElOzd / 2, 127.200043669531), new Point(106.213203435531, 127.200043669531)));
            ukn.DodajDoObwiedni(new Linia(new Point(106.213203435531, 127.200043669531), new Point(100, 112.200043669531)));
            ukn.DodajDoObwiedni(new Linia(new Point(100, 112.200043669531), new Point(szerElOzd / 2, 112.200043669531)));

            // Strips for the smallest chevron, joined at the outer corners of uk1 and uk2 at y 0
            // and y 15.
            Ksztalt uka = new Ksztalt(true);

            uka.DodajDoObwiedni(new Linia(new Point(-szerElOzd / 2, 15.0000436695263), new Point(-56.2132034355891, 15.0000436695263)));
            uka.DodajDoObwiedni(new Linia(new Point(-56.2132034355891, 15.0000436695263), new Point(-50, 4.36695263488218E-05)));
            uka.DodajDoObwiedni(new Linia(new Point(-50, 4.36695263488218E-05), new Point(-szerElOzd / 2, 4.36695263488218E-05)));

            Ksztalt ukb = new Ksztalt(true);

            ukb.DodajDoObwiedni(new Linia(new Point(szerElOzd / 2, 15.0000436695263), new Point(56.2132034355891, 15.0000436695263)));
            ukb.DodajDoObwiedni(new Linia(new Point(56.2132034355891, 15.0000436695263), new Point(50, 4.36695263488218E-05)));
            ukb.DodajDoObwiedni(new Linia(new Point(50, 4.36695263488218E-05), new Point(szerElOzd / 2, 4.36695263488218E-05)));

            Ksztalt ukel = new Ksztalt(true);

            // This strip ends on the slanted outer edge of uk5. That edge leaves (-156.2, 239.4)
            // at 45 degrees, so it is at x = -156.2 + 97.2 = -59.0 when y = 336.6 and at x = -44.0
            // when y = 351.6; these are the two inner points used here.
            ukel.DodajDoObwiedni(new Linia(new Point(-szerElOzd / 2, 351.6), new Point(-44.0132, 351.6)));
            ukel.DodajDoObwiedni(new Linia(new Point(-44.0132, 351.6), new Point(-59.0132, 336.6)));
            ukel.DodajDoObwiedni(new Linia(new Point(-59.0132, 336.6), new Point(-szerElOzd / 2, 336.6)));


            Ksztalt ukif = new Ksztalt(true);

            // Mirror of ukel, ending on the outer edge of uk6.
            ukif.DodajDoObwiedni(new Linia(new Point(szerElOzd / 2, 351.6), new Point(44.0132, 351.6)));
            ukif.DodajDoObwiedni(new Linia(new Point(44.0132, 351.6), new Point(59.0132, 336.6)));
            ukif.DodajDoObwiedni(new Linia(new Point(59.0132, 336.6), new Point(szerElOzd / 2, 336.6)));

            lPrymitywow.Add(ukg);
            lPrymitywow.Add(ukd);
            lPrymitywow.Add(uks);
            lPrymitywow.Add(ukn);
            lPrymitywow.Add(uka);
            lPrymitywow.Add(ukb);
            lPrymitywow.Add(ukel);
            lPrymitywow.Add(ukif);
            // Each shape is mirrored while it still sits around the local origin and only then
            // shifted to pWstaw. This order keeps the mirror independent of where the pattern is
            // placed.
            foreach (ObiektRysunku o in lPrymitywow)
            {
                o.OdbicieLustrzaneWzdluzOsiX();
                // The same layer name that Poprzeczka gives its outline.
                o.NazwaWarstwyDXF = "PROFILE";
                o.TranslacjaOWektor(pWstaw.X, pWstaw.Y);
            }
            return lPrymitywow;
        }
    }
}
