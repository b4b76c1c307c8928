/*
 * Builds the whole sfnt file in memory. Each table is exported with its checksum, and the header
 * and directory are written before the padded table data. The file is built in memory so that the
 * 'head' adjustment can be patched in by seeking back before the bytes are copied out.
 */
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Writes a TrueType font as a font file: the table directory, sorted by tag, then each table's
/// bytes padded to four bytes, with the 'head' checksum adjustment set for the whole file.
/// </summary>
internal class TrueTypeFontWriter : ContentWriter3
{
    public override void Write()
    {
        FontFile2 font = (FontFile2)source;
        List<int> tags = new List<int>();
        List<byte[]> tables = new List<byte[]>();
        List<uint> checksums = new List<uint>();
        // Stays -1 when there is no 'head' table, so no adjustment is patched.
        int headIndex = -1;
        foreach (KeyValuePair<int, GlyphTableBase> pair in font.GetTablesByTag())
        {
            byte[] data;
            uint length;
            uint checksum;
            pair.Value.Export(out data, out length, out checksum);
            // The adjustment occupies bytes 8 to 11. A shorter 'head' is kept as exported, and its
            // checksum is recomputed because those bytes were zeroed.
            if (pair.Key == CodePointIds.Head && data.Length >= 12)
            {
                // The adjustment is summed as 0 and set once the file is complete.
                data[8] = data[9] = data[10] = data[11] = 0;
                checksum = Checksum(data);
                headIndex = tags.Count;
            }
            tags.Add(pair.Key);
            tables.Add(data);
            checksums.Add(checksum);
        }

        // entrySelector is the floor of log2 of the count. For example, 10 tables stop at 2<<3 =
        // 16 > 10, which gives entrySelector 3, searchRange 128 and rangeShift 160 - 128 = 32.
        int entrySelector = 0;
        while ((2 << entrySelector) <= tags.Count)
        {
            entrySelector++;
        }
        int searchRange = tags.Count == 0 ? 0 : (1 << entrySelector) * 16;

        using (MemoryStream file = new MemoryStream())
        {
            using (BigEndianWriter2 writer = new BigEndianWriter2(file, false))
            {
                writer.WriteUInt32(0x10000u);
                writer.WriteUInt16((ushort)tags.Count);
                writer.WriteUInt16((ushort)searchRange);
                writer.WriteUInt16((ushort)entrySelector);
                writer.WriteUInt16((ushort)(tags.Count * 16 - searchRange));
                // The first table follows the 12-byte header and 16 bytes per directory entry.
                uint offset = (uint)(12 + tags.Count * 16);
                for (int i = 0; i < tags.Count; i++)
                {
                    writer.WriteUInt32((uint)tags[i]);
                    writer.WriteUInt32(checksums[i]);
                    writer.WriteUInt32(offset);
                    writer.WriteUInt32((uint)tables[i].Length);
                    // Offsets advance by the padded length (13 becomes 16), which matches the zero
                    // padding written below. The entry itself records the unpadded length.
                    offset += (uint)((tables[i].Length + 3) & ~3);
                }
                long[] starts = new long[tables.Count];
                for (int i = 0; i < tables.Count; i++)
                {
                    starts[i] = writer.GetPosition();
                    writer.WriteBytes(tables[i]);
                    for (int pad = tables[i].Length; (pad & 3) != 0; pad++)
                    {
                        writer.WriteByte(0);
                    }
                }
                if (headIndex >= 0)
                {
                    // This sum is taken while the adjustment is still zero. The uint subtraction
                    // wraps, so the finished file sums to the constant.
                    uint adjustment = 0xB1B0AFBAu - Checksum(file.ToArray());
                    writer.SetPosition(starts[headIndex] + 8);
                    writer.WriteUInt32(adjustment);
                }
            }
            file.WriteTo(stream);
        }
    }

    /// <summary>
    /// The sum of the big-endian 32-bit words, the last one padded with zero bytes.
    /// </summary>
    private static uint Checksum(byte[] data)
    {
        uint sum = 0u;
        for (int i = 0; i < data.Length; i += 4)
        {
            uint word = 0u;
            for (int j = 0; j < 4; j++)
            {
                // Bytes past the end count as zero: with 5 bytes, the second word is the last byte
                // shifted left by 24.
                word = (word << 8) | (i + j < data.Length ? data[i + j] : 0u);
            }
            sum += word;
        }
        return sum;
    }
}
