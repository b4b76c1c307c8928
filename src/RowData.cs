/// <summary>
/// An index block of a compact font: item count, offset size, count+1 offsets (1-based) and the
/// item data, with the stream positions of its first and last byte.
/// </summary>
internal sealed class RowData
{
    private long start;
    private long end;
    private int count;
    private byte offsetSize;
    private int[] offsets;
    private byte[] data;

    public long GetStart()
    {
        return start;
    }

    public void SetStart(long value)
    {
        start = value;
    }

    public long GetEnd()
    {
        return end;
    }

    public void SetEnd(long value)
    {
        end = value;
    }

    public int GetCount()
    {
        return count;
    }

    public void SetCount(int value)
    {
        count = value;
    }

    public byte GetOffsetSize()
    {
        return offsetSize;
    }

    public void SetOffsetSize(byte value)
    {
        offsetSize = value;
    }

    public int[] GetOffsets()
    {
        return offsets;
    }

    public void SetOffsets(int[] value)
    {
        offsets = value;
    }

    public byte[] GetData()
    {
        return data;
    }

    public void SetData(byte[] value)
    {
        data = value;
    }

    /// <summary>
    /// Where item index starts in the data and how many bytes it holds. Offsets count from 1, so
    /// item 0 with offsets 1 and 5 starts at 0 and holds 4 bytes.
    /// </summary>
    public void GetItemRange(int index, out int itemStart, out int length)
    {
        itemStart = offsets[index] - 1;
        length = offsets[index + 1] - offsets[index];
    }
}
