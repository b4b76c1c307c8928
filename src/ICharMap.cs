/// <summary>
/// A character map of a font whose glyphs are found by name: glyph names to character codes.
/// </summary>
internal interface ICharMap
{
    NameIndexMap ReverseTable();
}
