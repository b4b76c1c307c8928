/// <summary>
/// Builds one position finder for each subtable of the current lookup. Every subtable must report
/// kind 2 and be an EntryRecord, or the build throws rather than skipping it. Each EntryBinding
/// shares the lookup, the base class's table kind and the factory passed to the constructor.
/// </summary>
internal sealed class BoundItemsInitializer : TableBuilderBase
{
    private IFinderFactory finderFactory;
    internal BoundItemsInitializer(LayoutOptions options, LayoutState state, IFinderFactory factory)
        : base(options, state)
    {
        this.finderFactory = factory;
    }

    protected override void CreateSubtables()
    {
        // The array is sized to the subtable count, so finder i matches subtable i.
        this.subtableFinders = new IPositionFinder[this.lookup.Subtables().Count];
        for (int i = 0; i < this.lookup.Subtables().Count; i++)
        {
            if (this.lookup.Subtables()[i].GetKind() != 2)
            {
                throw new CorruptDataException(string.Format("{0} table has unsupported subtable version {1} - assuming font has no sequential hardcoded text", new object[]
                {
                    this.lookup.LookupType(),
                    this.lookup.Subtables()[i].GetKind()
                }));
            }
            EntryRecord entry = (object)this.lookup.Subtables()[i] as EntryRecord;
            if (entry == null)
            {
                throw new InvalidTableException(string.Format("{0} table has incorrect subtable type", new object[]
                {
                    this.lookup.LookupType()
                }));
            }
            this.subtableFinders[i] = new EntryBinding(entry, this.lookup, this.tableKind, this.finderFactory);
        }
    }
}
