/// <summary>
/// The encoding of a compact font: for each of the 256 codes the glyph index (ksc) and the string
/// id of the glyph's name (ksd). 0 in both means the code is not mapped.
/// </summary>
internal sealed class CmapMapping
{
    public ushort[] ksc = new ushort[256];
    public ushort[] ksd = new ushort[256];
}
