using System.Drawing;
using System.IO;

/// <summary>
/// Pixel size and resolution of an image as GDI+ decodes it, for formats whose header is not read
/// by hand.
/// </summary>
internal sealed class GdiImageInfo
{
    private readonly float horizontalResolution;
    private readonly SizeF size;
    private readonly float verticalResolution;

    public GdiImageInfo(byte[] data)
    {
        using (MemoryStream stream = new MemoryStream(data))
        using (Image image = Image.FromStream(stream))
        {
            horizontalResolution = image.HorizontalResolution;
            verticalResolution = image.VerticalResolution;
            size = new SizeF(image.Width, image.Height);
        }
    }

    public float GetHorizontalResolution()
    {
        return horizontalResolution;
    }

    /// <summary>
    /// The size in pixels.
    /// </summary>
    public SizeF GetSize()
    {
        return size;
    }

    public float GetVerticalResolution()
    {
        return verticalResolution;
    }
}
