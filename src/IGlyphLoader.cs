/// <summary>
/// The object a font hands out to load its glyphs. No caller asks it for anything yet.
/// </summary>
internal interface IGlyphLoader
{
}
