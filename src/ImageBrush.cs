/// <summary>
/// A fill that tiles an encoded image, placed by the brush transform.
/// </summary>
internal sealed class ImageBrush : WrappedBrush
{
    private readonly byte[] data;

    public ImageBrush(byte[] data) : base(BrushType.Texture)
    {
        this.data = data;
    }

    /// <summary>The encoded image bytes.</summary>
    public byte[] kgj()
    {
        return data;
    }
}
