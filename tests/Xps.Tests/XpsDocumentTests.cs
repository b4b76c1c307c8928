using System;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Text;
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
            XpsDocument document = new XpsDocument();
            XpsPath path = document.AddPath(document.CreatePathGeometry("M 10,10 L 110,10 110,60 Z"));
            path.Fill = document.CreateSolidColorBrush(Color.FromArgb(255, 200, 10, 10));
            document.AddCanvas();
            document.AddPage(400f, 300f);
            return document;
        }

        private static XpsDocument Reload(XpsDocument document)
        {
            MemoryStream stream = new MemoryStream();
            document.Save(stream, new XpsSaveOptions());
            stream.Position = 0;
            return new XpsDocument(stream, new XpsLoadOptions());
        }

        [Fact]
        public void NewDocumentIsOnePageOfLetterSizeAndEditsCount()
        {
            XpsDocument document = new XpsDocument();
            Assert.Equal(1, document.DocumentCount);
            Assert.Equal(1, document.PageCount);
            Assert.Equal(816f, document.Page.Width);
            Assert.Equal(1056f, document.Page.Height);

            XpsPath path = document.AddPath(document.CreatePathGeometry("M 0,0 L 10,0 10,10 Z"));
            XpsCanvas canvas = document.InsertCanvas(0);
            Assert.Same(canvas, document.Page[0]);
            Assert.Same(path, document.Remove(path));
            Assert.Equal(1, document.Page.Count);

            document.AddDocument();
            Assert.Equal(2, document.DocumentCount);
            Assert.Equal(2, document.ActiveDocument);
            document.RemoveDocumentAt(1);
            Assert.Equal(1, document.DocumentCount);
        }

        [Fact]
        public void SavedPackageIsZipThatLoadsBackWithSameStructure()
        {
            XpsDocument document = BuildDocument();
            MemoryStream stream = new MemoryStream();
            document.Save(stream, new XpsSaveOptions());
            stream.Position = 0;
            using (ZipArchive archive = new ZipArchive(stream, ZipArchiveMode.Read, true))
            {
                Assert.NotNull(archive.GetEntry("[Content_Types].xml"));
                Assert.NotNull(archive.GetEntry("_rels/.rels"));
            }

            stream.Position = 0;
            XpsDocument loaded = new XpsDocument(stream, new XpsLoadOptions());
            Assert.Equal(1, loaded.DocumentCount);
            Assert.Equal(2, loaded.TotalPageCount);
            XpsPage first = loaded.SelectActivePage(1);
            Assert.IsType<XpsPath>(first[0]);
            Assert.IsType<XpsCanvas>(first[1]);
            Assert.Equal(new PointF(110f, 60f), ((XpsPolyLineSegment)((XpsPath)first[0]).Data.PathFigures[0].Segments[0]).GetPoints()[1]);
            Assert.Equal(400f, loaded.SelectActivePage(2).Width);
        }

        [Fact]
        public void SaveToFileAndLoadFromFile()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xps");
            try
            {
                BuildDocument().Save(path);
                XpsDocument loaded = new XpsDocument(path);
                Assert.Equal(2, loaded.TotalPageCount);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void PrintTicketsAreSavedAndReloaded()
        {
            XpsDocument document = BuildDocument();
            document.JobPrintTicket = new JobPrintTicket(JobFeature.JobInputBin.AutoSelect);
            document.SetPagePrintTicket(1, 2, new PagePrintTicket(PageFeature.PageInputBin.AutoSelect));

            XpsDocument loaded = Reload(document);
            Assert.NotNull(loaded.JobPrintTicket);
            Assert.NotNull(loaded.GetDocumentPrintTicket(1));
            Assert.NotNull(loaded.GetPagePrintTicket(1, 2));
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
                document.Save(pdf, new PdfSaveOptions());
                Assert.Equal("%PDF", Encoding.ASCII.GetString(pdf.ToArray(), 0, 4));

                document.Save(Path.Combine(directory, "page.png"), new PngSaveOptions());
                string[] images = Directory.GetFiles(directory);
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
        public void LicenceIsRefusedAndSavesKeepTheWatermark()
        {
            byte[] licence = Encoding.UTF8.GetBytes("<License><Data /><Signature>AAAA</Signature></License>");
            Assert.Throws<InvalidOperationException>(() => new License().SetLicense(new MemoryStream(licence)));

            XpsDocument document = new XpsDocument();
            int before = document.Page.Count;
            document.Save(new MemoryStream(), new XpsSaveOptions());
            Assert.Equal(before + 1, document.Page.Count);
            Assert.IsType<XpsGlyphs>(document.Page[before]);
        }

        [Fact]
        public void WrongNumbersImageFormatsToStreamAndMissingLicenceFileAreRefused()
        {
            XpsDocument document = new XpsDocument();
            Assert.Throws<ArgumentException>(() => document.SelectActiveDocument(2));
            Assert.Throws<ArgumentException>(() => document.SelectActivePage(0));
            Assert.Throws<ArgumentException>(() => document.RemovePageAt(1));
            Assert.Throws<ArgumentException>(() => document.Save(new MemoryStream(), new PngSaveOptions()));
            Assert.Throws<FileNotFoundException>(() => new License().SetLicense(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".lic")));
        }
    }
}
