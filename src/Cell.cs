/// <summary>
/// A box the flow fills: children come in already placed.
/// </summary>
internal abstract class Cell : Block
{
    protected Cell(float height, Insets insets, DocumentContext context) : base(height, insets, context)
    {
    }

    /// <summary>
    /// Adds a child at the place it was given.
    /// </summary>
    public void cvl(ImageElementBase child)
    {
        AddPlacedChild(child);
    }

    /// <summary>
    /// The number of children placed.
    /// </summary>
    public int cvl()
    {
        return GetChildCount();
    }
}
