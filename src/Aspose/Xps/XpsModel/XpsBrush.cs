/*
 * Holds the opacity shared by all brushes and the helpers that read brushes and their points and
 * rectangles from markup. FromElement picks the brush class from the element's local name and
 * builds it with empty values: null, empty points or rectangles, and zero radii. It then lets
 * ParseXml fill the brush in, and that chain reaches this class's ParseXml for opacity.
 * FromProperty unwraps a property element to its first child element. CopyBrushTo carries the
 * opacity and element state into a copy made by a subclass.
 */
using System.Drawing;
using System.Globalization;
using System.Xml;

namespace Aspose.Xps.XpsModel
{
    /// <summary>
    /// Base of the brushes that fill and stroke paths and glyphs.
    /// </summary>
    public abstract class XpsBrush : XpsElement
    {
        /// <summary>
        /// Defaults to 1, so a brush without an opacity attribute is fully opaque.
        /// </summary>
        private float opacity = 1f;

        internal XpsBrush(DocumentContext2 context) : base(context)
        {
        }

        /// <summary>
        /// Opacity from 0 (transparent) to 1 (opaque).
        /// </summary>
        public float Opacity
        {
            get { return opacity; }
            set { opacity = value; }
        }

        /// <summary>
        /// Reads a brush element; a name that is no brush gives null.
        /// </summary>
        internal static XpsBrush FromElement(XmlElement element, DocumentContext2 context)
        {
            XpsBrush brush;
            string name = element.LocalName;
            // The solid colour brush reads its colour here. A missing colour attribute reaches
            // XpsColor.Parse as an empty string, which throws ArgumentException.
            if (name == StringTable.Lookup(-823305125))
                brush = new XpsSolidColorBrush(context, XpsColor.Parse(element.GetAttribute(StringTable.Lookup(-823305151)), context));
            else if (name == StringTable.Lookup(-823305099))
                brush = new XpsLinearGradientBrush(context, null, PointF.Empty, PointF.Empty);
            else if (name == StringTable.Lookup(-823225340))
                brush = new XpsRadialGradientBrush(context, null, PointF.Empty, PointF.Empty, 0f, 0f);
            else if (name == StringTable.Lookup(-823304386))
                brush = new XpsImageBrush(context, null, RectangleF.Empty, RectangleF.Empty);
            else if (name == StringTable.Lookup(-823220887))
                brush = new XpsVisualBrush(context, null, RectangleF.Empty, RectangleF.Empty);
            else
                return null;
            // ParseXml is virtual, so the subclass's version runs and replaces the empty values
            // the brush was built with.
            brush.ParseXml(element);
            return brush;
        }

        /// <summary>
        /// Reads the brush from the first element child of a property element, or null when the
        /// property holds none.
        /// </summary>
        internal static XpsBrush FromProperty(XmlElement property, DocumentContext2 context)
        {
            foreach (XmlNode node in property.ChildNodes)
            {
                // Only the first element child is tried; if it is not a brush the result is null
                // even when a later child is one.
                if (node is XmlElement)
                    return FromElement((XmlElement)node, context);
            }
            return null;
        }

        internal override void ParseXml(XmlElement element)
        {
            base.ParseXml(element);
            string text = element.GetAttribute(StringTable.Lookup(-823304283));
            // Parsed in invariant culture; the value is not clamped to the 0 to 1 range.
            if (text.Length > 0)
                opacity = float.Parse(text, CultureInfo.InvariantCulture);
        }

        internal void CopyBrushTo(XpsBrush copy)
        {
            copy.opacity = opacity;
            // Passes true as CopyFrom's second argument in every case, whatever depth the caller
            // asked for.
            copy.CopyFrom(this, true);
        }

        internal static PointF ParsePoint(string text)
        {
            float[] values = XpsColor.ParseNumbers(text);
            // Needs at least two numbers split by commas or spaces; for example "1.5,2" gives
            // (1.5, 2), and fewer numbers throw IndexOutOfRangeException.
            return new PointF(values[0], values[1]);
        }

        internal static RectangleF ParseRectangle(string text)
        {
            float[] values = XpsColor.ParseNumbers(text);
            // Numbers are taken as x, y, width and height in that order; fewer than four throw
            // IndexOutOfRangeException.
            return new RectangleF(values[0], values[1], values[2], values[3]);
        }
    }
}
