/*
 * A named parameter with one value, built directly or from an XML element, and written back as an
 * element carrying the name attribute and the value's own node; JobCopiesAllDocuments is a preset
 * name holding an integer.
 */
using System.Xml;

namespace Aspose.Xps.XpsMetadata
{
    public class ParameterInit : IPrintTicketItem
    {
        private readonly string parameterInitName;
        private readonly Value value;

        public ParameterInit(string name, Value value)
        {
            parameterInitName = name;
            this.value = value;
        }

        internal ParameterInit(XmlNode node)
        {
            parameterInitName = node.Attributes[StringTable.Lookup(-823266427)].Value;
            // Only the first child node is read, and the name attribute is required; a missing
            // attribute throws NullReferenceException.
            value = new Value(node.FirstChild);
        }

        public string Name
        {
            get { return parameterInitName; }
        }

        internal Value GetValue()
        {
            return value;
        }

        internal XmlNode ToXmlNode(XmlDocument xmldoc)
        {
            var element = xmldoc.CreateElement(StringTable.Lookup(-823222723), StringTable.Lookup(-823217119));
            element.SetAttribute(StringTable.Lookup(-823266427), Name);
            element.AppendChild(GetValue().ToXmlNode(xmldoc));
            return element;
        }

        public override string ToString()
        {
            return string.Format(StringTable.Lookup(-823222747), Name, GetValue().ToString());
        }

        public sealed class JobCopiesAllDocuments : ParameterInit
        {
            /// <summary>
            /// The count is wrapped as given, with no range check, so zero or negative values pass
            /// through.
            /// </summary>
            public JobCopiesAllDocuments(int numberOfCopies) : base(StringTable.Lookup(-823222755), new Value.IntegerValue(numberOfCopies)) { }
        }
    }
}
