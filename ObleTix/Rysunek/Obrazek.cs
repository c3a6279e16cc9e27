/*
 * Groups a list of drawing objects into one picture, drawn member by member in WPF and as a single
 * named block insert in DXF. RysujWPF casts each member to ObiektRysunkuProsty, so only simple
 * objects can be drawn in WPF. The DXF side uses only the block name, insertion point and mirror
 * flag, not the member list, and returns an empty list when there is no block name.
 */
using netDxf;
using netDxf.Blocks;
using netDxf.Collections;
using netDxf.Entities;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using Point = System.Windows.Point;
using Shape = System.Windows.Shapes.Shape;

namespace ObleTix.Rysunek
{
    class Obrazek : ObiektRysunkuZlozony
    {
        private readonly List<ObiektRysunku> listaObiektow = new List<ObiektRysunku>();
        private readonly string blokNazwa = "";
        public bool OdbicieLustrzaneWDXF { get; set; }
        public Point PunktWstawienia { get; set; }

        public Obrazek(List<ObiektRysunku> listaElementowRysunku, string nazwaBloku = "")
        {
            listaObiektow = listaElementowRysunku;
            blokNazwa = nazwaBloku;
        }

        /// <summary>
        /// The mirrors do nothing here; DXF mirroring goes through OdbicieLustrzaneWDXF instead.
        /// </summary>
        public override void OdbicieLustrzaneWzdluzOsiX()
        {

        }

        public override void OdbicieLustrzaneWzdluzOsiY()
        {

        }

        public override List<EntityObject> RysujDXF(DxfDocument DxfDoc)
        {
            List<EntityObject> entities = new List<EntityObject>();

            if (blokNazwa != "")
            {
                // The block is referenced by name only; when OdbicieLustrzaneWDXF is set, an X
                // scale of -1 mirrors the insert about its insertion point.
                EntityObject BlokInsert = new Insert(new Block(blokNazwa))
                {
                    Position = new Vector3(PunktWstawienia.X, PunktWstawienia.Y, 0),
                    Scale = !OdbicieLustrzaneWDXF ? new Vector3(1, 1, 1) : new Vector3(-1, 1, 1),
                    Layer = DxfDoc.Layers[NazwaWarstwyDXF]
                };
                entities.Add(BlokInsert);
            }

            return entities;
        }

        public override List<Shape> RysujWPF()
        {
            List<Shape> lstShape = new List<Shape>();

            foreach (ObiektRysunku or in listaObiektow)
            {
                lstShape.Add(((ObiektRysunkuProsty)or).RysujWPF());
            }

            return lstShape;
        }

        public override void TranslacjaOWektor(double xt, double yt)
        {
            foreach (ObiektRysunku or in listaObiektow)
            {
                // Only Linia, Luk and Ksztalt members are moved; members of any other type stay
                // where they are.
                if (or is Linia li)
                {
                    li.TranslacjaOWektor(xt, yt);
                }
                else if(or is Luk lu)
                {
                    lu.TranslacjaOWektor(xt, yt);
                }
                else if (or is Ksztalt ks)
                {
                    ks.TranslacjaOWektor(xt, yt);
                }
            }

            // Unlike the members, the insertion point moves by -yt in Y: with xt 5 and yt 3 it
            // goes from (0,0) to (5,-3).
            this.PunktWstawienia = new Point(this.PunktWstawienia.X + xt, this.PunktWstawienia.Y - yt);
        }
    }
}
