/// <summary>
/// Factory base: a subclass decides which container a new document starts from.
/// </summary>
internal abstract class ahp
{
    protected abstract ShapeContainer CreateDocument();
}
