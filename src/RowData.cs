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
}
