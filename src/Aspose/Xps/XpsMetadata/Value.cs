using System.Globalization;
using System.Xml;

namespace Aspose.Xps.XpsMetadata
{
    /// <summary>
    /// A typed value of a property, scored property or parameter: its schema type name and its
    /// text.
    /// </summary>
    public class Value
    {
        private readonly string valueType;
        private readonly string text;

        internal Value(string valueType, string text)
        {
            this.valueType = valueType;
            this.text = text;
        }

        /// <summary>
        /// The type is read from the type attribute, empty when it is absent; the text is the
        /// element's inner text.
        /// </summary>
        internal Value(XmlNode node)
        {
            XmlElement element = node as XmlElement;
            valueType = element == null ? string.Empty : element.GetAttribute(StringTable.Lookup(-823324281));
            text = node == null ? string.Empty : node.InnerText;
        }

        internal string GetValueType()
        {
            return valueType;
        }

        internal XmlNode ToXmlNode(XmlDocument xmldoc)
        {
            var element = xmldoc.CreateElement(StringTable.Lookup(-823215453), StringTable.Lookup(-823217119));
            if (!string.IsNullOrEmpty(valueType))
            {
                element.SetAttribute(StringTable.Lookup(-823324281), valueType);
            }

            element.InnerText = text;
            return element;
        }

        public override string ToString()
        {
            return text;
        }

        /// <summary>
        /// A whole number, written in invariant culture.
        /// </summary>
        public sealed class IntegerValue : Value
        {
            public IntegerValue(int value) : base(StringTable.Lookup(-823215538), value.ToString(CultureInfo.InvariantCulture)) { }
        }
    }
}
