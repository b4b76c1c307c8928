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
        fza = new IPositionFinder[fyy.Subtables().Count];
        for (int i = 0; i < fyy.Subtables().Count; i++)
        {
            TableSection section = fyy.Subtables()[i] as TableSection;
            // The first subtable of another kind aborts the build.
            if (section == null)
            {
                throw new InvalidTableException(string.Format(StringTable.Lookup(-823277914), fyy.LookupType()));
            }
            fza[i] = new AlternateFinder(section);
        }
    }
}
