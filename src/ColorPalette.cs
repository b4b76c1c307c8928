/// <summary>
/// Paint settings handed to a charstring processor, and kept as the fill and stroke style of
/// plot settings and as the palette of a font's settings, where it holds the subroutines.
/// </summary>
internal sealed class ColorPalette
{
    /// <summary>
    /// The subroutines by number; a number the program did not define stays null.
    /// </summary>
    public ColorSpec[] Specs;
}
