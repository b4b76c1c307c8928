/*
 * Models an XPS arc segment, built either from values or from its markup element, and turns it
 * back into path-data text. GetSegmentData writes the radii, rotation, large-arc flag, sweep flag
 * and end point after the command. For a relative segment it writes the end point as an offset
 * from lastPoint. It then advances lastPoint to the absolute end so the next segment measures from
 * there. CreateCopy rebuilds the segment from its current values in the target context.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Xml;

namespace Aspose.Xps.XpsModel
{
    /// <summary>
    /// An elliptical arc from the current point to the point given.
    /// </summary>
    public sealed class XpsArcSegment : XpsPathSegment
    {
        internal XpsArcSegment(DocumentContext2 context, PointF point, SizeF size, float rotationAngle, bool isLargeArc,
            XpsSweepDirection sweepDirection, bool isStroked = true) : base(context, isStroked)
        {
            Point = point;
            Size = size;
            RotationAngle = rotationAngle;
            IsLargeArc = isLargeArc;
            SweepDirection = sweepDirection;
        }

        /// <summary>
        /// Reads the segment from its markup and appends it to the figure.
        /// </summary>
        internal XpsArcSegment(XmlElement element, XpsElement parent) : base(parent.Context, true)
        {
            ParseXml(element);
            parent.Append(this);
        }

        /// <summary>
        /// End point of the arc.
        /// </summary>
        public PointF Point { get; set; }

        /// <summary>
        /// Radii of the ellipse along x and y.
        /// </summary>
        public SizeF Size { get; set; }

        /// <summary>
        /// Rotation of the ellipse's x axis, in degrees.
        /// </summary>
        public float RotationAngle { get; set; }

        public bool IsLargeArc { get; set; }

        public XpsSweepDirection SweepDirection { get; set; }

        internal override PointF GetLastPoint()
        {
            return Point;
        }

        internal override string GetSegmentData(string command, ref PointF lastPoint)
        {
            StringBuilder text = new StringBuilder(command);
            // With an empty command no leading space is written, so the text starts directly with
            // the radii.
            if (command.Length > 0)
                text.Append(' ');
            text.Append(NumberFormatter2.FormatDouble(Size.Width)).Append(',').Append(NumberFormatter2.FormatDouble(Size.Height)).Append(' ');
            text.Append(NumberFormatter2.FormatDouble(RotationAngle)).Append(' ');
            text.Append(IsLargeArc ? '1' : '0').Append(' ');
            // Any sweep direction other than Clockwise is written as 0.
            text.Append(SweepDirection == XpsSweepDirection.Clockwise ? '1' : '0').Append(' ');
            // Example: an end of (30,40) after a lastPoint of (10,10) is written as the offset
            // (20,30) when relative, and as (30,40) otherwise.
            AppendPoint(text, IsRelative() ? new PointF(Point.X - lastPoint.X, Point.Y - lastPoint.Y) : Point);
            // lastPoint takes the absolute end even when an offset was written, so later relative
            // offsets do not accumulate errors.
            lastPoint = Point;
            // Removes any trailing spaces left by the appended text.
            return text.ToString().TrimEnd(' ');
        }

        internal override void ParseXml(XmlElement element)
        {
            base.ParseXml(element);
            Point = XpsBrush.ParsePoint(element.GetAttribute(StringTable.Lookup(-823214109)));
            // Needs at least two numbers; fewer throw IndexOutOfRangeException, and any extra
            // numbers are ignored.
            float[] size = XpsColor.ParseNumbers(element.GetAttribute(StringTable.Lookup(-823216080)));
            Size = new SizeF(size[0], size[1]);
            // A missing attribute yields an empty string, which float.Parse rejects with
            // FormatException.
            RotationAngle = float.Parse(element.GetAttribute(StringTable.Lookup(-823224353)), CultureInfo.InvariantCulture);
            // Any other text, including a missing attribute, leaves IsLargeArc false.
            IsLargeArc = element.GetAttribute(StringTable.Lookup(-823224373)) == StringTable.Lookup(-823320569);
            string text = element.GetAttribute(StringTable.Lookup(-823224326));
            // Without the attribute SweepDirection keeps the enum's zero value; Enum.Parse is
            // case-sensitive here and throws on an unknown name.
            if (text.Length > 0)
                SweepDirection = (XpsSweepDirection)Enum.Parse(typeof(XpsSweepDirection), text);
        }

        internal override XpsElement CreateCopy(bool deep, DocumentContext2 package, XpsElement parent, int parentIndex)
        {
            XpsArcSegment copy = new XpsArcSegment(package, Point, Size, RotationAngle, IsLargeArc, SweepDirection, IsStroked);
            CopySegmentTo(copy);
            return copy;
        }

        internal override void Accept(XpsModelVisitor visitor)
        {
            visitor.VisitArcSegment(this);
        }
    }
}
