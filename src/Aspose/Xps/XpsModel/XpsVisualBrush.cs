/*
 * A tiling brush whose content is one visual element. ParseXml lets XpsTilingBrush read the
 * viewbox, viewport, tile mode, units and transform first, then builds the visual from the child
 * property element. Accept wraps the visual in a one-item collection between the enter and exit
 * calls.
 */
using System.Drawing;
using System.Xml;

namespace Aspose.Xps.XpsModel
{
    /// <summary>
    /// A brush that paints a canvas, path or glyphs.
    /// </summary>
    public sealed class XpsVisualBrush : XpsTilingBrush
    {
        private XpsElement visual;

        internal XpsVisualBrush(DocumentContext2 context, XpsElement visual, RectangleF viewbox, RectangleF viewport)
            : base(context, viewbox, viewport)
        {
            this.visual = visual;
        }

        /// <summary>
        /// The canvas, path or glyphs the brush paints.
        /// </summary>
        public XpsElement Visual
        {
            get { return visual; }
        }

        /// <summary>
        /// The visual is read from the property element that holds it.
        /// </summary>
        internal override void ParseXml(XmlElement element)
        {
            base.ParseXml(element);
            foreach (XmlNode node in element.ChildNodes)
            {
                // The property element's name is the brush element's local name, a separator from
                // the string table and the Visual name; LocalName ignores the prefix, and each
                // match is parsed, so a later one replaces an earlier visual.
                if (node is XmlElement && node.LocalName == element.LocalName + StringTable.Lookup(-823351853) + XpsAttributeName.Visual)
                {
                    // The canvas only gives the parser a parent to append to; its first child
                    // becomes the visual, and an empty property element leaves the previous visual
                    // in place.
                    XpsCanvas holder = new XpsCanvas(Context);
                    holder.Paint(new ElementParser2(), (XmlElement)node);
                    if (holder.Count > 0)
                        visual = holder[0];
                }
            }
        }

        internal override XpsElement CreateCopy(bool deep, DocumentContext2 package, XpsElement parent, int parentIndex)
        {
            // Without deep the copy refers to the same visual element object as this brush, so
            // changes to it show in both.
            XpsVisualBrush copy = new XpsVisualBrush(package, deep ? CopyOf(visual, package) : visual, Viewbox, Viewport);
            CopyTilingTo(copy, package);
            return copy;
        }

        internal override void Accept(XpsModelVisitor visitor)
        {
            visitor.VisitEnterVisualBrush(this);
            new ElementCollection<XpsElement>(XpsAttributeName.Visual, visual).Accept(visitor);
            visitor.VisitExitVisualBrush(this);
        }
    }
}
