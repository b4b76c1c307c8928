using System.Drawing;

/// <summary>
/// A quadratic curve piece that continues from the previous point: its control point (GetControlPoint) and its
/// end point (GetEndPoint).
/// </summary>
internal struct CurveSegment
{
    private readonly PointF control;
    private readonly PointF end;

    public CurveSegment(PointF control, PointF end)
    {
        this.control = control;
        this.end = end;
    }

    public PointF GetControlPoint()
    {
        return control;
    }

    public PointF GetEndPoint()
    {
        return end;
    }
}
