/// <summary>
/// A segment of text, which keeps its natural width on the line.
/// </summary>
internal sealed class ConstantOwnerSource : ActiveSegment
{
    public ConstantOwnerSource(BuildContext context) : base(context)
    {
    }

    public override OwnerKind GetKind()
    {
        return OwnerKind.Text;
    }
}
