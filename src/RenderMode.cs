/// <summary>
/// How a font's glyph outlines are drawn: Type1 outlines are cubic curves read from charstrings.
/// </summary>
internal enum RenderMode
{
    Type1
}
