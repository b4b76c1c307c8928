/// <summary>
/// The line spacing of a paragraph; a new one stands for the font's own single spacing.
/// </summary>
internal sealed class LineSpacing
{
}
