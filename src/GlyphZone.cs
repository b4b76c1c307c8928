/// <summary>
/// The points the hinting engine works on: the glyph's outline as the instructions move it, and
/// a copy of it as it was before they ran, which measuring in original positions reads.
/// </summary>
internal sealed class GlyphZone
{
    private readonly AccumulatorBuffer current;
    private readonly AccumulatorBuffer original;

    public GlyphZone(AccumulatorBuffer points)
    {
        current = points;
        original = (AccumulatorBuffer)points.Clone();
    }

    public AccumulatorBuffer Current()
    {
        return current;
    }

    public AccumulatorBuffer Original()
    {
        return original;
    }
}
