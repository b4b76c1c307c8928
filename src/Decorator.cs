using System.Drawing;

/// <summary>
/// A box that grows with its content: as tall as its insets and its children stacked.
/// </summary>
internal sealed class Decorator : Block
{
    public Decorator(Insets insets, DocumentContext context) : base(0f, insets, context)
    {
    }

    public override SizeF Size
    {
        get { return new SizeF(base.Size.Width, GetHeight()); }
    }

    public float GetHeight()
    {
        return GetContentHeight();
    }

    /// <summary>
    /// The copy has the same insets, drawing and location, and no children.
    /// </summary>
    public override Block Clone()
    {
        Decorator copy = new Decorator(GetInsets(), context);
        copy.SetStyle(GetStyle());
        copy.SetLocation(GetLocation());
        return copy;
    }
}
