using System;
using System.Globalization;
using System.Xml;

namespace Aspose.Xps.XpsModel
{
    /// <summary>
    /// A geometry filled and stroked with brushes.
    /// </summary>
    public sealed class XpsPath : XpsContentElement
    {
        /// <summary>
        /// Used whenever the markup leaves the miter limit out.
        /// </summary>
        private float strokeMiterLimit = 10f;
        /// <summary>
        /// Used whenever the markup leaves the thickness out.
        /// </summary>
        private float strokeThickness = 1f;

        internal XpsPath(DocumentContext2 context, XpsPathGeometry data) : base(context)
        {
            Data = data;
        }

        /// <summary>
        /// Reads the path from its markup and appends it to the parent.
        /// </summary>
        internal XpsPath(XmlElement element, XpsElement parent) : base(parent.Context)
        {
            // The path is appended only after parsing returns, so if parsing throws, the parent
            // never holds this path.
            ParseXml(element);
            parent.Append(this);
        }

        public XpsPathGeometry Data { get; set; }

        public XpsBrush Fill { get; set; }

        public XpsBrush Stroke { get; set; }

        /// <summary>
        /// Dash and gap lengths in units of the stroke thickness, or null for a solid stroke.
        /// </summary>
        public float[] StrokeDashArray { get; set; }

        public XpsDashCap StrokeDashCap { get; set; }

        public float StrokeDashOffset { get; set; }

        public XpsLineCap StrokeStartLineCap { get; set; }

        public XpsLineCap StrokeEndLineCap { get; set; }

        public XpsLineJoin StrokeLineJoin { get; set; }

        public float StrokeMiterLimit
        {
            get { return strokeMiterLimit; }
            set { strokeMiterLimit = value; }
        }

        public float StrokeThickness
        {
            get { return strokeThickness; }
            set { strokeThickness = value; }
        }

        internal override void ParseXml(XmlElement element)
        {
            base.ParseXml(element);
            // Data, Fill and Stroke are assigned on every parse, even when their markup is absent,
            // so a reparse replaces any earlier values.
            Data = ReadGeometry(element, StringTable.Lookup(-823220937));
            Fill = ReadBrush(element, StringTable.Lookup(-823219710));
            Stroke = ReadBrush(element, StringTable.Lookup(-823224472));
            // Each optional attribute below is applied only when it is non-empty. GetAttribute
            // returns an empty string for a missing attribute, so the defaults stay in place.
            string text = element.GetAttribute(StringTable.Lookup(-823219977));
            if (text.Length > 0)
                StrokeDashArray = XpsColor.ParseNumbers(text);
            text = element.GetAttribute(StringTable.Lookup(-823220021));
            if (text.Length > 0)
                StrokeDashCap = (XpsDashCap)Enum.Parse(typeof(XpsDashCap), text);
            text = element.GetAttribute(StringTable.Lookup(-823220190));
            if (text.Length > 0)
                StrokeDashOffset = float.Parse(text, CultureInfo.InvariantCulture);
            text = element.GetAttribute(StringTable.Lookup(-823220206));
            if (text.Length > 0)
                StrokeStartLineCap = (XpsLineCap)Enum.Parse(typeof(XpsLineCap), text);
            text = element.GetAttribute(StringTable.Lookup(-823220171));
            if (text.Length > 0)
                StrokeEndLineCap = (XpsLineCap)Enum.Parse(typeof(XpsLineCap), text);
            text = element.GetAttribute(StringTable.Lookup(-823220098));
            if (text.Length > 0)
                StrokeLineJoin = (XpsLineJoin)Enum.Parse(typeof(XpsLineJoin), text);
            text = element.GetAttribute(StringTable.Lookup(-823220123));
            // Assigning the field directly has the same effect as the property setter.
            if (text.Length > 0)
                strokeMiterLimit = float.Parse(text, CultureInfo.InvariantCulture);
            text = element.GetAttribute(StringTable.Lookup(-823220144));
            if (text.Length > 0)
                strokeThickness = float.Parse(text, CultureInfo.InvariantCulture);
        }

        internal override XpsElement CreateCopy(bool deep, DocumentContext2 package, XpsElement parent, int parentIndex)
        {
            // The geometry is copied first because the constructor takes it as an argument.
            // Brushes are copied into the target package rather than shared with the source.
            XpsPath copy = new XpsPath(package, CopyOf(Data, package));
            CopyContentTo(copy, package, deep);
            copy.Fill = CopyOf(Fill, package);
            copy.Stroke = CopyOf(Stroke, package);
            // The array is cloned so that edits to the copy's dashes do not change the source.
            copy.StrokeDashArray = StrokeDashArray == null ? null : (float[])StrokeDashArray.Clone();
            copy.StrokeDashCap = StrokeDashCap;
            copy.StrokeDashOffset = StrokeDashOffset;
            copy.StrokeStartLineCap = StrokeStartLineCap;
            copy.StrokeEndLineCap = StrokeEndLineCap;
            copy.StrokeLineJoin = StrokeLineJoin;
            copy.strokeMiterLimit = strokeMiterLimit;
            copy.strokeThickness = strokeThickness;
            return copy;
        }

        internal override void Accept(XpsModelVisitor visitor)
        {
            // A false return skips the children and also VisitExitPath.
            if (!visitor.VisitEnterPath(this))
                return;
            // Visiting order is properties, fill, stroke, then geometry. Each single element is
            // wrapped in a one-item named collection.
            AcceptProperties(visitor);
            new ElementCollection<XpsBrush>(StringTable.Lookup(-823219710), Fill).Accept(visitor);
            new ElementCollection<XpsBrush>(StringTable.Lookup(-823224472), Stroke).Accept(visitor);
            new ElementCollection<XpsPathGeometry>(StringTable.Lookup(-823220937), Data).Accept(visitor);
            visitor.VisitExitPath(this);
        }
    }
}
