using System.Collections.Generic;
using System.IO;

/// <summary>
/// The horizontal metrics table: an advance and a left side bearing for the first metricCount
/// glyphs, then bearings only for the rest, which share the last advance.
/// </summary>
internal sealed class GlyphSource
{
    private readonly int[] advances;
    private readonly int[] bearings;

    public GlyphSource(FontReader reader, int metricCount, int glyphCount)
    {
        if (metricCount > glyphCount)
        {
            metricCount = glyphCount;
        }
        advances = new int[metricCount];
        bearings = new int[glyphCount];
        for (int i = 0; i < metricCount; i++)
        {
            advances[i] = reader.ReadUInt16();
            bearings[i] = reader.ReadInt16();
        }
        for (int i = metricCount; i < glyphCount; i++)
        {
            bearings[i] = reader.ReadInt16();
        }
    }

    public int GetGlyphCount()
    {
        return bearings.Length;
    }

    /// <summary>
    /// A glyph past the table gets the last advance and a zero bearing.
    /// </summary>
    public GlyphInfo GetGlyph(int glyphIndex)
    {
        int advance = 0;
        if (advances.Length > 0)
        {
            advance = advances[glyphIndex < advances.Length ? glyphIndex : advances.Length - 1];
        }
        int bearing = glyphIndex >= 0 && glyphIndex < bearings.Length ? bearings[glyphIndex] : 0;
        return new GlyphInfo(advance, bearing);
    }

    /// <summary>
    /// A metrics table for a subset: the glyph with old index key gets new index value, and every
    /// glyph keeps both its advance and its bearing.
    /// </summary>
    internal MemoryStream WriteSubset(SortedList<int, int> glyphMap)
    {
        GlyphInfo[] entries = new GlyphInfo[glyphMap.Count];
        for (int i = 0; i < glyphMap.Count; i++)
        {
            entries[glyphMap.Values[i]] = GetGlyph(glyphMap.Keys[i]);
        }
        MemoryStream stream = new MemoryStream();
        FontWriter writer = new FontWriter(stream);
        foreach (GlyphInfo entry in entries)
        {
            writer.WriteUInt16(entry.AdvanceWidth);
            writer.WriteInt16((short)entry.LeftSideBearing);
        }
        return stream;
    }
}
