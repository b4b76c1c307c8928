/*
 * Reads and writes a fixed 76-byte binary header. The header opens with an 8-byte signature and 16
 * reserved bytes, followed by 16-bit and 32-bit fields in a set order. Reserved fields are skipped
 * on read and written as constants. The reading constructor and Write use the same field order and
 * sizes, so a header produced by Write reads back with the same field values as long as Format is
 * at most 3. The parameterless constructor supplies the defaults for a header that will be
 * written.
 */
using System;
using System.IO;

internal sealed class FontHeader
{
    internal ushort Revision;
    internal ushort Format;
    internal ushort Depth;
    internal ushort Spacing;
    internal int Ascent;
    internal int Descent;
    internal uint Checksum;
    internal uint Threshold;
    internal uint Offset;
    internal int Entries;
    internal uint Marker;
    internal int Length;

    internal FontHeader()
    {
        // Defaults for a new header; Threshold 4096 is the boundary IsBeyond tests against.
        this.Revision = (ushort)33;
        this.Format = (ushort)3;
        this.Depth = (ushort)9;
        this.Spacing = (ushort)6;
        this.Threshold = 4096U;
    }

    internal FontHeader(BinaryReader a)
    {
        // Throws InvalidOperationException unless the first eight bytes equal the signature that
        // Write emits, and a stream that ends early makes BinaryReader throw EndOfStreamException.
        if (a.ReadInt64() != -2226271756974174256L)
            throw new InvalidOperationException(StringTable.Lookup(-823230108));
        a.ReadBytes(16);
        this.Revision = a.ReadUInt16();
        this.Format = a.ReadUInt16();
        // Format is unsigned, so any value from 4 to 65535 is rejected with NotSupportedException,
        // while the default 3 passes.
        if ((uint)this.Format > 3U)
            throw new NotSupportedException(StringTable.Lookup(-823230149));
        // The skipped values are not kept; Write puts 65534, zeros and the signature back in their
        // places.
        a.ReadUInt16();
        this.Depth = a.ReadUInt16();
        this.Spacing = a.ReadUInt16();
        a.ReadUInt16();
        a.ReadUInt32();
        this.Ascent = a.ReadInt32();
        this.Descent = a.ReadInt32();
        this.Checksum = a.ReadUInt32();
        a.ReadUInt32();
        this.Threshold = a.ReadUInt32();
        this.Offset = a.ReadUInt32();
        this.Entries = a.ReadInt32();
        this.Marker = a.ReadUInt32();
        this.Length = a.ReadInt32();
    }

    internal void Write(BinaryWriter a)
    {
        a.Write(-2226271756974174256L);
        a.Write(new byte[16]);
        a.Write(this.Revision);
        a.Write(this.Format);
        a.Write((ushort)65534);
        a.Write(this.Depth);
        a.Write(this.Spacing);
        a.Write((short)0);
        a.Write(0);
        a.Write(this.Ascent);
        a.Write(this.Descent);
        a.Write(this.Checksum);
        a.Write(0);
        a.Write(this.Threshold);
        a.Write(this.Offset);
        a.Write(this.Entries);
        a.Write(this.Marker);
        a.Write(this.Length);
    }

    /// <summary>
    /// The test is inclusive: with Threshold 4096, position 4095 is not beyond and 4096 is.
    /// </summary>
    internal bool IsBeyond(long a)
    {
        return a >= (long)this.Threshold;
    }

    /// <summary>
    /// Each entry counts as 512 bytes, so for example 3 entries give 1536.
    /// </summary>
    internal int GetByteLength()
    {
        return this.Entries * 512;
    }
}
