/// <summary>
/// Arrow decoration whose pen step only sets the end cap from GetLineCap; Clone fills a new
/// instance through CopyTo.
/// </summary>
internal sealed class CopyableNode : ArrowDecoration
{
    public CopyableNode()
    {
    }

    public override void ApplyPen(StrokeStyle rend)
    {
        rend.SetEndCap(GetLineCap());
    }

    public override ArrowDecoration Clone()
    {
        CopyableNode part = new CopyableNode();
        CopyTo(part);
        return part;
    }
}
