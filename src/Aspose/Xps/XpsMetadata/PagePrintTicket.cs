/*
 * Print ticket built from items, from a path and stream, or from another ticket, whose document is
 * passed to the base and then set to null on that ticket.
 */
using System.IO;

namespace Aspose.Xps.XpsMetadata
{
    public sealed class PagePrintTicket : PrintTicket
    {
        public PagePrintTicket(params IPrintTicketItem[] items) : base(items) { }

        internal PagePrintTicket(string ticketPath, Stream ticketStream) : base(ticketPath, ticketStream) { }

        internal PagePrintTicket(PrintTicket printTicket) : base(printTicket.GetPrintTicketDocument())
        {
            printTicket.SetPrintTicketDocument((string)null);
        }
    }
}
