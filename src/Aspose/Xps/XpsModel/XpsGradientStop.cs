/*
 * Holds one gradient stop's colour and offset, which it can read from markup, copy into another
 * context and report to a visitor.
 */
using System.Globalization;
using System.Xml;

namespace Aspose.Xps.XpsModel
{
    /// <summary>
    /// A colour at an offset (0 to 1) along a gradient.
    /// </summary>
    public sealed class XpsGradientStop : XpsElement
    {
        private XpsColor color;
        private float offset;

        internal XpsGradientStop(DocumentContext2 context, XpsColor color, float offset) : base(context)
        {
            this.color = color;
            this.offset = offset;
        }

        /// <summary>
        /// Reads a stop from its markup.
        /// </summary>
        internal XpsGradientStop(XmlElement element, DocumentContext2 context) : base(context)
        {
            ParseXml(element);
        }

        public XpsColor Color
        {
            get { return color; }
            set { color = value; }
        }

        public float Offset
        {
            get { return offset; }
            set { offset = value; }
        }

        internal override void ParseXml(XmlElement element)
        {
            base.ParseXml(element);
            color = XpsColor.Parse(element.GetAttribute(StringTable.Lookup(-823305151)), Context);
            // Both attributes are required, because float.Parse throws on the empty string
            // GetAttribute gives for a missing one. The offset is stored as read, with no clamping
            // to 0..1.
            offset = float.Parse(element.GetAttribute(StringTable.Lookup(-823305030)), CultureInfo.InvariantCulture);
        }

        internal override XpsElement CreateCopy(bool deep, DocumentContext2 package, XpsElement parent, int parentIndex)
        {
            // The copy gets only the colour and offset: the colour instance is shared with the
            // source, the resource key is not carried over, and parent and index are not used.
            return new XpsGradientStop(package, color, offset);
        }

        internal override void Accept(XpsModelVisitor visitor)
        {
            visitor.VisitGradientStop(this);
        }
    }
}
