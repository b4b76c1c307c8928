/*
 * Reads, queries and rewrites a cmap subtable in the TrueType format-4 segment layout. ReadTable
 * fills parallel segment arrays, and GetGlyphIndex and GetCodePoints decode from them until the
 * owning table is marked modified; from then on they use the sorted mappings list. PopulateMap
 * copies the decoded segments into that list and sets the flag. Serialize writes the list out with
 * one segment per code.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class CmapTable : CharMapBase3
{
    private ushort segmentCount;
    private ushort[] endCodes;
    private ushort[] startCodes;
    private ushort[] idDeltas;
    private ushort[] glyphIds;
    private ushort[] idRangeOffsets;
    private SortedList<ushort, ushort> mappings = new SortedList<ushort, ushort>();

    /// <summary>
    /// Defaults to platform 3, encoding 1.
    /// </summary>
    internal CmapTable(Header header) : base((ushort)3, (ushort)1, header)
    {
    }

    internal CmapTable(ushort platformId, ushort encodingId, Header header) : base(platformId, encodingId, header)
    {
    }

    internal override void ReadTable(BinaryInput input)
    {
        ushort length = input.pli();
        input.pli();
        segmentCount = (ushort)(input.pli() / 2);
        input.pli();
        input.pli();
        input.pli();
        endCodes = new ushort[segmentCount];
        for (int i = 0; i < endCodes.Length; i++)
        {
            endCodes[i] = input.pli();
        }
        input.pli();
        startCodes = new ushort[segmentCount];
        idDeltas = new ushort[segmentCount];
        idRangeOffsets = new ushort[segmentCount];
        for (int i = 0; i < startCodes.Length; i++)
        {
            startCodes[i] = input.pli();
        }
        for (int i = 0; i < idDeltas.Length; i++)
        {
            idDeltas[i] = input.pli();
        }
        for (int i = 0; i < idRangeOffsets.Length; i++)
        {
            idRangeOffsets[i] = input.pli();
        }
        // The glyph ID array fills what remains after 16 bytes of fixed fields and the four
        // 2-byte-per-segment arrays: length 64 with 4 segments gives (64 - 48) / 2 = 8 entries. A
        // negative result is clamped to 0.
        int glyphCount = (length - (8 * segmentCount + 16)) / 2;
        if (glyphCount < 0)
        {
            glyphCount = 0;
        }
        glyphIds = new ushort[glyphCount];
        for (int i = 0; i < glyphCount; i++)
        {
            glyphIds[i] = input.pli();
        }
        base.ReadTable(input);
    }

    /// <summary>
    /// Keeps the first glyph given for a code, so the 0xFFFF sentinel added by Serialize is never
    /// duplicated.
    /// </summary>
    public override void AddMapping(ushort code, ushort glyph)
    {
        if (!mappings.ContainsKey(code))
        {
            mappings.Add(code, glyph);
        }
    }

    internal override void Serialize(out byte[] data, out uint lengthOffset)
    {
        using (MemoryStream stream = new MemoryStream())
        {
            using (BigEndianWriter2 writer = new BigEndianWriter2(stream, true))
            {
                writer.WriteUInt16((ushort)4);
                writer.WriteUInt16((ushort)0);
                writer.WriteUInt16((ushort)0);
                AddMapping((ushort)65535, (ushort)0);
                int count = mappings.Count;
                writer.WriteUInt16((ushort)(count * 2));
                // For 5 codes, searchRange is 2 * 2^floor(log2 5) = 8, entrySelector is log2(8 /
                // 2) = 2 and rangeShift is 2 * 5 - 8 = 2.
                ushort searchRange = (ushort)(2d * Math.Pow(2d, Math.Floor(Math.Log((double)count, 2d))));
                writer.WriteUInt16(searchRange);
                writer.WriteUInt16((ushort)Math.Log((double)(searchRange / 2f), 2d));
                writer.WriteUInt16((ushort)(2 * count - searchRange));
                foreach (ushort code in mappings.Keys)
                {
                    writer.WriteUInt16(code);
                }
                writer.WriteUInt16((ushort)0);
                foreach (ushort code in mappings.Keys)
                {
                    writer.WriteUInt16(code);
                }
                foreach (ushort code in mappings.Keys)
                {
                    writer.WriteUInt16((ushort)0);
                }
                int index = 0;
                foreach (ushort code in mappings.Keys)
                {
                    // This reduces to count * 2 for every segment, so each segment points count
                    // slots past its own idRangeOffset entry, which is its own glyph ID slot. With
                    // 5 codes, GetGlyphIndex computes 5 + 0 - (5 - 2) = 2 for segment 2.
                    int offset = (count - index + index) * 2;
                    writer.WriteUInt16((ushort)offset);
                    index++;
                }
                foreach (ushort code in mappings.Keys)
                {
                    ushort glyph = mappings[code];
                    writer.WriteUInt16(glyph);
                }
                // The position is now the table size. It is returned through lengthOffset and also
                // written over the placeholder length at byte offset 2.
                lengthOffset = (ushort)stream.Position;
                writer.SetPosition(2L);
                writer.WriteUInt16((ushort)lengthOffset);
            }
            stream.Close();
            data = stream.ToArray();
        }
    }

    public override int GetGlyphIndex(char character)
    {
        if (GetOwnerTable().IsModified())
        {
            if (mappings.ContainsKey((ushort)character))
            {
                return mappings[(ushort)character];
            }
        }
        else
        {
            for (int segment = 0; segment < segmentCount; segment++)
            {
                // Segments are sorted by end code. If the first segment that ends at or above the
                // character starts above it, no later segment can hold the character.
                if (character <= endCodes[segment] && startCodes[segment] <= character)
                {
                    if (idRangeOffsets[segment] > 0)
                    {
                        int index = idRangeOffsets[segment] / 2 + (character - startCodes[segment]) - (segmentCount - segment);
                        if (index >= 0 && index < glyphIds.Length)
                        {
                            return glyphIds[index];
                        }
                    }
                    else
                    {
                        // Wraps modulo 65536: a delta of 65507 plus character 65 gives 36.
                        return (idDeltas[segment] + character) % 65536;
                    }
                }
                else if (character <= endCodes[segment])
                {
                    break;
                }
            }
        }
        return 0;
    }

    public override List<uint> GetCodePoints()
    {
        List<uint> codePoints = new List<uint>();
        if (GetOwnerTable().IsModified())
        {
            foreach (ushort code in mappings.Keys)
            {
                codePoints.Add((uint)code);
            }
            // Removes the 0xFFFF sentinel, which sorts last.
            if (codePoints.Count != 0 && codePoints[codePoints.Count - 1] == 65535u)
            {
                codePoints.RemoveAt(codePoints.Count - 1);
            }
        }
        else
        {
            // Skips the last segment, the 0xFFFF terminator. The int loop variable stops an end
            // code of 65535 from wrapping.
            for (int segment = 0; segment < segmentCount - 1; segment++)
            {
                for (int code = startCodes[segment]; code <= endCodes[segment]; code++)
                {
                    codePoints.Add((uint)code);
                }
            }
        }
        return codePoints;
    }

    /// <summary>
    /// Runs the same decoding as GetGlyphIndex and then marks the owner modified. After that,
    /// lookups, GetCodePoints and Serialize all use mappings.
    /// </summary>
    public override void PopulateMap()
    {
        int glyph = 0;
        for (int segment = 0; segment < segmentCount - 1; segment++)
        {
            for (int code = startCodes[segment]; code <= endCodes[segment]; code++)
            {
                char character = (char)code;
                if (idRangeOffsets[segment] > 0)
                {
                    glyph = idRangeOffsets[segment] / 2 + (character - startCodes[segment]) - (segmentCount - segment);
                    if (glyph >= 0 && glyph < glyphIds.Length)
                    {
                        glyph = glyphIds[glyph];
                    }
                }
                else
                {
                    glyph = (idDeltas[segment] + character) % 65536;
                }
                AddMapping((ushort)character, (ushort)glyph);
            }
        }
        GetOwnerTable().SetModified(true);
    }
}
