using System.Collections.Generic;

/// <summary>
/// A table that maps glyph ids to consecutive indices. The format number at the start of the
/// table picks the reader: format 1 uses the first registered reader, format 2 the second.
/// </summary>
internal abstract class TableBase : BinaryRecord
{
    internal delegate void SegmentReader(BinaryInput input);

    internal delegate void GroupReader(BinaryInput input);

    protected readonly Dictionary<CodePoint, int> mappings = new Dictionary<CodePoint, int>();

    protected int glyphCount;

    private readonly List<System.Delegate> readers = new List<System.Delegate>();

    private readonly string name;

    protected TableBase(long offset, long length, string name) : base(offset, length)
    {
        this.name = name;
    }

    protected TableBase(long offset, string name) : base(offset)
    {
        this.name = name;
    }

    protected abstract string GetTableName();

    protected void AddReader(SegmentReader reader)
    {
        readers.Add(reader);
    }

    protected void AddReader(GroupReader reader)
    {
        readers.Add(reader);
    }

    /// <summary>
    /// A code point may be mapped once only; a second mapping throws from Dictionary.Add.
    /// </summary>
    protected void AddMapping(CodePoint codePoint, int index)
    {
        mappings.Add(codePoint, index);
    }

    /// <summary>
    /// Returns -1 when the code point has no mapping.
    /// </summary>
    protected int GetMapping(CodePoint codePoint)
    {
        int index;
        if (mappings.TryGetValue(codePoint, out index))
        {
            return index;
        }
        return -1;
    }

    internal override void ReadBody(BinaryInput input)
    {
        input.crv((long)offset);
        int format = input.ReadUInt16();
        // Formats are numbered from 1 in the order the readers were registered.
        if (format < 1 || format > readers.Count)
        {
            throw new InvalidTableException(name);
        }
        readers[format - 1].DynamicInvoke(input);
        glyphCount = mappings.Count;
    }
}
