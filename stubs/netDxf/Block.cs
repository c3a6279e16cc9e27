// Stand-in for the netDxf library's block (netDxf.Blocks.Block); netDxf is not served by NuGet.
// ObleTix makes blocks by name only, to insert them.
namespace netDxf.Blocks
{
    public class Block
    {
        public Block(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
