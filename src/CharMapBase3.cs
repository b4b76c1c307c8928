using System.Collections.Generic;
using System.Text;

/// <summary>
/// Base of the subtables of a font's 'cmap' table: one platform and encoding pair, the table that
/// owns the subtable, and the mapping from a character to a glyph index that each format reads its
/// own way.
/// </summary>
internal abstract class CharMapBase3
{
    private readonly ushort platformId;
    private readonly ushort encodingId;
    private readonly Header owner;
    private readonly SortedList<ushort, ushort> addedMappings = new SortedList<ushort, ushort>();
    private Encoding encoding;
    private bool loaded;

    protected CharMapBase3(ushort platformId, ushort encodingId, Header owner)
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
    /// The 'cmap' table that holds the subtable.
    /// </summary>
    internal Header GetOwnerTable()
    {
        return owner;
    }

    /// <summary>
    /// Formats read their own fields and then call this, which marks the subtable as read. A
    /// subtable that was never read maps no character.
    /// </summary>
    internal virtual void ReadTable(BinaryInput input)
    {
        loaded = true;
    }

    /// <summary>
    /// Glyph index of the character, or 0 when the subtable does not map it.
    /// </summary>
    public abstract int GetGlyphIndex(char character);

    /// <summary>
    /// The UTF-16 code units that map to a glyph other than 0, in ascending order.
    /// </summary>
    public virtual List<uint> GetCodePoints()
    {
        List<uint> codePoints = new List<uint>();
        if (!loaded)
        {
            return codePoints;
        }
        for (int code = 0; code < 65535; code++)
        {
            if (GetGlyphIndex((char)code) > 0)
            {
                codePoints.Add((uint)code);
            }
        }
        return codePoints;
    }

    /// <summary>
    /// Adds a mapping that Serialize writes besides the ones read, unless the code is already added.
    /// </summary>
    public virtual void AddMapping(ushort code, ushort glyph)
    {
        if (!addedMappings.ContainsKey(code))
        {
            addedMappings.Add(code, glyph);
        }
    }

    /// <summary>
    /// Copies every mapping read from the file into the added mappings, so that the subtable is
    /// written with them, and marks the owning table as changed.
    /// </summary>
    public virtual void PopulateMap()
    {
        foreach (uint code in GetCodePoints())
        {
            AddMapping((ushort)code, (ushort)GetGlyphIndex((char)code));
        }
        owner.SetModified(true);
    }

    /// <summary>
    /// Formats without a writer of their own are written as a format 4 subtable with the same
    /// platform and encoding that maps the same characters, one segment per character. The length
    /// given out is the length of the data.
    /// </summary>
    internal virtual void Serialize(out byte[] data, out uint length)
    {
        CmapTable format4 = new CmapTable(platformId, encodingId, owner);
        foreach (KeyValuePair<ushort, ushort> pair in addedMappings)
        {
            format4.AddMapping(pair.Key, pair.Value);
        }
        foreach (uint code in GetCodePoints())
        {
            format4.AddMapping((ushort)code, (ushort)GetGlyphIndex((char)code));
        }
        format4.Serialize(out data, out length);
    }

    /// <summary>
    /// True for the pairs whose codes are UTF-16 code units: platform 0, and platform 3 with
    /// encoding 0 (symbol), 1 (BMP) or 10 (full repertoire).
    /// </summary>
    protected bool IsUnicodeEncoding()
    {
        return CharMapBase.IsUnicodePair(platformId, encodingId);
    }

    /// <summary>
    /// The character's bytes in the code page of the platform and encoding pair: one byte for a
    /// single-byte code, two (lead byte first) for a double-byte one.
    /// </summary>
    protected byte[] GetCharacterBytes(char character)
    {
        if (encoding == null)
        {
            encoding = Encoding.GetEncoding(CharMapBase.GetCodePage(platformId, encodingId));
        }
        return encoding.GetBytes(new char[] { character });
    }
}
