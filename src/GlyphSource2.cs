/// <summary>
/// A glyph source a character map may consult; the maps of this library do not support it.
/// </summary>
internal interface GlyphSource2
{
}
