/// <summary>
/// Paint settings handed to a charstring processor, and kept as the fill and stroke style of
/// plot settings and as the palette of a font's settings.
/// </summary>
internal sealed class ColorPalette
{
}
