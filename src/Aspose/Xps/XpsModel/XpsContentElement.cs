using System.Globalization;
using System.Xml;

namespace Aspose.Xps.XpsModel
{
    /// <summary>
    /// Base of the elements that draw on a page: canvas, path and glyphs. They share opacity and
    /// opacity mask, a name, a hyperlink, a clip and a render transform.
    /// </summary>
    public abstract class XpsContentElement : XpsElement, IClippable, IRenderTransformable
    {
        private float opacity = 1f;

        internal XpsContentElement(DocumentContext2 context) : base(context)
        {
        }

        public float Opacity
        {
            get { return opacity; }
            set { opacity = value; }
        }

        public XpsBrush OpacityMask { get; set; }

        public string Name { get; set; }

        public XpsHyperlinkTarget HyperlinkTarget { get; set; }

        public XpsPathGeometry Clip { get; set; }

        public XpsMatrix RenderTransform { get; set; }

        /// <summary>
        /// Reads the shared attributes and property elements.
        /// </summary>
        internal override void ParseXml(XmlElement element)
        {
            base.ParseXml(element);
            string text = element.GetAttribute(StringTable.Lookup(-823304283));
            if (text.Length > 0)
                opacity = float.Parse(text, CultureInfo.InvariantCulture);
            text = element.GetAttribute(StringTable.Lookup(-823221411));
            if (text.Length > 0)
                Name = text;
            text = element.GetAttribute(StringTable.Lookup(-823221092));
            if (text.Length > 0)
            {
                // A fragment names an element of the document; anything else is an external URI.
                if (text.StartsWith("#", System.StringComparison.Ordinal))
                    HyperlinkTarget = new XpsElementLinkTarget(text.Substring(1));
                else
                    HyperlinkTarget = new XpsExternalLinkTarget(text);
            }
            Clip = ReadGeometry(element, StringTable.Lookup(-823221120)) ?? Clip;
            if (element.HasAttribute(StringTable.Lookup(-823221002)))
                RenderTransform = new XpsMatrix(element.GetAttributeNode(StringTable.Lookup(-823221002)), Context);
            XmlElement property = FindProperty(element, StringTable.Lookup(-823221002));
            if (property != null)
                RenderTransform = new XpsMatrix((XmlNode)property, Context);
            property = FindProperty(element, XpsAttributeName.OpacityMask);
            if (property != null)
                OpacityMask = XpsBrush.FromProperty(property, Context);
        }

        /// <summary>
        /// A geometry given as an abbreviated attribute or as a property element, or null.
        /// </summary>
        internal XpsPathGeometry ReadGeometry(XmlElement element, string name)
        {
            string text = element.GetAttribute(name);
            if (text.Length > 0)
                return XpsPathGeometry.FromAbbreviatedSyntax(Context, text);
            XmlElement property = FindProperty(element, name);
            if (property == null)
                return null;
            foreach (XmlNode node in property.ChildNodes)
            {
                if (node is XmlElement && node.LocalName == StringTable.Lookup(-823221081))
                    return new XpsPathGeometry((XmlElement)node, Context);
            }
            return null;
        }

        /// <summary>
        /// A brush given as a colour attribute or as a property element, or null.
        /// </summary>
        internal XpsBrush ReadBrush(XmlElement element, string name)
        {
            string text = element.GetAttribute(name);
            if (text.Length > 0)
                return new XpsSolidColorBrush(Context, XpsColor.Parse(text, Context));
            XmlElement property = FindProperty(element, name);
            return property == null ? null : XpsBrush.FromProperty(property, Context);
        }

        /// <summary>
        /// The property element of the name given (the element's name, a dot, the property name).
        /// </summary>
        internal static XmlElement FindProperty(XmlElement element, string name)
        {
            string propertyName = element.LocalName + StringTable.Lookup(-823351853) + name;
            foreach (XmlNode node in element.ChildNodes)
            {
                if (node is XmlElement && node.LocalName == propertyName)
                    return (XmlElement)node;
            }
            return null;
        }

        internal void CopyContentTo(XpsContentElement copy, DocumentContext2 package, bool deep)
        {
            copy.opacity = opacity;
            copy.OpacityMask = CopyOf(OpacityMask, package);
            copy.Name = Name;
            copy.HyperlinkTarget = HyperlinkTarget;
            copy.Clip = CopyOf(Clip, package);
            copy.RenderTransform = CopyOf(RenderTransform, package);
            copy.CopyFrom(this, deep);
        }

        /// <summary>
        /// Visits the shared properties, each as a property element.
        /// </summary>
        internal void AcceptProperties(XpsModelVisitor visitor)
        {
            new ElementCollection<XpsMatrix>(StringTable.Lookup(-823221002), RenderTransform).Accept(visitor);
            new ElementCollection<XpsPathGeometry>(StringTable.Lookup(-823221120), Clip).Accept(visitor);
            new ElementCollection<XpsBrush>(XpsAttributeName.OpacityMask, OpacityMask).Accept(visitor);
        }
    }
}
