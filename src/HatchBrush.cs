using System.Drawing.Drawing2D;

/// <summary>
/// A fill with a hatch pattern: lines of the fore colour over the back colour.
/// </summary>
internal sealed class HatchBrush : FontSource2
{
    private readonly HatchStyle hatchStyle;
    private readonly Color2 foreColor;
    private readonly Color2 backColor;

    public HatchBrush(HatchStyle hatchStyle, Color2 foreColor, Color2 backColor) : base(BrushType.Hatch)
    {
        this.hatchStyle = hatchStyle;
        this.foreColor = foreColor;
        this.backColor = backColor;
    }

    public HatchStyle GetHatchStyle()
    {
        return hatchStyle;
    }

    public Color2 GetForeColor()
    {
        return foreColor;
    }

    public Color2 GetBackColor()
    {
        return backColor;
    }
}
