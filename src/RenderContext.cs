using System.Drawing;

/// <summary>
/// Where a shape is drawn: its bounds, its transform and its rotation in radians. Fills and
/// shape transforms are resolved against it.
/// </summary>
internal sealed class RenderContext
{
    private readonly RectangleF bounds;
    private readonly AffineMatrix2 transform;
    private readonly double rotation;

    public RenderContext(RectangleF bounds, AffineMatrix2 transform, double rotation)
    {
        this.bounds = bounds;
        this.transform = transform;
        this.rotation = rotation;
    }

    public RectangleF GetBounds()
    {
        return bounds;
    }

    public AffineMatrix2 GetTransform()
    {
        return transform;
    }

    public double GetRotation()
    {
        return rotation;
    }
}
