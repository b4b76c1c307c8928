/// <summary>
/// Values of a compact font's top dictionary that the font's loaders and glyph reader use.
/// </summary>
internal sealed class CffTopDict
{
    /// <summary>
    /// Set for a CID-keyed font, whose glyphs are selected through font dictionaries.
    /// </summary>
    public bool IsCidKeyed;

    /// <summary>
    /// Charstring type; 2 unless the dictionary says otherwise.
    /// </summary>
    public int CharStringType = 2;

    /// <summary>
    /// Encoding: 0 for the standard and 1 for the expert encoding, else the stream offset of the
    /// stored encoding.
    /// </summary>
    public long Encoding;

    /// <summary>
    /// Stream offset of the glyph-to-font-dictionary selector of a CID-keyed font.
    /// </summary>
    public long FdSelectOffset;
}
