/// <summary>
/// One curve of a charstring's flex hint: the two control points and the end point that follow the
/// current point, together with the charstring processor that read them.
/// </summary>
internal sealed class CurveSegment2
{
    private readonly IVisitor owner;
    private readonly double control1X;
    private readonly double control1Y;
    private readonly double control2X;
    private readonly double control2Y;
    private readonly double endX;
    private readonly double endY;

    public CurveSegment2(IVisitor owner, double control1X, double control1Y, double control2X, double control2Y,
        double endX, double endY)
    {
        this.owner = owner;
        this.control1X = control1X;
        this.control1Y = control1Y;
        this.control2X = control2X;
        this.control2Y = control2Y;
        this.endX = endX;
        this.endY = endY;
    }

    /// <summary>
    /// The processor whose charstring held the curve.
    /// </summary>
    public IVisitor GetOwner()
    {
        return owner;
    }

    /// <summary>
    /// The three points in the order read: first control point, second control point, end point.
    /// </summary>
    public System.Drawing.PointF[] GetPoints()
    {
        return new System.Drawing.PointF[]
        {
            new System.Drawing.PointF((float)control1X, (float)control1Y),
            new System.Drawing.PointF((float)control2X, (float)control2Y),
            new System.Drawing.PointF((float)endX, (float)endY)
        };
    }
}
