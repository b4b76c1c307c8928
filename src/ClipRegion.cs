using System.Drawing;

/// <summary>
/// A link area: a rectangle and the target it points to.
/// </summary>
[System.Serializable]
internal sealed class ClipRegion
{
    private readonly RectangleF bounds;
    private readonly string target;
    private readonly int pageNumber;
    private readonly Aspose.Rendering.ApsJumpType jumpType;

    public ClipRegion(RectangleF bounds, string target)
    {
        this.bounds = bounds;
        this.target = target;
    }

    /// <summary>
    /// A link area that jumps to a page of the document.
    /// </summary>
    public ClipRegion(RectangleF bounds, int pageNumber)
    {
        this.bounds = bounds;
        this.pageNumber = pageNumber;
    }

    /// <summary>
    /// A link area whose jump is given by its kind alone.
    /// </summary>
    public ClipRegion(RectangleF bounds, Aspose.Rendering.ApsJumpType jumpType)
    {
        this.bounds = bounds;
        this.jumpType = jumpType;
    }

    public RectangleF GetBounds()
    {
        return bounds;
    }

    public string GetTarget()
    {
        return target;
    }

    /// <summary>
    /// The page a page link jumps to.
    /// </summary>
    public int GetPageNumber()
    {
        return pageNumber;
    }

    public Aspose.Rendering.ApsJumpType GetJumpType()
    {
        return jumpType;
    }
}
