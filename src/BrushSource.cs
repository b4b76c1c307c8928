/// <summary>
/// A solid colour fill.
/// </summary>
[System.Serializable]
internal sealed class BrushSource : FontSource2
{
    private readonly Color2 color;

    public BrushSource(Color2 color) : base(BrushType.Solid)
    {
        this.color = color;
    }

    public Color2 GetColor()
    {
        return color;
    }
}
