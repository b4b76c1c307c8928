/*
 * Adds the start and end points of a linear gradient to the shared gradient brush, reading them
 * from markup after the base attributes and stops.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Xml;

namespace Aspose.Xps.XpsModel
{
    /// <summary>
    /// A gradient along the line from the start point to the end point.
    /// </summary>
    public sealed class XpsLinearGradientBrush : XpsGradientBrush
    {
        internal XpsLinearGradientBrush(DocumentContext2 context, List<XpsGradientStop> gradientStops, PointF startPoint, PointF endPoint)
            : base(context, gradientStops)
        {
            StartPoint = startPoint;
            EndPoint = endPoint;
        }

        public PointF StartPoint { get; set; }

        public PointF EndPoint { get; set; }

        internal override void ParseXml(XmlElement element)
        {
            base.ParseXml(element);
            StartPoint = ParsePoint(element.GetAttribute(StringTable.Lookup(-823305207)));
            EndPoint = ParsePoint(element.GetAttribute(StringTable.Lookup(-823305160)));
        }

        internal override XpsElement CreateCopy(bool deep, DocumentContext2 package, XpsElement parent, int parentIndex)
        {
            // Passing null stops makes the base constructor create an empty list, which
            // CopyGradientTo then fills with copies, so the copy never shares the source's list.
            XpsLinearGradientBrush copy = new XpsLinearGradientBrush(package, null, StartPoint, EndPoint);
            CopyGradientTo(copy, package);
            return copy;
        }

        internal override void Accept(XpsModelVisitor visitor)
        {
            // Only the brush itself is reported; its stops are not visited one by one here.
            visitor.VisitLinearGradientBrush(this);
        }
    }
}
