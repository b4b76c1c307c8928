/// <summary>
/// A drawable scene leaf (path or text run) that a renderer brackets with its own transform and
/// clip before drawing.
/// </summary>
internal interface IVisitable
{
    void Render(ElementVisitor visitor);
}
