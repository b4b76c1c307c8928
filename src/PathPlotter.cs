using System.Drawing;

/// <summary>
/// Turns outline visits into target path commands. Coordinates go through
/// ImageStreamHelper.RoundToInt, and the target tracks the current point.
/// </summary>
internal sealed class PathPlotter : ElementVisitor
{
    /// <summary>
    /// Start of the current figure. ClosePath draws back to it.
    /// </summary>
    private PointF startPoint = PointF.Empty;
    /// <summary>
    /// Field denoting coordinate system.
    /// </summary>
    private readonly PathTarget target;

    /// <summary>
    /// Field denoting wherever new contour section should be created.
    /// </summary>
    private bool startNewFigure;

    /// <summary>
    /// Initializes a new instance of the <see cref="PathPlotter"/> class.
    /// </summary>
    /// <param name="shapeGeometryDocument">The package context.</param>
    public PathPlotter(PackageContext shapeGeometryDocument) : this(new PathTarget(shapeGeometryDocument))
    {
    }
    public PathPlotter(PathTarget coordinateSystem)
    {
        this.target = coordinateSystem;
    }

    public void Accept(GlyphPath path)
    {
        path.Render(this);
    }

    /// <summary>
    /// Starts a new figure at the given point.
    /// </summary>
    /// <param name="newPt">Start point.</param>
    private void MoveTo(PointF newPt)
    {
        // Only the figure start uses absolute coordinates. Later segments are deltas from the
        // point the target tracks.
        target.MoveTo(ImageStreamHelper.RoundToInt(newPt.X), ImageStreamHelper.RoundToInt(newPt.Y));
    }

    /// <summary>
    /// Adds a line segment relative to the current point.
    /// </summary>
    /// <param name="newPt">End point.</param>
    private void LineTo(PointF newPt)
    {
        int newXDelta = ImageStreamHelper.RoundToInt(newPt.X) - target.GetCurrentX();
        int newYDelta = ImageStreamHelper.RoundToInt(newPt.Y) - target.GetCurrentY();
        // A segment that rounds to zero length in integer units is dropped.
        if ((newXDelta == 0) && (newYDelta == 0))
            return; // skipping zero-length segments

        target.WriteStraightEdge(newXDelta, newYDelta);
    }

    /// <summary>
    /// Adds a curve segment.
    /// </summary>
    /// <param name="lastPt">Control point.</param>
    /// <param name="newPt">End point.</param>
    private void CurveTo(PointF lastPt, PointF newPt)
    {
        // convert points to integer system
        int lastX = ImageStreamHelper.RoundToInt(lastPt.X);
        int lastY = ImageStreamHelper.RoundToInt(lastPt.Y);

        // get point deltas
        int newXDelta = ImageStreamHelper.RoundToInt(newPt.X) - lastX;
        int newYDelta = ImageStreamHelper.RoundToInt(newPt.Y) - lastY;

        // adding segment
        target.WriteCurvedEdge(lastX - target.GetCurrentX(), lastY - target.GetCurrentY(), newXDelta, newYDelta);
    }

    /// <summary>
    /// Closes the figure back to its start point.
    /// </summary>
    private void ClosePath()
    {
        // Closing adds a line back to the figure start, even when the current point already sits
        // there.
        target.WriteStraightEdge(
            ImageStreamHelper.RoundToInt(startPoint.X) - target.GetCurrentX(),
            ImageStreamHelper.RoundToInt(startPoint.Y) - target.GetCurrentY());
    }

    public override void Enter(BezierSegment mo)
    {
        // The next polyline or curve begins a new figure with a move.
        startNewFigure = true;
    }

    public override void Leave(BezierSegment e)
    {
        if (e.IsClosed())
        {
            ClosePath();
        }
    }

    public override void Enter(Polyline contour)
    {
        if (contour.GetPoints().Count == 0)
        {
            return;
        }

        if (startNewFigure)
        {
            // The first point is both the move target and the first LineTo. That LineTo has zero
            // length, so it is skipped.
            startPoint = contour.GetPoints()[0];
            MoveTo(startPoint);
            startNewFigure = false;
        }

        for (int i = 0; i < contour.GetPoints().Count; i++)
        {
            PointF point = contour.GetPoints()[i];
            LineTo(point);
        }
    }

    public override void Enter(QuadPath curve)
    {
        if (startNewFigure)
        {
            startPoint = curve.GetQuad().GetStartPoint();
            MoveTo(startPoint);
            startNewFigure = false;
        }
        else
        {
            // When a curve continues an open figure, a line joins the current point to the curve's
            // start.
            LineTo(curve.GetQuad().GetStartPoint());
        }
        foreach (CurveSegment m in curve.GetQuad().ToQuadraticSegments())
        {
            CurveTo(m.GetControlPoint(), m.GetEndPoint());
        }
    }
}
