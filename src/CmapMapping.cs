/// <summary>
/// The encoding of a compact font: for each of the 256 codes the glyph index (GlyphIndexes) and
/// the string id of the glyph's name (NameIds). 0 in both means the code is not mapped.
/// </summary>
internal sealed class CmapMapping
{
    public ushort[] GlyphIndexes = new ushort[256];
    public ushort[] NameIds = new ushort[256];
}
