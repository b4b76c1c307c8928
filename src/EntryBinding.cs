/// <summary>
/// Sealed HandlerBase3 subclass adding no members; its constructor passes all four arguments
/// straight to the base.
/// </summary>
sealed class EntryBinding : HandlerBase3
{
internal EntryBinding(EntryRecord record, LayoutOptions options, LayoutState state, IFinderFactory finderFactory) : base(record, options, state, finderFactory)
{
}
}
