/// <summary>
/// A single positioning subtable of format 1: after the format word, the coverage offset (relative
/// to this subtable), the value format and one value record for every covered glyph.
/// </summary>
internal sealed class StyleRecord : ShapeElement
{
    private CmapTable2 coverage;

    private ushort valueFormat;

    private StyleRef value;

    internal StyleRecord(long offset, int kind) : base(offset, kind)
    {
    }

    public CmapTable2 GetPosition()
    {
        return coverage;
    }

    /// <summary>
    /// The value format; 0 means the record adjusts nothing.
    /// </summary>
    public ushort GetStyleIndex()
    {
        return valueFormat;
    }

    public StyleRef GetStyleRef()
    {
        return value;
    }

    internal override string Describe()
    {
        return GetType().Name;
    }

    internal override void ReadBody(BinaryInput input)
    {
        input.Seek((long)(offset + 2u));
        int coverageOffset = input.ReadUInt16();
        valueFormat = input.ReadUInt16();
        value = StyleRef.Read(input, valueFormat, (long)offset);
        coverage = BinaryRecord.ReadRecord<CmapTable2>(new CmapTable2((long)offset, (long)coverageOffset), input);
    }
}
