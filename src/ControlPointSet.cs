using System.Drawing;

/// <summary>
/// The four points of a cubic Bezier curve: start (msx), first control (msy), second control
/// (msz) and end (mta).
/// </summary>
internal struct ControlPointSet
{
    private PointF start;
    private PointF control1;
    private PointF control2;
    private PointF end;

    /// <summary>
    /// A quadratic curve raised to a cubic one: each control point lies two thirds of the way from
    /// its end point to the quadratic control point, which draws the same curve.
    /// </summary>
    public ControlPointSet(PointF start, PointF control, PointF end)
    {
        this.start = start;
        this.end = end;
        control1 = new PointF(start.X + 2f * (control.X - start.X) / 3f, start.Y + 2f * (control.Y - start.Y) / 3f);
        control2 = new PointF(end.X + 2f * (control.X - end.X) / 3f, end.Y + 2f * (control.Y - end.Y) / 3f);
    }

    public PointF GetStartPoint()
    {
        return start;
    }

    public void SetStartPoint(PointF value)
    {
        start = value;
    }

    public PointF GetControlPoint1()
    {
        return control1;
    }

    public void SetControlPoint1(PointF value)
    {
        control1 = value;
    }

    public PointF GetControlPoint2()
    {
        return control2;
    }

    public void SetControlPoint2(PointF value)
    {
        control2 = value;
    }

    public PointF GetEndPoint()
    {
        return end;
    }

    public void SetEndPoint(PointF value)
    {
        end = value;
    }

    /// <summary>
    /// The curve as quadratic pieces from start to end. Halves are split off until the distance
    /// between the cubic and its quadratic stand-in (whose control point is where the two control
    /// tangents' midpoint estimate puts it) is at most a quarter unit, below the whole units
    /// outlines are rounded to; at most 64 pieces are made.
    /// </summary>
    public System.Collections.Generic.List<CurveSegment> ToQuadraticSegments()
    {
        System.Collections.Generic.List<CurveSegment> pieces = new System.Collections.Generic.List<CurveSegment>();
        AddQuadratics(start, control1, control2, end, 6, pieces);
        return pieces;
    }

    private static void AddQuadratics(PointF p0, PointF p1, PointF p2, PointF p3, int depth, System.Collections.Generic.List<CurveSegment> pieces)
    {
        // The error of the midpoint quadratic is sqrt(3)/36 times |p3 - 3 p2 + 3 p1 - p0|.
        float dx = p3.X - 3f * p2.X + 3f * p1.X - p0.X;
        float dy = p3.Y - 3f * p2.Y + 3f * p1.Y - p0.Y;
        double error = System.Math.Sqrt(dx * dx + dy * dy) * System.Math.Sqrt(3.0) / 36.0;
        if (error <= 0.25 || depth == 0)
        {
            PointF control = new PointF((3f * (p1.X + p2.X) - p0.X - p3.X) / 4f, (3f * (p1.Y + p2.Y) - p0.Y - p3.Y) / 4f);
            pieces.Add(new CurveSegment(control, p3));
            return;
        }
        PointF p01 = Middle(p0, p1);
        PointF p12 = Middle(p1, p2);
        PointF p23 = Middle(p2, p3);
        PointF p012 = Middle(p01, p12);
        PointF p123 = Middle(p12, p23);
        PointF mid = Middle(p012, p123);
        AddQuadratics(p0, p01, p012, mid, depth - 1, pieces);
        AddQuadratics(mid, p123, p23, p3, depth - 1, pieces);
    }

    private static PointF Middle(PointF a, PointF b)
    {
        return new PointF((a.X + b.X) / 2f, (a.Y + b.Y) / 2f);
    }
}
