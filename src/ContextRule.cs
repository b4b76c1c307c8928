using System.Collections.Generic;

/// <summary>
/// A context rule: the number of input glyphs, the number of nested lookups, the glyphs (or
/// classes) of the input after the first, then the nested lookups as (input position, lookup
/// index) pairs.
/// </summary>
internal sealed class ContextRule : BinaryRecord
{
    private int count;

    private ushort[] input = new ushort[0];

    private readonly List<Segment2> records = new List<Segment2>();

    internal ContextRule(long offset) : base(offset)
    {
    }

    /// <summary>
    /// The number of input glyphs, the first included.
    /// </summary>
    public int GetCount()
    {
        return count;
    }

    /// <summary>
    /// The glyphs or classes of the input after the first.
    /// </summary>
    public ushort[] GetInput()
    {
        return input;
    }

    public Segment2[] GetRecords()
    {
        return records.ToArray();
    }

    internal override void ReadBody(BinaryInput reader)
    {
        reader.Seek((long)offset);
        count = reader.ReadUInt16();
        int lookupCount = reader.ReadUInt16();
        input = new ushort[count > 0 ? count - 1 : 0];
        for (int i = 0; i < input.Length; i++)
        {
            input[i] = reader.ReadUInt16();
        }
        for (int i = 0; i < lookupCount; i++)
        {
            ushort position = reader.ReadUInt16();
            ushort lookupIndex = reader.ReadUInt16();
            records.Add(new Segment2(position, lookupIndex));
        }
        // A nested lookup must point inside the input.
        GeometryBase.EnsureWithinLimit(records, count);
    }
}
