using System;
using System.Collections.Generic;

/// <summary>
/// A list of items each reached through a 16-bit offset from the list's start: a count, then one
/// offset per item. The owner gives the function that reads an item at its offset, so one list
/// type serves every kind of item (e.g. the lookups of a layout table).
/// </summary>
internal sealed class Handle<T> : BinaryRecord
{
    private readonly Func<BinaryInput, long, int, T> readItem;
    private readonly List<T> items = new List<T>();

    /// <param name="readItem">Reads the item at an offset from the start of the font file; it
    /// also gets the item's index in the list.</param>
    internal Handle(long offset, Func<BinaryInput, long, int, T> readItem) : base(offset)
    {
        this.readItem = readItem;
    }

    public int GetCount()
    {
        return items.Count;
    }

    public T this[int index]
    {
        get
        {
            return items[index];
        }
    }

    /// <summary>
    /// All offsets are read before any item, as reading an item moves the input away from the
    /// list.
    /// </summary>
    internal override void ReadBody(BinaryInput input)
    {
        input.Seek((long)offset);
        List<ushort> itemOffsets = BinaryRecord.ReadUShortList(input);
        items.Capacity = itemOffsets.Count;
        for (int i = 0; i < itemOffsets.Count; i++)
        {
            items.Add(readItem(input, (long)offset + itemOffsets[i], i));
        }
    }
}
