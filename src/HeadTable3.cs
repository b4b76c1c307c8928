using System;
using System.Drawing;

/// <summary>
/// The font header table: units per em, the bounding box of all glyphs, the style bits and the
/// format of the glyph location table.
/// </summary>
internal sealed class HeadTable3
{
    internal int version;
    internal int fontRevision;
    internal uint checkSumAdjustment;
    internal uint magicNumber;
    internal ushort flags;
    internal ushort unitsPerEm;
    internal long created;
    internal long modified;
    internal short xMin;
    internal short yMin;
    internal short xMax;
    internal short yMax;
    internal ushort macStyle;
    internal ushort lowestRecPPEM;
    internal short fontDirectionHint;
    internal short indexToLocFormat;
    internal short glyphDataFormat;

    internal HeadTable3(FontReader reader)
    {
        version = reader.ReadInt32();
        fontRevision = reader.ReadInt32();
        checkSumAdjustment = reader.ReadUInt32();
        magicNumber = reader.ReadUInt32();
        flags = reader.ReadUInt16();
        unitsPerEm = reader.ReadUInt16();
        created = (long)reader.ReadUInt32() << 32 | reader.ReadUInt32();
        modified = (long)reader.ReadUInt32() << 32 | reader.ReadUInt32();
        xMin = reader.ReadInt16();
        yMin = reader.ReadInt16();
        xMax = reader.ReadInt16();
        yMax = reader.ReadInt16();
        macStyle = reader.ReadUInt16();
        lowestRecPPEM = reader.ReadUInt16();
        fontDirectionHint = reader.ReadInt16();
        indexToLocFormat = reader.ReadInt16();
        glyphDataFormat = reader.ReadInt16();
    }

    /// <summary>
    /// Bit 0 of macStyle is bold, bit 1 italic, bit 2 underline; bit 3 (outline) and the others
    /// have no FontStyle counterpart.
    /// </summary>
    internal FontStyle GetStyle()
    {
        FontStyle style = FontStyle.Regular;
        if ((macStyle & 1) != 0)
        {
            style |= FontStyle.Bold;
        }
        if ((macStyle & 2) != 0)
        {
            style |= FontStyle.Italic;
        }
        if ((macStyle & 4) != 0)
        {
            style |= FontStyle.Underline;
        }
        return style;
    }
}
