/// <summary>
/// Writes a subset font as a TrueType font file. The subset's own glyph and offset tables export
/// only the kept glyphs, so the file is written as any TrueType font's is.
/// </summary>
internal sealed class SubsetFontWriter : TrueTypeFontWriter
{
}
