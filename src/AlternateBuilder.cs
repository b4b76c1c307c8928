/// <summary>
/// Builds the finders of an alternate substitution lookup, one per subtable.
/// </summary>
internal sealed class AlternateBuilder : ChangeTracker
{
    internal AlternateBuilder(LayoutOptions options, LayoutState state) : base(options, state)
    {
    }

    protected override void CreateSubtables()
    {
        subtableFinders = new IPositionFinder[lookup.Subtables().Count];
        for (int i = 0; i < lookup.Subtables().Count; i++)
        {
            TableSection section = lookup.Subtables()[i] as TableSection;
            // The first subtable of another kind aborts the build.
            if (section == null)
            {
                throw new InvalidTableException(string.Format(StringTable.Lookup(-823277914), lookup.LookupType()));
            }
            subtableFinders[i] = new AlternateFinder(section);
        }
    }
}
