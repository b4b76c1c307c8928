using System.Collections;
using System.Drawing;
using System.Xml;

namespace Aspose.Xps.XpsModel
{
    /// <summary>
    /// A connected run of segments from a start point, open or closed.
    /// </summary>
    public sealed class XpsPathFigure : XpsElement
    {
        private readonly XpsList<XpsPathSegment> segments;
        private bool relative;

        internal XpsPathFigure(DocumentContext2 context, PointF startPoint, bool isClosed)
            : this(context, startPoint, null, isClosed)
        {
        }

        internal XpsPathFigure(DocumentContext2 context, PointF startPoint, XpsList<XpsPathSegment> segments, bool isClosed)
            : base(context)
        {
            this.segments = segments ?? new XpsList<XpsPathSegment>();
            StartPoint = startPoint;
            IsClosed = isClosed;
            IsFilled = true;
        }

        /// <summary>
        /// Reads the figure from its markup and appends it to the geometry; the segments follow as
        /// its children.
        /// </summary>
        internal XpsPathFigure(XmlElement element, XpsElement parent) : this(parent.Context, PointF.Empty, false)
        {
            ParseXml(element);
            parent.Append(this);
        }

        public XpsList<XpsPathSegment> Segments
        {
            get { return segments; }
        }

        public PointF StartPoint { get; set; }

        public bool IsClosed { get; set; }

        public bool IsFilled { get; set; }

        internal override IList Items
        {
            get { return segments; }
        }

        /// <summary>
        /// Whether the start point was given relative to the figure before (a lower-case move).
        /// </summary>
        internal bool IsRelative()
        {
            return relative;
        }

        internal void SetRelative(bool value)
        {
            relative = value;
        }

        /// <summary>
        /// End point of the last segment, or the start point of a figure without segments.
        /// </summary>
        internal PointF GetLastPoint()
        {
            return segments.Count == 0 ? StartPoint : segments[segments.Count - 1].GetLastPoint();
        }

        internal override void ParseXml(XmlElement element)
        {
            base.ParseXml(element);
            string text = element.GetAttribute(StringTable.Lookup(-823214294));
            if (text.Length > 0)
                IsClosed = text == StringTable.Lookup(-823320569);
            text = element.GetAttribute(StringTable.Lookup(-823224513));
            if (text.Length > 0)
                IsFilled = text == StringTable.Lookup(-823320569);
            StartPoint = XpsBrush.ParsePoint(element.GetAttribute(StringTable.Lookup(-823305207)));
        }

        internal override XpsElement CreateCopy(bool deep, DocumentContext2 package, XpsElement parent, int parentIndex)
        {
            XpsPathFigure copy = new XpsPathFigure(package, StartPoint, IsClosed);
            copy.IsFilled = IsFilled;
            copy.relative = relative;
            copy.CopyFrom(this, deep);
            return copy;
        }

        internal override void Accept(XpsModelVisitor visitor)
        {
            if (!visitor.VisitEnterFigure(this))
                return;
            foreach (XpsPathSegment segment in segments)
                segment.Accept(visitor);
            visitor.VisitExitFigure(this);
        }
    }
}
