using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// Base of the character map subtables: one platform and encoding pair, the table that owns the
/// subtable, and the mapping from a character to a glyph index that each format reads its own way.
/// </summary>
internal abstract class CharMapBase
{
    private readonly ushort platformId;
    private readonly ushort encodingId;
    private readonly FontOptions owner;
    private readonly SortedList<ushort, ushort> addedMappings = new SortedList<ushort, ushort>();
    private Encoding encoding;
    private bool loaded;

    protected CharMapBase(ushort platformId, ushort encodingId, FontOptions owner)
    {
        this.platformId = platformId;
        this.encodingId = encodingId;
        this.owner = owner;
    }

    /// <summary>
    /// Platform ID of the subtable.
    /// </summary>
    public ushort GetPlatformId()
    {
        return platformId;
    }

    /// <summary>
    /// Encoding ID of the subtable.
    /// </summary>
    public ushort GetEncodingId()
    {
        return encodingId;
    }

    /// <summary>
    /// The character map table that encloses the subtable.
    /// </summary>
    internal FontOptions GetCharacterMapTable()
    {
        return owner;
    }

    /// <summary>
    /// Formats read their own fields and then call this, which marks the subtable as read. A
    /// subtable that was never read maps no character.
    /// </summary>
    internal virtual void ReadTable(FontReader reader)
    {
        loaded = true;
    }

    /// <summary>
    /// Glyph index of the character, or 0 when the subtable does not map it.
    /// </summary>
    public abstract int GetGlyphIndex(char character);

    /// <summary>
    /// Probes every UTF-16 code unit and records those that map to a glyph, with the advance and
    /// left side bearing the glyph source gives for that glyph.
    /// </summary>
    internal virtual GlyphMap BuildCharMap(GlyphSource source)
    {
        GlyphMap map = new GlyphMap(((CharacterMapTable)GetCharacterMapTable()).HasSymbolSubtable());
        if (!loaded)
        {
            return map;
        }
        for (int code = 0; code <= 65535; code++)
        {
            int glyphIndex = GetGlyphIndex((char)code);
            if (glyphIndex > 0)
            {
                GlyphInfo info = source.GetGlyph(glyphIndex);
                map.AddGlyph(new GlyphMetrics2((char)code, glyphIndex, info.AdvanceWidth, info.LeftSideBearing));
            }
        }
        return map;
    }

    /// <summary>
    /// Adds a mapping that Save writes besides the ones read, unless the code is already added.
    /// </summary>
    internal virtual void AddMapping(ushort characterCode, ushort glyphIndex)
    {
        if (!addedMappings.ContainsKey(characterCode))
        {
            addedMappings.Add(characterCode, glyphIndex);
        }
    }

    /// <summary>
    /// Formats without a writer of their own are written as a format 4 subtable with the same
    /// platform and encoding that maps the same characters, one segment per character.
    /// </summary>
    internal virtual void Save(FontWriter writer)
    {
        SortedList<int, int> mappings = new SortedList<int, int>();
        if (loaded)
        {
            for (int code = 0; code < 65535; code++)
            {
                int glyphIndex = GetGlyphIndex((char)code);
                if (glyphIndex > 0)
                {
                    mappings[code] = glyphIndex;
                }
            }
        }
        foreach (KeyValuePair<ushort, ushort> pair in addedMappings)
        {
            if (pair.Key != 65535 && !mappings.ContainsKey(pair.Key))
            {
                mappings[pair.Key] = pair.Value;
            }
        }
        mappings[65535] = 0;
        Format4Subtable format4 = new Format4Subtable(platformId, encodingId, owner);
        format4.LoadFromMap(mappings);
        format4.Save(writer);
    }

    /// <summary>
    /// True for the pairs whose codes are UTF-16 code units: platform 0, and platform 3 with
    /// encoding 0 (symbol), 1 (BMP) or 10 (full repertoire).
    /// </summary>
    protected bool IsUnicodeEncoding()
    {
        return IsUnicodePair(platformId, encodingId);
    }

    /// <summary>
    /// Whether the platform and encoding pair's codes are UTF-16 code units.
    /// </summary>
    internal static bool IsUnicodePair(ushort platformId, ushort encodingId)
    {
        if (platformId == 0)
        {
            return true;
        }
        return platformId == 3 && (encodingId == 0 || encodingId == 1 || encodingId == 10);
    }

    /// <summary>
    /// The character's bytes in the code page of the platform and encoding pair: one byte for a
    /// single-byte code, two (lead byte first) for a double-byte one.
    /// </summary>
    protected byte[] EncodeCharacter(char character)
    {
        if (encoding == null)
        {
            encoding = Encoding.GetEncoding(GetCodePage(platformId, encodingId));
        }
        return encoding.GetBytes(new char[] { character });
    }

    /// <summary>
    /// The code page of a platform and encoding pair that is not UTF-16.
    /// </summary>
    internal static int GetCodePage(ushort platformId, ushort encodingId)
    {
        if (platformId == 1)
        {
            switch (encodingId)
            {
                case 1:
                    return 10001;
                case 2:
                    return 10002;
                case 3:
                    return 10003;
                case 25:
                    return 10008;
                default:
                    return 10000;
            }
        }
        switch (encodingId)
        {
            case 2:
                return 932;
            case 3:
                return 936;
            case 4:
                return 950;
            case 5:
                return 949;
            case 6:
                return 1361;
            default:
                return 1252;
        }
    }
}
