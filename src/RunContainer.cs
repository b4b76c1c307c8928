using System.Collections.Generic;

/// <summary>
/// The runs of a paragraph in reading order, each one a pass that lays itself out.
/// </summary>
internal sealed class RunContainer
{
    private readonly List<ILayoutPass> runs;

    public RunContainer(IEnumerable<ILayoutPass> runs)
    {
        this.runs = new List<ILayoutPass>(runs);
    }

    /// <summary>
    /// The runs in reading order.
    /// </summary>
    public IEnumerable<ILayoutPass> GetRuns()
    {
        return runs;
    }
}
