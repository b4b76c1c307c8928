using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// Turns page units (points) into the twips that rich-text positions and sizes are counted in:
/// twenty twips to the point.
/// </summary>
internal static class CoordinateScaler
{
    private const float TwipsPerPoint = 20f;

    public static PointF Scale(PointF value)
    {
        return new PointF(value.X * TwipsPerPoint, value.Y * TwipsPerPoint);
    }

    public static SizeF Scale(SizeF value)
    {
        return new SizeF(value.Width * TwipsPerPoint, value.Height * TwipsPerPoint);
    }

    /// <summary>
    /// The extent of a run of points in twips: the width and height of the box around them, e.g.
    /// (1, 2), (4, 6) give 60 by 80.
    /// </summary>
    public static SizeF Scale(List<PointF> points)
    {
        if (points.Count == 0)
        {
            return SizeF.Empty;
        }
        float left = points[0].X, top = points[0].Y, right = left, bottom = top;
        foreach (PointF point in points)
        {
            left = System.Math.Min(left, point.X);
            top = System.Math.Min(top, point.Y);
            right = System.Math.Max(right, point.X);
            bottom = System.Math.Max(bottom, point.Y);
        }
        return Scale(new SizeF(right - left, bottom - top));
    }
}
