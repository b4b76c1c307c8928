/// <summary>
/// A single substitution subtable that lists the substitute of each covered glyph: after the
/// format word, the coverage offset (relative to this subtable) and the substitutes in coverage
/// order.
/// </summary>
internal sealed class FontFile : ShapeElement
{
    private CmapTable2 coverage;

    private ushort[] substitutes = new ushort[0];

    internal FontFile(long offset, int kind) : base(offset, kind)
    {
    }

    /// <summary>
    /// The coverage whose index of a glyph is the index of its substitute.
    /// </summary>
    public CmapTable2 GetCoverage()
    {
        return coverage;
    }

    public int GetSubstituteCount()
    {
        return substitutes.Length;
    }

    public ushort[] GetSubstitutes()
    {
        return substitutes;
    }

    internal override string Describe()
    {
        return GetType().Name;
    }

    internal override void ReadBody(BinaryInput input)
    {
        input.Seek((long)(offset + 2u));
        int coverageOffset = input.ReadUInt16();
        substitutes = BinaryRecord.ReadUShortList(input).ToArray();
        coverage = BinaryRecord.ReadRecord<CmapTable2>(new CmapTable2((long)offset, (long)coverageOffset), input);
    }
}
