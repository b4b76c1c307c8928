using System.Collections.Generic;

/// <summary>
/// The glyph offsets of a 'loca' table.
/// </summary>
internal sealed class GlyphOffsets
{
    private readonly List<uint> values;

    public GlyphOffsets()
    {
        values = new List<uint>();
    }

    /// <summary>
    /// An empty list with room for the given number of offsets.
    /// </summary>
    public GlyphOffsets(int capacity)
    {
        values = new List<uint>(capacity);
    }

    public uint Get(int index)
    {
        return values[index];
    }

    public void Set(int index, uint value)
    {
        values[index] = value;
    }

    public int Count()
    {
        return values.Count;
    }

    public void Add(uint value)
    {
        values.Add(value);
    }

    /// <summary>
    /// The live list, so changes through it alter the offsets.
    /// </summary>
    public List<uint> Values()
    {
        return values;
    }

    /// <summary>
    /// Drops the offsets past the length, or adds zero offsets up to it.
    /// </summary>
    public void SetLength(int length)
    {
        if (values.Count > length)
        {
            values.RemoveRange(length, values.Count - length);
        }
        while (values.Count < length)
        {
            values.Add(0u);
        }
    }
}
