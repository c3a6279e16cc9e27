// Stand-in for the netDxf library's drawing entities (netDxf.Entities: EntityObject, Line, Arc,
// Circle, Insert, MText, Spline, LinearDimension); netDxf is not served by NuGet. Each entity
// holds the geometry it is given; only the members ObleTix calls.
using System.Collections.Generic;
using System.Globalization;
using netDxf.Blocks;
using netDxf.Tables;

namespace netDxf.Entities
{
    public abstract class EntityObject
    {
        /// <summary>
        /// This stub leaves a new entity's layer null, while netDxf starts each entity on its
        /// default layer "0".
        /// </summary>
        public Layer Layer { get; set; }
    }

    public class Line : EntityObject
    {
        public Line(Vector2 startPoint, Vector2 endPoint)
        {
            StartPoint = new Vector3(startPoint.X, startPoint.Y, 0);
            EndPoint = new Vector3(endPoint.X, endPoint.Y, 0);
        }

        public Vector3 StartPoint { get; set; }
        public Vector3 EndPoint { get; set; }
    }

    public class Arc : EntityObject
    {
        /// <summary>Angles in degrees, counter-clockwise from start to end.</summary>
        public Arc(Vector2 center, double radius, double startAngle, double endAngle)
        {
            Center = new Vector3(center.X, center.Y, 0);
            Radius = radius;
            StartAngle = startAngle;
            EndAngle = endAngle;
        }

        public Vector3 Center { get; set; }
        public double Radius { get; set; }
        public double StartAngle { get; set; }
        public double EndAngle { get; set; }
    }

    public class Circle : EntityObject
    {
        public Circle(Vector2 center, double radius)
        {
            Center = new Vector3(center.X, center.Y, 0);
            Radius = radius;
        }

        public Vector3 Center { get; set; }
        public double Radius { get; set; }
    }

    public class Insert : EntityObject
    {
        public Insert(Block block)
        {
            Block = block;
        }

        public Block Block { get; }
        public Vector3 Position { get; set; }
        public Vector3 Scale { get; set; } = new Vector3(1, 1, 1);
    }

    public class MTextFormattingOptions
    {
        public MTextFormattingOptions(TextStyle style)
        {
            FontName = style.FontFamilyName;
        }

        public string FontName { get; set; }
        public double WidthFactor { get; set; } = 1.0;
    }

    public class MText : EntityObject
    {
        public double Height { get; set; } = 1.0;
        public TextStyle Style { get; set; } = TextStyle.Default;
        public Vector3 Position { get; set; }
        public string Value { get; set; } = "";

        /// <summary>
        /// Appends the text with MText codes for the options that differ from the style:
        /// \f for the font, \W for the width factor, e.g. {\fArial;\W0.8;Tekst}.
        /// </summary>
        public void Write(string text, MTextFormattingOptions options)
        {
            string kody = "";
            if (options.FontName != Style.FontFamilyName)
            {
                kody += "\\f" + options.FontName + ";";
            }
            if (options.WidthFactor != 1.0)
            {
                kody += "\\W" + options.WidthFactor.ToString(CultureInfo.InvariantCulture) + ";";
            }
            Value += kody == "" ? text : "{" + kody + text + "}";
        }
    }

    public enum SplineKnotParameterization
    {
        FitChord,
        FitUniform
    }

    public class Spline : EntityObject
    {
        public Spline(IEnumerable<Vector3> fitPoints)
        {
            FitPoints = new List<Vector3>(fitPoints);
        }

        public List<Vector3> FitPoints { get; }
        public Vector3 StartTangent { get; set; }
        public Vector3 EndTangent { get; set; }
        public SplineKnotParameterization KnotParameterization { get; set; }
    }

    public class LinearDimension : EntityObject
    {
        /// <summary>Offset from the measured line; rotation in degrees.</summary>
        public LinearDimension(Vector2 firstPoint, Vector2 secondPoint, double offset, double rotation, DimensionStyle style)
        {
            FirstReferencePoint = firstPoint;
            SecondReferencePoint = secondPoint;
            Offset = offset;
            Rotation = rotation;
            Style = style;
        }

        public Vector2 FirstReferencePoint { get; set; }
        public Vector2 SecondReferencePoint { get; set; }
        public double Offset { get; set; }
        public double Rotation { get; set; }
        public DimensionStyle Style { get; set; }
    }
}
