using System;
using System.Globalization;
using System.Xml;

namespace Aspose.Xps.XpsModel
{
    /// <summary>
    /// A run of text in one font and size, drawn from an origin on the baseline.
    /// </summary>
    public sealed class XpsGlyphs : XpsContentElement
    {
        private XpsFont font;
        private string fontUri;
        private string indices;

        internal XpsGlyphs(DocumentContext2 context, XpsFont font, float fontRenderingEmSize, float originX, float originY, string unicodeString)
            : base(context)
        {
            this.font = font;
            FontRenderingEmSize = fontRenderingEmSize;
            OriginX = originX;
            OriginY = originY;
            UnicodeString = unicodeString;
        }

        /// <summary>
        /// Reads the glyphs from their markup and appends them to the parent; the font is read from
        /// the package part the font URI names.
        /// </summary>
        internal XpsGlyphs(XmlElement element, XpsElement parent) : base(parent.Context)
        {
            ParseXml(element);
            parent.Append(this);
        }

        public XpsFont Font
        {
            get { return font; }
        }

        public XpsBrush Fill { get; set; }

        public float FontRenderingEmSize { get; set; }

        public float OriginX { get; set; }

        public float OriginY { get; set; }

        public string UnicodeString { get; set; }

        /// <summary>
        /// Bidirectional level; odd levels run right to left.
        /// </summary>
        public int BidiLevel { get; set; }

        public bool IsSideways { get; set; }

        public XpsStyleSimulations StyleSimulations { get; set; }

        /// <summary>
        /// Sets the URI of the font part, as the saver gives it when it places the font.
        /// </summary>
        internal void SetFontUri(string uri)
        {
            fontUri = uri;
        }

        internal string GetFontUri()
        {
            return fontUri;
        }

        /// <summary>
        /// The font reference written with the glyphs: the font part's URI, or the font's own path
        /// while no part is assigned.
        /// </summary>
        internal string GetFontFamilies()
        {
            if (fontUri != null)
                return fontUri;
            return font == null ? null : font.GetPath();
        }

        /// <summary>
        /// Glyph indices and advances as read from the markup, or null.
        /// </summary>
        internal string GetIndicesAttribute()
        {
            return indices;
        }

        internal override void ParseXml(XmlElement element)
        {
            base.ParseXml(element);
            Fill = ReadBrush(element, StringTable.Lookup(-823219710));
            string text = element.GetAttribute(StringTable.Lookup(-823219468));
            if (text.Length > 0)
                BidiLevel = int.Parse(text, CultureInfo.InvariantCulture);
            FontRenderingEmSize = float.Parse(element.GetAttribute(StringTable.Lookup(-823219657)), CultureInfo.InvariantCulture);
            OriginX = float.Parse(element.GetAttribute(StringTable.Lookup(-823220794)), CultureInfo.InvariantCulture);
            OriginY = float.Parse(element.GetAttribute(StringTable.Lookup(-823220748)), CultureInfo.InvariantCulture);
            IsSideways = element.GetAttribute(StringTable.Lookup(-823224545)) == StringTable.Lookup(-823320569);
            text = element.GetAttribute(StringTable.Lookup(-823220842));
            if (text.Length > 0)
                indices = text;
            text = element.GetAttribute(StringTable.Lookup(-823220758));
            if (text.Length > 0)
                UnicodeString = text;
            text = element.GetAttribute(StringTable.Lookup(-823219505));
            if (text.Length > 0)
                StyleSimulations = (XpsStyleSimulations)Enum.Parse(typeof(XpsStyleSimulations), text);
            text = element.GetAttribute(StringTable.Lookup(-823219495));
            if (text.Length > 0)
            {
                fontUri = text;
                font = XpsFont.CreateFromStream(Context, Context.GetPackagePart(text).GetStream(), text, false);
            }
        }

        internal override XpsElement CreateCopy(bool deep, DocumentContext2 package, XpsElement parent, int parentIndex)
        {
            XpsGlyphs copy = new XpsGlyphs(package, font, FontRenderingEmSize, OriginX, OriginY, UnicodeString);
            CopyContentTo(copy, package, deep);
            copy.fontUri = fontUri;
            copy.indices = indices;
            copy.Fill = CopyOf(Fill, package);
            copy.BidiLevel = BidiLevel;
            copy.IsSideways = IsSideways;
            copy.StyleSimulations = StyleSimulations;
            return copy;
        }

        internal override void Accept(XpsModelVisitor visitor)
        {
            visitor.VisitEnterGlyphs(this);
            AcceptProperties(visitor);
            new ElementCollection<XpsBrush>(StringTable.Lookup(-823219710), Fill).Accept(visitor);
            visitor.VisitExitGlyphs(this);
        }
    }
}
