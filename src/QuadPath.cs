using System.Drawing;

/// <summary>
/// Curve element defined by its control points.
/// </summary>
internal sealed class QuadPath : ContentNode, IPatchApplier, ISourceProvider
{
    private ControlPointSet quad;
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

    public QuadPath(PointF start, PointF control1, PointF control2, PointF end)
    {
        quad = default(ControlPointSet);
        quad.msx(start);
        quad.msy(control1);
        quad.msz(control2);
        quad.mta(end);
    }

    public QuadPath(PointF start, PointF control1, PointF control2, PointF end, Color2 mode)
        : this(start, control1, control2, end)
    {
        this.mode = mode;
    }

    public QuadPath(PointF[] points) : this(points[0], points[1], points[2], points[3])
    {
    }

    public QuadPath(PointF[] points, Color2 mode) : this(points[0], points[1], points[2], points[3], mode)
    {
    }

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

    public override void Render(ElementVisitor visitor)
    {
        visitor.Enter(this);
    }

    public void Apply(AffineMatrix2 matrix)
    {
        PointF[] points = new PointF[4];
        points[0] = quad.msx();
        points[1] = quad.msy();
        points[2] = quad.msz();
        points[3] = quad.mta();
        matrix.TransformPointArray(points);
        quad.msx(points[0]);
        quad.msy(points[1]);
        quad.msz(points[2]);
        quad.mta(points[3]);
    }

    public ContentNode GetSource()
    {
        ControlPointSet copy = default(ControlPointSet);
        copy.msx(new PointF(quad.msx().X, quad.msx().Y));
        copy.mta(new PointF(quad.mta().X, quad.mta().Y));
        copy.msy(new PointF(quad.msy().X, quad.msy().Y));
        copy.msz(new PointF(quad.msz().X, quad.msz().Y));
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
