using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// Builds GDI+ pens from scene stroke styles.
/// </summary>
internal static class PenFactory
{
    /// <summary>
    /// A style whose brush gives no GDI+ brush gives null.
    /// </summary>
    public static Pen CreatePen(StrokeStyle style)
    {
        Brush brush = BrushCloner.CreateBrush(style.GetBrush(), true);
        if (brush == null)
        {
            return null;
        }
        Pen pen = new Pen(brush, style.GetWidth());
        pen.StartCap = style.GetStartCap();
        pen.EndCap = style.GetEndCap();
        pen.LineJoin = style.GetLineJoin();
        pen.MiterLimit = style.GetMiterLimit();
        if (style.GetDashStyle() == DashStyle.Custom)
        {
            // GDI+ rejects an empty or zero-length custom pattern, so such a pattern draws solid.
            float[] pattern = style.GetDashPattern();
            if (pattern != null && pattern.Length > 0 && HasLength(pattern))
            {
                pen.DashPattern = pattern;
                pen.DashOffset = style.GetDashOffset();
                pen.DashCap = style.GetDashCap();
            }
        }
        else if (style.GetDashStyle() != DashStyle.Solid)
        {
            pen.DashStyle = style.GetDashStyle();
            pen.DashOffset = style.GetDashOffset();
            pen.DashCap = style.GetDashCap();
        }
        if (style.GetCompoundArray() != null && style.GetCompoundArray().Length > 1)
        {
            pen.CompoundArray = style.GetCompoundArray();
        }
        return pen;
    }

    private static bool HasLength(float[] pattern)
    {
        foreach (float value in pattern)
        {
            if (value <= 0f)
            {
                return false;
            }
        }
        return true;
    }
}
