/*
 * The constructor reads a fixed sequence of header fields, a 32-bit magic value followed by
 * sixteen 16-bit fields, and rejects any magic other than 0x00010000 with NotSupportedException.
 * WriteTo writes the same fields in the same order and with the same types.
 */
using System;

internal sealed class TableHeader : FontOptions
{
    internal uint magic;
    internal short majorVersion;
    internal short minorVersion;
    internal short flags;
    internal ushort unitsPerEm;
    internal short xMin;
    internal short yMin;
    internal short xMax;
    internal short yMax;
    internal short macStyle;
    internal short lowestRecPpem;
    internal short fontDirectionHint;
    internal short indexToLocFormat;
    internal short glyphDataFormat;
    internal short reserved1;
    internal short reserved2;
    internal ushort checksum;

    internal TableHeader(FontReader reader)
    {
        magic = reader.ReadUInt32();
        // The magic value is checked before anything else is read, so rejected input consumes only
        // its first four bytes.
        if (magic != 65536u)
        {
            throw new NotSupportedException(StringTable.Lookup(-823227817));
        }
        majorVersion = reader.ReadInt16();
        minorVersion = reader.ReadInt16();
        flags = reader.ReadInt16();
        unitsPerEm = reader.ReadUInt16();
        xMin = reader.ReadInt16();
        yMin = reader.ReadInt16();
        xMax = reader.ReadInt16();
        yMax = reader.ReadInt16();
        macStyle = reader.ReadInt16();
        lowestRecPpem = reader.ReadInt16();
        fontDirectionHint = reader.ReadInt16();
        indexToLocFormat = reader.ReadInt16();
        glyphDataFormat = reader.ReadInt16();
        reserved1 = reader.ReadInt16();
        reserved2 = reader.ReadInt16();
        checksum = reader.ReadUInt16();
    }

    /// <summary>
    /// This order and these widths must match the reads in the constructor field for field.
    /// </summary>
    internal override void WriteTo(FontWriter writer)
    {
        writer.WriteUInt32(magic);
        writer.WriteInt16(majorVersion);
        writer.WriteInt16(minorVersion);
        writer.WriteInt16(flags);
        writer.WriteUInt16(unitsPerEm);
        writer.WriteInt16(xMin);
        writer.WriteInt16(yMin);
        writer.WriteInt16(xMax);
        writer.WriteInt16(yMax);
        writer.WriteInt16(macStyle);
        writer.WriteInt16(lowestRecPpem);
        writer.WriteInt16(fontDirectionHint);
        writer.WriteInt16(indexToLocFormat);
        writer.WriteInt16(glyphDataFormat);
        writer.WriteInt16(reserved1);
        writer.WriteInt16(reserved2);
        writer.WriteUInt16(checksum);
    }
}
