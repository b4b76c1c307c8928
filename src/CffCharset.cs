/// <summary>
/// The charset of a compact font: the name string id (or CID) of each glyph, and for each of those
/// ids the glyph that carries it.
/// </summary>
internal sealed class CffCharset
{
    private readonly ushort[] glyphIds = new ushort[0];
    private readonly ushort[] glyphsById = new ushort[0];

    /// <summary>
    /// The id of each glyph, by glyph index.
    /// </summary>
    public ushort[] GetIdsByGlyph()
    {
        return glyphIds;
    }

    /// <summary>
    /// The glyph index of each id.
    /// </summary>
    public ushort[] GetGlyphsById()
    {
        return glyphsById;
    }
}
