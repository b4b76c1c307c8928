using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Aspose.Xps.XpsMetadata;

/// <summary>
/// A fixed document of the sequence: its part name, its pages and its print ticket.
/// </summary>
internal sealed class DocumentEntry : PageBase
{
    /// <summary>
    /// The content type and element names of a fixed document part, and the key and name ending
    /// of a document's ticket. No first-commit caller names these strings: they are spelled as the XPS
    /// format gives them.
    /// </summary>
    private static readonly string DocumentContentType = "application/vnd.ms-package.xps-fixeddocument+xml";
    private static readonly string DocumentElement = "FixedDocument";
    private static readonly string PageContentElement = "PageContent";
    private static readonly string TicketName = "/Metadata/Document_PT.xml";

    private string path;
    private readonly IList<PageDocument> pages = new List<PageDocument>();

    /// <summary>
    /// A new document with no pages and no part name yet.
    /// </summary>
    internal DocumentEntry()
    {
    }

    /// <summary>
    /// Reads the fixed document part: each child element with a source names a page part, which
    /// is opened but not parsed. A missing or empty part throws.
    /// </summary>
    internal DocumentEntry(string path, PackageSource package, DocumentContext2 context)
    {
        this.path = DashArrayFormatter.Normalize(path);
        Stream stream = package.GetStream(this.path, null);
        if (stream.Length == 0L)
        {
            throw new ArgumentException(string.Format(StringTable.Lookup(-823203991), this.path));
        }

        XmlDocument document = new XmlDocument();
        DashArrayFormatter.Normalize(document);
        document.Load(stream);
        foreach (XmlNode node in document.DocumentElement)
        {
            XmlAttribute source = node.Attributes == null ? null : node.Attributes[StringTable.Lookup(-823221517)];
            if (source != null && !string.IsNullOrEmpty(source.Value))
            {
                pages.Add(new PageDocument(source.Value, package, this.path, context));
            }
        }

        InitializeTicket(package, package.GetRelationships(this.path), context);
    }

    internal IList<PageDocument> GetPages()
    {
        return pages;
    }

    /// <summary>
    /// The part name; null for a document not read from or written to a package yet.
    /// </summary>
    internal string GetPath()
    {
        return path;
    }

    internal void jdu(string value)
    {
        path = value;
    }

    /// <summary>
    /// Writes the document part in the directory given, under the part name the sequence refers
    /// to, with its ticket, listing its pages by their number in the package, as the page parts
    /// are named. The document takes the next document number of the save; listing stops once the
    /// save reaches its page limit.
    /// </summary>
    internal void jdu(DocumentContext2 context, PackageSource package, string directory)
    {
        path = directory + StringTable.Lookup(-823204310);
        context.DocumentEntry(new KeyValuePair<int, DocumentEntry>(context.DocumentEntry().Key + 1, this));
        TicketOptions part = new TicketOptions(path, DocumentContentType);
        package.GetParts().AddOrReplace(part);
        WriteTicket(context, package, part);

        XmlDocument document = new XmlDocument();
        DashArrayFormatter.Normalize(document);
        document.AppendChild(document.CreateElement(DocumentElement, StringTable.Lookup(-823222156)));
        document.DocumentElement.SetAttribute(StringTable.Lookup(-823320520), StringTable.Lookup(-823222156));
        foreach (PageDocument page in pages)
        {
            if (context.rbk())
            {
                break;
            }

            page.InheritTicketItems(this);
            int number = context.PageEntry().Key + 1;
            context.PageEntry(new KeyValuePair<int, PageDocument>(number, page));
            XmlElement element = document.CreateElement(PageContentElement, StringTable.Lookup(-823222156));
            element.SetAttribute(StringTable.Lookup(-823221517), string.Format(StringTable.Lookup(-823304856), number));
            document.DocumentElement.AppendChild(element);
        }

        document.Save(part.GetStream());
    }

    internal override PrintTicket CreateTicket(string name, Stream data)
    {
        return new DocumentPrintTicket(name, data);
    }

    internal override string BuildTicketName(DocumentContext2 documentContext, PrintTicket ticket)
    {
        return string.Format(StringTable.Lookup(-823203899), documentContext.DocumentEntry().Key) + TicketName;
    }

    /// <summary>
    /// Documents with no ticket of their own share one default ticket.
    /// </summary>
    internal override string GetPageKey(DocumentContext2 documentContext)
    {
        return documentContext.ResolveName(TicketName);
    }

    internal override string SavePageKey(DocumentContext2 documentContext)
    {
        string name = BuildTicketName(documentContext, null);
        documentContext.Register(TicketName, name);
        return name;
    }

    /// <summary>
    /// An automatic input bin, unless the sequence's ticket already sets the document input bin.
    /// </summary>
    internal override PrintTicket CreatePageTicket(DocumentContext2 documentContext, TicketOptions options)
    {
        PrintTicket printTicket = InitializeTicket(new DocumentPrintTicket(), System.Drawing.SizeF.Empty);
        if (!ticketItems.ContainsKey(DocumentFeature.DocumentInputBin.AutoSelect.Name))
        {
            printTicket.Add(DocumentFeature.DocumentInputBin.AutoSelect);
        }

        return printTicket;
    }
}
