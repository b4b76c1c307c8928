/*
 * Renders scenes through PdfWriter and PdfDocumentWriter and checks the bytes as Latin-1 text with
 * regular expressions. It checks for one page object per scene with its media box, the path
 * operators of a filled rectangle, and outline entries cut at the configured height. It also
 * checks that the cross-reference table's offsets land on their objects.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Aspose.Xps;
using Xunit;

namespace Xps.Tests
{
    public class PdfWriterTests
    {
        private static string Latin1(byte[] data)
        {
            return Encoding.GetEncoding(28591).GetString(data);
        }

        /// <summary>
        /// Every in-use entry of the cross-reference table points at the start of its object.
        /// </summary>
        private static void AssertXrefPointsAtObjects(string text)
        {
            // startxref gives the byte offset of the table, and Latin-1 decoding keeps that offset
            // equal to a string index.
            int xref = int.Parse(Regex.Match(text, @"startxref\n(\d+)").Groups[1].Value, CultureInfo.InvariantCulture);
            Assert.StartsWith("xref\n0 ", text.Substring(xref));
            // Each entry has the fixed 20-byte form: a 10-digit offset, a 5-digit generation, n or
            // f, then CR LF.
            MatchCollection entries = Regex.Matches(text.Substring(xref), @"(\d{10}) (\d{5}) ([nf])\r\n");
            int size = int.Parse(Regex.Match(text, @"/Size (\d+)").Groups[1].Value, CultureInfo.InvariantCulture);
            Assert.Equal(size, entries.Count);
            int used = 0;
            // Entry 0 heads the free list and is skipped. Because the table is one subsection
            // starting at 0, entry i describes object i.
            for (int i = 1; i < entries.Count; i++)
            {
                if (entries[i].Groups[3].Value != "n")
                    continue;
                used++;
                int offset = int.Parse(entries[i].Groups[1].Value, CultureInfo.InvariantCulture);
                Assert.StartsWith(i + " 0 obj", text.Substring(offset));
            }
            // Every "N 0 obj" line in the file must have an in-use entry, so no object is left out
            // of the table.
            Assert.Equal(Regex.Matches(text, @"(?m)^\d+ 0 obj").Count, used);
        }

        [Fact]
        public void TwoPageSceneGetsOnePageObjectEachAndXrefOffsetsPointAtTheirObjects()
        {
            BoxSize first = new BoxSize(200f, 100f);
            // The rectangle spans x 10 to 60 and y 20 to 50, giving the corners matched below. The
            // coordinates appear in the PDF unflipped.
            GlyphPath rectangle = GlyphPath.CreateFromRectangle(new RectangleF(10f, 20f, 50f, 30f));
            rectangle.SetFontSource(new BrushSource(new Color2(255, 255, 0, 0)));
            first.AddChild(rectangle);
            // The second page stays empty; it only adds a second page object with a 300 x 150
            // media box.
            BoxSize second = new BoxSize(300f, 150f);
            MemoryStream stream = new MemoryStream();
            PdfSaveOptions options = new PdfSaveOptions();
            options.TextCompression = PdfTextCompression.None;
            PdfWriter.Write(new BoxSize[] { first, second }, stream, options);
            string text = Latin1(stream.ToArray());

            Assert.StartsWith("%PDF-", text);
            Assert.Equal(2, Regex.Matches(text, @"/Type /Page\n").Count);
            Assert.Contains("/MediaBox [0 0 200 100]", text);
            Assert.Contains("/MediaBox [0 0 300 150]", text);
            // The filled rectangle is drawn as a closed figure and filled by the even-odd rule, the
            // path's default.
            Assert.Matches(@"10 20 m\n60 20 l\n60 50 l\n10 50 l\nh\nf\*\n", text);
            AssertXrefPointsAtObjects(text);
        }

        [Fact]
        public void OutlineEntriesAppearToTheGivenHeight()
        {
            PdfSaveOptions options = new PdfSaveOptions();
            // Height 2 keeps levels 1 and 2, so C at level 3 is dropped and A, B and D remain as
            // three titles.
            options.OutlineTreeHeight = 2;
            MemoryStream stream = new MemoryStream();
            PdfDocumentWriter document = new PdfDocumentWriter(stream, options.ToNativeOptions());
            for (int i = 0; i < 2; i++)
                document.AddPage(200f, 100f, new ContentStreamBuilder(document.GetContext()), null);
            // The third argument picks the page. The fourth is measured down from that page's top,
            // so B's 10 on a 100-point page gives /XYZ 0 90 0.
            document.AddOutline("A", 1, 0, 0f);
            document.AddOutline("B", 2, 0, 10f);
            document.AddOutline("C", 3, 1, 0f);
            document.AddOutline("D", 1, 1, 0f);
            document.Close();
            string text = Latin1(stream.ToArray());

            Assert.Equal(3, Regex.Matches(text, @"/Title \(").Count);
            Assert.DoesNotContain("/Title (C)", text);
            // B sits under A, and the view goes 10 points below the top of the first page.
            Match a = Regex.Match(text, @"(\d+) 0 obj\n<<\n/Title \(A\)");
            // B's /Parent must reference A's object number, so a level-2 entry nests under the
            // preceding level-1 entry.
            Assert.Matches(@"/Title \(B\)\n/Parent " + a.Groups[1].Value + @" 0 R\n", text);
            Assert.Contains("/XYZ 0 90 0]", text);
        }
    }
}
