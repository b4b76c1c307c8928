using System.Drawing;
using System.Xml;

namespace Aspose.Xps.XpsModel
{
    /// <summary>
    /// A segment of quadratic Bezier curves, each given by a control point and an end point.
    /// </summary>
    public sealed class XpsPolyQuadraticBezierSegment : XpsPathPolySegment
    {
        internal XpsPolyQuadraticBezierSegment(DocumentContext2 context, PointF[] points, bool isStroked = true) : base(context, points, isStroked)
        {
        }

        /// <summary>
        /// Reads the segment from its markup and appends it to the figure.
        /// </summary>
        internal XpsPolyQuadraticBezierSegment(XmlElement element, XpsElement parent) : base(parent.Context, null, true)
        {
            ParseXml(element);
            parent.Append(this);
        }

        internal override int GetPointsPerCurve()
        {
            return 2;
        }

        internal override XpsElement CreateCopy(bool deep, DocumentContext2 package, XpsElement parent, int parentIndex)
        {
            XpsPolyQuadraticBezierSegment copy = new XpsPolyQuadraticBezierSegment(package, GetPoints().ToArray(), IsStroked);
            CopySegmentTo(copy);
            return copy;
        }

        internal override void Accept(XpsModelVisitor visitor)
        {
            visitor.VisitPolyQuadraticSegment(this);
        }
    }
}
