using System.Drawing;

/// <summary>
/// A page-sized box the flow is poured into, one after another.
/// </summary>
internal sealed class Container : Cell
{
    private readonly float width;

    public Container(SizeF size, Insets margins, DocumentContext context) : base(size.Height, margins, context)
    {
        this.width = size.Width;
    }

    public override SizeF Size
    {
        get { return new SizeF(width, height); }
    }

    /// <summary>
    /// The top of the next element placed: below the elements already placed.
    /// </summary>
    public float moy()
    {
        return GetNextY();
    }

    public override Block Clone()
    {
        Container copy = new Container(Size, GetInsets(), context);
        copy.SetStyle(GetStyle());
        copy.SetLocation(GetLocation());
        return copy;
    }
}
