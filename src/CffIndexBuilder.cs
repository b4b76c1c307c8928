using System.Collections.Generic;

/// <summary>
/// Collects byte arrays in order and makes an index block of them: a count, offsets of the given
/// size counted from 1, and the items' bytes one after another.
/// </summary>
internal sealed class CffIndexBuilder
{
    private readonly byte offsetSize;
    private readonly List<byte[]> items = new List<byte[]>();

    public CffIndexBuilder(byte offsetSize)
    {
        this.offsetSize = offsetSize;
    }

    /// <summary>
    /// Adds an item after the ones added so far.
    /// </summary>
    public void AddItem(byte[] item)
    {
        items.Add(item);
    }

    /// <summary>
    /// The index block of the items added so far.
    /// </summary>
    public RowData Build()
    {
        int[] offsets = new int[items.Count + 1];
        int total = 0;
        offsets[0] = 1;
        for (int i = 0; i < items.Count; i++)
        {
            total += items[i].Length;
            offsets[i + 1] = total + 1;
        }
        byte[] data = new byte[total];
        int position = 0;
        foreach (byte[] item in items)
        {
            System.Array.Copy(item, 0, data, position, item.Length);
            position += item.Length;
        }
        RowData row = new RowData();
        row.SetCount(items.Count);
        row.SetOffsetSize(offsetSize);
        row.SetOffsets(offsets);
        row.SetData(data);
        return row;
    }
}
