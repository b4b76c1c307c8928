using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Aspose.Xps.XpsMetadata
{
    /// <summary>
    /// A print ticket: its markup, and the features, parameters and properties read from it or
    /// added to it. Items are written into the markup as they are added, so markup read from a
    /// part keeps what this library does not parse.
    /// </summary>
    public abstract class PrintTicket
    {
        private readonly List<IPrintTicketItem> items = new List<IPrintTicketItem>();
        private XmlDocument document;

        protected PrintTicket(params IPrintTicketItem[] items)
        {
            document = CreateDocument();
            Add(items);
        }

        /// <summary>
        /// Reads the ticket markup from the stream of the part at the path.
        /// </summary>
        internal PrintTicket(string ticketPath, Stream ticketStream)
        {
            XmlDocument loaded = new XmlDocument();
            DashArrayFormatter.Normalize(loaded);
            ticketStream.Position = 0;
            loaded.Load(ticketStream);
            Load(loaded);
        }

        /// <summary>
        /// Takes the ticket from its markup text; null gives an empty ticket.
        /// </summary>
        internal PrintTicket(string printTicketDocument)
        {
            SetPrintTicketDocument(printTicketDocument);
            if (document == null)
            {
                document = CreateDocument();
            }
        }

        /// <summary>
        /// Adds the items at the end of the ticket. A null array adds nothing.
        /// </summary>
        public void Add(params IPrintTicketItem[] items)
        {
            if (items == null)
            {
                return;
            }

            if (document == null)
            {
                document = CreateDocument();
            }

            foreach (IPrintTicketItem item in items)
            {
                XmlNode node = ToXmlNode(item, document);
                if (node == null)
                {
                    continue;
                }

                this.items.Add(item);
                document.DocumentElement.AppendChild(node);
            }
        }

        /// <summary>
        /// The features, parameters and properties of the ticket, in order.
        /// </summary>
        internal IList<IPrintTicketItem> GetItems()
        {
            return items;
        }

        /// <summary>
        /// The ticket markup as text; null once the ticket has handed it over.
        /// </summary>
        internal string GetPrintTicketDocument()
        {
            return document == null ? null : document.OuterXml;
        }

        /// <summary>
        /// Replaces the ticket with the markup given; null leaves the ticket with no markup and no
        /// items.
        /// </summary>
        internal void SetPrintTicketDocument(string printTicketDocument)
        {
            if (printTicketDocument == null)
            {
                document = null;
                items.Clear();
                return;
            }

            XmlDocument loaded = new XmlDocument();
            DashArrayFormatter.Normalize(loaded);
            loaded.LoadXml(printTicketDocument);
            Load(loaded);
        }

        /// <summary>
        /// Writes the markup to the stream; a ticket that handed its markup over writes an empty
        /// ticket.
        /// </summary>
        internal void Save(Stream stream)
        {
            (document ?? CreateDocument()).Save(stream);
        }

        private void Load(XmlDocument loaded)
        {
            document = loaded;
            items.Clear();
            foreach (XmlNode node in loaded.DocumentElement)
            {
                string localName = node.LocalName;
                if (localName == StringTable.Lookup(-823223892))
                {
                    items.Add(new Feature(node));
                }
                else if (localName == StringTable.Lookup(-823222723))
                {
                    items.Add(new ParameterInit(node));
                }
                else if (localName == StringTable.Lookup(-823223928))
                {
                    items.Add(new Property(node));
                }
            }
        }

        private static XmlNode ToXmlNode(IPrintTicketItem item, XmlDocument xmldoc)
        {
            if (item is Feature)
            {
                return ((Feature)item).ToXmlNode(xmldoc);
            }

            if (item is ParameterInit)
            {
                return ((ParameterInit)item).ToXmlNode(xmldoc);
            }

            if (item is Property)
            {
                return ((Property)item).ToXmlNode(xmldoc);
            }

            return null;
        }

        /// <summary>
        /// An empty ticket root with its version and the schema namespaces declared.
        /// </summary>
        private static XmlDocument CreateDocument()
        {
            XmlDocument created = new XmlDocument();
            DashArrayFormatter.Normalize(created);
            XmlElement root = created.CreateElement(StringTable.Lookup(-823217141), StringTable.Lookup(-823217119));
            root.SetAttribute(StringTable.Lookup(-823270282), StringTable.Lookup(-823350412));
            root.SetAttribute(StringTable.Lookup(-823217103), StringTable.Lookup(-823217119));
            root.SetAttribute(StringTable.Lookup(-823324520), StringTable.Lookup(-823324536));
            root.SetAttribute(StringTable.Lookup(-823217008), StringTable.Lookup(-823217024));
            root.SetAttribute(StringTable.Lookup(-823216807), StringTable.Lookup(-823216822));
            root.SetAttribute(StringTable.Lookup(-823216673), StringTable.Lookup(-823216689));
            created.AppendChild(root);
            return created;
        }
    }
}
