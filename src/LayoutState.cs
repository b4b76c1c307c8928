/// <summary>
/// Which of the font's two lookup table sets a lookup belongs to; the default value is the first
/// (glyph positioning), any other value the second (glyph substitution), as the finder factory
/// chooses its readers.
/// </summary>
internal enum LayoutState
{
    Positioning,
    Substitution
}
