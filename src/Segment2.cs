/// <summary>
/// A pair of 16-bit values read from a rule: the input position a nested lookup applies at (nak)
/// and the index of that lookup (GetLookupIndex).
/// </summary>
internal sealed class Segment2
{
    private readonly ushort position;
    private readonly ushort lookupIndex;

    internal Segment2(ushort position, ushort lookupIndex)
    {
        this.position = position;
        this.lookupIndex = lookupIndex;
    }

    public ushort GetSequenceIndex()
    {
        return position;
    }

    public ushort GetLookupIndex()
    {
        return lookupIndex;
    }
}
