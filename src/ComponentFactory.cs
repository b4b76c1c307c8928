/// <summary>
/// Segment source factory
/// </summary>
internal sealed class ComponentFactory
{
    /// <summary>
    /// Creates a segment source for the item
    /// </summary>
    /// <param name="chart">Item</param>
    /// <returns>Segment source</returns>
    public static ISegmentSource CreateForItem(FontBase chart)
    {
        // FontFile2 items get a dedicated source. Every other item gets the same default as
        // CreateDefault.
        if ((object)chart is FontFile2)
        {
            return new bxc((object)chart as FontFile2);
        }
        return new aet(chart);
    }

    /// <summary>
    /// Creates the default segment source
    /// </summary>
    /// <param name="chart">Item</param>
    /// <returns>Segment source</returns>
    internal static ISegmentSource CreateDefault(FontBase chart)
    {
        return new aet(chart);
    }

    /// <summary>
    /// Creates an adapter.
    /// </summary>
    /// <param name="chart">Item.</param>
    /// <returns></returns>
    public static IFlushable CreateAdapter(FontBase chart)
    {
        if ((object)chart is FontFile2)
        {
            return new it((object)chart as FontFile2);
        }

        // Returns null for anything that is not a FontFile2, so callers must check the result.
        return null;
    }
}
