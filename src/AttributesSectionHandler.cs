/// <summary>
/// Reads the per-glyph metrics section of a metrics file: one line per glyph.
/// </summary>
internal sealed class AttributesSectionHandler : SectionHandlerBase
{
    public AttributesSectionHandler(DataBlock block, ReadCheckedBase parent)
        : base(block, parent, StringTable.Lookup(-823272881))
    {
    }

    /// <summary>
    /// The glyph lines as string entries.
    /// </summary>
    public PageResources GetValue()
    {
        return ToEntries(GetLines());
    }
}
