/*
 * Recognises raster and metafile formats from their leading bytes, reads pixel size and resolution
 * out of each format's header into a FontFile5, and builds or rewrites binary containers: BMP
 * files around DIB data, placeable headers around WMF data, small WMF wrappers and downscaled PNG
 * renderings. DetectFormat tries the signature checks in a fixed order, and its result selects the
 * header reader in ReadInfoForFormat; GetImageInfo chains the two. The class holds no state. Each
 * method wraps its input in its own MemoryStream and reads little-endian values through
 * BinaryReader, unless it goes through FontReader, TiffReader or BitFlags.SwapBytes.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Text;

internal static class ImageInspector
{
    /// <summary>
    /// Null or empty input is Unknown. Checks run in the order below and the first match wins. A
    /// check that reads past the end of a short array throws, and the catch then returns Unknown
    /// without trying any later check. For example, a three-byte array always ends in Unknown,
    /// because IsWmf and IsPlaceableWmf need four bytes before any later check runs.
    /// </summary>
    [PortingNote]
    public static ImageFormat2 DetectFormat(byte[] data)
    {
        if (data == null || data.Length == 0)
            return ImageFormat2.Unknown;
        
        try
        {
            // Both WMF checks return Wmf, and ReadWmfInfo tells the plain and placeable layouts
            // apart again.
            if (IsWmf(data))
                return ImageFormat2.Wmf;
            if (IsPlaceableWmf(data))
                return ImageFormat2.Wmf;
            if (IsEmf(data))
                return ImageFormat2.Emf;
            if (IsJpeg(data))
                return ImageFormat2.Jpeg;
            if (IsPng(data))
                return ImageFormat2.Png;
            if (IsBmp(data))
                return ImageFormat2.Bmp;
            // A match on this class's own IsTiffHeader is returned as Pict, which
            // ReadInfoForFormat sends to ReadTiffInfo. IsSvg below relies on TiffReader instead
            // and yields Tiff.
            if (IsTiffHeader(data))
                return ImageFormat2.Pict;
            if (IsGif(data))
                return ImageFormat2.Gif;
            if (IsSvg(data))
                return ImageFormat2.Tiff;
        }
        catch (Exception)
        {
        }

        return ImageFormat2.Unknown;
    }
    
    /// <summary>
    /// Each format maps to a string from StringTable, and Unknown or any other value throws
    /// InvalidOperationException. GetFormatFromExtension compares against the same lookup keys, so
    /// every name returned here is accepted there and maps back to the same format.
    /// </summary>
    public static string GetFormatName(ImageFormat2 format)
    {
        switch (format)
        {
            case ImageFormat2.Bmp:
                return StringTable.Lookup(-823325454);
            case ImageFormat2.Emf:
                return StringTable.Lookup(-823325468);
            case ImageFormat2.Jpeg:
                return StringTable.Lookup(-823325538);
            case ImageFormat2.Png:
                return StringTable.Lookup(-823325549);
            case ImageFormat2.Wmf:
                return StringTable.Lookup(-823325563);
            case ImageFormat2.Pict:
                return StringTable.Lookup(-823325505);
            case ImageFormat2.Gif:
                return StringTable.Lookup(-823325520);
            case ImageFormat2.Tiff:
                return StringTable.Lookup(-823325526);
            default:
                throw new InvalidOperationException(StringTable.Lookup(-823325348));
        }
    }
    
    public static ImageFormat2 GetFormatFromExtension(string path)
    {
        string extension = Path.GetExtension(path);
        if (!ImageStreamHelper.HasText(extension))
            return ImageFormat2.Unknown;
        
        // Path.GetExtension keeps the leading dot, which Substring(1) drops before the
        // comparisons; ToLower follows the current culture.
        string name = extension.Substring(1).ToLower();
        if (name == StringTable.Lookup(-823325454))
            return ImageFormat2.Bmp;
        if (name == StringTable.Lookup(-823325468))
            return ImageFormat2.Emf;
        // Jpeg, Pict and Tiff each accept a second spelling besides the name GetFormatName
        // returns.
        if (name == StringTable.Lookup(-823325327) || name == StringTable.Lookup(-823325538))
            return ImageFormat2.Jpeg;
        if (name == StringTable.Lookup(-823325549))
            return ImageFormat2.Png;
        if (name == StringTable.Lookup(-823325563))
            return ImageFormat2.Wmf;
        if (name == StringTable.Lookup(-823325505) || name == StringTable.Lookup(-823325333))
            return ImageFormat2.Pict;
        if (name == StringTable.Lookup(-823325520))
            return ImageFormat2.Gif;
        if (name == StringTable.Lookup(-823325526) || name == StringTable.Lookup(-823325411))
            return ImageFormat2.Tiff;
        
        return ImageFormat2.Unknown;
    }
    
    /// <summary>
    /// Data that is not recognised, including null or empty arrays, falls through to
    /// ReadInfoForFormat's default of 100 by 100 pixels at 96 DPI.
    /// </summary>
    public static FontFile5 GetImageInfo(byte[] data)
    {
        return ImageInspector.ReadInfoForFormat(data, ImageInspector.DetectFormat(data));
    }
    
    /// <summary>
    /// Each format goes to its own header reader, Pict to ReadTiffInfo and Tiff to ReadSvgInfo,
    /// while Unknown gets a default size instead of an exception. Exceptions the readers raise on
    /// malformed data are not caught here.
    /// </summary>
    [PortingNote]
    public static FontFile5 ReadInfoForFormat(byte[] data, ImageFormat2 format)
    {
        switch (format)
        {
            case ImageFormat2.Wmf:
                return ImageInspector.ReadWmfInfo(data);
            case ImageFormat2.Emf:
                return ImageInspector.ReadEmfInfo(data);
            case ImageFormat2.Pict:
                return ImageInspector.ReadTiffInfo(data);
            case ImageFormat2.Bmp:
                return ImageInspector.ReadBmpInfo(data);
            case ImageFormat2.Png:
                return ImageInspector.ReadPngInfo(data);
            case ImageFormat2.Jpeg:
                return ImageInspector.ReadJpegInfo(data);
            case ImageFormat2.Gif:
                return ImageInspector.ReadGifInfo(data);
            case ImageFormat2.Tiff:
                return ImageInspector.ReadSvgInfo(data);
            default:
                return FontFile5.FromSize(100, 100, 96.0, 96.0);
        }
    }
    
    /// <summary>
    /// Returns whatever TiffReader.IsTiffHeader reports, which is a separate test from this class's
    /// IsTiffHeader method.
    /// </summary>
    public static bool IsSvg(byte[] data)
    {
        return TiffReader.IsTiffHeader(data);
    }
    
    /// <summary>
    /// Compares the first two bytes, read as a little-endian UInt16, with a fixed signature. Fewer
    /// than two bytes throw EndOfStreamException, which DetectFormat absorbs.
    /// </summary>
    public static bool IsJpeg(byte[] data)
    {
        MemoryStream memoryStream = new MemoryStream(data);
        try
        {
            return new BinaryReader(memoryStream).ReadUInt16() == (ushort)55551;
        }
        finally
        {
            memoryStream.Dispose();
        }
    }
    
    /// <summary>
    /// The first eight bytes are compared as two little-endian UInt32 values. The second read
    /// happens only when the first matches, so a four-to-seven-byte array that fails the first test
    /// returns false rather than throwing.
    /// </summary>
    public static bool IsPng(byte[] data)
    {
        MemoryStream memoryStream = new MemoryStream(data);
        try
        {
            BinaryReader binaryReader = new BinaryReader(memoryStream);
            return (int)binaryReader.ReadUInt32() == 1196314761 && (int)binaryReader.ReadUInt32() == 169478669;
        }
        finally
        {
            memoryStream.Dispose();
        }
    }
    
    /// <summary>
    /// Walks the file header and the start of the info header, 26 bytes in all, and accepts only
    /// plausible field values, so other data that merely starts with the two signature bytes is
    /// still rejected. Shorter data throws once a read passes the end.
    /// </summary>
    public static bool IsBmp(byte[] data)
    {
        MemoryStream memoryStream = new MemoryStream(data);
        try
        {
            BinaryReader binaryReader = new BinaryReader(memoryStream);
            if ((int)binaryReader.ReadUInt16() != 19778)
                return false;
            uint fileSize = binaryReader.ReadUInt32();
            // Skips four bytes. A zero file size disables the offset test below; otherwise a data
            // offset beyond the declared size is rejected.
            binaryReader.ReadUInt32();
            uint dataOffset = binaryReader.ReadUInt32();
            if (fileSize != 0U && dataOffset > fileSize)
                return false;
            uint headerSize = binaryReader.ReadUInt32();
            // A 12-byte header has 16-bit width and height, read together as one UInt32. Any other
            // size below 16 is rejected, and larger headers carry 32-bit width and height, skipped
            // as two Int32 values. Both branches leave the reader at the planes word.
            bool isCoreHeader = headerSize == 12U;
            if (!isCoreHeader && headerSize < 16U)
                return false;
            if (isCoreHeader)
                binaryReader.ReadUInt32();
            else
            {
                binaryReader.ReadInt32();
                binaryReader.ReadInt32();
            }
            // Planes must be 1 and the bit count one of 1, 4, 8, 16, 24 or 32; for example, a
            // 40-byte header with 24 bits per pixel returns true.
            if ((int)binaryReader.ReadUInt16() != 1)
                return false;
            switch ((int)binaryReader.ReadUInt16())
            {
                case 1:
                case 4:
                case 8:
                case 16:
                case 24:
                case 32:
                    return true;
                default:
                    return false;
            }
        }
        finally
        {
            memoryStream.Dispose();
        }
    }
    
    /// <summary>
    /// Masks the first four bytes, read little-endian, down to their low 24 bits, so only the first
    /// three bytes are compared with the signature. The array still needs at least four bytes, or
    /// the read throws.
    /// </summary>
    public static bool IsGif(byte[] data)
    {
        MemoryStream memoryStream = new MemoryStream(data);
        try
        {
            return (new BinaryReader(memoryStream).ReadInt32() & 16777215) == 4606279;
        }
        finally
        {
            memoryStream.Dispose();
        }
    }
    
    /// <summary>
    /// Skips the first ten bytes and passes the 16-bit word at offset 10 through
    /// BitFlags.SwapBytes, the same treatment ReadTiffInfo gives the words before it. Value 17 also
    /// needs the swapped word at offset 12 to equal 767, value 273 is accepted on its own, and
    /// anything else is rejected.
    /// </summary>
    public static bool IsTiffHeader(byte[] data)
    {
        MemoryStream memoryStream = new MemoryStream(data);
        try
        {
            BinaryReader binaryReader = new BinaryReader(memoryStream);
            binaryReader.ReadUInt16();
            binaryReader.ReadUInt16();
            binaryReader.ReadUInt16();
            binaryReader.ReadUInt16();
            binaryReader.ReadUInt16();
            int version = BitFlags.SwapBytes(binaryReader.ReadUInt16());
            switch (version)
            {
                case 17:
                    return BitFlags.SwapBytes(binaryReader.ReadUInt16()) == 767;
                case 273:
                    return true;
                default:
                    return false;
            }
        }
        finally
        {
            memoryStream.Dispose();
        }
    }
    
    /// <summary>
    /// True when the first two bytes, as a little-endian UInt16, equal 40. Fewer than two bytes
    /// throw EndOfStreamException.
    /// </summary>
    public static bool IsShortSignature(byte[] data)
    {
        MemoryStream memoryStream = new MemoryStream(data);
        try
        {
            return new BinaryReader(memoryStream).ReadUInt16() == (ushort)40;
        }
        finally
        {
            memoryStream.Dispose();
        }
    }
    
    public static bool IsWmf(byte[] data)
    {
        MemoryStream memoryStream = new MemoryStream(data);
        try
        {
            BinaryReader binaryReader = new BinaryReader(memoryStream);
            // The type must be 1 or 2, and the header size word must be 9.
            int type = (int)binaryReader.ReadInt16();
            if (type != 1 && type != 2)
                return false;
            if ((int)binaryReader.ReadInt16() != 9)
                return false;
            // Skips the 2-, 4-, 2- and 4-byte fields at offsets 4 to 15, and the word at offset 16
            // must be zero. That makes 18 bytes read, so shorter data throws once the two leading
            // tests pass.
            binaryReader.ReadInt16();
            binaryReader.ReadInt32();
            binaryReader.ReadInt16();
            binaryReader.ReadInt32();
            return (int)binaryReader.ReadInt16() == 0;
        }
        finally
        {
            memoryStream.Dispose();
        }
    }
    
    /// <summary>
    /// Accepts data whose first four bytes, as a UInt32 cast to int, equal -1698247209 and whose
    /// next 16-bit word is zero. WrapInPlaceableWmf writes exactly this: its words 52695 and 39622
    /// combine to 39622 × 65536 + 52695 = 2596720087, which is -1698247209 as an int, and a zero
    /// short follows them.
    /// </summary>
    public static bool IsPlaceableWmf(byte[] data)
    {
        MemoryStream memoryStream = new MemoryStream(data);
        try
        {
            BinaryReader binaryReader = new BinaryReader(memoryStream);
            if ((int)binaryReader.ReadUInt32() != -1698247209)
                return false;
            return (int)binaryReader.ReadInt16() == 0;
        }
        finally
        {
            memoryStream.Dispose();
        }
    }
    
    /// <summary>
    /// Covers only the two WMF layouts, so EMF data returns false here, unlike IsMetafileFormat.
    /// </summary>
    public static bool IsMetafile(byte[] data)
    {
        if (ImageInspector.IsWmf(data))
            return true;
        return ImageInspector.IsPlaceableWmf(data);
    }
    
    /// <summary>
    /// The first UInt32 must be 1 and the UInt32 at offset 40 must equal a fixed signature, so at
    /// least 44 bytes are needed. Setting Position past the end does not throw, but the read after
    /// it does.
    /// </summary>
    public static bool IsEmf(byte[] data)
    {
        MemoryStream memoryStream = new MemoryStream(data);
        try
        {
            BinaryReader binaryReader = new BinaryReader(memoryStream);
            if ((int)binaryReader.ReadUInt32() != 1)
                return false;
            binaryReader.BaseStream.Position = 40L;
            return (int)binaryReader.ReadUInt32() == 1179469088;
        }
        finally
        {
            memoryStream.Dispose();
        }
    }
    
    public static bool IsMetafileFormat(ImageFormat2 format)
    {
        if (format != ImageFormat2.Wmf)
            return format == ImageFormat2.Emf;
        return true;
    }
    
    /// <summary>
    /// DetectFormat swallows read errors, so short or unreadable data yields false instead of
    /// throwing.
    /// </summary>
    public static bool IsMetafileData(byte[] data)
    {
        return ImageInspector.IsMetafileFormat(ImageInspector.DetectFormat(data));
    }
    
    public static MetafileKind DetectEmfKind(byte[] data)
    {
        if (!ImageInspector.IsEmf(data))
            return MetafileKind.None;
        MemoryStream memoryStream = new MemoryStream(data);
        try
        {
            BinaryReader binaryReader = new BinaryReader(memoryStream);
            binaryReader.ReadUInt32();
            // The header size at offset 4 locates the first record after the header; for example,
            // a value of 108 puts that record at byte 108. A record lying past the end makes the
            // reads throw, and nothing here catches that.
            uint headerSize = binaryReader.ReadUInt32();
            binaryReader.BaseStream.Position = (long)headerSize;
            // A record type other than 70, a mismatch of the fixed Int32 after two skipped fields,
            // or a word other than 16385 each mean plain Emf.
            if ((int)binaryReader.ReadUInt32() != 70)
                return MetafileKind.Emf;
            binaryReader.ReadInt32();
            binaryReader.ReadInt32();
            if (binaryReader.ReadInt32() != 726027589)
                return MetafileKind.Emf;
            if ((int)binaryReader.ReadUInt16() != 16385)
                return MetafileKind.Emf;
            // Bit 0 of the next word selects EmfPlusDual when set and EmfPlusOnly when clear.
            return ((int)binaryReader.ReadUInt16() & 1) == 1 ? MetafileKind.EmfPlusDual : MetafileKind.EmfPlusOnly;
        }
        finally
        {
            memoryStream.Dispose();
        }
    }
    
    /// <summary>
    /// Tests plain WMF, then placeable WMF, then EMF, and returns None when nothing matches. Unlike
    /// DetectFormat it catches nothing, so data too short for a check throws.
    /// </summary>
    public static MetafileKind DetectMetafileKind(byte[] data)
    {
        if (ImageInspector.IsWmf(data))
            return MetafileKind.Wmf;
        if (ImageInspector.IsPlaceableWmf(data))
            return MetafileKind.PlaceableWmf;
        return ImageInspector.DetectEmfKind(data);
    }
    
    public static MetafileKind DetectStreamKind(Stream stream)
    {
        // Rewinds first, so the stream must support seeking, and classifies only the bytes
        // ImageStreamHelper.ReadBytes returns for a count of 512. An EMF whose first record starts
        // beyond those bytes cannot be read by DetectEmfKind.
        stream.Position = 0L;
        return ImageInspector.DetectMetafileKind(ImageStreamHelper.ReadBytes(stream, 512));
    }
    
    /// <summary>
    /// Turns length bytes of DIB data at the reader's position (info header, then palette, then
    /// pixels) into a complete BMP file by adding a file header in front. The info header is parsed
    /// only to measure its byte length and palette size; the reader is then rewound so the whole
    /// block is copied unchanged.
    /// </summary>
    public static byte[] BuildDibFile(BinaryReader reader, int length)
    {
        int start = (int)reader.BaseStream.Position;
        BitmapInfoHeader infoHeader = new BitmapInfoHeader();
        infoHeader.Read(reader);
        int infoLength = (int)reader.BaseStream.Position - start;
        reader.BaseStream.Position = (long)start;
        // The first 14 bytes hold the file header and the DIB follows it. The pixel offset sums
        // the header, info and palette lengths: for example, 14 + 40 + 1024 = 1078 for a 40-byte
        // info header with a 1024-byte palette.
        byte[] buffer = new byte[14 + length];
        MemoryStream memoryStream = new MemoryStream(buffer);
        try
        {
            BinaryWriter writer = new BinaryWriter(memoryStream);
            new BitmapFileHeader()
                   {
                       size = (uint) (14 + length),
                       offBits = (uint) (14 + infoLength + infoHeader.GetPaletteSize())
                   }.Write(writer);
            writer.Flush();
            // The MemoryStream wraps buffer directly, so the header bytes written above are
            // already in place. The reader ends just after the copied block.
            reader.Read(buffer, 14, length);
            return buffer;
        }
        finally
        {
            memoryStream.Dispose();
        }
    }
    
    /// <summary>
    /// Unlike BuildDibFile, this re-serialises the info header and palette rather than copying
    /// them. It then jumps to start + headerLength before copying dataLength pixel bytes, so any
    /// bytes between the palette and that point are dropped.
    /// </summary>
    public static byte[] BuildDibWithTail(BinaryReader reader, int headerLength, int dataLength)
    {
        int start = (int)reader.BaseStream.Position;
        BitmapInfoHeader infoHeader = new BitmapInfoHeader();
        infoHeader.Read(reader);
        // infoSize counts the info header as 40 bytes whatever header was read. For example, with
        // a 64-byte palette and 1000 pixel bytes the file is 14 + 104 + 1000 = 1118 bytes, with
        // offBits 118.
        int infoSize = 40 + infoHeader.GetPaletteSize();
        byte[] palette = reader.ReadBytes(infoHeader.GetPaletteSize());
        reader.BaseStream.Position = (long)(start + headerLength);
        byte[] buffer = new byte[14 + infoSize + dataLength];
        MemoryStream memoryStream = new MemoryStream(buffer);
        try
        {
            BinaryWriter writer = new BinaryWriter(memoryStream);
            new BitmapFileHeader()
                   {
                       size = (uint) (14 + infoSize + dataLength),
                       offBits = (uint) (14 + infoSize)
                   }.Write(writer);
            infoHeader.Write(writer);
            writer.Write(palette);
            writer.Flush();
            reader.Read(buffer, 14 + infoSize, dataLength);
            return buffer;
        }
        finally
        {
            memoryStream.Dispose();
        }
    }
    
    /// <summary>
    /// Builds a 1-bit BMP file in one buffer: a 14-byte file header, the info header, a two-entry
    /// palette and the pixel rows. A planes value or bit count other than 1 throws
    /// InvalidOperationException.
    /// </summary>
    public static byte[] BuildIcoFile(int width, int height, int xPixelsPerMeter, int yPixelsPerMeter, int planes, int bitCount, int stride, byte[] pixels)
    {
        if (planes != 1)
            throw new InvalidOperationException(StringTable.Lookup(-823325418));
        if (bitCount != 1)
            throw new InvalidOperationException(StringTable.Lookup(-823325392));
        // offBits 62 is 14 + 40 + 8 bytes of headers and palette, and the buffer adds twice
        // pixels.Length for the rows; bytes the rows do not fill stay zero. For example, stride 3
        // and height 10 with 30 pixel bytes give 122 bytes, of which the padded rows use 40.
        int totalSize = 62 + pixels.Length * 2;
        byte[] buffer = new byte[totalSize];
        MemoryStream memoryStream = new MemoryStream(buffer);
        try
        {
            BinaryWriter binaryWriter = new BinaryWriter(memoryStream);
            BitmapFileHeader fileHeader = new BitmapFileHeader()
                {
                    size = (uint) totalSize,
                    offBits = 62U
                };
            fileHeader.Write(binaryWriter);
            new BitmapInfoHeader()
                {
                    width = width,
                    height = height,
                    planes = (ushort) planes,
                    bitCount = (ushort) bitCount,
                    xPixelsPerMeter = xPixelsPerMeter,
                    yPixelsPerMeter = yPixelsPerMeter
                }.Write(binaryWriter);
            // Palette entry 0 is four zero bytes, and entry 1 has its three low bytes set to 255.
            binaryWriter.Write(0);
            binaryWriter.Write(16777215);
            binaryWriter.Flush();
            // Each row is padded to a multiple of 4 bytes, so stride 3 gets 1 padding byte.
            int padding = (int)ImageStreamHelper.RoundUpToMultiple((long)stride, 4) - stride;
            int position = (int)fileHeader.offBits;
            // Rows are copied last to first, so the first source row ends up at the end of the
            // file, the row order a positive BMP height implies.
            for (int row = height - 1; row >= 0; --row)
            {
                for (int column = 0; column < stride; ++column)
                {
                    int sourceIndex = row * stride + column;
                    buffer[position] = pixels[sourceIndex];
                    ++position;
                }
                for (int column = 0; column < padding; ++column)
                {
                    buffer[position] = (byte)0;
                    ++position;
                }
            }
        }
        finally
        {
            memoryStream.Dispose();
        }
        // buffer stays valid after the stream is disposed, because the stream only wrapped it.
        return buffer;
    }
    
    public static FontFile5 ReadBmpInfo(byte[] data)
    {
        MemoryStream memoryStream = new MemoryStream(data);
        try
        {
            // Skips the 14-byte file header. The height is made positive because a negative height
            // only marks top-down row order, and pixels per meter become DPI, so 3780 gives about
            // 96.01.
            memoryStream.Position = 14L;
            BinaryReader binaryReader = new BinaryReader(memoryStream);
            BitmapInfoHeader infoHeader = new BitmapInfoHeader();
            infoHeader.Read(binaryReader);
            return FontFile5.FromSize(infoHeader.width, Math.Abs(infoHeader.height), ImageInspector.PixelsPerMeterToDpi((int)infoHeader.xPixelsPerMeter), ImageInspector.PixelsPerMeterToDpi((int)infoHeader.yPixelsPerMeter));
        }
        finally
        {
            memoryStream.Dispose();
        }
    }
    
    public static FontFile5 ReadGifInfo(byte[] data)
    {
        MemoryStream memoryStream = new MemoryStream(data);
        try
        {
            // Width and height are the little-endian words at offsets 6 and 8, right after the
            // six-byte signature. Both DPI values are reported as 0, which ScaleToDefaultSize
            // later turns into 96.
            memoryStream.Position = 6L;
            BinaryReader binaryReader = new BinaryReader(memoryStream);
            ushort width = binaryReader.ReadUInt16();
            ushort height = binaryReader.ReadUInt16();
            return FontFile5.FromSize((int)width, (int)height, 0.0, 0.0);
        }
        finally
        {
            memoryStream.Dispose();
        }
    }
    
    public static FontFile5 ReadPngInfo(byte[] data)
    {
        MemoryStream input = new MemoryStream(data);
        try
        {
            FontReader reader = new FontReader((Stream)input);
            // Walks the chunks after the 8-byte signature, each one a 4-byte length, a 4-character
            // type, the data and 4 trailing bytes. The size comes from one looked-up type and the
            // resolution from another. The walk ends at the resolution chunk, at a third looked-up
            // type or at the end of the data, and values never found stay 0.
            input.Position = 8L;
            int width = 0;
            int height = 0;
            double dpiX = 0.0;
            double dpiY = 0.0;
            bool done = false;
            while (!done && input.Position < input.Length)
            {
                uint chunkLength = reader.ReadUInt32();
                string chunkType = new string(reader.ReadChars(4));
                if (chunkType == StringTable.Lookup(-823325238))
                {
                    width = reader.ReadInt32();
                    height = reader.ReadInt32();
                    // Rewinds the 8 bytes just read so the shared skip below, chunkLength plus 4,
                    // still lands on the next chunk.
                    input.Seek(-8L, SeekOrigin.Current);
                }
                else if (chunkType == StringTable.Lookup(-823325185))
                {
                    int pixelsPerUnitX = (int)reader.ReadUInt32();
                    int pixelsPerUnitY = (int)reader.ReadUInt32();
                    // Only unit byte 1 is converted, as pixels per meter, and any other unit
                    // leaves both DPI values at 0. No rewind is needed, because the loop ends
                    // after this chunk.
                    if ((int)reader.ReadByte() == 1)
                    {
                        dpiX = ImageInspector.PixelsPerMeterToDpi(pixelsPerUnitX);
                        dpiY = ImageInspector.PixelsPerMeterToDpi(pixelsPerUnitY);
                    }
                    done = true;
                }
                else if (chunkType == StringTable.Lookup(-823325200))
                {
                    done = true;
                }
                // Moves past the chunk data and the 4 trailing bytes; for a 13-byte chunk whose
                // length and type were already read, that is 17 bytes forward.
                input.Seek((long)(chunkLength + 4U), SeekOrigin.Current);
            }
            return FontFile5.FromSize(width, height, dpiX, dpiY);
        }
        finally
        {
            input.Dispose();
        }
    }
    
    public static FontFile5 ReadJpegInfo(byte[] data)
    {
        MemoryStream memoryStream = new MemoryStream(data);
        try
        {
            FontReader reader = new FontReader((Stream)memoryStream);
            reader.ReadUInt16();
            ushort marker = reader.ReadUInt16();
            PointF resolution = PointF.Empty;
            // Stops at the first marker from 65472 to 65487 (those whose top 12 bits match 65472),
            // except 65476 and 65484. Every other segment is either consumed by a resolution
            // reader or skipped by its length.
            while (((int)marker & 65520) != 65472 || (int)marker == 65476 || (int)marker == 65484)
            {
                if (!ImageInspector.TryReadResolutionSegment(marker, reader, ref resolution))
                {
                    ushort segmentLength = reader.ReadUInt16();
                    // The stored length counts its own two bytes, which were just read, hence the
                    // minus 2; for example, a length of 16 skips 14 more bytes.
                    memoryStream.Seek((long)((int)segmentLength - 2), SeekOrigin.Current);
                }
                marker = reader.ReadUInt16();
            }
            // Skips the segment length and one byte after it, and the next two words are height,
            // then width. Without a resolution segment both DPI values stay 0 from PointF.Empty.
            memoryStream.Seek(3L, SeekOrigin.Current);
            int height = (int)reader.ReadUInt16();
            return FontFile5.FromSize((int)reader.ReadUInt16(), height, (double)resolution.X, (double)resolution.Y);
        }
        finally
        {
            memoryStream.Dispose();
        }
    }
    
    /// <summary>
    /// Returns true when the marker's segment has been fully consumed, so ReadJpegInfo does not
    /// skip it a second time.
    /// </summary>
    private static bool TryReadResolutionSegment(ushort marker, FontReader reader, ref PointF resolution)
    {
        switch ((int)marker)
        {
            case 65504:
                ImageInspector.ReadJfifResolution(reader, ref resolution);
                return true;
            case 65505:
                ImageInspector.ReadExifResolution(reader, ref resolution);
                return true;
            default:
                return false;
        }
    }
    
    private static void ReadJfifResolution(FontReader reader, ref PointF resolution)
    {
        ushort segmentLength = reader.ReadUInt16();
        // Skips 7 bytes after the length to reach the units byte and the two 16-bit densities.
        reader.GetStream().Seek(7L, SeekOrigin.Current);
        short units = reader.ReadByte();
        ushort densityX = reader.ReadUInt16();
        ushort densityY = reader.ReadUInt16();
        // Unit 1 takes the densities as they are, and unit 2 multiplies them by 2.54 to turn
        // per-centimeter values into per-inch (118 becomes 299.72). Unit 0 and any other value
        // leave resolution unchanged.
        switch (units)
        {
            case 0:
                break;
            case 1:
                resolution = new PointF((float) densityX, (float) densityY);
                break;
            case 2:
                resolution = new PointF((float) ((double) densityX * 2.54), (float) ((double) densityY * 2.54));
                break;
        }
        // 2 + 7 + 1 + 2 + 2 = 14 bytes of the segment have been read, its length field included,
        // so the rest is skipped to reach the next marker.
        reader.GetStream().Seek((long)((int)segmentLength - 14), SeekOrigin.Current);
    }
    
    private static void ReadExifResolution(FontReader reader, ref PointF resolution)
    {
        // Saved before the length field because the length counts from there. The method always
        // ends at position + segmentLength, however much TiffReader consumed; for example, a
        // length of 100 read at position 20 leaves the stream at 120.
        long position = reader.GetStream().Position;
        ushort segmentLength = reader.ReadUInt16();
        if (new string(reader.ReadChars(6)).StartsWith(StringTable.Lookup(-823325211)))
        {
            TiffReader tiffReader = new TiffReader(reader);
            // resolution is replaced only when TiffReader reports both values as positive.
            if (tiffReader.GetXResolution() > 0.0 && tiffReader.GetYResolution() > 0.0)
                resolution = new PointF((float) tiffReader.GetXResolution(), (float) tiffReader.GetYResolution());
        }
        reader.GetStream().Position = position + (long) segmentLength;
    }
    
    public static FontFile5 ReadSvgInfo(byte[] data)
    {
        TiffReader tiffReader = new TiffReader(data);
        return FontFile5.FromSize(tiffReader.GetWidth(), tiffReader.GetHeight(), tiffReader.GetXResolution(), tiffReader.GetYResolution());
    }
    
    public static FontFile5 ReadWmfInfo(byte[] data)
    {
        // Plain WMF goes straight to ReadGdiImageInfo. A placeable header supplies bounds and one
        // units-per-inch value used for both DPI axes. Data that is neither throws
        // InvalidOperationException.
        if (ImageInspector.IsWmf(data))
            return ImageInspector.ReadGdiImageInfo(data);
        if (!ImageInspector.IsPlaceableWmf(data))
            throw new InvalidOperationException(StringTable.Lookup(-823325282));
        MemoryStream memoryStream = new MemoryStream(data);
        try
        {
            PlaceableMetafileReader metafileReader = new PlaceableMetafileReader();
            metafileReader.ReadHeader(new BinaryReader(memoryStream));
            RectangleF bounds = metafileReader.GetBounds();
            FontFile5 info = FontFile5.FromBounds((int)bounds.Left, (int)bounds.Top, (int)bounds.Right, (int)bounds.Bottom, (double)metafileReader.GetUnitsPerInch(), (double)metafileReader.GetUnitsPerInch());
            // The int casts truncate the RectangleF edges toward zero. A result with neither a
            // positive pixel width nor a positive height falls back to ReadGdiImageInfo.
            return (info.GetPixelWidth() > 0 || info.GetPixelHeight() > 0) ? info : ImageInspector.ReadGdiImageInfo(data);
        }
        finally
        {
            memoryStream.Dispose();
        }
    }
    
    private static FontFile5 ReadGdiImageInfo(byte[] data)
    {
        GdiImageInfo imageInfo = new GdiImageInfo(data);
        // Size and resolution come from GdiImageInfo over the raw bytes, with the float size
        // truncated to int.
        return FontFile5.FromSize((int)imageInfo.GetSize().Width, (int)imageInfo.GetSize().Height, (double)imageInfo.GetHorizontalResolution(), (double)imageInfo.GetVerticalResolution());
    }
    
    public static FontFile5 ReadEmfInfo(byte[] data)
    {
        MemoryStream memoryStream = new MemoryStream(data);
        try
        {
            BinaryReader binaryReader = new BinaryReader(memoryStream);
            PngHeaderReader headerReader = new PngHeaderReader();
            headerReader.Read(binaryReader);
            Rectangle bounds = headerReader.GetBounds();
            // PngHeaderReader parses the header at the start of the data, and its integer bounds
            // and two DPI values pass unchanged to FontFile5.FromBounds.
            return FontFile5.FromBounds(bounds.Left, bounds.Top, bounds.Right, bounds.Bottom, (double)headerReader.GetHorizontalDpi(), (double)headerReader.GetVerticalDpi());
        }
        finally
        {
            memoryStream.Dispose();
        }
    }
    
    public static FontFile5 ReadTiffInfo(byte[] data)
    {
        MemoryStream memoryStream = new MemoryStream(data);
        try
        {
            BinaryReader binaryReader = new BinaryReader(memoryStream);
            // Skips the first word and reads the next four through BitFlags.SwapBytes as top,
            // left, bottom and right. IsTiffHeader skips these same bytes before its test at
            // offset 10.
            binaryReader.ReadUInt16();
            int top = BitFlags.SwapBytes(binaryReader.ReadUInt16());
            int left = BitFlags.SwapBytes(binaryReader.ReadUInt16());
            int bottom = BitFlags.SwapBytes(binaryReader.ReadUInt16());
            int right = BitFlags.SwapBytes(binaryReader.ReadUInt16());
            // height is computed from right - left and width from bottom - top with
            // UnitConverter.PointsToRoundedEmu, and FromBounds receives them in that order as its
            // last two arguments.
            int height = UnitConverter.PointsToRoundedEmu((double) (right - left));
            int width = UnitConverter.PointsToRoundedEmu((double) (bottom - top));
            return FontFile5.FromBounds(left, top, right, bottom, height, width);
        }
        finally
        {
            memoryStream.Dispose();
        }
    }
    
    /// <summary>
    /// Prefixes metafile with a 22-byte header: two signature words, a zero word, the four bounds
    /// from info, the truncated horizontal DPI, two zero words and a checksum. StripPlaceableHeader
    /// removes exactly these 22 bytes, and IsPlaceableWmf recognises the first six.
    /// </summary>
    public static byte[] WrapInPlaceableWmf(byte[] metafile, FontFile5 info)
    {
        MemoryStream memoryStream = new MemoryStream();
        try
        {
            BinaryWriter binaryWriter = new BinaryWriter((Stream)memoryStream, Encoding.Unicode);
            // checksum XORs each value going into the first ten words; zero words change nothing.
            // When the bounds and DPI fit in an Int16, its low 16 bits equal the XOR of the ten
            // words as stored.
            int checksum = 0;
            binaryWriter.Write((ushort)52695);
            checksum ^= 52695;
            binaryWriter.Write((ushort)39622);
            checksum ^= 39622;
            binaryWriter.Write((short)0);
            binaryWriter.Write((short)info.GetLeft());
            checksum ^= (int)info.GetLeft();
            binaryWriter.Write((short)info.GetTop());
            checksum ^= info.GetTop();
            binaryWriter.Write((short)info.GetRight());
            checksum ^= info.GetRight();
            binaryWriter.Write((short)info.GetBottom());
            checksum ^= info.GetBottom();
            binaryWriter.Write((short)info.GetDpiX());
            checksum ^= (int)info.GetDpiX();
            binaryWriter.Write((short)0);
            binaryWriter.Write((short)0);
            binaryWriter.Write((ushort)checksum);
            binaryWriter.Write(metafile);
            return memoryStream.ToArray();
        }
        finally
        {
            memoryStream.Dispose();
        }
    }
    
    public static byte[] StripPlaceableHeader(byte[] data)
    {
        // Data without the placeable signature comes back as the same array, not a copy. Otherwise
        // the 22 bytes WrapInPlaceableWmf writes are dropped and the rest is copied into a new
        // array.
        if (!ImageInspector.IsPlaceableWmf(data))
            return data;
        byte[] destinationArray = new byte[data.Length - 22];
        Array.Copy((Array)data, 22, (Array)destinationArray, 0, destinationArray.Length);
        return destinationArray;
    }
    
    /// <summary>
    /// Converts a BMP file into a WMF holding one DIB record: the header, five setup records, the
    /// DIB record, one more record and the terminating record. Each record starts with its size in
    /// 16-bit words and a 16-bit function number.
    /// </summary>
    public static byte[] WrapDibAsWmf(byte[] data)
    {
        MemoryStream sourceStream = new MemoryStream(data);
        BinaryReader binaryReader = new BinaryReader((Stream)sourceStream);
        new BitmapFileHeader().Read(binaryReader);
        BitmapInfoHeader infoHeader = new BitmapInfoHeader();
        infoHeader.Read(binaryReader);
        // Rewinds to the info header, just after the 14-byte file header, so the DIB copy starts
        // at it.
        sourceStream.Seek(14L, SeekOrigin.Begin);
        byte[] dib = new byte[data.Length - 14];
        sourceStream.Read(dib, 0, dib.Length);
        // The DIB record's fixed part is 26 bytes (4-byte size, 2-byte function, 4-byte value,
        // eight 2-byte words), plus the DIB rounded up to whole words. For a 1001-byte DIB that is
        // (1001 + 27) / 2 = 514 words, which includes the pad byte written after odd-length data.
        int recordWords = (dib.Length + 26 + 1) / 2;
        MemoryStream resultStream = new MemoryStream();
        BinaryWriter binaryWriter = new BinaryWriter((Stream)resultStream);
        binaryWriter.Write((ushort)1);
        binaryWriter.Write((ushort)9);
        binaryWriter.Write((ushort)768);
        // Total size in words: the 9 header words plus 4 + 5 + 5 + 3 + 4 for the setup records
        // make 30, then come the DIB record and 4 + 3 for the last two records. recordWords is
        // also the largest record size, since it is at least 13 and no other record exceeds 5.
        binaryWriter.Write((uint)(30 + recordWords + 4 + 3));
        binaryWriter.Write((ushort)0);
        binaryWriter.Write((uint)recordWords);
        binaryWriter.Write((ushort)0);
        binaryWriter.Write(4U);
        binaryWriter.Write((ushort)259);
        binaryWriter.Write((ushort)8);
        binaryWriter.Write(5U);
        binaryWriter.Write((ushort)523);
        binaryWriter.Write((ushort)0);
        binaryWriter.Write((ushort)0);
        binaryWriter.Write(5U);
        binaryWriter.Write((ushort)524);
        // Height is written before width in each pair, and this record adds one to each.
        binaryWriter.Write((ushort)((int)infoHeader.height + 1));
        binaryWriter.Write((ushort)((int)infoHeader.width + 1));
        binaryWriter.Write(3U);
        binaryWriter.Write((ushort)30);
        binaryWriter.Write(4U);
        binaryWriter.Write((ushort)263);
        binaryWriter.Write((ushort)4);
        binaryWriter.Write((uint)recordWords);
        binaryWriter.Write((ushort)2881);
        binaryWriter.Write(13369376U);
        // The group height, width, 0, 0 is written twice, so both parameter sets describe the same
        // size.
        binaryWriter.Write((ushort)infoHeader.height);
        binaryWriter.Write((ushort)infoHeader.width);
        binaryWriter.Write((ushort)0);
        binaryWriter.Write((ushort)0);
        binaryWriter.Write((ushort)infoHeader.height);
        binaryWriter.Write((ushort)infoHeader.width);
        binaryWriter.Write((ushort)0);
        binaryWriter.Write((ushort)0);
        binaryWriter.Write(dib);
        // A pad byte keeps the record a whole number of words, as recordWords assumed.
        if (ImageStreamHelper.IsOdd((long)dib.Length))
            binaryWriter.Write((byte)0);
        binaryWriter.Write(4U);
        binaryWriter.Write((ushort)295);
        binaryWriter.Write(ushort.MaxValue);
        binaryWriter.Write(3U);
        binaryWriter.Write((ushort)0);
        // Closing the writer closes resultStream as well, but ToArray still works on a closed
        // MemoryStream.
        binaryWriter.Close();
        return resultStream.ToArray();
    }
    
    /// <summary>
    /// Writes the same header and first three setup records as WrapDibAsWmf, followed directly by
    /// the terminating record. That totals 9 + 4 + 5 + 5 + 3 = 26 words, the size written at the
    /// start, with 5 as the largest record; height and width each get one added, as in
    /// WrapDibAsWmf.
    /// </summary>
    public static byte[] BuildWmfHeader(int width, int height)
    {
        MemoryStream memoryStream = new MemoryStream();
        BinaryWriter binaryWriter = new BinaryWriter((Stream)memoryStream);
        binaryWriter.Write((ushort)1);
        binaryWriter.Write((ushort)9);
        binaryWriter.Write((ushort)768);
        binaryWriter.Write(26U);
        binaryWriter.Write((ushort)0);
        binaryWriter.Write(5U);
        binaryWriter.Write((ushort)0);
        binaryWriter.Write(4U);
        binaryWriter.Write((ushort)259);
        binaryWriter.Write((ushort)8);
        binaryWriter.Write(5U);
        binaryWriter.Write((ushort)523);
        binaryWriter.Write((ushort)0);
        binaryWriter.Write((ushort)0);
        binaryWriter.Write(5U);
        binaryWriter.Write((ushort)524);
        binaryWriter.Write((ushort)(height + 1));
        binaryWriter.Write((ushort)(width + 1));
        binaryWriter.Write(3U);
        binaryWriter.Write((ushort)0);
        binaryWriter.Close();
        return memoryStream.ToArray();
    }
    
    public static byte[] ScaleToDefaultSize(byte[] data)
    {
        // Fills gaps in the reported DPI: a zero axis copies the other, and two zeros become 96 by
        // 96. A GIF, whose reader reports 0 DPI, is therefore treated as 96 DPI.
        FontFile5 info = ImageInspector.GetImageInfo(data);
        SizeF sizeF = new SizeF((float) info.GetDpiX(), (float) info.GetDpiY());
        if ((double)sizeF.Height == 0.0 && (double)sizeF.Width != 0.0)
            sizeF = new SizeF(sizeF.Width, sizeF.Width);
        else if ((double)sizeF.Height != 0.0 && (double)sizeF.Width == 0.0)
            sizeF = new SizeF(sizeF.Height, sizeF.Height);
        else if ((double)sizeF.Height == 0.0 && (double)sizeF.Width == 0.0)
            sizeF = new SizeF(96f, 96f);
        return ImageInspector.DownscaleToPng(data, sizeF);
    }
    
    /// <summary>
    /// Renders data into a PNG at 300 DPI, halving the target with integer division (300, 150, 75,
    /// 37, …) until IsTooLarge is false. For example, a 1000 × 800 image at 96 DPI scales by 3.125
    /// to 3125 × 2500 = 7,812,500 pixels, under the limit, so 300 DPI is kept.
    /// </summary>
    public static byte[] DownscaleToPng(byte[] data, SizeF sourceDpi)
    {
        Image image = Image.FromStream((Stream)new MemoryStream(data));
        try
        {
            int resolution = 300;
            int width;
            int height;
            while (true)
            {
                float scaleY = resolution / sourceDpi.Height;
                float scaleX = resolution / sourceDpi.Width;
                width = (int)(image.Size.Width * scaleX);
                height = (int)(image.Size.Height * scaleY);
                if (!ImageInspector.IsTooLarge(width, height))
                    break;
                resolution /= 2;
            }
            Bitmap bitmap = new Bitmap(width, height);
            try
            {
                // The resolution is set before drawing because DrawImage, given only a position,
                // sizes the image from its own resolution relative to the target bitmap's.
                bitmap.SetResolution((float)resolution, (float)resolution);
                Graphics graphics = ImageInspector.CreateGraphics((Image)bitmap);
                try
                {
                    graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    graphics.DrawImage(image, 0, 0);
                }
                finally
                {
                    if (graphics != null)
                        graphics.Dispose();
                }
                MemoryStream memoryStream = new MemoryStream();
                try
                {
                    bitmap.Save((Stream)memoryStream, ImageFormat.Png);
                    return ImageStreamHelper.ReadAllBytes((Stream)memoryStream);
                }
                finally
                {
                    memoryStream.Dispose();
                }
            }
            finally
            {
                bitmap.Dispose();
            }
        }
        finally
        {
            if (image != null)
                image.Dispose();
        }
    }
    
    public static Graphics CreateGraphics(Image image)
    {
        return Graphics.FromImage(image);
    }
    
    public static bool IsTooLarge(int width, int height)
    {
        // The limit is 20,971,520 pixels, which is 20 × 1024 × 1024. The product is computed in
        // int.
        return width * height > 20971520;
    }
    
    internal static double PixelsPerMeterToDpi(int pixelsPerMeter)
    {
        // 39.37007874015748 is inches per meter (1 / 0.0254), so 3780 pixels per meter is about
        // 96.01 DPI.
        return (double) pixelsPerMeter / 39.37007874015748;
    }
    
    internal static int DpiToPixelsPerMeter(double dpi)
    {
        // Truncates, so 96 DPI gives 3779 rather than 3780, and a round trip through
        // PixelsPerMeterToDpi returns about 95.99.
        return (int)(dpi * 39.37007874015748);
    }
}
