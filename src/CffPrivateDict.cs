/// <summary>
/// Values of a compact font's private dictionary that the glyph reader uses.
/// </summary>
internal sealed class CffPrivateDict
{
    /// <summary>
    /// Advance width of a glyph whose charstring gives none.
    /// </summary>
    public double gdu;
}
