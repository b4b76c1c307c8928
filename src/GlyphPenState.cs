/// <summary>
/// Where the pen of a charstring stands: its position, the start of the open contour and the
/// advance width of the glyph, which is kept on the glyph as it changes.
/// </summary>
internal sealed class GlyphPenState
{
    private readonly LayerItem glyph;
    private double x;
    private double y;
    private double startX;
    private double startY;
    private bool contourOpen;

    public GlyphPenState(LayerItem glyph)
    {
        this.glyph = glyph;
    }

    /// <summary>
    /// Sets the advance width of the glyph.
    /// </summary>
    public void SetAdvanceWidth(double width)
    {
        glyph.SetOffsetXValue(width);
    }

    public double GetX()
    {
        return x;
    }

    public double GetY()
    {
        return y;
    }

    /// <summary>
    /// Closes the open contour and starts a new one at the point moved to.
    /// </summary>
    public void MoveBy(double dx, double dy)
    {
        Close();
        x += dx;
        y += dy;
        startX = x;
        startY = y;
        contourOpen = true;
        glyph.Items().GetItems().Add(new PointElement(x, y));
    }

    public void LineBy(double dx, double dy)
    {
        x += dx;
        y += dy;
        glyph.Items().GetItems().Add(new ArcSegment(x, y));
    }

    /// <summary>
    /// A cubic curve whose control points and end point are each given relative to the point before.
    /// </summary>
    public void CurveBy(double dx1, double dy1, double dx2, double dy2, double dx3, double dy3)
    {
        double x1 = x + dx1;
        double y1 = y + dy1;
        double x2 = x1 + dx2;
        double y2 = y1 + dy2;
        x = x2 + dx3;
        y = y2 + dy3;
        glyph.Items().GetItems().Add(new CubicCurveNode(x1, y1, x2, y2, x, y));
    }

    /// <summary>
    /// Ends the open contour, if any, with a line back to its start.
    /// </summary>
    public void Close()
    {
        if (contourOpen)
        {
            glyph.Items().GetItems().Add(new GlyphBreak(startX, startY));
            contourOpen = false;
        }
    }
}
