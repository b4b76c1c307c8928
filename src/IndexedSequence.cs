/// <summary>
/// A sequence of integers read by index; Cursor walks it.
/// </summary>
internal sealed class IndexedSequence
{
    private readonly int[] values;

    public IndexedSequence(int[] values)
    {
        this.values = values;
    }

    /// <summary>
    /// The value at the index; an index outside the sequence throws IndexOutOfRangeException.
    /// </summary>
    public int GetAt(int index)
    {
        return values[index];
    }
}
