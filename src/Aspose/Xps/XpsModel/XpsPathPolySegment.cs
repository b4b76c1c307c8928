using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Xml;

namespace Aspose.Xps.XpsModel
{
    /// <summary>
    /// Base of the segments made of a list of points taken in groups: one point a line, two a
    /// quadratic Bezier curve, three a cubic Bezier curve.
    /// </summary>
    public abstract class XpsPathPolySegment : XpsPathSegment
    {
        private readonly List<PointF> points;

        internal XpsPathPolySegment(DocumentContext2 context, PointF[] points, bool isStroked) : base(context, isStroked)
        {
            this.points = new List<PointF>(points ?? new PointF[0]);
        }

        /// <summary>
        /// Number of points one curve of the segment takes.
        /// </summary>
        internal abstract int GetPointsPerCurve();

        internal List<PointF> GetPoints()
        {
            return points;
        }

        internal override PointF GetLastPoint()
        {
            return points[points.Count - 1];
        }

        /// <summary>
        /// In the relative form each curve's points are given from the end of the curve before.
        /// </summary>
        internal override string GetSegmentData(string command, ref PointF lastPoint)
        {
            StringBuilder text = new StringBuilder(command);
            if (command.Length > 0)
                text.Append(' ');
            int perCurve = GetPointsPerCurve();
            PointF origin = lastPoint;
            for (int i = 0; i < points.Count; i++)
            {
                PointF point = points[i];
                AppendPoint(text, IsRelative() ? new PointF(point.X - origin.X, point.Y - origin.Y) : point);
                if ((i + 1) % perCurve == 0)
                    origin = point;
            }
            lastPoint = GetLastPoint();
            return text.ToString().TrimEnd(' ');
        }

        internal override void ParseXml(XmlElement element)
        {
            base.ParseXml(element);
            points.Clear();
            points.AddRange(ParsePoints(element.GetAttribute(StringTable.Lookup(-823225232))));
        }
    }
}
