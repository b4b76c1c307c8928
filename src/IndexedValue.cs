/// <summary>
/// Pairs an integer index with its header record. Both are fixed at construction.
/// </summary>
internal sealed class IndexedValue
{
    /// <summary>
    ///  Initializes a new instance of the <see cref="IndexedValue"/> class.
    /// </summary>
    /// <param name="idx">The idx.</param>
    /// <param name="pts">The PTS.</param>
    internal IndexedValue(int idx, HeaderRecord pts)
    {
        this.index = idx;
        this.content = pts;
    }

    public int Index()
    {
        return index;
    }

    public HeaderRecord Content()
    {
        return content;
    }

    private HeaderRecord content;
    private int index;
}
