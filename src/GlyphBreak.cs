/// <summary>
/// The end of a contour of a glyph outline: a straight line back to the point the contour
/// started at, after which the next element starts a new contour.
/// </summary>
internal sealed class GlyphBreak : IGlyphItem
{
    private double x;
    private double y;
    private Item owner;

    public GlyphBreak(double x, double y)
    {
        this.x = x;
        this.y = y;
    }

    public double GetBreakX()
    {
        return x;
    }

    public void SetBreakX(double value)
    {
        x = value;
    }

    public double GetBreakY()
    {
        return y;
    }

    public void SetBreakY(double value)
    {
        y = value;
    }

    /// <summary>
    /// The hint figure the point belongs to, or null when no hints apply to it.
    /// </summary>
    internal Item GetBreakOwner()
    {
        return owner;
    }

    internal void SetBreakOwner(Item value)
    {
        owner = value;
    }

    /// <summary>
    /// The copy keeps the coordinates but not the owner.
    /// </summary>
    public IGlyphItem Duplicate()
    {
        return new GlyphBreak(x, y);
    }
}
