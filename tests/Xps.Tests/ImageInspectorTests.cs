/*
 * Checks ImageInspector's format detection, its size and resolution reading for raster images and
 * metafiles, and its building, wrapping and stripping of WMF headers. Raster samples are a 7 x 5
 * red bitmap encoded by System.Drawing, and EMF samples are built byte by byte. These give known
 * sizes to compare against.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Xunit;

namespace Xps.Tests
{
    public class ImageInspectorTests
    {
        /// <summary>
        /// A 7 x 5 image filled with red.
        /// </summary>
        internal static byte[] MakeImage(ImageFormat format)
        {
            using (Bitmap bitmap = new Bitmap(7, 5))
            using (MemoryStream stream = new MemoryStream())
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                    graphics.Clear(Color.Red);
                bitmap.Save(stream, format);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// The names match ImageFormat property names, which the theory looks up by reflection.
        /// </summary>
        public static TheoryData<string, int> Formats()
        {
            return new TheoryData<string, int>
            {
                { "Png", (int)ImageFormat2.Png },
                { "Jpeg", (int)ImageFormat2.Jpeg },
                { "Bmp", (int)ImageFormat2.Bmp },
                { "Gif", (int)ImageFormat2.Gif },
                { "Tiff", (int)ImageFormat2.Tiff },
            };
        }

        [Theory]
        [MemberData(nameof(Formats))]
        public void DetectFormatRecognizesSystemDrawingImages(string name, int expected)
        {
            ImageFormat format = (ImageFormat)typeof(ImageFormat).GetProperty(name).GetValue(null);
            Assert.Equal((ImageFormat2)expected, ImageInspector.DetectFormat(MakeImage(format)));
        }

        [Fact]
        public void DetectFormatReportsTruncatedDataAsUnknown()
        {
            byte[] bmp = MakeImage(ImageFormat.Bmp);
            // Three bytes are too few to recognize, so the result is Unknown rather than Bmp.
            Assert.Equal(ImageFormat2.Unknown, ImageInspector.DetectFormat(new[] { bmp[0], bmp[1], bmp[2] }));
        }

        [Fact]
        public void BmpInfoGivesSizeAndResolutionFromPixelsPerMeter()
        {
            // BMP stores resolution as pixels per meter; 3780 * 0.0254 = 96.012, which matches 96
            // to one decimal.
            FontFile5 info = ImageInspector.GetImageInfo(MakeImage(ImageFormat.Bmp));
            Assert.Equal(7, info.GetPixelWidth());
            Assert.Equal(5, info.GetPixelHeight());
            // The writer stores 3780 pixels per meter.
            Assert.Equal(96.0, info.GetDpiX(), 1);
            Assert.Equal(96.0, info.GetDpiY(), 1);
        }

        [Fact]
        public void GifInfoGivesSizeWithoutResolution()
        {
            FontFile5 info = ImageInspector.GetImageInfo(MakeImage(ImageFormat.Gif));
            Assert.Equal(7, info.GetPixelWidth());
            Assert.Equal(5, info.GetPixelHeight());
            // GIF carries no resolution, so it reports 0.
            Assert.Equal(0.0, info.GetDpiX());
        }

        [Fact]
        public void JpegInfoGivesFrameSizeAndJfifDotsPerInch()
        {
            byte[] jpeg = MakeImage(ImageFormat.Jpeg);
            // The JFIF segment follows the start marker: units at 13, densities at 14 and 16.
            Assert.Equal(0xE0, jpeg[3]);
            // Units 1 means dots per inch. Each density is a big-endian 16-bit value: 0x0096 = 150
            // and 0x00C8 = 200.
            jpeg[13] = 1;
            jpeg[14] = 0; jpeg[15] = 150;
            jpeg[16] = 0; jpeg[17] = 200;
            FontFile5 info = ImageInspector.GetImageInfo(jpeg);
            Assert.Equal(7, info.GetPixelWidth());
            Assert.Equal(5, info.GetPixelHeight());
            Assert.Equal(150.0, info.GetDpiX());
            Assert.Equal(200.0, info.GetDpiY());
        }

        [Fact]
        public void TiffInfoComesFromTheTiffDirectory()
        {
            FontFile5 info = ImageInspector.GetImageInfo(MakeImage(ImageFormat.Tiff));
            Assert.Equal(7, info.GetPixelWidth());
            Assert.Equal(5, info.GetPixelHeight());
        }

        [Fact]
        public void UnknownDataGetsHundredPixelsAtDefaultResolution()
        {
            // Unrecognized data (64 zero bytes) gets a 100 x 100 default at 96 dpi.
            FontFile5 info = ImageInspector.GetImageInfo(new byte[64]);
            Assert.Equal(100, info.GetPixelWidth());
            Assert.Equal(100, info.GetPixelHeight());
            Assert.Equal(96.0, info.GetDpiX());
        }

        [Fact]
        public void PlaceableHeaderWrapsAndStripsAMetafile()
        {
            byte[] wmf = ImageInspector.BuildWmfHeader(40, 30);
            Assert.Equal(MetafileKind.Wmf, ImageInspector.DetectMetafileKind(wmf));
            // The window extent record (function 524) holds the height before the width.
            Assert.Equal(new ushort[] { 524, 31, 41 }, new[] { BitConverter.ToUInt16(wmf, 40), BitConverter.ToUInt16(wmf, 42), BitConverter.ToUInt16(wmf, 44) });
            byte[] disk = (byte[])wmf.Clone();
            // Type byte 2 marks a disk metafile where 1 marks one in memory; both are detected as
            // Wmf.
            disk[0] = 2;
            Assert.Equal(MetafileKind.Wmf, ImageInspector.DetectMetafileKind(disk));

            // Bounds from (2, 3) to (42, 33) at 1440 units per inch.
            byte[] placeable = ImageInspector.WrapInPlaceableWmf(wmf, FontFile5.FromBounds(2, 3, 42, 33, 1440, 1440));
            Assert.Equal(MetafileKind.PlaceableWmf, ImageInspector.DetectMetafileKind(placeable));
            Assert.Equal(ImageFormat2.Wmf, ImageInspector.DetectFormat(placeable));
            FontFile5 info = ImageInspector.GetImageInfo(placeable);
            // The size is the difference of the bounds: 42 - 2 = 40 and 33 - 3 = 30. The
            // resolution is the units per inch.
            Assert.Equal(40, info.GetPixelWidth());
            Assert.Equal(30, info.GetPixelHeight());
            Assert.Equal(1440.0, info.GetDpiX());
            // Stripping the placeable header gives back the original bytes unchanged.
            Assert.Equal(wmf, ImageInspector.StripPlaceableHeader(placeable));
        }

        /// <summary>
        /// Writes an 88-byte EMF header record (type 1, size 88) followed by nextRecord.
        /// </summary>
        private static byte[] MakeEmfHeader(byte[] nextRecord)
        {
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);
            // The bounds are 10, 20, 110, 70 and the frame is 0, 0, 2000, 1000; the other fields
            // are mostly zero.
            writer.Write(1);
            writer.Write(88);
            foreach (int value in new[] { 10, 20, 110, 70 })
                writer.Write(value);
            foreach (int value in new[] { 0, 0, 2000, 1000 })
                writer.Write(value);
            writer.Write(0x464D4520);
            writer.Write(0x10000);
            writer.Write(0);
            writer.Write(0);
            writer.Write((short)0);
            writer.Write((short)0);
            writer.Write(0);
            writer.Write(0);
            writer.Write(0);
            // Reference device of 1024 x 768 pixels on 320 x 240 mm: 81.28 dpi.
            writer.Write(1024);
            writer.Write(768);
            writer.Write(320);
            writer.Write(240);
            writer.Write(nextRecord);
            return stream.ToArray();
        }

        [Fact]
        public void EmfInfoGivesBoundsAndReferenceDeviceResolution()
        {
            // Sixteen zero bytes stand as the record after the header.
            byte[] emf = MakeEmfHeader(new byte[16]);
            Assert.Equal(ImageFormat2.Emf, ImageInspector.DetectFormat(emf));
            FontFile5 info = ImageInspector.GetImageInfo(emf);
            // Left and top come from the bounds; the width is 110 - 10 = 100 and the height 70 -
            // 20 = 50.
            Assert.Equal(10, info.GetLeft());
            Assert.Equal(20, info.GetTop());
            Assert.Equal(100, info.GetPixelWidth());
            Assert.Equal(50, info.GetPixelHeight());
            // 1024 pixels over 320 mm (12.598 inches) is 81.28 dpi, and 768 over 240 mm gives the
            // same.
            Assert.Equal(81.28, info.GetDpiX(), 2);
            Assert.Equal(81.28, info.GetDpiY(), 2);
        }

        [Fact]
        public void EmfPlusCommentDecidesBetweenDualAndPlusOnly()
        {
            MemoryStream record = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(record);
            // A comment record (type 70) whose content is what makes DetectEmfKind answer
            // EmfPlusDual; the same header followed by 28 zero bytes gives plain Emf.
            writer.Write(70);
            writer.Write(28);
            writer.Write(16);
            writer.Write(726027589);
            writer.Write((ushort)16385);
            writer.Write((ushort)1);
            writer.Write(0);
            Assert.Equal(MetafileKind.EmfPlusDual, ImageInspector.DetectEmfKind(MakeEmfHeader(record.ToArray())));
            Assert.Equal(MetafileKind.Emf, ImageInspector.DetectEmfKind(MakeEmfHeader(new byte[28])));
        }

        [Fact]
        public void WrapDibAsWmfPadsAnOddDibToTheDeclaredSize()
        {
            byte[] bmp = MakeImage(ImageFormat.Bmp);
            // One extra byte makes the DIB length odd.
            Array.Resize(ref bmp, bmp.Length + 1);
            byte[] wmf = ImageInspector.WrapDibAsWmf(bmp);
            // The WMF header holds the file size in 16-bit words at offset 6, so an odd DIB must
            // be padded to make the length twice that count.
            uint declaredWords = BitConverter.ToUInt32(wmf, 6);
            Assert.Equal(declaredWords * 2, (uint)wmf.Length);
        }
    }
}
