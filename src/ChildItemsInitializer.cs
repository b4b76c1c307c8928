internal sealed class ChildItemsInitializer : ChangeTracker {
    internal ChildItemsInitializer(LayoutOptions owner, LayoutState state) : base(owner, state) { }
    protected override void CreateSubtables() {
        fza = new IPositionFinder[fyy.Subtables().Count];
        for (var i = 0; i < fyy.Subtables().Count; i++) {
            var entry = fyy.Subtables()[i] as TableSection;
            // The first item that is not a TableSection aborts setup, leaving fza only partly filled.
            if (entry == null) { throw new InvalidTableException(string.Format(StringTable.Lookup(-823277914), fyy.LookupType())); }
            fza[i] = new ChildWrapper(entry, fyy);
        }
    }
}
