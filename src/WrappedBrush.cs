using System.Drawing.Drawing2D;

/// <summary>
/// Brush with a wrap mode and a transform.
/// </summary>
internal abstract class WrappedBrush : FontSource2
{
    private AffineMatrix2 innerBrush;

    private WrapMode wrapMode;

    protected WrappedBrush(BrushType type) : base(type)
    {
    }

    protected WrappedBrush(WrapMode wrapMode, BrushType type) : this(type)
    {
        WrapMode(wrapMode);
    }

    /// <summary>
    /// The transform is created on first access, so this getter never returns null unless null was
    /// set explicitly.
    /// </summary>
    public AffineMatrix2 InnerBrush()
    {
        if (innerBrush == null)
        {
            innerBrush = new AffineMatrix2();
        }
        return innerBrush;
    }

    public void InnerBrush(AffineMatrix2 a)
    {
        innerBrush = a;
    }

    public WrapMode WrapMode()
    {
        return wrapMode;
    }

    public void WrapMode(WrapMode a)
    {
        wrapMode = a;
    }
}
