using System.Collections.Generic;
using System.IO;

/// <summary>
/// Copies chosen glyphs out of a font's glyph data and location tables into new, renumbered
/// tables, and gives the outline data of single glyphs.
/// </summary>
internal sealed class GlyphSubsetter
{
    private readonly FontReader reader;
    private readonly bool shortOffsets;
    private MemoryStream locaStream;
    private MemoryStream glyphStream;
    private MemoryStream recordStream;

    /// <summary>
    /// shortOffsets: the location table stores offsets halved in 16 bits (index format 0) rather
    /// than in 32 bits.
    /// </summary>
    public GlyphSubsetter(FontReader reader, bool shortOffsets)
    {
        this.reader = reader;
        this.shortOffsets = shortOffsets;
    }

    public MemoryStream GetLocaStream()
    {
        return locaStream;
    }

    public MemoryStream GetGlyphStream()
    {
        return glyphStream;
    }

    public MemoryStream GetRecordStream()
    {
        return recordStream;
    }

    /// <summary>
    /// glyphMap sends an old glyph index to its new one, and the new indices run from 0 to
    /// Count - 1. Writes the glyph data, location and horizontal metrics tables of the subset, with
    /// the components of composite glyphs renumbered, and returns the number of glyphs written.
    /// </summary>
    public int SubsetGlyphs(FileHeader loca, FileHeader glyf, GlyphSource metrics, SortedList<int, int> glyphMap)
    {
        int[] offsets = ReadOffsets(loca);
        byte[][] glyphs = new byte[glyphMap.Count][];
        for (int i = 0; i < glyphMap.Count; i++)
        {
            byte[] data = ReadGlyph(glyf, offsets, glyphMap.Keys[i]);
            RenumberComponents(data, glyphMap);
            glyphs[glyphMap.Values[i]] = data;
        }
        glyphStream = new MemoryStream();
        locaStream = new MemoryStream();
        FontWriter locaWriter = new FontWriter(locaStream);
        int written = 0;
        foreach (byte[] data in glyphs)
        {
            WriteOffset(locaWriter, (int)glyphStream.Length);
            if (data != null)
            {
                glyphStream.Write(data, 0, data.Length);
                // Every glyph starts on a 4-byte boundary, which both offset formats can express.
                ImageStreamHelper.PadToMultiple(glyphStream, 4);
            }
            written++;
        }
        WriteOffset(locaWriter, (int)glyphStream.Length);
        recordStream = metrics.WriteSubset(glyphMap);
        return written;
    }

    /// <summary>
    /// glyphs sends a glyph index to the code it is known by. The entries from startIndex on are
    /// read, each giving the outline factory of its glyph under its code.
    /// </summary>
    public Dictionary<int, GlyphFactory> BuildGlyphMap(FileHeader loca, FileHeader glyf, SortedList<int, int> glyphs, int startIndex)
    {
        int[] offsets = ReadOffsets(loca);
        Dictionary<int, GlyphFactory> result = new Dictionary<int, GlyphFactory>();
        for (int i = startIndex; i < glyphs.Count; i++)
        {
            int glyphIndex = glyphs.Keys[i];
            result[glyphs.Values[i]] = new GlyphFactory(glyphIndex, ReadGlyph(glyf, offsets, glyphIndex));
        }
        return result;
    }

    private int[] ReadOffsets(FileHeader loca)
    {
        reader.GetStream().Position = loca.Offset;
        int count = loca.Length / (shortOffsets ? 2 : 4);
        int[] offsets = new int[count];
        for (int i = 0; i < count; i++)
        {
            offsets[i] = shortOffsets ? reader.ReadUInt16() * 2 : reader.ReadInt32();
        }
        return offsets;
    }

    /// <summary>
    /// The glyph's bytes; an empty array for a glyph without outline (a space) or an index the
    /// location table does not cover.
    /// </summary>
    private byte[] ReadGlyph(FileHeader glyf, int[] offsets, int glyphIndex)
    {
        if (glyphIndex < 0 || glyphIndex + 1 >= offsets.Length)
        {
            return new byte[0];
        }
        int length = offsets[glyphIndex + 1] - offsets[glyphIndex];
        if (length <= 0)
        {
            return new byte[0];
        }
        reader.GetStream().Position = glyf.Offset + offsets[glyphIndex];
        return reader.ReadBytes(length);
    }

    private void WriteOffset(FontWriter writer, int offset)
    {
        if (shortOffsets)
        {
            writer.WriteUInt16(offset / 2);
        }
        else
        {
            writer.WriteInt32(offset);
        }
    }

    /// <summary>
    /// A composite glyph (negative contour count) lists components as flags and a glyph index
    /// followed by arguments and an optional scale. Each index is replaced by its new one; a
    /// component outside the subset becomes glyph 0.
    /// </summary>
    private static void RenumberComponents(byte[] data, SortedList<int, int> glyphMap)
    {
        if (data.Length < 10 || (short)(data[0] << 8 | data[1]) >= 0)
        {
            return;
        }
        int index = 10;
        while (index + 4 <= data.Length)
        {
            int flags = data[index] << 8 | data[index + 1];
            int component = data[index + 2] << 8 | data[index + 3];
            int renumbered;
            if (!glyphMap.TryGetValue(component, out renumbered))
            {
                renumbered = 0;
            }
            data[index + 2] = (byte)(renumbered >> 8);
            data[index + 3] = (byte)renumbered;
            index += 4;
            // ARG_1_AND_2_ARE_WORDS
            index += (flags & 1) != 0 ? 4 : 2;
            if ((flags & 8) != 0)
            {
                // WE_HAVE_A_SCALE
                index += 2;
            }
            else if ((flags & 64) != 0)
            {
                // WE_HAVE_AN_X_AND_Y_SCALE
                index += 4;
            }
            else if ((flags & 128) != 0)
            {
                // WE_HAVE_A_TWO_BY_TWO
                index += 8;
            }
            // MORE_COMPONENTS
            if ((flags & 32) == 0)
            {
                break;
            }
        }
    }
}
