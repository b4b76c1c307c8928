using System.Drawing;
using System.Xml;

namespace Aspose.Xps.XpsModel
{
    /// <summary>
    /// A segment of straight lines through the points.
    /// </summary>
    public sealed class XpsPolyLineSegment : XpsPathPolySegment
    {
        internal XpsPolyLineSegment(DocumentContext2 context, PointF[] points, bool isStroked = true) : base(context, points, isStroked)
        {
        }

        /// <summary>
        /// Reads the segment from its markup and appends it to the figure.
        /// </summary>
        internal XpsPolyLineSegment(XmlElement element, XpsElement parent) : base(parent.Context, null, true)
        {
            ParseXml(element);
            parent.Append(this);
        }

        internal override int GetPointsPerCurve()
        {
            return 1;
        }

        internal override XpsElement CreateCopy(bool deep, DocumentContext2 package, XpsElement parent, int parentIndex)
        {
            XpsPolyLineSegment copy = new XpsPolyLineSegment(package, GetPoints().ToArray(), IsStroked);
            CopySegmentTo(copy);
            return copy;
        }

        internal override void Accept(XpsModelVisitor visitor)
        {
            visitor.VisitPolyLineSegment(this);
        }
    }
}
