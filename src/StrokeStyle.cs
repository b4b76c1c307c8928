using System;
using System.Drawing.Drawing2D;

/// <summary>
/// Pen settings of a scene path: the stroke brush, width, caps, join, miter limit and dashes. A new
/// style is solid, 1 unit wide, with flat caps, a miter join and a miter limit of 10.
/// </summary>
[Serializable]
internal sealed class StrokeStyle
{
    private FontSource2 brush;
    private float width = 1f;
    private LineCap startCap = LineCap.Flat;
    private LineCap endCap = LineCap.Flat;
    private DashCap dashCap = DashCap.Flat;
    private LineJoin lineJoin = LineJoin.Miter;
    private float miterLimit = 10f;
    private DashStyle dashStyle = DashStyle.Solid;
    private float[] dashPattern;
    private float dashOffset;
    private float[] compoundArray;
    private Aspose.Foundation.Drawing.DrPenAlignment alignment;

    public StrokeStyle(Color2 color) : this(new BrushSource(color), 1f)
    {
    }

    public StrokeStyle(Color2 color, float width) : this(new BrushSource(color), width)
    {
    }

    public StrokeStyle(FontSource2 brush, float width)
    {
        this.brush = brush;
        this.width = width;
    }

    /// <summary>
    /// A copy with the same settings, sharing the brush and the arrays.
    /// </summary>
    public StrokeStyle Clone()
    {
        return (StrokeStyle)MemberwiseClone();
    }

    public FontSource2 GetBrush()
    {
        return brush;
    }

    public void SetBrush(FontSource2 value)
    {
        brush = value;
    }

    public float GetWidth()
    {
        return width;
    }

    public void SetWidth(float value)
    {
        width = value;
    }

    /// <summary>Start cap.</summary>
    public LineCap GetStartCap()
    {
        return startCap;
    }

    public void SetStartCap(LineCap value)
    {
        startCap = value;
    }

    /// <summary>End cap.</summary>
    public LineCap GetEndCap()
    {
        return endCap;
    }

    public void SetEndCap(LineCap value)
    {
        endCap = value;
    }

    /// <summary>Line join.</summary>
    public LineJoin GetLineJoin()
    {
        return lineJoin;
    }

    public void SetLineJoin(LineJoin value)
    {
        lineJoin = value;
    }

    /// <summary>Dash cap.</summary>
    public DashCap GetDashCap()
    {
        return dashCap;
    }

    public void SetDashCap(DashCap value)
    {
        dashCap = value;
    }

    /// <summary>Dash style; Custom takes the dash pattern.</summary>
    public DashStyle GetDashStyle()
    {
        return dashStyle;
    }

    public void SetDashStyle(DashStyle value)
    {
        dashStyle = value;
    }

    /// <summary>Custom dash pattern, in multiples of the width; null when none was set.</summary>
    public float[] GetDashPattern()
    {
        return dashPattern;
    }

    public void SetDashPattern(float[] value)
    {
        dashPattern = value;
    }

    /// <summary>Miter limit.</summary>
    public float GetMiterLimit()
    {
        return miterLimit;
    }

    public void SetMiterLimit(float value)
    {
        miterLimit = value;
    }

    /// <summary>Dash offset.</summary>
    public float GetDashOffset()
    {
        return dashOffset;
    }

    public void SetDashOffset(float value)
    {
        dashOffset = value;
    }

    public float[] GetCompoundArray()
    {
        return compoundArray;
    }

    public void SetCompoundArray(float[] value)
    {
        compoundArray = value;
    }

    public Aspose.Foundation.Drawing.DrPenAlignment GetAlignment()
    {
        return alignment;
    }

    public void SetAlignment(Aspose.Foundation.Drawing.DrPenAlignment value)
    {
        alignment = value;
    }
}
