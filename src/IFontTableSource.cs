/// <summary>
/// A face that gives each glyph's record on its own rather than a whole font file: the record of
/// a glyph starts at position 0 of the data it gives.
/// </summary>
internal interface IFontTableSource
{
    FontData GetGlyphData(int glyphIndex);
}
