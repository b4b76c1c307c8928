/// <summary>
/// Two colours read together from a scene document.
/// </summary>
internal sealed class ColorPair
{
    private readonly Color2 first;
    private readonly Color2 second;

    public ColorPair(Color2 first, Color2 second)
    {
        this.first = first;
        this.second = second;
    }
}
