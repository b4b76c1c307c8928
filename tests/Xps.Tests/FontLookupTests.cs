/*
 * Checks the font manager's lookup by family and style, its substitution of a family that is not
 * installed, and the scaled metrics of FontInfo. It also renders a regular and a bold line to a
 * PNG and counts dark pixels to show the bold face is really used. Expected numbers come from the
 * installed family's units-per-em metrics.
 */
using System;
using System.Drawing;
using System.IO;
using Aspose.Xps;
using Xunit;

namespace Xps.Tests
{
    public class FontLookupTests
    {
        // Liberation Sans (fonts-liberation2) is installed here and is the metric twin of Arial.
        private const string Family = "Liberation Sans";

        [Fact]
        public void FindsTheRequestedStyleAndFallsBackForMissingOnes()
        {
            // GetInstance returns one shared manager, so repeated lookups can return the same face
            // object, as the Assert.Same below relies on.
            FontManager manager = FontManager.GetInstance();
            FontMetrics2 regular = manager.GetFontFromName(Family, FontStyle.Regular, string.Empty);
            FontMetrics2 bold = manager.GetFontFromName(Family, FontStyle.Bold, string.Empty);

            Assert.Equal(FontStyle.Regular, regular.GetStyle());
            Assert.Equal(FontStyle.Bold, bold.GetStyle());
            // Bold glyphs are wider.
            Assert.True(bold.MeasureChar('A', 1000f) > regular.MeasureChar('A', 1000f));

            // No underlined face exists: the bold face is the nearest.
            Assert.Same(bold, manager.GetFontFromName(Family, FontStyle.Bold | FontStyle.Underline, string.Empty));
            // The face is backed by a font file that exists on disk.
            Assert.True(bold.GetFontFile().Exists());
        }

        [Fact]
        public void AFamilyThatIsNotInstalledGetsTheSystemSubstitute()
        {
            FontMetrics2 arial = FontManager.GetInstance().GetFontFromName("Arial", FontStyle.Regular, string.Empty);
            FontMetrics2 liberation = FontManager.GetInstance().GetFontFromName(Family, FontStyle.Regular, string.Empty);

            Assert.NotNull(arial);
            // Equal widths to three decimals show the substitute has the same advances as the
            // installed family.
            Assert.Equal(liberation.MeasureText("Hello", 12f), arial.MeasureText("Hello", 12f), 3);
        }

        [Fact]
        public void FontInfoScalesMetricsAndAdvancesToTheSize()
        {
            // The last argument is false here and true for capitals; the final assertion shows
            // what true does.
            FontInfo small = FontManager.GetInstance().GetFont(Family, 10f, FontStyle.Regular, false);
            FontInfo large = FontManager.GetInstance().GetFont(Family, 20f, FontStyle.Regular, false);
            FontInfo capitals = FontManager.GetInstance().GetFont(Family, 10f, FontStyle.Regular, true);

            // Arial metrics: ascent 1854 and descent 434 of 2048 units, 'W' advance 1933.
            Assert.Equal(10f * 1854 / 2048, small.GetAscent(), 2);
            // 10 * 434 / 2048 is about 2.12.
            Assert.Equal(10f * 434 / 2048, small.GetDescent(), 2);
            // 10 * 1933 / 2048 is about 9.44.
            Assert.Equal(10f * 1933 / 2048, small.GetAdvanceOf('W'), 1);
            // Widths scale linearly: twice the size gives twice the width.
            Assert.Equal(2 * small.GetMetric("Wait"), large.GetMetric("Wait"), 3);
            // A string's width is the sum of its advances, with no kerning adjustment between W
            // and i.
            Assert.Equal(small.GetAdvanceOf('W') + small.GetAdvanceOf('i'), small.GetMetric("Wi"), 3);
            // With the flag set, lowercase text measures like the same letters in capitals.
            Assert.Equal(small.GetMetric("ABC"), capitals.GetMetric("abc"), 3);
        }

        /// <summary>The dark pixels of the rows from top up to bottom.</summary>
        private static int CountDarkPixels(Bitmap image, int top, int bottom)
        {
            // A pixel counts as dark when its brightness is below 0.5.
            int count = 0;
            for (int y = top; y < bottom; y++)
            {
                for (int x = 0; x < image.Width; x++)
                {
                    count += image.GetPixel(x, y).GetBrightness() < 0.5f ? 1 : 0;
                }
            }
            return count;
        }

        [Fact]
        public void EachStyleOfAFamilyIsDrawnWithItsOwnFace()
        {
            // A unique temporary directory keeps runs apart, and the finally block deletes it even
            // when an assertion fails.
            string directory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(directory);
            try
            {
                XpsDocument document = new XpsDocument();
                // Same text and size, one line at y 400 in regular and one at y 500 in bold.
                document.AddGlyphs("Arial", 40f, FontStyle.Regular, 100f, 400f, "Hello fonts").Fill = document.CreateSolidColorBrush(Color.Black);
                document.AddGlyphs("Arial", 40f, FontStyle.Bold, 100f, 500f, "Hello fonts").Fill = document.CreateSolidColorBrush(Color.Black);
                // At 96 dpi one page unit maps to one pixel, so the y values above are pixel rows.
                document.Save(Path.Combine(directory, "fonts.png"), new PngSaveOptions { Resolution = 96f });

                // The first file in the directory is taken rather than the name passed to Save.
                using (Bitmap image = new Bitmap(Directory.GetFiles(directory)[0]))
                {
                    // Rows 350 to 410 and 450 to 510 span each line around its y value at size 40.
                    int regular = CountDarkPixels(image, 350, 410);
                    int bold = CountDarkPixels(image, 450, 510);
                    // Integer math: with 1000 regular pixels, bold needs more than 1250.
                    Assert.True(bold > regular * 5 / 4, "regular " + regular + ", bold " + bold);
                }
            }
            finally
            {
                Directory.Delete(directory, true);
            }
        }
    }
}
