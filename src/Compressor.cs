using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Packs a TrueType font in the MicroType Express form: the font with its 'glyf' table replaced by
/// the compact glyph stream and an empty 'loca' table (a reader rebuilds both from the glyph
/// stream), then the glyph coordinate numbers, then the remaining instruction bytes. Each of the
/// three blocks is LZ-compressed on its own.
/// </summary>
internal sealed class Compressor
{
    /// <summary>
    /// Bytes before the first block: the block count, the copy limit, and the offsets of the second
    /// and third blocks, each of the last three as 24 bits.
    /// </summary>
    private static int HeaderSize = 10;

    private static byte BlockCount = 3;

    public Compressor()
    {
    }

    /// <summary>
    /// The packed font. The font needs 'loca' and 'glyf' tables.
    /// </summary>
    public byte[] Compress(CharMapTable font)
    {
        CharStringWriter glyphs = new CharStringWriter();
        glyphs.WriteCharStrings(font);
        byte[] fontBlock = WriteCompactFont(font, glyphs.GetCharStringBytes());
        return Pack(fontBlock, glyphs.GetNumberBytes(), glyphs.GetSubrBytes());
    }

    /// <summary>
    /// The font's bytes with the compact glyph stream as its 'glyf' table and a zero-length 'loca'
    /// table; every other table is copied as it is.
    /// </summary>
    private static byte[] WriteCompactFont(CharMapTable font, byte[] glyphStream)
    {
        Dictionary<int, BinaryReaderBase> tables = new Dictionary<int, BinaryReaderBase>(font.GetGlyphMap());
        tables[CodePointIds.Glyf] = CreateTable(CodePointIds.Glyf, glyphStream);
        tables[CodePointIds.Loca] = CreateTable(CodePointIds.Loca, new byte[0]);
        StreamWriter writer = new StreamWriter(new MemoryStream());
        writer.AutoFlush = true;
        FontTableEncoder.Create().WriteTo(font.WithTables(tables), writer);
        return ((MemoryStream)writer.BaseStream).ToArray();
    }

    private static BinaryReaderBase CreateTable(int tag, byte[] bytes)
    {
        BigEndianWriter data = BigEndianWriter.Wrap(bytes);
        return new BinaryReaderBase(new FontDataSource(tag, 0L, 0, bytes.Length), data);
    }

    /// <summary>
    /// The header, then the three compressed blocks. The copy limit covers the longest block plus
    /// the compressor's preset window, the farthest back any copy can reach.
    /// </summary>
    private static byte[] Pack(byte[] fontBlock, byte[] numberBlock, byte[] instructionBlock)
    {
        int copyLimit = Math.Max(fontBlock.Length, Math.Max(numberBlock.Length, instructionBlock.Length)) + LzCompressor.GetPrefixSize();
        byte[] first = LzCompressor.Compress(fontBlock);
        byte[] second = LzCompressor.Compress(numberBlock);
        byte[] third = LzCompressor.Compress(instructionBlock);
        byte[] result = new byte[HeaderSize + first.Length + second.Length + third.Length];
        result[0] = BlockCount;
        WriteUInt24(result, 1, copyLimit);
        WriteUInt24(result, 4, HeaderSize + first.Length);
        WriteUInt24(result, 7, HeaderSize + first.Length + second.Length);
        Array.Copy(first, 0, result, HeaderSize, first.Length);
        Array.Copy(second, 0, result, HeaderSize + first.Length, second.Length);
        Array.Copy(third, 0, result, HeaderSize + first.Length + second.Length, third.Length);
        return result;
    }

    private static void WriteUInt24(byte[] target, int offset, int value)
    {
        target[offset] = (byte)(value >> 16);
        target[offset + 1] = (byte)(value >> 8);
        target[offset + 2] = (byte)value;
    }
}
