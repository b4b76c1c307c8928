/// <summary>
/// Keeps nested view transforms: Push derives a new transform from the current top with the given
/// writer, Pop drops the top and ignores an empty stack, and when empty Current returns a new
/// default transform that is not stored. GetBoundingBox combines the current transform's matrix and
/// translation.
/// </summary>
internal sealed class TransformStack
{
    private System.Collections.Generic.Stack<ViewTransform> stack = new System.Collections.Generic.Stack<ViewTransform>();
    public TransformStack()
    {
    }
    public void Push(ElementWriter writer)
    {
        ViewTransform transform = this.Current().Derive(writer);
        this.stack.Push(transform);
    }
    public void Pop()
    {
        if (this.stack.Count > 0)
        {
            this.stack.Pop();
        }
    }
    public BoundingBox GetBoundingBox(System.Drawing.RectangleF bounds)
    {
        ViewTransform current = this.Current();
        AffineMatrix2 matrix = current.BuildMatrix();
        AffineMatrix2 translation = current.ComputeTranslation();
        return new BoundingBox(matrix, translation);
    }
    public ViewTransform Current()
    {
        if (this.stack.Count == 0)
        {
            return new ViewTransform();
        }
        return this.stack.Peek();
    }
}
