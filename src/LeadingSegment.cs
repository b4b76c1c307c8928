/// <summary>
/// A segment of spaces: it stretches when its line is justified and is trimmed from the ends of a
/// line.
/// </summary>
internal sealed class LeadingSegment : ActiveSegment
{
    public LeadingSegment(BuildContext context) : base(context)
    {
    }

    public override OwnerKind GetKind()
    {
        return OwnerKind.Space;
    }
}
