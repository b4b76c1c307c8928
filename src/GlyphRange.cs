/// <summary>
/// A run of bytes inside a larger buffer, such as one charstring of a CFF index. Indexes are
/// relative to the start of the run.
/// </summary>
internal sealed class GlyphRange
{
    private readonly byte[] data;
    private readonly int start;
    private readonly int length;

    public GlyphRange(byte[] data, int start, int length)
    {
        this.data = data;
        this.start = start;
        this.length = length;
    }

    public byte this[int index]
    {
        get { return data[start + index]; }
    }

    /// <summary>
    /// The number of bytes in the run.
    /// </summary>
    public int GetLength()
    {
        return length;
    }
}
