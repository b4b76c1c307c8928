/// <summary>
/// Creates a layout sink by wrapping the given glyph body in a new GlyphBodyTransformer.
/// </summary>
internal sealed class WriterFactory : IContextFactory
{
    public ILayoutSink CreateContext(GlyphBody port)
    {
        return new GlyphBodyTransformer(port);
    }
}
