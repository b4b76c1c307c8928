/*
 * Checks TiffReader against a small TIFF made by System.Drawing, with directory entries patched in
 * place. It covers dimensions, offsets taken from the start position, a bad magic number and
 * rational resolution. It also checks which sample layouts, compressions and resolution units
 * count as supported. Patches reuse or retype existing entries, so the directory keeps its size
 * and the other offsets stay where they were.
 */
using System;
using System.Drawing.Imaging;
using System.IO;
using Xunit;

namespace Xps.Tests
{
    /// <summary>
    /// Rules of TiffReader, checked on a 7 x 5 TIFF written by System.Drawing (little-endian,
    /// uncompressed chunky RGB with four 8-bit samples, no resolution tags), patched where a rule
    /// needs another value.
    /// </summary>
    public class TiffReaderTests
    {
        private static byte[] MakeTiff()
        {
            return ImageInspectorTests.MakeImage(ImageFormat.Tiff);
        }

        /// <summary>
        /// Offset of the 12-byte directory entry for tag.
        /// </summary>
        private static int FindEntry(byte[] tiff, int tag)
        {
            // Header bytes 4 to 7 hold the offset of the directory. It starts with a 2-byte entry
            // count, and each 12-byte entry holds tag, type, value count, and the value or an
            // offset to it.
            int directory = BitConverter.ToInt32(tiff, 4);
            int count = BitConverter.ToUInt16(tiff, directory);
            for (int index = 0; index < count; index++)
            {
                int entry = directory + 2 + 12 * index;
                if (BitConverter.ToUInt16(tiff, entry) == tag)
                    return entry;
            }
            // A missing tag fails the test here rather than patching some other spot.
            throw new InvalidOperationException("no tag " + tag);
        }

        /// <summary>
        /// Turns the entry for oldTag into a SHORT entry for newTag holding value.
        /// </summary>
        private static void SetShortEntry(byte[] tiff, int oldTag, int newTag, ushort value)
        {
            int entry = FindEntry(tiff, oldTag);
            // Type 3 is SHORT, with count 1. One SHORT fits in the 4-byte value field, written as
            // a uint so the two spare bytes become zero in little-endian order.
            BitConverter.GetBytes((ushort)newTag).CopyTo(tiff, entry);
            BitConverter.GetBytes((ushort)3).CopyTo(tiff, entry + 2);
            BitConverter.GetBytes(1).CopyTo(tiff, entry + 4);
            BitConverter.GetBytes((uint)value).CopyTo(tiff, entry + 8);
        }

        [Fact]
        public void ReadsShortDimensions()
        {
            TiffReader reader = new TiffReader(MakeTiff());
            Assert.Equal(7, reader.GetWidth());
            Assert.Equal(5, reader.GetHeight());
        }

        [Fact]
        public void OffsetsAreRelativeToTheStartPosition()
        {
            byte[] tiff = MakeTiff();
            MemoryStream stream = new MemoryStream();
            // Three junk bytes precede the TIFF and the stream is left where the TIFF starts, so
            // the header offsets only work if the reader adds that position.
            stream.Write(new byte[3], 0, 3);
            stream.Write(tiff, 0, tiff.Length);
            stream.Position = 3;
            TiffReader reader = new TiffReader(new FontReader(stream));
            Assert.Equal(7, reader.GetWidth());
            Assert.Equal(5, reader.GetHeight());
        }

        [Fact]
        public void WrongMagicNumberLeavesTheDefaults()
        {
            byte[] tiff = MakeTiff();
            // Bytes 2 and 3 hold 42 little-endian, and 43 breaks that magic number. The reader
            // then keeps its 100 x 100 defaults and reports the file unsupported.
            tiff[2] = 43;
            TiffReader reader = new TiffReader(tiff);
            Assert.Equal(100, reader.GetWidth());
            Assert.Equal(100, reader.GetHeight());
            Assert.False(reader.IsSupported());
        }

        [Fact]
        public void RationalResolutionIsDividedAsIntegers()
        {
            byte[] tiff = MakeTiff();
            // Eight bytes appended at the end hold a RATIONAL: numerator 7, denominator 2.
            int valueOffset = tiff.Length;
            Array.Resize(ref tiff, tiff.Length + 8);
            BitConverter.GetBytes(7).CopyTo(tiff, valueOffset);
            BitConverter.GetBytes(2).CopyTo(tiff, valueOffset + 4);
            // The Orientation entry (274) is reused as XResolution (282), type 5 RATIONAL, count
            // 1, pointing at the appended value. This is needed because the image has no
            // resolution tags.
            int entry = FindEntry(tiff, 274);
            BitConverter.GetBytes((ushort)282).CopyTo(tiff, entry);
            BitConverter.GetBytes((ushort)5).CopyTo(tiff, entry + 2);
            BitConverter.GetBytes(1).CopyTo(tiff, entry + 4);
            BitConverter.GetBytes(valueOffset).CopyTo(tiff, entry + 8);
            TiffReader reader = new TiffReader(tiff);
            // 7 / 2 in integer division is 3, not 3.5, and the absent YResolution reads as 0.
            Assert.Equal(3.0, reader.GetXResolution());
            Assert.Equal(0.0, reader.GetYResolution());
        }

        [Fact]
        public void UncompressedChunkyRgbIsSupported()
        {
            Assert.True(new TiffReader(MakeTiff()).IsSupported());
        }

        [Fact]
        public void OneBitBlackIsZeroIsSupported()
        {
            byte[] tiff = MakeTiff();
            // Sets BitsPerSample to 1 and PhotometricInterpretation to 1, black is zero.
            SetShortEntry(tiff, 258, 258, 1);
            SetShortEntry(tiff, 262, 262, 1);
            Assert.True(new TiffReader(tiff).IsSupported());
        }

        [Fact]
        public void PlanarRgbIsNotSupported()
        {
            byte[] tiff = MakeTiff();
            // PlanarConfiguration 2 stores each sample in its own plane.
            SetShortEntry(tiff, 284, 284, 2);
            Assert.False(new TiffReader(tiff).IsSupported());
        }

        [Fact]
        public void UnlistedCompressionIsNotSupported()
        {
            byte[] tiff = MakeTiff();
            // Compression 7 is JPEG in the TIFF tag table.
            SetShortEntry(tiff, 259, 259, 7);
            Assert.False(new TiffReader(tiff).IsSupported());
        }

        [Fact]
        public void UnlistedResolutionUnitIsNotSupported()
        {
            byte[] tiff = MakeTiff();
            // The RowsPerStrip entry (278) becomes ResolutionUnit (296) with value 4, outside the
            // 1 to 3 that TIFF defines.
            SetShortEntry(tiff, 278, 296, 4);
            Assert.False(new TiffReader(tiff).IsSupported());
        }

        [Fact]
        public void MixedBitsPerSampleAreNotSupported()
        {
            byte[] tiff = MakeTiff();
            // Four SHORT values need 8 bytes, more than the 4-byte field holds, so the entry
            // stores an offset. The fourth value, at offset + 6, becomes 16, giving 8, 8, 8, 16.
            int values = BitConverter.ToInt32(tiff, FindEntry(tiff, 258) + 8);
            BitConverter.GetBytes((ushort)16).CopyTo(tiff, values + 6);
            Assert.False(new TiffReader(tiff).IsSupported());
        }

        [Fact]
        public void BitsPerSampleCountBeyondTheDataThrows()
        {
            byte[] tiff = MakeTiff();
            // The count field at entry + 4 now claims 100000 values, far past the end of the data,
            // so reading them in the constructor throws.
            BitConverter.GetBytes(100000).CopyTo(tiff, FindEntry(tiff, 258) + 4);
            Assert.Throws<EndOfStreamException>(() => new TiffReader(tiff));
        }
    }
}
