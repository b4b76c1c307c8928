/*
 * Brush base with a wrap mode and a transform that GetTransform creates on first use and then
 * keeps returning. After SetTransform(null), the next get creates a new transform. The wrap mode
 * is WrapMode.Tile, the enum's zero value, unless it is set.
 */
using System.Drawing.Drawing2D;

internal abstract class WrappedBrush : FontSource2
{
    private AffineMatrix2 innerBrush;

    private WrapMode wrapMode;

    protected WrappedBrush(BrushType type) : base(type)
    {
    }

    protected WrappedBrush(WrapMode wrapMode, BrushType type) : this(type)
    {
        SetWrapMode(wrapMode);
    }

    public AffineMatrix2 GetTransform()
    {
        if (innerBrush == null)
        {
            innerBrush = new AffineMatrix2();
        }
        return innerBrush;
    }

    public void SetTransform(AffineMatrix2 a)
    {
        innerBrush = a;
    }

    public WrapMode GetWrapMode()
    {
        return wrapMode;
    }

    public void SetWrapMode(WrapMode a)
    {
        wrapMode = a;
    }
}
