internal sealed class ChildItemsInitializer : ChangeTracker {
    internal ChildItemsInitializer(LayoutOptions owner, LayoutState state) : base(owner, state) { }
    protected override void CreateSubtables() {
        fza = new IPositionFinder[fyy.qbd().Count];
        for (var i = 0; i < fyy.qbd().Count; i++) {
            var entry = fyy.qbd()[i] as TableSection;
            // The first item that is not a TableSection aborts setup, leaving fza only partly filled.
            if (entry == null) { throw new InvalidTableException(string.Format(StringTable.Lookup(-823277914), fyy.qbb())); }
            fza[i] = new ChildWrapper(entry, fyy);
        }
    }
}
