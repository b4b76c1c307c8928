/*
 * Parses the OS/2 metrics table from a FontReader one field at a time, in the order the fields sit
 * in the table. The reader must therefore start at the table's first byte, and each read moves it
 * forward. The version, read first, decides which trailing fields are present; any field a version
 * lacks keeps its default of zero. GetStyle turns the fsSelection bits into a System.Drawing
 * FontStyle.
 */
using System.Drawing;

/// <summary>
/// The OS/2 and Windows metrics table. Fields of later versions are zero when the table is older.
/// </summary>
internal sealed class Os2Table
{
    internal ushort version;
    internal short xAvgCharWidth;
    internal ushort weightClass;
    internal ushort widthClass;
    internal ushort fsType;
    internal short subscriptXSize;
    internal short subscriptYSize;
    internal short subscriptXOffset;
    internal short subscriptYOffset;
    internal short superscriptXSize;
    internal short superscriptYSize;
    internal short superscriptXOffset;
    internal short superscriptYOffset;
    internal short strikeoutSize;
    internal short strikeoutPosition;
    internal short familyClass;
    internal byte[] panose;
    internal uint[] unicodeRanges;
    internal char[] vendorId;
    internal ushort fsSelection;
    internal ushort firstCharIndex;
    internal ushort lastCharIndex;
    internal short typoAscender;
    internal short typoDescender;
    internal short typoLineGap;
    internal ushort winAscent;
    internal ushort winDescent;
    internal uint[] codePageRanges;
    internal short xHeight;
    internal short capHeight;

    internal Os2Table(FontReader reader)
    {
        // The version read here is checked below to decide whether the code page words and the
        // x-height and cap-height fields follow.
        version = reader.ReadUInt16();
        xAvgCharWidth = reader.ReadInt16();
        weightClass = reader.ReadUInt16();
        widthClass = reader.ReadUInt16();
        fsType = reader.ReadUInt16();
        subscriptXSize = reader.ReadInt16();
        subscriptYSize = reader.ReadInt16();
        subscriptXOffset = reader.ReadInt16();
        subscriptYOffset = reader.ReadInt16();
        superscriptXSize = reader.ReadInt16();
        superscriptYSize = reader.ReadInt16();
        superscriptXOffset = reader.ReadInt16();
        superscriptYOffset = reader.ReadInt16();
        strikeoutSize = reader.ReadInt16();
        strikeoutPosition = reader.ReadInt16();
        familyClass = reader.ReadInt16();
        // The PANOSE classification takes ten bytes; the four 32-bit Unicode range words after it
        // hold 128 range bits in all.
        panose = reader.ReadBytes(10);
        unicodeRanges = new uint[4];
        for (int i = 0; i < unicodeRanges.Length; i++)
        {
            unicodeRanges[i] = reader.ReadUInt32();
        }
        vendorId = reader.ReadChars(4);
        fsSelection = reader.ReadUInt16();
        firstCharIndex = reader.ReadUInt16();
        lastCharIndex = reader.ReadUInt16();
        typoAscender = reader.ReadInt16();
        typoDescender = reader.ReadInt16();
        typoLineGap = reader.ReadInt16();
        winAscent = reader.ReadUInt16();
        winDescent = reader.ReadUInt16();
        // A version 0 table ends after winDescent, so this array stays empty and nothing more is
        // read; version 1 and later carry two 32-bit code page words.
        codePageRanges = new uint[version >= 1 ? 2 : 0];
        for (int i = 0; i < codePageRanges.Length; i++)
        {
            codePageRanges[i] = reader.ReadUInt32();
        }
        // Only xHeight and capHeight are read for version 2 and later, and the reader is left just
        // after capHeight.
        if (version >= 2)
        {
            xHeight = reader.ReadInt16();
            capHeight = reader.ReadInt16();
        }
    }

    /// <summary>
    /// fsSelection bit 0 is italic, bit 1 underscore, bit 4 strikeout and bit 5 bold; bit 6
    /// (regular) adds nothing.
    /// </summary>
    internal FontStyle GetStyle()
    {
        // Regular is zero, so each set bit below is simply ORed in; for example, fsSelection 0x21
        // sets bits 0 and 5 and gives Italic | Bold.
        FontStyle style = FontStyle.Regular;
        if ((fsSelection & 1) != 0)
        {
            style |= FontStyle.Italic;
        }
        if ((fsSelection & 2) != 0)
        {
            style |= FontStyle.Underline;
        }
        if ((fsSelection & 16) != 0)
        {
            style |= FontStyle.Strikeout;
        }
        if ((fsSelection & 32) != 0)
        {
            style |= FontStyle.Bold;
        }
        return style;
    }
}
