/// <summary>
/// The class a glyph has in the glyph definition table; 0 is a glyph the table does not classify.
/// </summary>
internal enum SectionKind
{
    Unclassified = 0,
    Base = 1,
    Ligature = 2,
    Mark = 3,
    Component = 4
}
