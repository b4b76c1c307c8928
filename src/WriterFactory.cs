internal sealed class WriterFactory : IContextFactory
{
    public ILayoutSink CreateContext(GlyphBody port)
    {
        return new uz(port);
    }
}
