/*
 * Shows a bitmap loaded from a URI as a WPF Image placed through its margin, and exports it to DXF
 * as an insert of a block named after the file. Moving changes only the stored point, which is
 * read on the next draw.
 */
using netDxf;
using netDxf.Blocks;
using netDxf.Collections;
using netDxf.Entities;
using netDxf.Tables;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Point = System.Windows.Point;
using Image = System.Windows.Controls.Image;

namespace ObleTix.Rysunek
{
    public class Raster : ObiektRysunkuRaster 
    {
        double X;
        double Y;
        /// <summary>
        /// Created once in the constructor; every RysujWPF call returns this same object.
        /// </summary>
        readonly Image image;
        readonly string blokNazwa;
        public Raster(Uri uri, Point pktWstawienia, int wysokosc)
        {
            X = pktWstawienia.X;
            Y = pktWstawienia.Y;

            BitmapImage bmp = new BitmapImage(uri);

            // The block name is the last URI segment without its extension, so a path ending in
            // brama.png gives brama.
            blokNazwa = Path.GetFileNameWithoutExtension(uri.Segments.Last());

            // Only Height is set, so under the default Uniform stretch the width follows the
            // bitmap's aspect ratio.
            this.image = new Image
            {
                Source = bmp,
                Height = wysokosc
            };
        }


        public override Image RysujWPF()
        {
            // Thickness is a struct, so it is copied, changed and assigned back.
            Thickness margin = image.Margin;
            margin.Left = X;
            margin.Top = Y;
            image.Margin = margin;

            return image;
        }
        public override List<EntityObject> RysujDXF(DxfDocument DxfDoc)
        {
            List<EntityObject> lstDrawingObjsDXF = new List<EntityObject> { };

            // An empty name gives no insert. No Scale is set on this insert.
            if (blokNazwa != "")
            {
                Insert Blok = new Insert(new Block(blokNazwa))
                {
                    Position = new Vector3(X, -Y, 0),
                    Layer = DxfDoc.Layers[NazwaWarstwyDXF]
                };
                lstDrawingObjsDXF.Add(Blok);
            }
            return lstDrawingObjsDXF;
        }
        public override void TranslacjaOWektor(double xt, double yt)
        {
            X = X + xt;
            Y = Y + yt;
        }
    }
}
