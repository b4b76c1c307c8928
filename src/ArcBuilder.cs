using System;
using System.Drawing;
using Aspose.Xps;

/// <summary>
/// Fits an elliptical arc to a bounding box from two points: the arc starts and ends on the rays
/// from the box centre through the points. With y pointing down, clockwise means growing angles.
/// </summary>
internal sealed class ArcBuilder
{
    public ArcBuilder()
    {
    }

    /// <summary>
    /// The counter-clockwise arc.
    /// </summary>
    public EllipseArc CreateArc(RectangleF bounds, PointF start, PointF end)
    {
        return CreateArc(bounds, start, end, ArcMode.CounterClockwise);
    }

    /// <summary>
    /// Equal start and end angles give the whole ellipse.
    /// </summary>
    public EllipseArc CreateArc(RectangleF bounds, PointF start, PointF end, ArcMode mode)
    {
        PointF center = new PointF(bounds.X + bounds.Width / 2f, bounds.Y + bounds.Height / 2f);
        double startAngle = AngleOf(center, start);
        double endAngle = AngleOf(center, end);
        double sweep = mode == ArcMode.Clockwise ? endAngle - startAngle : startAngle - endAngle;
        sweep %= 360d;
        if (sweep <= 0d)
        {
            sweep += 360d;
        }
        return new EllipseArc(bounds, startAngle, mode == ArcMode.Clockwise ? sweep : -sweep);
    }

    private static double AngleOf(PointF center, PointF point)
    {
        return AngleMath.ToDegrees(Math.Atan2(point.Y - center.Y, point.X - center.X));
    }
}
