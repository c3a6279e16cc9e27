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

            // An empty block name exports nothing. The Insert refers to a new Block by name only,
            // so the block content has to exist in the document under that name.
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
            // Scale and then the insertion offset are applied to the base shape on every call, so
            // repeated draws accumulate them.
            base.TranslacjaOSkale(Skala);
            base.TranslacjaOWektor(X, Y);
            return base.RysujWPF();
        }
        public override void TranslacjaOWektor(double xt, double yt)
        {
            X = X + xt;
            Y = Y + yt;
        }
    }
}
