/// <summary>
/// A box laid over a frame, as tall as the frame's content, that keeps the z-order it was made at.
/// </summary>
internal sealed class Layer : Block
{
    private readonly int zOrder;

    public Layer(int zOrder, float height, DocumentContext context) : base(height, Insets.Zero(), context)
    {
        this.zOrder = zOrder;
    }

    public int GetZOrder()
    {
        return zOrder;
    }

    public override Block Clone()
    {
        Layer copy = new Layer(zOrder, height, context);
        copy.SetStyle(GetStyle());
        copy.SetLocation(GetLocation());
        return copy;
    }
}
