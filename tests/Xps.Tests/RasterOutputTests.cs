/*
 * Draws a small scene through ImageWriter: a filled square, a thick stroked line and a gradient
 * band. It reads the image files back with System.Drawing and checks pixel size against
 * resolution, sampled colours against the brushes, and page selection by number. It also checks
 * that JPEG, BMP and TIFF output each opens with the matching format. Every save goes to its own
 * fresh temporary directory, so the files listed there are exactly that call's output.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Aspose.Xps;
using Xunit;

namespace Xps.Tests
{
    public class RasterOutputTests
    {
        // A 100 x 50 pt page: a red square, a thick blue line and a green-to-yellow gradient band.
        private static BoxSize CreateScene(float width, float height, int pageNumber)
        {
            BoxSize page = new BoxSize(new SizeF(width, height), pageNumber);

            GlyphPath square = GlyphPath.CreateFromRectangle(new RectangleF(10, 10, 20, 20));
            square.SetFontSource(new BrushSource(Color2.FromArgb(255, 255, 0, 0)));
            page.AddChild(square);

            // The line runs along y = 20 with width 6, so it covers y 17 to 23. The test samples
            // inside it at 20 and outside it at 26.
            GlyphPath line = GlyphPath.CreateFromLine(new PointF(40, 20), new PointF(90, 20));
            line.SetBrush(new StrokeStyle(Color2.FromArgb(255, 0, 0, 255), 6f));
            page.AddChild(line);

            // The gradient axis runs from x 10 to x 90, the band's left and right edges, so the
            // colour moves from green at the left to yellow at the right.
            LinearGradientShading gradient = new LinearGradientShading(new PointF(10, 0), new PointF(90, 0),
                Color2.FromArgb(255, 0, 128, 0), Color2.FromArgb(255, 255, 255, 0));
            gradient.SetGradientStops(new[]
            {
                new ColorStop(Color2.FromArgb(255, 0, 128, 0), 0f),
                new ColorStop(Color2.FromArgb(255, 255, 255, 0), 1f)
            });
            // The band spans x 10 to 90 and y 35 to 45, so samples at y 40 hit its middle row.
            GlyphPath band = GlyphPath.CreateFromRectangle(new RectangleF(10, 35, 80, 10));
            band.SetFontSource(gradient);
            page.AddChild(band);
            return page;
        }

        private static string[] Save(BoxSize[] pages, ImageSaveOptions options)
        {
            // A new GUID-named directory per call keeps earlier outputs out of GetFiles.
            string directory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(directory);
            ImageWriter.SaveImageFromDump(pages, directory, "out", ".img", options);
            return Directory.GetFiles(directory);
        }

        private static Bitmap Load(string path)
        {
            // Copying into a new Bitmap lets the file stream close, since a System.Drawing image
            // made from a stream needs that stream for its lifetime.
            using (FileStream stream = File.OpenRead(path))
            using (Image image = Image.FromStream(stream))
            {
                return new Bitmap(image);
            }
        }

        private static void AssertColor(Color expected, Color actual, int tolerance)
        {
            // Only red, green and blue are compared, each within the tolerance; alpha is ignored.
            Assert.True(Math.Abs(expected.R - actual.R) <= tolerance && Math.Abs(expected.G - actual.G) <= tolerance
                && Math.Abs(expected.B - actual.B) <= tolerance, "expected " + expected + " but was " + actual);
        }

        [Theory]
        [InlineData(72f, 1)]
        [InlineData(144f, 2)]
        public void PngFollowsResolutionAndBrushColours(float dpi, int scale)
        {
            string[] files = Save(new[] { CreateScene(100, 50, 1) }, new PngSaveOptions { Resolution = dpi });

            Assert.Single(files);
            using (Bitmap bitmap = Load(files[0]))
            {
                // Pixels are points times dpi over 72. So 100 x 50 points give 100 x 50 pixels at
                // 72 dpi and 200 x 100 at 144 dpi.
                Assert.Equal(100 * scale, bitmap.Width);
                Assert.Equal(50 * scale, bitmap.Height);
                // Point (20, 20) lies inside the square spanning 10 to 30, and every sample
                // coordinate scales with the same factor.
                AssertColor(Color.Red, bitmap.GetPixel(20 * scale, 20 * scale), 0);
                AssertColor(Color.Blue, bitmap.GetPixel(65 * scale, 20 * scale), 0);
                // y 26 is 3 units below the stroke's edge at 23, so the unpainted white background
                // shows there.
                AssertColor(Color.White, bitmap.GetPixel(65 * scale, 26 * scale), 0);
                // Near the ends of the band the gradient is close to its stop colours.
                AssertColor(Color.FromArgb(0, 128, 0), bitmap.GetPixel(11 * scale, 40 * scale), 12);
                // 89 * scale - 1 is the last pixel column before x 89 in page units, still inside
                // the band that ends at 90.
                AssertColor(Color.FromArgb(255, 255, 0), bitmap.GetPixel(89 * scale - 1, 40 * scale), 12);
            }
        }

        [Fact]
        public void PageNumbersSelectPages()
        {
            BoxSize[] pages = { CreateScene(10, 10, 1), CreateScene(20, 20, 2), CreateScene(30, 30, 3) };

            // Page numbers are 1-based, so {2} picks the 20 x 20 point page, which is 20 pixels
            // wide at 72 dpi.
            string[] files = Save(pages, new PngSaveOptions { Resolution = 72f, PageNumbers = new[] { 2 } });

            Assert.Single(files);
            using (Bitmap bitmap = Load(files[0]))
            {
                Assert.Equal(20, bitmap.Width);
            }
        }

        public static TheoryData<ImageSaveOptions, Guid> OtherFormats()
        {
            // Each options type is paired with the System.Drawing format GUID its file must
            // report.
            return new TheoryData<ImageSaveOptions, Guid>
            {
                { new JpegSaveOptions(), ImageFormat.Jpeg.Guid },
                { new BmpSaveOptions(), ImageFormat.Bmp.Guid },
                { new TiffSaveOptions(), ImageFormat.Tiff.Guid }
            };
        }

        [Theory]
        [MemberData(nameof(OtherFormats))]
        public void OtherFormatsOpenWithSystemDrawing(ImageSaveOptions options, Guid format)
        {
            // 72 dpi keeps the 100-point page at 100 pixels wide.
            options.Resolution = 72f;
            string[] files = Save(new[] { CreateScene(100, 50, 1) }, options);

            Assert.Single(files);
            using (FileStream stream = File.OpenRead(files[0]))
            using (Image image = Image.FromStream(stream))
            {
                Assert.Equal(format, image.RawFormat.Guid);
                Assert.Equal(100, image.Width);
            }
        }
    }
}
