// Stand-in for the netDxf library's table objects (netDxf.Tables.Layer, TextStyle,
// DimensionStyle); netDxf is not served by NuGet. Only the members ObleTix calls.
namespace netDxf.Tables
{
    public class Layer
    {
        public Layer(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public class TextStyle
    {
        public TextStyle(string name, string fontFamilyName)
        {
            Name = name;
            FontFamilyName = fontFamilyName;
        }

        public string Name { get; }
        public string FontFamilyName { get; }

        public static TextStyle Default { get; } = new TextStyle("Standard", "simplex.shx");
    }

    public class DimensionStyle
    {
        public DimensionStyle(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public static DimensionStyle Default { get; } = new DimensionStyle("Standard");
    }
}
