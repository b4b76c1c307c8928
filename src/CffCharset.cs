/// <summary>
/// The charset of a compact font: the name string id (or CID) of each glyph, and for each of those
/// ids the glyph that carries it.
/// </summary>
internal sealed class CffCharset
{
    private ushort[] glyphIds = new ushort[0];
    private ushort[] glyphsById = new ushort[0];

    /// <summary>
    /// The id of each glyph, by glyph index.
    /// </summary>
    public ushort[] erm()
    {
        return glyphIds;
    }

    /// <summary>
    /// The glyph index of each id.
    /// </summary>
    public ushort[] ern()
    {
        return glyphsById;
    }

    /// <summary>
    /// Sets the id of each glyph and builds the reverse table; when two glyphs share an id, the
    /// lower glyph index is kept.
    /// </summary>
    public void SetGlyphIds(ushort[] ids)
    {
        glyphIds = ids;
        int max = -1;
        foreach (ushort id in ids)
        {
            if (id > max)
            {
                max = id;
            }
        }
        glyphsById = new ushort[max + 1];
        for (int glyph = ids.Length - 1; glyph >= 0; glyph--)
        {
            glyphsById[ids[glyph]] = (ushort)glyph;
        }
    }
}
