/// <summary>
/// Factory whose documents are new AppearanceStream objects, each given a new AffineMatrix2
/// transform.
/// </summary>
internal sealed class DefaultFactory : ShapeContainerFactory
{
    public DefaultFactory()
    {
    }

    protected override ShapeContainer CreateDocument()
    {
        AppearanceStream item = new AppearanceStream();
        item.SetTransform(new AffineMatrix2());
        return item;
    }
}
