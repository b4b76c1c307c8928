/*
 * A curve node that keeps a ControlPointSet of start, two control and end points, along with a
 * Color2 mode. The constructors fill either or both. Apply moves all four points through an affine
 * matrix in place, and GetSource hands out a new path built from copies of the points with the
 * same mode.
 */
using System.Drawing;

/// <summary>
/// Curve element defined by its control points.
/// </summary>
internal sealed class QuadPath : ContentNode, IPatchApplier, ISourceProvider
{
    private ControlPointSet quad;
    /// <summary>
    /// Empty unless a constructor or SetMode gives a value. Constructors without a mode parameter
    /// leave it Empty.
    /// </summary>
    private Color2 mode = Color2.Empty;

    public QuadPath()
    {
    }

    public QuadPath(Color2 mode)
    {
        this.mode = mode;
    }

    public QuadPath(ControlPointSet quad)
    {
        this.quad = quad;
    }

    public QuadPath(ControlPointSet quad, Color2 mode) : this(quad)
    {
        this.mode = mode;
    }

    /// <summary>
    /// Starts from the default set and fills all four points one by one.
    /// </summary>
    public QuadPath(PointF start, PointF control1, PointF control2, PointF end)
    {
        quad = default(ControlPointSet);
        quad.SetStartPoint(start);
        quad.SetControlPoint1(control1);
        quad.SetControlPoint2(control2);
        quad.SetEndPoint(end);
    }

    public QuadPath(PointF start, PointF control1, PointF control2, PointF end, Color2 mode)
        : this(start, control1, control2, end)
    {
        this.mode = mode;
    }

    /// <summary>
    /// Uses only the first four entries. An array shorter than four throws
    /// IndexOutOfRangeException.
    /// </summary>
    public QuadPath(PointF[] points) : this(points[0], points[1], points[2], points[3])
    {
    }

    public QuadPath(PointF[] points, Color2 mode) : this(points[0], points[1], points[2], points[3], mode)
    {
    }

    /// <summary>
    /// Hands the three points to ControlPointSet's own three-point constructor.
    /// </summary>
    public QuadPath(PointF start, PointF control, PointF end)
    {
        quad = new ControlPointSet(start, control, end);
    }

    public QuadPath(PointF start, PointF control, PointF end, Color2 mode) : this(start, control, end)
    {
        this.mode = mode;
    }

    public ControlPointSet GetQuad()
    {
        return quad;
    }

    public void SetQuad(ControlPointSet quad)
    {
        this.quad = quad;
    }

    /// <summary>
    /// Calls the visitor's Enter with this node, so the visitor picks its handling by the QuadPath
    /// type.
    /// </summary>
    public override void Render(ElementVisitor visitor)
    {
        visitor.Enter(this);
    }

    /// <summary>
    /// Copies the four points into an array because TransformPointArray works on an array, then
    /// writes the transformed points back in the same order.
    /// </summary>
    public void Apply(AffineMatrix2 matrix)
    {
        PointF[] points = new PointF[4];
        points[0] = quad.GetStartPoint();
        points[1] = quad.GetControlPoint1();
        points[2] = quad.GetControlPoint2();
        points[3] = quad.GetEndPoint();
        matrix.TransformPointArray(points);
        quad.SetStartPoint(points[0]);
        quad.SetControlPoint1(points[1]);
        quad.SetControlPoint2(points[2]);
        quad.SetEndPoint(points[3]);
    }

    /// <summary>
    /// Builds each point afresh from its X and Y and keeps the current mode.
    /// </summary>
    public ContentNode GetSource()
    {
        ControlPointSet copy = default(ControlPointSet);
        copy.SetStartPoint(new PointF(quad.GetStartPoint().X, quad.GetStartPoint().Y));
        copy.SetEndPoint(new PointF(quad.GetEndPoint().X, quad.GetEndPoint().Y));
        copy.SetControlPoint1(new PointF(quad.GetControlPoint1().X, quad.GetControlPoint1().Y));
        copy.SetControlPoint2(new PointF(quad.GetControlPoint2().X, quad.GetControlPoint2().Y));
        return new QuadPath(copy, mode) { quad = copy };
    }

    public Color2 GetMode()
    {
        return mode;
    }

    public void SetMode(Color2 mode)
    {
        this.mode = mode;
    }
}
