/// <summary>
/// How an element takes part in the content: as an element of its own, or inlined into its parent
/// as the content it wraps.
/// </summary>
internal enum ElementKind
{
    Element = 0,
    Inline = 1,
}
