/// <summary>
/// Pattern resources for brushes, kept apart from the resource store so that the store does not
/// depend on the drawing of brushes.
/// </summary>
internal static class BrushPatterns
{
    /// <summary>
    /// A pattern that paints the brush over the page being written.
    /// </summary>
    internal static RasterBrushPattern CreateBrushPattern(this ResourceStore resources, FontSource2 source)
    {
        DocumentContext3 context = resources.GetDocumentContext();
        return new RasterBrushPattern(context, source, context.GetPageSize());
    }
}
