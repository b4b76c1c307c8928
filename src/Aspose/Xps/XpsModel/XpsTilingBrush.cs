using System;
using System.Drawing;
using System.Xml;

namespace Aspose.Xps.XpsModel
{
    /// <summary>
    /// Base of the brushes that map a content box (the viewbox) onto a tile (the viewport) and
    /// repeat the tile as the tile mode says.
    /// </summary>
    public abstract class XpsTilingBrush : XpsBrush, ITransformable
    {
        private string brushUnits = StringTable.Lookup(-823304213);
        private string contentUnits = StringTable.Lookup(-823304213);

        internal XpsTilingBrush(DocumentContext2 context, RectangleF viewbox, RectangleF viewport) : base(context)
        {
            Viewbox = viewbox;
            Viewport = viewport;
        }

        public RectangleF Viewbox { get; set; }

        public RectangleF Viewport { get; set; }

        public XpsTileMode TileMode { get; set; }

        public XpsMatrix Transform { get; set; }

        /// <summary>
        /// Units of the viewport; the format allows absolute units only.
        /// </summary>
        internal string GetBrushUnits()
        {
            return brushUnits;
        }

        /// <summary>
        /// Units of the viewbox; the format allows absolute units only.
        /// </summary>
        internal string GetContentUnits()
        {
            return contentUnits;
        }

        internal override void ParseXml(XmlElement element)
        {
            base.ParseXml(element);
            Viewbox = ParseRectangle(element.GetAttribute(StringTable.Lookup(-823304229)));
            Viewport = ParseRectangle(element.GetAttribute(StringTable.Lookup(-823304247)));
            string text = element.GetAttribute(StringTable.Lookup(-823304268));
            if (text.Length > 0)
                TileMode = (XpsTileMode)Enum.Parse(typeof(XpsTileMode), text);
            text = element.GetAttribute(StringTable.Lookup(-823304194));
            if (text.Length > 0)
                brushUnits = text;
            text = element.GetAttribute(StringTable.Lookup(-823304296));
            if (text.Length > 0)
                contentUnits = text;
            if (element.HasAttribute(StringTable.Lookup(-823304316)))
                Transform = new XpsMatrix(element.GetAttributeNode(StringTable.Lookup(-823304316)), Context);
        }

        internal void CopyTilingTo(XpsTilingBrush copy, DocumentContext2 package)
        {
            CopyBrushTo(copy);
            copy.TileMode = TileMode;
            copy.brushUnits = brushUnits;
            copy.contentUnits = contentUnits;
            copy.Transform = CopyOf(Transform, package);
        }
    }
}
