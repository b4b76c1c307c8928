/// <summary>
/// What a glyph's outline stands for: an ordinary outline, or an empty glyph whose outline is
/// not to be drawn or written (a glyph that could not be read, or a composite nested too deep).
/// </summary>
internal enum GlyphFlag
{
    Normal,
    Empty
}
