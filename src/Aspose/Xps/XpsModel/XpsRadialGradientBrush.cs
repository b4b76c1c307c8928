/*
 * Holds a radial gradient's centre, gradient origin and two radii on top of the stops kept by the
 * gradient brush base, reads them from markup and copies them. ParseXml lets the base read its
 * part before setting the four values; CreateCopy builds the copy from the four values and leaves
 * the rest to CopyGradientTo.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Xml;

namespace Aspose.Xps.XpsModel
{
    /// <summary>
    /// A gradient from the gradient origin out to the ellipse around the centre.
    /// </summary>
    public sealed class XpsRadialGradientBrush : XpsGradientBrush
    {
        internal XpsRadialGradientBrush(DocumentContext2 context, List<XpsGradientStop> gradientStops, PointF center, PointF gradientOrigin, float radiusX, float radiusY)
            : base(context, gradientStops)
        {
            Center = center;
            GradientOrigin = gradientOrigin;
            RadiusX = radiusX;
            RadiusY = radiusY;
        }

        public PointF Center { get; set; }

        public PointF GradientOrigin { get; set; }

        public float RadiusX { get; set; }

        public float RadiusY { get; set; }

        internal override void ParseXml(XmlElement element)
        {
            base.ParseXml(element);
            Center = ParsePoint(element.GetAttribute(StringTable.Lookup(-823229677)));
            GradientOrigin = ParsePoint(element.GetAttribute(StringTable.Lookup(-823225298)));
            // float.Parse with the invariant culture reads a dot as the decimal point whatever the
            // thread culture is; a missing attribute comes back as an empty string and throws
            // FormatException, as does any non-numeric text.
            RadiusX = float.Parse(element.GetAttribute(StringTable.Lookup(-823225131)), CultureInfo.InvariantCulture);
            RadiusY = float.Parse(element.GetAttribute(StringTable.Lookup(-823225141)), CultureInfo.InvariantCulture);
        }

        internal override XpsElement CreateCopy(bool deep, DocumentContext2 package, XpsElement parent, int parentIndex)
        {
            // No stops are passed here; CopyGradientTo then fills in the gradient part for the
            // target package.
            XpsRadialGradientBrush copy = new XpsRadialGradientBrush(package, null, Center, GradientOrigin, RadiusX, RadiusY);
            CopyGradientTo(copy, package);
            return copy;
        }

        internal override void Accept(XpsModelVisitor visitor)
        {
            visitor.VisitRadialGradientBrush(this);
        }
    }
}
