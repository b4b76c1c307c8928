/// <summary>
/// One element of a glyph outline (a point, an arc, a curve node or a contour break).
/// </summary>
internal interface IGlyphItem
{
    /// <summary>
    /// A copy of the element, detached from any owner.
    /// </summary>
    IGlyphItem Duplicate();
}
