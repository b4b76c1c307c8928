/*
 * Paints with one XpsColor. Copying and visiting add only the colour to what the brush base does.
 */
using System.Xml;

namespace Aspose.Xps.XpsModel
{
    /// <summary>
    /// A brush that paints one colour.
    /// </summary>
    public sealed class XpsSolidColorBrush : XpsBrush
    {
        private XpsColor color;

        internal XpsSolidColorBrush(DocumentContext2 context, XpsColor color) : base(context)
        {
            this.color = color;
        }

        public XpsColor Color
        {
            get { return color; }
            set { color = value; }
        }

        internal override XpsElement CreateCopy(bool deep, DocumentContext2 package, XpsElement parent, int parentIndex)
        {
            // The copy gets the same colour object, not a clone; the sRGB and scRGB colour types
            // keep their components in read-only fields, so sharing cannot change either brush's
            // colour.
            XpsSolidColorBrush copy = new XpsSolidColorBrush(package, color);
            CopyBrushTo(copy);
            return copy;
        }

        internal override void Accept(XpsModelVisitor visitor)
        {
            visitor.VisitSolidBrush(this);
        }
    }
}
