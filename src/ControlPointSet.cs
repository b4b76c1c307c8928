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

    public PointF msx()
    {
        return start;
    }

    public void msx(PointF value)
    {
        start = value;
    }

    public PointF msy()
    {
        return control1;
    }

    public void msy(PointF value)
    {
        control1 = value;
    }

    public PointF msz()
    {
        return control2;
    }

    public void msz(PointF value)
    {
        control2 = value;
    }

    public PointF mta()
    {
        return end;
    }

    public void mta(PointF value)
    {
        end = value;
    }
}
