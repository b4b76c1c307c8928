/// <summary>
/// A pair positioning subtable of format 2: after the format word, the coverage of first glyphs,
/// the two value formats, the class tables of first and second glyphs (offsets relative to this
/// subtable), the two class counts and one pair of value records per (first, second) class.
/// </summary>
internal sealed class RecordDescriptor : ShapeElement
{
    private CmapTable2 coverage;

    private ushort secondFormat;

    private DataBlock2 firstClasses;

    private DataBlock2 secondClasses;

    private int firstCount;

    private int secondCount;

    private BxwPair[] pairs = new BxwPair[0];

    internal RecordDescriptor(long offset, int kind) : base(offset, kind)
    {
    }

    public CmapTable2 GetCoverage()
    {
        return coverage;
    }

    public DataBlock2 GetFirstClasses()
    {
        return firstClasses;
    }

    public DataBlock2 GetSecondClasses()
    {
        return secondClasses;
    }

    public int GetFirstCount()
    {
        return firstCount;
    }

    public int GetSecondCount()
    {
        return secondCount;
    }

    /// <summary>
    /// The value format of the second glyph's records; 0 means they adjust nothing.
    /// </summary>
    public ushort GetSecondFormat()
    {
        return secondFormat;
    }

    public BxwPair GetPair(int firstClass, int secondClass)
    {
        return pairs[firstClass * secondCount + secondClass];
    }

    internal override string Describe()
    {
        return GetType().Name;
    }

    internal override void ReadBody(BinaryInput input)
    {
        input.Seek((long)(offset + 2u));
        int coverageOffset = input.ReadUInt16();
        ushort firstFormat = input.ReadUInt16();
        secondFormat = input.ReadUInt16();
        int firstClassOffset = input.ReadUInt16();
        int secondClassOffset = input.ReadUInt16();
        firstCount = input.ReadUInt16();
        secondCount = input.ReadUInt16();
        pairs = new BxwPair[firstCount * secondCount];
        for (int i = 0; i < pairs.Length; i++)
        {
            StyleRef first = StyleRef.Read(input, firstFormat, (long)offset);
            StyleRef second = StyleRef.Read(input, secondFormat, (long)offset);
            pairs[i] = new BxwPair(first, second);
        }
        coverage = BinaryRecord.ReadRecord<CmapTable2>(new CmapTable2((long)offset, (long)coverageOffset), input);
        firstClasses = BinaryRecord.ReadRecord<DataBlock2>(new DataBlock2((long)offset, (long)firstClassOffset), input);
        secondClasses = BinaryRecord.ReadRecord<DataBlock2>(new DataBlock2((long)offset, (long)secondClassOffset), input);
    }
}
