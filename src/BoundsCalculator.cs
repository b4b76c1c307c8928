using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// Measures the box around a scene path's figures, in the coordinates of the path's parent
/// (its own transform applied). Subclasses may normalize the box before it is returned.
/// </summary>
internal class BoundsCalculator
{
    public BoundsCalculator()
    {
    }

    public RectangleF CalculateBounds(GlyphPath path)
    {
        using (PathRecorder recorder = new PathRecorder())
        {
            path.Render(recorder);
            GraphicsPath outline = recorder.GetPath();
            RectangleF bounds = outline.PointCount > 0 ? outline.GetBounds() : RectangleF.Empty;
            return Normalize(bounds);
        }
    }

    protected virtual RectangleF Normalize(RectangleF bounds)
    {
        return bounds;
    }
}
