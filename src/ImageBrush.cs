/// <summary>
/// A fill that tiles an encoded image, placed by the brush transform.
/// </summary>
internal sealed class ImageBrush : WrappedBrush
{
    private readonly byte[] data;

    private System.Drawing.RectangleF bounds;

    private Color2[] colors;

    public ImageBrush(byte[] data) : base(BrushType.Texture)
    {
        this.data = data;
    }

    /// <summary>
    /// An image brush drawn with the given wrap mode, as a metafile's pattern brushes are.
    /// </summary>
    public ImageBrush(byte[] data, System.Drawing.Drawing2D.WrapMode wrapMode) : base(wrapMode, BrushType.Texture)
    {
        this.data = data;
    }

    /// <summary>The encoded image bytes.</summary>
    public byte[] GetImageData()
    {
        return data;
    }

    /// <summary>The part of the image the brush shows.</summary>
    public void SetBounds(System.Drawing.RectangleF value)
    {
        bounds = value;
    }

    /// <summary>The colours the image is drawn with, as read from a scene document.</summary>
    public void SetColors(Color2[] value)
    {
        colors = value;
    }

    public System.Drawing.RectangleF GetBounds()
    {
        return bounds;
    }

    public Color2[] GetColors()
    {
        return colors;
    }
}
