/// <summary>
/// A block that carries a z-order. AttachToScene asks the context's layer factory for a layer at
/// that z-order, adds the layer as a child and returns it. Clone builds a new segment from the same
/// height, insets, z-order and context, and copies the location.
/// </summary>
internal sealed class PathSegment : Block
{
    protected int zOrder;

    public PathSegment(float height, Insets insets, int zOrder, DocumentContext context)
        : base(height, insets, context)
    {
        this.zOrder = zOrder;
    }

    public Layer AttachToScene()
    {
        Layer layer = context.GetLayerFactory().CreateLayer(zOrder, this);
        AddChild(layer);
        return layer;
    }

    public override Block Clone()
    {
        PathSegment copy = new PathSegment(height, GetInsets(), zOrder, context);
        copy.SetLocation(GetLocation());
        return copy;
    }
}
