/// <summary>
/// Which of the font's two lookup table sets a lookup belongs to; the default value is the first
/// (glyph substitution), any other value the second (glyph positioning).
/// </summary>
internal enum LayoutState
{
    Substitution,
    Positioning
}
