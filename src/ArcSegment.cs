/// <summary>
/// A point, stored as x and y, that can be moved in place by an offset or by an affine matrix, and
/// that can record an owning Item. Duplicate and Clone both build a new segment with the same
/// coordinates but leave the owner unset, so a copy must be given its owner again.
/// </summary>
internal sealed class ArcSegment : IGlyphItem, System.ICloneable
{
    private double x;
    private double y;
    private Item owner;
    public ArcSegment(double x, double y)
    {
        this.x = x;
        this.y = y;
    }
    public double GetEndX()
    {
        return this.x;
    }
    public void SetEndX(double value)
    {
        this.x = value;
    }
    public double GetEndY()
    {
        return this.y;
    }
    public void SetEndY(double value)
    {
        this.y = value;
    }
    internal Item GetArcOwner()
    {
        return this.owner;
    }
    internal void SetArcOwner(Item owner)
    {
        this.owner = owner;
    }
    public IGlyphItem Duplicate()
    {
        return new ArcSegment(this.x, this.y);
    }
    public void Offset(double dx, double dy)
    {
        this.x += dx;
        this.y += dy;
    }
    public void Transform(AffineMatrix matrix)
    {
        matrix.TransformPoint(this.x, this.y, out this.x, out this.y);
    }
    public object Clone()
    {
        return new ArcSegment(this.x, this.y);
    }
}
