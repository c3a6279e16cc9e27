/*
 * Defines the base hierarchy of drawing objects. ObiektRysunku carries the DXF layer name and
 * empty transform methods for subclasses to override. Three branches add WPF and DXF drawing for
 * single shapes, lists of shapes and raster images, and each base drawing method returns null
 * until overridden.
 */
using netDxf;
using netDxf.Entities;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Shapes;
using Image = System.Windows.Controls.Image;
using Shape = System.Windows.Shapes.Shape;

namespace ObleTix.Rysunek
{
    public class ObiektRysunku
    {
        /// <summary>
        /// Objects go on layer "0" unless a caller sets another name; the DXF drawing methods look
        /// up their layer by this name.
        /// </summary>
        public string NazwaWarstwyDXF { get; set; } = "0";

        public virtual void TranslacjaOWektor(double xt, double yt)
        {

        }

        public virtual void TranslacjaOSkale(double skala)
        {

        }

        public virtual void OdbicieLustrzaneWzdluzOsiX()
        {

        }

        public virtual void OdbicieLustrzaneWzdluzOsiY()
        {

        }
    }

    public class ObiektRysunkuProsty : ObiektRysunku
    {
        public virtual Shape RysujWPF()
        {
            return null;
        }

        public virtual List<EntityObject> RysujDXF(DxfDocument DxfDoc)
        {
            return null;
        }
    }


    /// <summary>
    /// Each branch declares its own RysujWPF with a different return type, so a caller must know
    /// the branch in order to call it.
    /// </summary>
    public class ObiektRysunkuZlozony : ObiektRysunku
    {
        public virtual List<Shape> RysujWPF()
        {
            return null;
        }

        public virtual List<EntityObject> RysujDXF(DxfDocument DxfDoc)
        {
            return null;
        }
    }

    public class ObiektRysunkuRaster : ObiektRysunku
    {
        public virtual Image RysujWPF()
        {
            return null;
        }

        public virtual List<EntityObject> RysujDXF(DxfDocument DxfDoc)
        {
            return null;
        }
    }
}
