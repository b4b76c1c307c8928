/// <summary>
/// How a block is drawn: the border around it and the colour that fills it.
/// </summary>
internal sealed class BlockStyle
{
    /// <summary>
    /// The border, or null for none.
    /// </summary>
    public RectBorder Border;

    /// <summary>
    /// The fill colour; null or transparent fills nothing.
    /// </summary>
    public Color2 dir;

    public BlockStyle(RectBorder border, Color2 fill)
    {
        this.Border = border;
        this.dir = fill;
    }
}
