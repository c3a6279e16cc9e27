/*
 * Pairs a filled shape from the Ksztalt base with the name of a DXF block. The WPF output is the
 * base shape, scaled once by Skala and moved to the insertion point. The DXF output is a block
 * insert at the same point, with Y negated and uniform scale Skala.
 */
using netDxf;
using netDxf.Blocks;
using netDxf.Collections;
using netDxf.Entities;
using netDxf.Tables;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using Point = System.Windows.Point;
using Shape = System.Windows.Shapes.Shape;

namespace ObleTix.Rysunek
{
    public class ObrazekWypelniony : Ksztalt
    {
        double X;
        double Y;
        /// <summary>
        /// przeskalowano records that the base shape is already scaled; przesX and przesY hold the
        /// offset already applied to it, starting at 0.
        /// </summary>
        bool przeskalowano;
        double przesX;
        double przesY;
        public string blokNazwa { get; private set; }
        public double Skala { get; set; }

        public ObrazekWypelniony(Brush kolorWypelnienia, string blokNazwa, Point pktWstawienia, double Skala) : base(kolorWypelnienia)
        {
            X = pktWstawienia.X;
            Y = pktWstawienia.Y;
            this.blokNazwa = blokNazwa;
            this.Skala = Skala;
        }

        public override List<EntityObject> RysujDXF(DxfDocument DxfDoc)
        {
            List<EntityObject> lstDrawingObjsDXF = new List<EntityObject> { };

            // An empty block name produces no entity.
            if (blokNazwa != "")
            {
                Insert Blok = new Insert(new Block(blokNazwa))
                {
                    Position = new Vector3(X, -Y, 0),
                    Scale = new Vector3(Skala, Skala, Skala),
                    Layer = DxfDoc.Layers[NazwaWarstwyDXF]
                };
                lstDrawingObjsDXF.Add(Blok);
            }
            return lstDrawingObjsDXF;
        }
        public override Shape RysujWPF()
        {
            // Scale is applied to the base shape once, then only the change of the insertion
            // offset since the previous draw is applied.
            if (!przeskalowano)
            {
                base.TranslacjaOSkale(Skala);
                przeskalowano = true;
            }
            // Example: inserted at (100,50), the first draw moves the base by (100,50); after
            // TranslacjaOWektor(10,0) the next draw moves it by only (10,0). Scaling runs first,
            // so the offset itself is never scaled, and a later change of Skala affects only the
            // DXF insert.
            base.TranslacjaOWektor(X - przesX, Y - przesY);
            przesX = X;
            przesY = Y;
            return base.RysujWPF();
        }
        public override void TranslacjaOWektor(double xt, double yt)
        {
            // Only records the new point; the base shape moves at the next RysujWPF.
            X = X + xt;
            Y = Y + yt;
        }
    }
}
