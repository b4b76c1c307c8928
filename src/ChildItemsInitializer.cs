internal sealed class ChildItemsInitializer : ChangeTracker {
    internal ChildItemsInitializer(LayoutOptions owner, LayoutState state) : base(owner, state) { }
    protected override void CreateSubtables() {
        subtableFinders = new IPositionFinder[lookup.Subtables().Count];
        for (var i = 0; i < lookup.Subtables().Count; i++) {
            var entry = lookup.Subtables()[i] as TableSection;
            // The first item that is not a TableSection aborts setup, leaving subtableFinders only partly filled.
            if (entry == null) { throw new InvalidTableException(string.Format(StringTable.Lookup(-823277914), lookup.LookupType())); }
            subtableFinders[i] = new ChildWrapper(entry, lookup);
        }
    }
}
