/// <summary>
/// A chained context subtable of coverage format (format 3), holding its single rule.
/// </summary>
internal sealed class CoverageChainSubtable : ShapeElement
{
    private PatternSource pattern;

    internal CoverageChainSubtable(long offset, int kind) : base(offset, kind)
    {
    }

    public PatternSource GetPattern()
    {
        return pattern;
    }

    internal override string Describe()
    {
        return GetType().Name;
    }

    internal override void ReadBody(BinaryInput input)
    {
        // The rule is laid out from the subtable's own start, format word included.
        pattern = BinaryRecord.ReadRecord<PatternSource>(new PatternSource((long)offset), input);
    }
}
