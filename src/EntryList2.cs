/// <summary>
/// Wraps the caller's list without copying it, so later changes to that list show through.
/// GetEntries returns a fresh array copy on each call.
/// </summary>
internal sealed class EntryList2 {
    private System.Collections.Generic.List<BxwPair> entries = new System.Collections.Generic.List<BxwPair>();
    internal EntryList2(System.Collections.Generic.List<BxwPair> a) {
        this.entries = a;
    }
    public BxwPair[] GetEntries() {
        return this.entries.ToArray();
    }
}
