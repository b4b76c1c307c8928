/// <summary>
/// A cubic Bezier piece of a glyph outline, drawn from the pen position: two control points and
/// the end point (point 3), where the pen is left.
/// </summary>
internal sealed class CubicCurveNode : IGlyphItem
{
    private double x1;
    private double y1;
    private double x2;
    private double y2;
    private double x3;
    private double y3;
    private Item owner;

    public CubicCurveNode(double x1, double y1, double x2, double y2, double x3, double y3)
    {
        this.x1 = x1;
        this.y1 = y1;
        this.x2 = x2;
        this.y2 = y2;
        this.x3 = x3;
        this.y3 = y3;
    }

    public double GetPoint1X()
    {
        return x1;
    }

    public void SetPoint1X(double value)
    {
        x1 = value;
    }

    public double GetPoint1Y()
    {
        return y1;
    }

    public void SetPoint1Y(double value)
    {
        y1 = value;
    }

    public double GetPoint2X()
    {
        return x2;
    }

    public void SetPoint2X(double value)
    {
        x2 = value;
    }

    public double GetPoint2Y()
    {
        return y2;
    }

    public void SetPoint2Y(double value)
    {
        y2 = value;
    }

    public double GetPoint3X()
    {
        return x3;
    }

    public void SetPoint3X(double value)
    {
        x3 = value;
    }

    public double GetPoint3Y()
    {
        return y3;
    }

    public void SetPoint3Y(double value)
    {
        y3 = value;
    }

    /// <summary>
    /// The hint figure the curve belongs to, or null when no hints apply to it.
    /// </summary>
    internal Item GetCurveOwner()
    {
        return owner;
    }

    internal void SetCurveOwner(Item value)
    {
        owner = value;
    }

    /// <summary>
    /// The copy keeps the points but not the owner.
    /// </summary>
    public IGlyphItem Duplicate()
    {
        return new CubicCurveNode(x1, y1, x2, y2, x3, y3);
    }
}
