using System.Drawing;

/// <summary>
/// A rectangle in double precision, used as the source area (viewbox) of an image.
/// </summary>
[System.Serializable]
internal sealed class ImageData
{
    private readonly double x;
    private readonly double y;
    private readonly double width;
    private readonly double height;

    public ImageData(double x, double y, double width, double height)
    {
        this.x = x;
        this.y = y;
        this.width = width;
        this.height = height;
    }

    public static bool IsNullOrEmpty(ImageData value)
    {
        return value == null || value.width == 0d || value.height == 0d;
    }

    public RectangleF ToRectangleF()
    {
        return new RectangleF((float)x, (float)y, (float)width, (float)height);
    }

    /// <summary>
    /// Where a brush's viewport goes so that this area of the image lands on the given bounds: the
    /// bounds are moved back by the area's offset, scaled from image units to the bounds, and
    /// keep their size.
    /// </summary>
    public RectangleF TransformRectangle(RectangleF bounds)
    {
        float scaleX = bounds.Width / (float)width;
        float scaleY = bounds.Height / (float)height;
        return new RectangleF(bounds.X - (float)x * scaleX, bounds.Y - (float)y * scaleY, bounds.Width, bounds.Height);
    }
}
