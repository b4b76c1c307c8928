/// <summary>
/// Metrics provider of a compact font: widths come from the font's charstrings.
/// </summary>
internal sealed class FontMetrics : IMetricsProvider
{
    private readonly CffFont font;

    public FontMetrics(CffFont font)
    {
        this.font = font;
    }
}
