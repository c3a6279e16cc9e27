/*
 * Base for dimension objects: translation does nothing and RysujDXF returns null unless a subclass
 * overrides them.
 */
using netDxf;
using netDxf.Entities;

namespace ObleTix.RysunekWymiarowanie
{
    public class ObiektWymiar
    {
        public string NazwaWarstwyDXF { get; set; } = "0";

        public virtual void TranslacjaOWektor(double xt, double yt) { }

        public virtual System.Collections.Generic.List<EntityObject> RysujDXF(DxfDocument DxfDoc)
        {
            return null;
        }
    }
}
