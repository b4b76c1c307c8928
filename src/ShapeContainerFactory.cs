/// <summary>
/// Factory base: a subclass decides which container a new document starts from.
/// </summary>
internal abstract class ShapeContainerFactory
{
    protected abstract ShapeContainer CreateDocument();
}
