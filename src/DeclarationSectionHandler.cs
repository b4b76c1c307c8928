/// <summary>
/// Reads the composite character section of a metrics file: one line per composite.
/// </summary>
internal sealed class DeclarationSectionHandler : SectionHandlerBase
{
    public DeclarationSectionHandler(DataBlock block, ReadCheckedBase parent)
        : base(block, parent, StringTable.Lookup(-823272844))
    {
    }

    /// <summary>
    /// The composite lines as string entries.
    /// </summary>
    public PageResources GetValue()
    {
        return ToEntries(GetLines());
    }
}
