/*
 * Print ticket made from items, from a ticket path and stream, or from another ticket whose
 * document goes to the base before that ticket's document is set to null.
 */
using System.IO;

namespace Aspose.Xps.XpsMetadata
{
    public sealed class DocumentPrintTicket : PrintTicket
    {
        public DocumentPrintTicket(params IPrintTicketItem[] items) : base(items) { }

        internal DocumentPrintTicket(string ticketPath, Stream ticketStream) : base(ticketPath, ticketStream) { }

        internal DocumentPrintTicket(PrintTicket printTicket) : base(printTicket.GetPrintTicketDocument())
        {
            printTicket.SetPrintTicketDocument((string)null);
        }
    }
}
