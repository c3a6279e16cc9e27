// Stand-in for the netDxf library's layer collection (netDxf.Collections.Layers); netDxf is not
// served by NuGet. A layer asked for by name is made on first use and kept, so each entity
// carries the named layer it was given.
using System.Collections.Generic;
using netDxf.Tables;

namespace netDxf.Collections
{
    public class Layers
    {
        private readonly Dictionary<string, Layer> warstwy = new Dictionary<string, Layer>();

        public Layer this[string name]
        {
            get
            {
                if (!warstwy.TryGetValue(name, out Layer layer))
                {
                    layer = new Layer(name);
                    warstwy.Add(name, layer);
                }
                return layer;
            }
        }
    }
}
