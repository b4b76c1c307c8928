/// <summary>
/// Builds one ItemBinding position finder per subtable of the inherited lookup, rejecting any
/// subtable that is not an ItemSource.
/// </summary>
internal sealed class StoreBindingInitializer : TableBuilderBase {
    internal StoreBindingInitializer(LayoutOptions options, LayoutState state) : base(options, state) { }

    protected override void CreateSubtables() {
        // Finder slots match subtable indexes one-to-one.
        subtableFinders = new IPositionFinder[lookup.Subtables().Count];

        for (int index = 0; index < lookup.Subtables().Count; index++) {
            ItemSource source = lookup.Subtables()[index] as ItemSource;

            // A null entry or one of another type aborts the whole build, reporting the lookup's
            // type.
            if (null == source)
                throw new InvalidTableException(string.Format(StringTable.Lookup(-823277914), lookup.LookupType()));

            subtableFinders[index] = new ItemBinding(source, lookup);
        }
    }
}
