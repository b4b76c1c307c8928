/// <summary>
/// Size and resolution of an image: its bounds in pixels (or metafile units) and its horizontal
/// and vertical resolution in dots per inch, where 0 means the image gives none.
/// </summary>
internal sealed class FontFile5
{
    private readonly int left;
    private readonly int top;
    private readonly int right;
    private readonly int bottom;
    private readonly double dpiX;
    private readonly double dpiY;

    private FontFile5(int left, int top, int right, int bottom, double dpiX, double dpiY)
    {
        this.left = left;
        this.top = top;
        this.right = right;
        this.bottom = bottom;
        this.dpiX = dpiX;
        this.dpiY = dpiY;
    }

    /// <summary>
    /// An image of width by height pixels placed at the origin.
    /// </summary>
    public static FontFile5 FromSize(int width, int height, double dpiX, double dpiY)
    {
        return new FontFile5(0, 0, width, height, dpiX, dpiY);
    }

    public static FontFile5 FromBounds(int left, int top, int right, int bottom, double dpiX, double dpiY)
    {
        return new FontFile5(left, top, right, bottom, dpiX, dpiY);
    }

    public int GetLeft()
    {
        return left;
    }

    public int GetTop()
    {
        return top;
    }

    public int GetRight()
    {
        return right;
    }

    public int GetBottom()
    {
        return bottom;
    }

    public double GetDpiX()
    {
        return dpiX;
    }

    public double GetDpiY()
    {
        return dpiY;
    }

    public int GetPixelWidth()
    {
        return right - left;
    }

    public int GetPixelHeight()
    {
        return bottom - top;
    }

    /// <summary>
    /// Width in 1/96 inch: 300 pixels at 300 dpi give 96. Without a resolution the pixel count is
    /// returned.
    /// </summary>
    public float GetWidth()
    {
        return ToDeviceIndependent(GetPixelWidth(), dpiX);
    }

    public float GetHeight()
    {
        return ToDeviceIndependent(GetPixelHeight(), dpiY);
    }

    private static float ToDeviceIndependent(int pixels, double dpi)
    {
        if (dpi <= 0.0)
            return pixels;
        return (float)(pixels * 96.0 / dpi);
    }
}
