using System.Drawing;
using System.Xml;

namespace Aspose.Xps.XpsModel
{
    /// <summary>
    /// A segment of cubic Bezier curves, each given by two control points and an end point.
    /// </summary>
    public sealed class XpsPolyBezierSegment : XpsPathPolySegment
    {
        internal XpsPolyBezierSegment(DocumentContext2 context, PointF[] points, bool isStroked = true) : base(context, points, isStroked)
        {
        }

        /// <summary>
        /// Reads the segment from its markup and appends it to the figure.
        /// </summary>
        internal XpsPolyBezierSegment(XmlElement element, XpsElement parent) : base(parent.Context, null, true)
        {
            ParseXml(element);
            parent.Append(this);
        }

        internal override int GetPointsPerCurve()
        {
            return 3;
        }

        internal override XpsElement CreateCopy(bool deep, DocumentContext2 package, XpsElement parent, int parentIndex)
        {
            XpsPolyBezierSegment copy = new XpsPolyBezierSegment(package, GetPoints().ToArray(), IsStroked);
            CopySegmentTo(copy);
            return copy;
        }

        internal override void Accept(XpsModelVisitor visitor)
        {
            visitor.VisitPolyBezierSegment(this);
        }
    }
}
