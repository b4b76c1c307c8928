/// <summary>
/// How a font's glyph outlines are drawn: Type1 outlines are cubic curves read from charstrings,
/// TrueType outlines are quadratic curves read from the glyph table.
/// </summary>
internal enum RenderMode
{
    Type1,
    TrueType
}
