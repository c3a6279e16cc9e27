/*
 * Builds a fixed decorative element from filled Ksztalt outlines whose coordinates are written
 * around the origin. Four four-sided bars sit in bands between |y|=51.5 and 66.5, mirror images of
 * each other across both axes. A central twelve-edge outline carries three cut-outs: a diamond in
 * the middle and one six-edge outline on each side. The bars and the central outline go into the
 * returned list, and each one is then assigned the PROFILE layer and offset by the insertion point
 * given to the constructor.
 */
using netDxf;
using ObleTix.Rysunek;
using System.Collections.Generic;
using System.Windows;

namespace ObleTix.Konstrukcje.Wypelnienie
{
    public class OpalElOzd :ElementWypelnienia
    {
        /// <summary>
        /// The insertion point, applied to every listed shape only at the end of
        /// RysujElementOzdobny.
        /// </summary>
        Point pWstaw;
        public string ProfilElementuOzdobnego = "20x20x1.5";
        public OpalElOzd(Point pktWstawElOzd)
        {
            pWstaw = pktWstawElOzd;
        }

        public override List<ObiektRysunku> GetListaPrymitywow()
        {
            return RysujElementOzdobny();
        }

        private List<ObiektRysunku> RysujElementOzdobny()
        {
            List<ObiektRysunku> lista = new List<ObiektRysunku>();

            // The true argument is the same flag that KsztaltownikPoziomy passes as
            // RysowacWypelnienie.
            Ksztalt l2 = new Ksztalt(true);
            // Left upper bar from x=-315. Its top edge ends at x≈-170.38 and its bottom edge at
            // x≈-185.38, so the inner end slants 15 across over 15 of height.
            l2.DodajDoObwiedni(new Linia(new Point(-315,66.5), new Point(-170.380771697484, 66.5), false));
            l2.DodajDoObwiedni(new Linia(new Point(-170.380771697484, 66.5), new Point(-185.380771697484, 51.5), false));
            l2.DodajDoObwiedni(new Linia(new Point(-185.380771697484, 51.5), new Point(-315, 51.5), false));
            l2.DodajDoObwiedni(new Linia(new Point(-315, 51.5), new Point(-315, 66.5), false));



            // Mirror of l2 across the x axis: same x values, negated y.
            Ksztalt l3 = new Ksztalt(true);
            l3.DodajDoObwiedni(new Linia(new Point(-315, -66.5), new Point(-170.380771697484, -66.5), false));
            l3.DodajDoObwiedni(new Linia(new Point(-170.380771697484, -66.5), new Point(-185.380771697484, -51.5), false));
            l3.DodajDoObwiedni(new Linia(new Point(-185.380771697484, -51.5), new Point(-315, -51.5), false));
            l3.DodajDoObwiedni(new Linia(new Point(-315, -51.5), new Point(-315, -66.5), false));


            // Mirror of l2 across the y axis: the bar starts at x≈170.38 and x≈185.38 and extends
            // to x=315.
            Ksztalt l4 = new Ksztalt(true);
            l4.DodajDoObwiedni(new Linia(new Point(170.380771697499, 66.5), new Point(315, 66.5), false));
            l4.DodajDoObwiedni(new Linia(new Point(315, 66.5), new Point(315, 51.5), false));
            l4.DodajDoObwiedni(new Linia(new Point(315, 51.5), new Point(185.380771697499, 51.5), false));
            l4.DodajDoObwiedni(new Linia(new Point(185.380771697499, 51.5), new Point(170.380771697499, 66.5), false));


            // Mirror of l2 across both axes, placed in the lower right.
            Ksztalt l3prawa = new Ksztalt(true);
            l3prawa.DodajDoObwiedni(new Linia(new Point(170.380771697499, -66.5), new Point(315, -66.5), false));
            l3prawa.DodajDoObwiedni(new Linia(new Point(315, -66.5), new Point(315, -51.5), false));
            l3prawa.DodajDoObwiedni(new Linia(new Point(315, -51.5), new Point(185.380771697499, -51.5), false));
            l3prawa.DodajDoObwiedni(new Linia(new Point(185.380771697499, -51.5), new Point(170.380771697499, -66.5), false));

            // Closed outer outline, symmetric about both axes. It reaches x≈±236.88 on the x axis
            // and y≈±148.49 at its outer corners, and its notches come in to y≈±102.53 at x=0.
            Ksztalt l5 = new Ksztalt(true);

            l5.DodajDoObwiedni(new Linia(new Point(-236.880771697484, 0), new Point(-88.388347648317, 148.492424049175), false));
            l5.DodajDoObwiedni(new Linia(new Point(-88.388347648317, 148.492424049175), new Point(-21.2132034355891, 81.3172798364503), false));
            l5.DodajDoObwiedni(new Linia(new Point(-21.2132034355891, 81.3172798364503), new Point(0, 102.530483272047), false));
            l5.DodajDoObwiedni(new Linia(new Point(0, 102.530483272047), new Point(21.2132034356036, 81.3172798364503), false));
            l5.DodajDoObwiedni(new Linia(new Point(21.2132034356036, 81.3172798364503), new Point(88.388347648317, 148.492424049175), false));
            l5.DodajDoObwiedni(new Linia(new Point(88.388347648317, 148.492424049175), new Point(236.880771697499, 0), false));
            l5.DodajDoObwiedni(new Linia(new Point(236.880771697499, 0), new Point(88.388347648317, -148.492424049175), false));
            l5.DodajDoObwiedni(new Linia(new Point(88.388347648317, -148.492424049175), new Point(21.2132034356036, -81.317279836454), false));
            l5.DodajDoObwiedni(new Linia(new Point(21.2132034356036, -81.317279836454), new Point(0, -102.53048327205), false));
            l5.DodajDoObwiedni(new Linia(new Point(0, -102.53048327205), new Point(-21.2132034355891, -81.317279836454), false));
            l5.DodajDoObwiedni(new Linia(new Point(-21.2132034355891, -81.317279836454), new Point(-88.388347648317, -148.492424049175), false));
            l5.DodajDoObwiedni(new Linia(new Point(-88.388347648317, -148.492424049175), new Point(-236.880771697484, 0), false));

            // Diamond with vertices about 67.18 from the origin on each axis, used as a hole in
            // l5.
            Ksztalt l5srodek = new Ksztalt(true);
            l5srodek.DodajDoObwiedni(new Linia(new Point(0, 67.1751442127206), new Point(67.1751442127279, 0), false));
            l5srodek.DodajDoObwiedni(new Linia(new Point(67.1751442127279, 0), new Point(0, -67.1751442127206), false));
            l5srodek.DodajDoObwiedni(new Linia(new Point(0, -67.1751442127243), new Point(-67.1751442127279, 0), false));
            l5srodek.DodajDoObwiedni(new Linia(new Point(-67.1751442127133, 0), new Point(0, 67.1751442127243), false));
            // The cut-outs get their layer here because the loop at the end reaches only shapes
            // held in lista, and these three are never added to it.
            l5srodek.NazwaWarstwyDXF = "PROFILE";

            // Six-edge hole left of centre. It spans x from about -201.53 to -38.89 and reaches
            // |y|≈113.14 at its outer corners.
            Ksztalt l5lewy = new Ksztalt(true);
            l5lewy.DodajDoObwiedni(new Linia(new Point(-201.525432638155, -3.63797880709171E-12), new Point(-88.388347648317, 113.137084989849), false));
            l5lewy.DodajDoObwiedni(new Linia(new Point(-88.388347648317, 113.137084989849), new Point(-38.8908729652467, 63.6396103067891), false));
            l5lewy.DodajDoObwiedni(new Linia(new Point(-38.8908729652467, 63.6396103067891), new Point(-102.530483272043, 0), false));
            l5lewy.DodajDoObwiedni(new Linia(new Point(-102.530483272043, 0), new Point(-38.8908729652467, -63.6396103067891), false));
            l5lewy.DodajDoObwiedni(new Linia(new Point(-38.8908729652467, -63.6396103067891), new Point(-88.388347648317, -113.137084989849), false));
            l5lewy.DodajDoObwiedni(new Linia(new Point(-88.388347648317, -113.137084989849), new Point(-201.525432638155, -3.63797880709171E-12), false));
            l5lewy.NazwaWarstwyDXF = "PROFILE";


            // Mirror of l5lewy across the y axis, as the hole right of centre.
            Ksztalt l5prawy = new Ksztalt(true);
            l5prawy.DodajDoObwiedni(new Linia(new Point(201.525432638169, 0), new Point(88.388347648317, 113.137084989849), false));
            l5prawy.DodajDoObwiedni(new Linia(new Point(88.388347648317, 113.137084989849), new Point(38.8908729652612, 63.6396103067891), false));
            l5prawy.DodajDoObwiedni(new Linia(new Point(38.8908729652612, 63.6396103067891), new Point(102.530483272058, 0), false));
            l5prawy.DodajDoObwiedni(new Linia(new Point(102.530483272058, 0), new Point(38.8908729652612, -63.6396103067891), false));
            l5prawy.DodajDoObwiedni(new Linia(new Point(38.8908729652612, -63.6396103067891), new Point(88.388347648317, -113.137084989849), false));
            l5prawy.DodajDoObwiedni(new Linia(new Point(88.388347648317, -113.137084989849), new Point(201.525432638169, 0), false));
            l5prawy.NazwaWarstwyDXF = "PROFILE";

            // The three holes are attached to l5 as cut-outs, not listed separately, so they can
            // be reached only through l5.
            l5.DodajDoWyciecia(l5srodek);
            l5.DodajDoWyciecia(l5lewy);
            l5.DodajDoWyciecia(l5prawy);

            // Five top-level shapes are returned: four bars and l5 with its cut-outs.
            lista.Add(l2);
            lista.Add(l3);
            lista.Add(l4);
            lista.Add(l3prawa);
            lista.Add(l5);

            // The layer set here overwrites whatever the listed shapes had. pWstaw's X and Y are
            // then passed to TranslacjaOWektor, so the origin-centred coordinates above are placed
            // relative to the insertion point.
            foreach(var ele in lista)
            {
                ele.NazwaWarstwyDXF = "PROFILE";
                ele.TranslacjaOWektor(pWstaw.X, pWstaw.Y);
            }

            
            return lista;
        }
    }
}
