/*
 * Exercises the document tree of sequence, documents and pages. It covers adding, inserting,
 * removing and counting pages, and saving document and page print tickets into a package and
 * reading them back. It also checks which features the default page ticket names.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Aspose.Xps.XpsMetadata;
using Xunit;

namespace Xps.Tests
{
    public class DocumentStructureTests
    {
        [Fact]
        public void DocumentsAndPagesAreAddedInsertedAndRemovedAndCounted()
        {
            DocumentContext2 context = new DocumentContext2(new PackageSource());
            FixedDocumentSequence sequence = new FixedDocumentSequence(context);
            // A new sequence already holds one document entry.
            Assert.Single(sequence.GetPages());
            // That entry becomes the current document, numbered 1.
            context.SetCurrentDocument(new KeyValuePair<int, DocumentEntry>(1, sequence.GetPages()[0]));

            // Pages go to the active document, as XpsDocument.AddPage and InsertPage put them.
            DocumentEntry first = context.GetCurrentDocument().Value;
            first.GetPages().Add(new PageDocument(context));
            PageDocument wide = new PageDocument(context);
            first.GetPages().Insert(0, wide);
            DocumentEntry second = new DocumentEntry();
            sequence.GetPages().Insert(0, second);
            second.GetPages().Add(new PageDocument(context));
            second.GetPages().Add(new PageDocument(context));
            // 2 pages in the first document plus 2 in the inserted one make 4: CountItems counts
            // pages across all documents.
            Assert.Equal(4, sequence.CountItems());

            first.GetPages().Remove(wide);
            sequence.GetPages().Remove(second);
            // Only the page added first is left, and its size is never set.
            Assert.Equal(1, sequence.CountItems());
            // 816 x 1056 units are 8.5 x 11 inches at 96 units per inch.
            Assert.Equal(new SizeF(816f, 1056f), new SizeF(first.GetPages()[0].Width(), first.GetPages()[0].Height()));
        }

        [Fact]
        public void PrintTicketsAreWrittenToThePackageAndReadBack()
        {
            DocumentContext2 context = new DocumentContext2(new PackageSource());
            FixedDocumentSequence sequence = new FixedDocumentSequence(context);
            // With the entry created with the sequence, there are now two documents, and the loop
            // gives each one page.
            sequence.GetPages().Add(new DocumentEntry());
            foreach (DocumentEntry entry in sequence.GetPages())
            {
                entry.GetPages().Add(new PageDocument(context));
            }
            // A job ticket asking for 3 copies of all documents, registered in the context and
            // saved on the sequence.
            JobPrintTicket job = new JobPrintTicket(new ParameterInit.JobCopiesAllDocuments(3));
            context.SetPrintTicket(sequence, job);
            sequence.SavePrintTicket(job);
            DocumentEntry document = sequence.GetPages()[0];
            DocumentPrintTicket documentTicket = new DocumentPrintTicket(DocumentFeature.DocumentDuplex.TwoSidedLongEdge);
            // The first document gets its own two-sided ticket, registered and saved the same way
            // as the job ticket.
            context.SetPrintTicket(document, documentTicket);
            document.SavePrintTicket(documentTicket);

            PackageSource package = new PackageSource();
            // Writes the sequence into a fresh package.
            sequence.Save(context, package);
            // What the page writer adds: the start relationship and a part for each page listed,
            // whose ticket is written as the page is finished.
            package.GetPackageRelationships().Add(StringTable.Lookup(-823221938), StringTable.Lookup(-823222267), false);
            List<TicketOptions> pageParts = new List<TicketOptions>();
            // Page 1 is the first page of document 1 and page 2 the first page of document 2.
            for (int number = 1; number <= 2; number++)
            {
                PageDocument page = sequence.GetPages()[number - 1].GetPages()[0];
                TicketOptions part = new TicketOptions(string.Format(StringTable.Lookup(-823304856), number), StringTable.Lookup(-823304955));
                // A minimal FixedPage body gives the part content before its ticket is written.
                new System.Xml.XmlDocument { InnerXml = "<FixedPage/>" }.Save(part.GetStream());
                package.GetParts().AddOrReplace(part);
                // The context is pointed at the document and page numbered number before
                // WriteTicket runs for that page.
                context.DocumentEntry(new KeyValuePair<int, DocumentEntry>(number, sequence.GetPages()[number - 1]));
                context.PageEntry(new KeyValuePair<int, PageDocument>(number, page));
                page.WriteTicket(context, package, part);
                pageParts.Add(part);
            }
            // Pages of one size share one default ticket, across documents too.
            Assert.Equal(pageParts[0].GetRelationships().Single().GetTarget(), pageParts[1].GetRelationships().Single().GetTarget());

            MemoryStream zip = new MemoryStream();
            package.Save(zip);
            // Rewound so the first PackageSource reads the saved zip from the start.
            zip.Position = 0;
            DocumentContext2 reloaded = new DocumentContext2(new PackageSource(zip));
            // Rewind resets the position again before the second PackageSource reads the same
            // bytes.
            FixedDocumentSequence sequence2 = new FixedDocumentSequence(new PackageSource(Rewind(zip)), reloaded);

            // Both documents survive the round trip, with one page each.
            Assert.Equal(2, sequence2.GetPages().Count);
            Assert.Equal(2, sequence2.CountItems());
            PrintTicket document2 = reloaded.GetPrintTicket(sequence2.GetPages()[0]);
            Assert.IsType<DocumentPrintTicket>(document2);
            // The document ticket comes back with the same XML text it was saved with.
            Assert.Equal(documentTicket.GetPrintTicketDocument(), document2.GetPrintTicketDocument());
            PrintTicket page2 = reloaded.GetPrintTicket(sequence2.GetPages()[1].GetPages()[0]);
            Assert.IsType<PagePrintTicket>(page2);
            // The second page was never given a ticket, so it carries the default page ticket
            // written by WriteTicket.
            Assert.Contains(UnitConverter.CentimetresToRoundedUnits(612d).ToString(), page2.GetPrintTicketDocument());
        }

        [Fact]
        public void DefaultPageTicketNamesTheMediaWithTheShorterSideFirst()
        {
            DocumentContext2 context = new DocumentContext2(new PackageSource());
            PageDocument page = new PageDocument(context);
            // A width greater than the height: Letter size turned on its side.
            page.Width(1056f);
            page.Height(816f);

            // Builds the default ticket, with null for the second argument.
            PrintTicket ticket = page.CreatePageTicket(context, null);

            Feature mediaSize = (Feature)ticket.GetItems()[0];
            // The media is still named Letter, even though the page is wider than it is tall.
            Assert.Equal(Option.PageMediaSize.NorthAmericaLetter.ToString(), ((Option)mediaSize.Last()).ToString());
            // Orientation comes from width being greater than height.
            Assert.Same(Feature.PageOrientation.Landscape, ticket.GetItems()[1]);
            Assert.Same(PageFeature.PageInputBin.AutoSelect, ticket.GetItems()[2]);
            // AutoSelect lists no null item.
            Assert.DoesNotContain(null, PageFeature.PageInputBin.AutoSelect);
        }

        private static Stream Rewind(MemoryStream stream)
        {
            stream.Position = 0;
            return stream;
        }
    }
}
