/// <summary>
/// Moves or transforms the outline of a glyph body in place, every point of every element, and
/// hands the body back when done.
/// </summary>
internal sealed class GlyphBodyTransformer : ILayoutSink
{
    private readonly GlyphBody body;

    public GlyphBodyTransformer(GlyphBody body)
    {
        this.body = body;
    }

    /// <summary>
    /// Moves every point by (dx, dy).
    /// </summary>
    public void Emit(double dx, double dy)
    {
        foreach (IGlyphItem item in body.GetItems())
        {
            GlyphPathBuilder.Translate(item, dx, dy);
        }
    }

    /// <summary>
    /// Maps every point through the matrix, its translation included.
    /// </summary>
    public void Emit(AffineMatrix matrix)
    {
        foreach (IGlyphItem item in body.GetItems())
        {
            PointElement point;
            ArcSegment line;
            CubicCurveNode curve;
            GlyphBreak end;
            double x;
            double y;
            if ((point = item as PointElement) != null)
            {
                matrix.TransformPoint(point.GetX(), point.GetY(), out x, out y);
                point.SetX(x);
                point.SetY(y);
            }
            else if ((line = item as ArcSegment) != null)
            {
                line.Transform(matrix);
            }
            else if ((curve = item as CubicCurveNode) != null)
            {
                matrix.TransformPoint(curve.GetPoint1X(), curve.GetPoint1Y(), out x, out y);
                curve.SetPoint1X(x);
                curve.SetPoint1Y(y);
                matrix.TransformPoint(curve.GetPoint2X(), curve.GetPoint2Y(), out x, out y);
                curve.SetPoint2X(x);
                curve.SetPoint2Y(y);
                matrix.TransformPoint(curve.GetPoint3X(), curve.GetPoint3Y(), out x, out y);
                curve.SetPoint3X(x);
                curve.SetPoint3Y(y);
            }
            else if ((end = item as GlyphBreak) != null)
            {
                matrix.TransformPoint(end.GetBreakX(), end.GetBreakY(), out x, out y);
                end.SetBreakX(x);
                end.SetBreakY(y);
            }
        }
    }

    /// <summary>
    /// The body, with every move and transform applied.
    /// </summary>
    public GlyphBody Emit()
    {
        return body;
    }
}
