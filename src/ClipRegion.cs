using System.Drawing;

/// <summary>
/// A link area: a rectangle and the target it points to.
/// </summary>
[System.Serializable]
internal sealed class ClipRegion
{
    private readonly RectangleF bounds;
    private readonly string target;

    public ClipRegion(RectangleF bounds, string target)
    {
        this.bounds = bounds;
        this.target = target;
    }

    public RectangleF dqh()
    {
        return bounds;
    }

    public string pst()
    {
        return target;
    }
}
