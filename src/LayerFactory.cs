/// <summary>
/// Makes the layers of frames.
/// </summary>
internal sealed class LayerFactory
{
    private readonly DocumentContext context;

    public LayerFactory(DocumentContext context)
    {
        this.context = context;
    }

    /// <summary>
    /// A layer at the z-order as tall as the frame's content, inside its insets.
    /// </summary>
    public Layer CreateLayer(int zOrder, Block frame)
    {
        Insets insets = frame.GetInsets();
        return new Layer(zOrder, frame.cvm().Height - insets.Top - insets.Bottom, context);
    }
}
