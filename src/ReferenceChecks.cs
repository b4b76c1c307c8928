/// <summary>
/// Predicates over format objects. The two rule checks examine the object returned by dmw().
/// HasAnyLink is true when a brush or a font source is set.
/// </summary>
internal sealed class ReferenceChecks
{
    public static bool HasAnyRule(IVisitable seriesLabelsFormat)
    {
        // The OR short-circuits, so HasCountRule runs only when no format rule is found.
        return HasFormatRule(seriesLabelsFormat) || HasCountRule(seriesLabelsFormat);
    }

    public static bool HasFormatRule(IVisitable seriesLabelsFormat)
    {
        return (seriesLabelsFormat.dmw() != null) && !seriesLabelsFormat.dmw().mby();
    }

    public static bool HasCountRule(IVisitable seriesLabelsFormat)
    {
        return (seriesLabelsFormat.dmw() != null) && (seriesLabelsFormat.dmw().qdw() != 0);
    }

    public static bool HasAnyLink(GlyphPath seriesValuesFormat)
    {
        return seriesValuesFormat.GetBrush() != null || seriesValuesFormat.GetFontSource() != null;
    }
}
