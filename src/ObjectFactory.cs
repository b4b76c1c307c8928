/// <summary>
/// Supplies a new empty GlyphBody as the default result; a subclass can override this to return
/// another.
/// </summary>
internal class ObjectFactory
{
    public virtual GlyphBody CreateDefaultResult()
    {
        return new GlyphBody();
    }
}
