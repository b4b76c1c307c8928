using System;
using System.Drawing;

/// <summary>
/// One side of a rectangular border: a colour and a width.
/// </summary>
internal sealed class BorderEdge
{
    private readonly Color2 color;
    private readonly float width;

    public BorderEdge(Color2 color, float width)
    {
        this.color = color;
        this.width = width;
    }

    /// <summary>
    /// The paths that draw the side from start to end: a band of the side's width lying to the
    /// right of the direction of travel, which is inside a rectangle walked clockwise.
    /// </summary>
    public ContentNode[] BuildPaths(PointF start, PointF end)
    {
        float dx = end.X - start.X;
        float dy = end.Y - start.Y;
        float length = (float)Math.Sqrt(dx * dx + dy * dy);
        if (length == 0f || width <= 0f)
        {
            return new ContentNode[0];
        }
        float nx = -dy / length * width;
        float ny = dx / length * width;
        PointF[] band = new PointF[]
        {
            start,
            end,
            new PointF(end.X + nx, end.Y + ny),
            new PointF(start.X + nx, start.Y + ny),
        };
        return new ContentNode[] { new Polyline(band, color) };
    }
}
