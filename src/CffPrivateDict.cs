/// <summary>
/// Values of a compact font's private dictionary that the glyph reader uses.
/// </summary>
internal sealed class CffPrivateDict
{
    /// <summary>
    /// Advance width of a glyph whose charstring gives none.
    /// </summary>
    public double DefaultWidth;

    /// <summary>
    /// The width a charstring's leading width operand is added to.
    /// </summary>
    public double NominalWidth;

    /// <summary>
    /// The local subroutines, called by index from the charstrings of this dictionary.
    /// </summary>
    public RowData Subrs = new RowData();
}
