/// <summary>
/// How a block is drawn: the border around it and the colour that fills it.
/// </summary>
internal sealed class gs
{
    /// <summary>
    /// The border, or null for none.
    /// </summary>
    public RectBorder dis;

    /// <summary>
    /// The fill colour; null or transparent fills nothing.
    /// </summary>
    public Color2 dir;

    public gs(RectBorder border, Color2 fill)
    {
        this.dis = border;
        this.dir = fill;
    }
}
