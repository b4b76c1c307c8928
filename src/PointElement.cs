/// <summary>
/// The start of a contour of a glyph outline: the pen moves to the point without drawing.
/// </summary>
internal sealed class PointElement : IGlyphItem
{
    private double x;
    private double y;
    private Item owner;

    public PointElement(double x, double y)
    {
        this.x = x;
        this.y = y;
    }

    public double GetX()
    {
        return x;
    }

    public void SetX(double value)
    {
        x = value;
    }

    public double GetY()
    {
        return y;
    }

    public void SetY(double value)
    {
        y = value;
    }

    /// <summary>
    /// The hint figure the point belongs to, or null when no hints apply to it.
    /// </summary>
    internal Item GetOwner()
    {
        return owner;
    }

    internal void SetOwner(Item value)
    {
        owner = value;
    }

    /// <summary>
    /// The copy keeps the coordinates but not the owner.
    /// </summary>
    public IGlyphItem Duplicate()
    {
        return new PointElement(x, y);
    }
}
