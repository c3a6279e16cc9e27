// Stand-in for the netDxf library's document (netDxf.DxfDocument); netDxf is not served by NuGet.
// ObleTix only reads layers from it by name; nothing creates, fills or saves a document.
using netDxf.Collections;

namespace netDxf
{
    public class DxfDocument
    {
        public Layers Layers { get; } = new Layers();
    }
}
