/*
 * Print ticket variant; its internal constructor hands the source ticket's document to the base,
 * then sets the source's document to null.
 */
using System.IO;

namespace Aspose.Xps.XpsMetadata
{
    public sealed class JobPrintTicket : PrintTicket
    {
        public JobPrintTicket(params IPrintTicketItem[] items) : base(items) { }

        internal JobPrintTicket(string ticketPath, Stream ticketStream) : base(ticketPath, ticketStream) { }

        internal JobPrintTicket(PrintTicket printTicket) : base(printTicket.GetPrintTicketDocument())
        {
            printTicket.SetPrintTicketDocument((string)null);
        }
    }
}
