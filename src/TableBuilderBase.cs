/// <summary>
/// Adds to the inherited match by locking any run that the base match marks and that isn't locked
/// yet, then returns the base result unchanged.
/// </summary>
internal abstract class TableBuilderBase : ChangeTracker {
    internal TableBuilderBase(LayoutOptions options, LayoutState state) : base(options, state) {
    }
    public override bool TryMatch(GlyphRun run) {
        bool marked = base.TryMatch(run);
        if (marked && !run.IsLocked()) {
            run.IsLocked(true);
        }
        return marked;
    }
}
