/// <summary>
/// The outline elements of a glyph body, in drawing order.
/// </summary>
internal sealed class ItemList2 : System.Collections.Generic.List<IGlyphItem>
{
    internal ItemList2()
    {
    }
}
