/// <summary>
/// Keeps the running totals of a stream wrapper: the bytes passed through and the number of
/// read or write operations that passed them.
/// </summary>
internal sealed class ByteOffsetTable
{
    private long position;
    private int operations;

    public ByteOffsetTable()
    {
    }

    /// <summary>
    /// Total bytes counted so far.
    /// </summary>
    public long GetPosition()
    {
        return position;
    }

    /// <summary>
    /// Number of operations counted so far.
    /// </summary>
    public int GetByteOffset()
    {
        return operations;
    }

    /// <summary>
    /// Counts one operation that moved <paramref name="count"/> bytes of
    /// <paramref name="buffer"/> starting at <paramref name="offset"/>.
    /// </summary>
    public void UpdatePosition(byte[] buffer, int offset, int count)
    {
        position += count;
        operations++;
    }
}
