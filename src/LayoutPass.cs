using System.Collections.Generic;

/// <summary>
/// Lays out one run at a time into layout steps; the steps of the last run laid out are kept
/// until the next run.
/// </summary>
internal abstract class LayoutPass
{
    /// <summary>
    /// Lays out the run, replacing the steps of the run before.
    /// </summary>
    public abstract void LayoutRun(TextRun run);

    /// <summary>
    /// The steps of the last run laid out, in reading order.
    /// </summary>
    public abstract IEnumerable<LayoutStep> GetSteps();
}
