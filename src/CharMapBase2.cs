/// <summary>
/// Maps characters to a font's glyph ids and back.
/// </summary>
internal interface CharMapBase2
{
    /// <summary>
    /// The glyph the map assigns to the character.
    /// </summary>
    CodePoint GetGlyph(char c);

    /// <summary>
    /// The glyph for the character, looked up with the help of a glyph source.
    /// </summary>
    CodePoint GetGlyphWithSource(GlyphSource2 source, char c);

    /// <summary>
    /// Assigns the glyph with the given index to the character.
    /// </summary>
    void SetGlyphIndex(ushort index, char c);

    /// <summary>
    /// The character mapped to the glyph, or '\0' when none is.
    /// </summary>
    char GetCharFromGlyph(CodePoint glyph);

    /// <summary>
    /// The glyph that shows the character, searched through the names the character may have.
    /// </summary>
    CodePoint FindGlyphForChar(char c);
}
