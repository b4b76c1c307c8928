internal sealed class StoreBindingInitializer : TableBuilderBase {
    internal StoreBindingInitializer(LayoutOptions options, LayoutState state) : base(options, state) { }

    protected override void CreateSubtables() {
        // Each binding sits at the same index as its item.
        fza = new IPositionFinder[fyy.Subtables().Count];

        for (int index = 0; index < fyy.Subtables().Count; index++) {
            ItemSource source = fyy.Subtables()[index] as ItemSource;

            // Null entries also fail the 'as' cast, so they throw too.
            if (null == source)
                throw new InvalidTableException(string.Format(StringTable.Lookup(-823277914), fyy.LookupType()));

            fza[index] = new ItemBinding(source, fyy);
        }
    }
}
