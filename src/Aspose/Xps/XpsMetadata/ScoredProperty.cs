/*
 * Holds a print-schema scored property and converts it between its XML element and this object.
 * The XML constructor walks the element's children in order: scored-property elements become
 * nested ScoredProperty items, elements matching Property's element name become Property items,
 * and the first other element becomes the Value. ToXmlNode writes back in a fixed order: the name
 * attribute, then the value, then the nested items in list order. As a result, a value read after
 * nested items moves ahead of them. DuplexMode shows the subclass pattern of a private constructor
 * with shared static instances.
 */
using System.Collections.Generic;
using System.Xml;

namespace Aspose.Xps.XpsMetadata
{
    /// <summary>
    /// A property of an option that a device scores when it matches the option: a name, a value
    /// and nested properties.
    /// </summary>
    public class ScoredProperty : IOptionItem
    {
        private readonly string scoredPropertyName;
        private readonly Value value;
        /// <summary>
        /// Filled only by the XML constructor, with ScoredProperty and Property items in document
        /// order; ToXmlNode writes just these two kinds.
        /// </summary>
        private readonly List<IOptionItem> properties = new List<IOptionItem>();

        public ScoredProperty(string name, Value value)
        {
            scoredPropertyName = name;
            this.value = value;
        }

        /// <summary>
        /// Nested scored properties and properties are kept; the first other element is the value.
        /// The name attribute may be absent.
        /// </summary>
        internal ScoredProperty(XmlNode node)
        {
            // Without the attribute the name stays null, so ToString returns null and ToXmlNode
            // writes no name attribute.
            if (node.Attributes[StringTable.Lookup(-823266427)] != null)
            {
                scoredPropertyName = node.Attributes[StringTable.Lookup(-823266427)].Value;
            }

            foreach (XmlNode child in node)
            {
                if (!(child is XmlElement))
                {
                    continue;
                }

                if (child.LocalName == StringTable.Lookup(-823222666))
                {
                    properties.Add(new ScoredProperty(child));
                }
                else if (child.LocalName == StringTable.Lookup(-823223928))
                {
                    properties.Add(new Property(child));
                }
                else if (value == null)
                {
                    // Only the first such element is kept; any later non-property elements are
                    // ignored and are not written back.
                    value = new Value(child);
                }
            }
        }

        public string Name
        {
            get { return scoredPropertyName; }
        }

        internal XmlNode ToXmlNode(XmlDocument xmldoc)
        {
            var element = xmldoc.CreateElement(StringTable.Lookup(-823222666), StringTable.Lookup(-823217119));
            // An empty name is skipped as well, so a name of "" does not survive a write and
            // re-read; it comes back null.
            if (!string.IsNullOrEmpty(scoredPropertyName))
            {
                element.SetAttribute(StringTable.Lookup(-823266427), scoredPropertyName);
            }

            if (value != null)
            {
                element.AppendChild(value.ToXmlNode(xmldoc));
            }

            foreach (var p in properties)
            {
                // A ScoredProperty is not a Property, so at most one of these two checks matches
                // each item.
                if (p is ScoredProperty)
                {
                    element.AppendChild(((ScoredProperty)p).ToXmlNode(xmldoc));
                }

                if (p is Property)
                {
                    element.AppendChild(((Property)p).ToXmlNode(xmldoc));
                }
            }

            return element;
        }

        public override string ToString()
        {
            return scoredPropertyName;
        }

        /// <summary>
        /// Whether two-sided printing is done by the device or by hand.
        /// </summary>
        public sealed class DuplexMode : ScoredProperty
        {
            /// <summary>
            /// Each field is one object shared by every caller, and its fields are readonly after
            /// construction.
            /// </summary>
            public static readonly DuplexMode Automatic = new DuplexMode(new Value("xsd:QName", "psk:Automatic"));
            public static readonly DuplexMode Manual = new DuplexMode(new Value("xsd:QName", "psk:Manual"));

            private DuplexMode(Value value) : base("psk:DuplexMode", value) { }
        }
    }
}
