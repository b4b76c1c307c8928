/// <summary>
/// The outline drawn around the glyphs of a run. Its fill is null when the run has no outline.
/// </summary>
internal sealed class RunOutline
{
    private readonly RenderNodeBase fill;

    public RunOutline(RenderNodeBase fill)
    {
        this.fill = fill;
    }

    /// <summary>
    /// The fill of the outline, or null.
    /// </summary>
    public RenderNodeBase GetFill()
    {
        return fill;
    }
}
