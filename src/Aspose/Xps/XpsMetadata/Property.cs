using System.Collections.Generic;
using System.Xml;

namespace Aspose.Xps.XpsMetadata
{
    /// <summary>
    /// A named property with an optional value and nested properties, written to XML in that
    /// order.
    /// </summary>
    public class Property : IPrintTicketItem, IFeatureItem, IOptionItem
    {
        private readonly string propertyName;
        private readonly Value value;
        private readonly List<Property> properties = new List<Property>();

        public Property(string name, Value value, params Property[] properties)
        {
            propertyName = name;
            this.value = value;
            if (properties != null)
            {
                this.properties.AddRange(properties);
            }
        }

        /// <summary>
        /// Nested property elements become nested properties; the first other element is the
        /// value. A missing name attribute throws.
        /// </summary>
        internal Property(XmlNode node)
        {
            propertyName = node.Attributes[StringTable.Lookup(-823266427)].Value;
            foreach (XmlNode child in node)
            {
                if (!(child is XmlElement))
                {
                    continue;
                }

                if (child.LocalName == StringTable.Lookup(-823223928))
                {
                    properties.Add(new Property(child));
                }
                else if (value == null)
                {
                    value = new Value(child);
                }
            }
        }

        public string Name
        {
            get { return propertyName; }
        }

        internal XmlNode ToXmlNode(XmlDocument xmldoc)
        {
            var element = xmldoc.CreateElement(StringTable.Lookup(-823223928), StringTable.Lookup(-823217119));
            element.SetAttribute(StringTable.Lookup(-823266427), Name);
            if (value != null)
            {
                element.AppendChild(value.ToXmlNode(xmldoc));
            }

            foreach (var p in properties)
            {
                element.AppendChild(p.ToXmlNode(xmldoc));
            }

            return element;
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// How many options of a feature may be chosen.
        /// </summary>
        public sealed class SelectionType : Property
        {
            public static readonly SelectionType PickOne = new SelectionType(new Value("xsd:QName", "psk:PickOne"));

            private SelectionType(Value value) : base("psf:SelectionType", value) { }
        }
    }
}
