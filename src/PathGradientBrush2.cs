using System.Drawing;

/// <summary>
/// A gradient that runs from a centre point out to the outline of a path: stop offset 0 is at the
/// centre and 1 on the outline.
/// </summary>
internal sealed class PathGradientBrush2 : ShadingBase
{
    private readonly GlyphPath path;
    private PointF center;
    // Scales of the inner area around the centre that is filled with the centre colour, relative
    // to the outline; (0, 0) leaves only the centre point.
    private PointF focusScales = PointF.Empty;

    public PathGradientBrush2(GlyphPath path, PointF center) : base(BrushType.PathGradient)
    {
        this.path = path;
        this.center = center;
    }

    public GlyphPath GetPath()
    {
        return path;
    }

    public PointF GetCenter()
    {
        return center;
    }

    public void SetCenter(PointF value)
    {
        center = value;
    }

    public PointF GetFocusScales()
    {
        return focusScales;
    }

    public void SetFocusScales(PointF value)
    {
        focusScales = value;
    }
}
