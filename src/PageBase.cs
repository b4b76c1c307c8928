using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Aspose.Xps.XpsMetadata;

/// <summary>
/// A node of the document structure (the sequence, a document or a page) with a print ticket.
/// The ticket is kept in the document context; it is read from the part the node's relationships
/// point to, and written to a part of its own, or, when the node has none, a default ticket is
/// written once per key and shared.
/// </summary>
internal abstract class PageBase
{
    /// <summary>
    /// The relationship type from a part to its print ticket and the ticket part's content type.
    /// No first-commit caller names these two strings: they are spelled as the XPS format gives them.
    /// </summary>
    private static readonly string TicketRelationship = "http://schemas.microsoft.com/xps/2005/06/printticket";
    private static readonly string TicketContentType = "application/vnd.ms-printing.printticket+xml";

    /// <summary>
    /// The ticket items in force for this node, by name: those of its container's ticket, then
    /// those of its own.
    /// </summary>
    protected readonly Dictionary<string, IPrintTicketItem> ticketItems = new Dictionary<string, IPrintTicketItem>();

    /// <summary>
    /// A ticket read from the stream of the named part.
    /// </summary>
    internal abstract PrintTicket CreateTicket(string name, Stream data);

    /// <summary>
    /// The part name the ticket of this node is written to.
    /// </summary>
    internal abstract string BuildTicketName(DocumentContext2 documentContext, PrintTicket ticket);

    /// <summary>
    /// The name of a default ticket already written for this node's key, or null.
    /// </summary>
    internal abstract string GetPageKey(DocumentContext2 documentContext);

    /// <summary>
    /// Records the name the default ticket of this node's key is written to, and returns it.
    /// </summary>
    internal abstract string SavePageKey(DocumentContext2 documentContext);

    /// <summary>
    /// The ticket written for a node that has none of its own.
    /// </summary>
    internal abstract PrintTicket CreatePageTicket(DocumentContext2 documentContext, TicketOptions options);

    /// <summary>
    /// Takes the ticket items in force from the container; null for the top of the structure.
    /// </summary>
    internal void InheritTicketItems(PageBase container)
    {
        ticketItems.Clear();
        if (container == null)
        {
            return;
        }

        foreach (KeyValuePair<string, IPrintTicketItem> item in container.ticketItems)
        {
            ticketItems[item.Key] = item.Value;
        }
    }

    /// <summary>
    /// Reads the ticket the relationships point to, if any, into the context.
    /// </summary>
    internal void InitializeTicket(PackageSource package, PartRelationships relationships, DocumentContext2 documentContext)
    {
        if (relationships == null)
        {
            return;
        }

        PartRelationship relationship = relationships.FindByType(TicketRelationship);
        if (relationship == null)
        {
            return;
        }

        Stream stream = package.GetStream(relationship.GetTarget(), null);
        if (stream.Length == 0L)
        {
            return;
        }

        documentContext.SetPrintTicket(this, CreateTicket(relationship.GetTarget(), stream));
    }

    /// <summary>
    /// Adds the media size and orientation of a page of the given size (in 1/96 inch) to the
    /// ticket; an empty size adds nothing. The media size takes the shorter side as its width.
    /// </summary>
    internal PrintTicket InitializeTicket(PrintTicket ticket, SizeF size)
    {
        if (size.IsEmpty)
        {
            return ticket;
        }

        float width = (float)UnitConverter.PixelsToPoints(size.Width);
        float height = (float)UnitConverter.PixelsToPoints(size.Height);
        bool landscape = width > height;
        ticket.Add(
            new Feature.PageMediaSize(landscape ? new Option.PageMediaSize(height, width) : new Option.PageMediaSize(width, height)),
            landscape ? Feature.PageOrientation.Landscape : Feature.PageOrientation.Portrait);
        return ticket;
    }

    /// <summary>
    /// Writes the node's ticket to the package and relates the node's part to it. A node with no
    /// ticket shares the default ticket already written for its key, or writes it.
    /// </summary>
    internal void WriteTicket(DocumentContext2 documentContext, PackageSource package, TicketOptions part)
    {
        PrintTicket ticket = documentContext.GetPrintTicket(this);
        string name;
        if (ticket != null)
        {
            name = BuildTicketName(documentContext, ticket);
        }
        else
        {
            name = GetPageKey(documentContext);
            if (name == null)
            {
                ticket = CreatePageTicket(documentContext, part);
                name = SavePageKey(documentContext);
            }
        }

        if (ticket != null)
        {
            TicketOptions ticketPart = new TicketOptions(name, TicketContentType);
            ticket.Save(ticketPart.GetStream());
            package.GetParts().AddOrReplace(ticketPart);
            SavePrintTicket(ticket);
        }

        part.GetRelationships().Add(TicketRelationship, name, false);
    }

    /// <summary>
    /// Puts the ticket's items in force for this node, over those of its container.
    /// </summary>
    internal void SavePrintTicket(PrintTicket ticket)
    {
        if (ticket == null)
        {
            return;
        }

        foreach (IPrintTicketItem item in ticket.GetItems())
        {
            if (item != null && item.Name != null)
            {
                ticketItems[item.Name] = item;
            }
        }
    }
}
