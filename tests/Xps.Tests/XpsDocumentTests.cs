/*
 * Drives the XpsDocument model: editing pages, canvases and documents, and saving as an XPS
 * package, PDF or PNG. Saved packages are read back through PackageSource, DocumentContext2 and
 * FixedDocumentSequence to count documents and pages and to find print tickets. The zip is also
 * opened directly to check part names and contents. PDF tests match the Latin-1 text of the
 * output, and files go to GUID-named temporary paths removed in finally blocks. The licence test
 * shows that an unlicensed save adds a glyphs element to the active page.
 */
using System;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using Aspose.Xps;
using Aspose.Xps.XpsMetadata;
using Aspose.Xps.XpsModel;
using Xunit;

namespace Xps.Tests
{
    public class XpsDocumentTests
    {
        private static XpsDocument BuildDocument()
        {
            // A new document starts with one page. The path and canvas go onto it, and AddPage
            // adds a second 400 x 300 page, so the first document holds two pages.
            XpsDocument document = new XpsDocument();
            XpsPath path = document.AddPath(document.CreatePathGeometry("M 10,10 L 110,10 110,60 Z"));
            path.Fill = document.CreateSolidColorBrush(Color.FromArgb(255, 200, 10, 10));
            document.AddCanvas();
            document.AddPage(400f, 300f);
            return document;
        }

        [Fact]
        public void NewDocumentIsOnePageOfLetterSizeAndEditsCount()
        {
            XpsDocument document = new XpsDocument();
            Assert.Equal(1, document.DocumentCount);
            Assert.Equal(1, document.PageCount);
            // 816 x 1056 units at 96 per inch is 8.5 x 11 inches, US Letter.
            Assert.Equal(816f, document.Page.Width);
            Assert.Equal(1056f, document.Page.Height);

            XpsPath path = document.AddPath(document.CreatePathGeometry("M 0,0 L 10,0 10,10 Z"));
            // Inserting at 0 puts the canvas ahead of the path just added.
            XpsCanvas canvas = document.InsertCanvas(0);
            Assert.Same(canvas, document.Page[0]);
            Assert.Same(path, document.Remove(path));
            // Remove hands back the element it took out, leaving only the canvas.
            Assert.Equal(1, document.Page.Count);

            document.AddDocument();
            Assert.Equal(2, document.DocumentCount);
            // ActiveDocument is 1-based, and the added document becomes the active one.
            Assert.Equal(2, document.ActiveDocument);
            document.RemoveDocumentAt(1);
            Assert.Equal(1, document.DocumentCount);
        }

        /// <summary>
        /// Reads a saved package's structure back with the reader XpsDocument's load uses; the
        /// pages themselves stop at their embedded watermark font (README, hidden strings).
        /// </summary>
        private static FixedDocumentSequence ReadStructure(Stream stream, out DocumentContext2 context)
        {
            // A stream just written sits at its end, so it is rewound before the package is
            // parsed.
            stream.Position = 0;
            PackageSource package = new PackageSource(stream);
            context = new DocumentContext2(package);
            return new FixedDocumentSequence(package, context);
        }

        [Fact]
        public void SavedPackageIsZipWithTheDocumentsAndPages()
        {
            XpsDocument document = BuildDocument();
            document.AddDocument();
            MemoryStream stream = new MemoryStream();
            document.Save(stream, new XpsSaveOptions());
            stream.Position = 0;
            // leaveOpen true keeps the stream usable for ReadStructure after the archive is
            // disposed.
            using (ZipArchive archive = new ZipArchive(stream, ZipArchiveMode.Read, true))
            {
                // These are the content-type map and the root relationships part of an Open
                // Packaging Conventions package.
                Assert.NotNull(archive.GetEntry("[Content_Types].xml"));
                Assert.NotNull(archive.GetEntry("_rels/.rels"));
            }

            DocumentContext2 context;
            FixedDocumentSequence sequence = ReadStructure(stream, out context);
            // The sequence yields the fixed documents: the first with BuildDocument's two pages,
            // the second with AddDocument's one.
            Assert.Equal(2, sequence.GetPages().Count);
            Assert.Equal(2, sequence.GetPages()[0].GetPages().Count);
            Assert.Equal(1, sequence.GetPages()[1].GetPages().Count);
            // CountItems gives 3 here and 2 for BuildDocument alone, matching the page total
            // across documents.
            Assert.Equal(3, sequence.CountItems());
        }

        [Fact]
        public void SaveToFileWritesThePackage()
        {
            // A GUID name keeps the file apart from others in the temp folder, and the finally
            // block deletes it even when an assertion fails.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xps");
            try
            {
                BuildDocument().Save(path);
                using (FileStream file = File.OpenRead(path))
                {
                    DocumentContext2 context;
                    Assert.Equal(2, ReadStructure(file, out context).CountItems());
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        private static byte[] CreatePng(Color color)
        {
            // Builds a 4 x 4 PNG filled with one colour. Red and blue give different bytes, so the
            // stream image can be recognised in the package by content alone.
            using (Bitmap bitmap = new Bitmap(4, 4))
            using (MemoryStream stream = new MemoryStream())
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    graphics.Clear(color);
                }
                bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                return stream.ToArray();
            }
        }

        [Fact]
        public void SavedPackageHoldsWellFormedPagesAndAPartForEachResource()
        {
            string directory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(directory);
            try
            {
                string imageFile = Path.Combine(directory, "file.png");
                File.WriteAllBytes(imageFile, CreatePng(Color.Red));
                byte[] streamImage = CreatePng(Color.Blue);
                RectangleF area = new RectangleF(0f, 0f, 50f, 50f);

                XpsDocument document = new XpsDocument();
                XpsCanvas canvas = document.AddCanvas();
                // Moves the canvas 300 units right and down. The path inside it takes its fill
                // from the image file.
                canvas.RenderTransform = document.CreateMatrix(1f, 0f, 0f, 1f, 300f, 300f);
                XpsPath fromFile = (XpsPath)canvas.Append(document.CreatePath(document.CreatePathGeometry("M 0,0 L 50,0 50,50 Z")));
                fromFile.Fill = document.CreateImageBrush(imageFile, area, area);
                XpsPath fromStream = document.AddPath(document.CreatePathGeometry("M 0,0 L 50,0 50,50 Z"));
                // This fill comes from in-memory PNG bytes, which must appear unchanged as one
                // part.
                fromStream.Fill = document.CreateImageBrush(document.CreateImage(new MemoryStream(streamImage)), area, area);
                // Text in Arial makes the package carry a font part.
                document.AddGlyphs("Arial", 12f, FontStyle.Regular, 10f, 100f, "Parts");
                string package = Path.Combine(directory, "out.xps");
                document.Save(package);

                using (ZipArchive archive = new ZipArchive(File.OpenRead(package)))
                {
                    string streamPart = null;
                    // The installed Arial regular file, read later by its name, is the reference
                    // the embedded font must match after decoding.
                    StringFontSource regular = (StringFontSource)FontManager.GetInstance().GetFontFromName("Arial", FontStyle.Regular, string.Empty).GetFontFile();
                    bool fontFound = false;
                    StringBuilder markup = new StringBuilder();
                    foreach (ZipArchiveEntry entry in archive.Entries)
                    {
                        // Part names must carry neither the temporary directory's name nor a
                        // share/fonts path, so source locations stay out of the package.
                        Assert.DoesNotContain(Path.GetFileName(directory), entry.FullName);
                        Assert.DoesNotContain("share/fonts", entry.FullName);
                        byte[] data;
                        using (Stream stream = entry.Open())
                        using (MemoryStream copy = new MemoryStream())
                        {
                            stream.CopyTo(copy);
                            data = copy.ToArray();
                        }
                        // The stream PNG is found by content, which yields the part name the
                        // markup must reference.
                        if (data.SequenceEqual(streamImage))
                        {
                            streamPart = entry.FullName;
                        }
                        else if (entry.Name.EndsWith(".ttf"))
                        {
                            // Named by a GUID that un-obfuscates the font as the font reader does it.
                            MemoryStream font = new MemoryStream();
                            // DecodeFontStream takes the part's file name as its key, and the
                            // decoded bytes must equal the Arial file byte for byte.
                            XpsFont.DecodeFontStream(new MemoryStream(data), entry.Name, font);
                            fontFound |= font.ToArray().SequenceEqual(File.ReadAllBytes(regular.GetName()));
                        }
                        else if (data.Length > 0 && data[0] == '<' && Array.IndexOf(data, (byte)0) < 0)
                        {
                            // Markup: the images and fonts hold zero bytes.
                            XmlDocument xml = new XmlDocument();
                            // XmlDocument.Load throws on malformed XML, which is how each markup
                            // part is checked to be well-formed.
                            xml.Load(new MemoryStream(data));
                            markup.Append(xml.OuterXml);
                        }
                    }
                    Assert.NotNull(streamPart);
                    Assert.True(fontFound);
                    // Some markup must quote the image part by its absolute name: a slash before
                    // the entry's full name.
                    Assert.Contains("\"/" + streamPart + "\"", markup.ToString());
                }
            }
            finally
            {
                Directory.Delete(directory, true);
            }
        }

        [Fact]
        public void PrintTicketsAreSavedWithTheirParts()
        {
            XpsDocument document = BuildDocument();
            document.JobPrintTicket = new JobPrintTicket(JobFeature.JobInputBin.AutoSelect);
            // Document 1, page 2, both 1-based: the second page BuildDocument made.
            document.SetPagePrintTicket(1, 2, new PagePrintTicket(PageFeature.PageInputBin.AutoSelect));
            Assert.NotNull(document.GetPagePrintTicket(1, 2));

            MemoryStream stream = new MemoryStream();
            document.Save(stream, new XpsSaveOptions());
            DocumentContext2 context;
            FixedDocumentSequence sequence = ReadStructure(stream, out context);
            // After reloading, the first fixed document and its second page each resolve a print
            // ticket through the context.
            Assert.NotNull(context.GetPrintTicket(sequence.GetPages()[0]));
            Assert.NotNull(context.GetPrintTicket(sequence.GetPages()[0].GetPages()[1]));
        }

        [Fact]
        public void SavesPdfAndPngThroughTheWriters()
        {
            string directory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(directory);
            try
            {
                XpsDocument document = BuildDocument();
                MemoryStream pdf = new MemoryStream();
                // Uses default PDF options; only the %PDF signature at the start is checked.
                document.Save(pdf, new PdfSaveOptions());
                Assert.Equal("%PDF", Encoding.ASCII.GetString(pdf.ToArray(), 0, 4));

                // The output file is found by listing the directory, not by the name passed to
                // Save.
                document.Save(Path.Combine(directory, "page.png"), new PngSaveOptions());
                string[] images = Directory.GetFiles(directory); System.Console.WriteLine(string.Join("|", images));
                Assert.NotEmpty(images);
                using (Bitmap image = new Bitmap(images[0]))
                {
                    Assert.True(image.Width > 0 && image.Height > 0);
                }
            }
            finally
            {
                Directory.Delete(directory, true);
            }
        }

        [Fact]
        public void ImagePageNumbersCountPagesAcrossThePackage()
        {
            string directory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(directory);
            try
            {
                XpsDocument document = new XpsDocument();
                document.AddPage();
                // AddDocument with a size makes a second document whose single page is 400 x 300,
                // bringing the total to three.
                document.AddDocument(400f, 300f);
                Assert.Equal(3, document.TotalPageCount);

                // PageNumbers counts across documents, so 3 is that last page. 400 x 300 units at
                // 96 per inch, rendered at 72 dpi, gives 300 x 225 pixels.
                document.Save(Path.Combine(directory, "p.png"), new PngSaveOptions { Resolution = 72f, PageNumbers = new[] { 3 } });
                string[] images = Directory.GetFiles(directory);
                Assert.Single(images);
                using (Bitmap image = new Bitmap(images[0]))
                {
                    Assert.Equal(new Size(300, 225), image.Size);
                }
            }
            finally
            {
                Directory.Delete(directory, true);
            }
        }

        [Fact]
        public void OutlineEntriesBecomePdfOutlineItemsAtTheirTargets()
        {
            XpsDocument document = new XpsDocument();
            XpsPage first = document.Page;
            document.AddPage(400f, 300f);
            XpsCanvas canvas = document.AddCanvas();
            // Moves the canvas 20 units down, so the path's top edge at y 100 lands at 120 on the
            // page.
            canvas.RenderTransform = document.CreateMatrix(1f, 0f, 0f, 1f, 0f, 20f);
            XpsPath path = (XpsPath)canvas.Append(document.CreatePath(document.CreatePathGeometry("M 10,100 L 110,100 110,160 Z")));
            document.AddOutlineEntry("A", 1, new XpsElementLinkTarget(first));
            // A targets the first page and B a path on the second; level 2 puts B under A.
            document.AddOutlineEntry("B", 2, new XpsElementLinkTarget(path));

            MemoryStream pdf = new MemoryStream();
            // Height 2 keeps both outline levels in the PDF.
            document.Save(pdf, new PdfSaveOptions { OutlineTreeHeight = 2, OutlineTreeExpansionLevel = 2 });
            string text = Encoding.GetEncoding(28591).GetString(pdf.ToArray());
            // Page objects, in file order, give the object numbers each /Dest must reference.
            MatchCollection pages = Regex.Matches(text, @"(\d+) 0 obj\n<<\n/Type /Page\n");
            Assert.Equal(2, pages.Count);
            // A leads to the top of the first page (792 points high); B, under A, to the second
            // page, 100 + 20 units (90 points) below its top (225 points high).
            Match a = Regex.Match(text, @"(\d+) 0 obj\n<<\n/Title \(A\)\n[^>]*/Dest \[" + pages[0].Groups[1].Value + @" 0 R /XYZ 0 792 0\]");
            // The pattern's [^>]* stays inside A's dictionary, so the /Dest it finds belongs to A
            // itself.
            Assert.True(a.Success);
            // B must list A's object as its /Parent and point at the second page object.
            Assert.Matches(@"/Title \(B\)\n/Parent " + a.Groups[1].Value + @" 0 R\n/Dest \[" + pages[1].Groups[1].Value + @" 0 R /XYZ 0 135 0\]", text);
        }

        [Fact]
        public void LicenceIsRefusedAndSavesKeepTheWatermark()
        {
            byte[] licence = Encoding.UTF8.GetBytes("<License><Data /><Signature>AAAA</Signature></License>");
            // This licence is refused, so the save below runs unlicensed.
            Assert.Throws<InvalidOperationException>(() => new License().SetLicense(new MemoryStream(licence)));

            XpsDocument document = new XpsDocument();
            int before = document.Page.Count;
            // Saving without a licence appends one XpsGlyphs element to the active page, after the
            // elements already there.
            document.Save(new MemoryStream(), new XpsSaveOptions());
            Assert.Equal(before + 1, document.Page.Count);
            Assert.IsType<XpsGlyphs>(document.Page[before]);
        }

        [Fact]
        public void WrongNumbersImageFormatsToStreamAndMissingLicenceFileAreRefused()
        {
            XpsDocument document = new XpsDocument();
            // Only one document and one page exist. Document 2 does not exist, and page numbers
            // start at 1, so 0 is out of range; removing page 1 is refused as well.
            Assert.Throws<ArgumentException>(() => document.SelectActiveDocument(2));
            Assert.Throws<ArgumentException>(() => document.SelectActivePage(0));
            Assert.Throws<ArgumentException>(() => document.RemovePageAt(1));
            // Image formats are refused when the target is a stream.
            Assert.Throws<ArgumentException>(() => document.Save(new MemoryStream(), new PngSaveOptions()));
            // A licence path that does not exist raises FileNotFoundException.
            Assert.Throws<FileNotFoundException>(() => new License().SetLicense(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".lic")));
        }
    }
}
