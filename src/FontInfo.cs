using System.Drawing;

/// <summary>
/// A font face at a size in points: its style, its metrics, and whether text is set in capitals.
/// Lengths it answers are in points.
/// </summary>
internal sealed class FontInfo
{
    private float size;
    private readonly FontStyle style;
    private readonly FontMetrics2 metrics;
    private readonly bool capitals;

    public FontInfo(float size, FontStyle style, FontMetrics2 metrics, bool capitals)
    {
        this.size = size;
        this.style = style;
        this.metrics = metrics;
        this.capitals = capitals;
    }

    public float GetSize()
    {
        return size;
    }

    public void SetSize(float value)
    {
        size = value;
    }

    public FontStyle GetStyle()
    {
        return style;
    }

    public bool IsBold()
    {
        return (style & FontStyle.Bold) != 0;
    }

    public bool IsItalic()
    {
        return (style & FontStyle.Italic) != 0;
    }

    public FontMetrics2 GetMetrics()
    {
        return metrics;
    }

    public string GetFamilyName()
    {
        return metrics.GetFamilyName();
    }

    /// <summary>
    /// Distance from the baseline up to the top of the face's cell.
    /// </summary>
    public float GetAscent()
    {
        return metrics.ScaleToPoints(metrics.GetLeftBearing(), size);
    }

    /// <summary>
    /// Distance from the baseline down to the bottom of the face's cell, as a positive length.
    /// </summary>
    public float GetDescent()
    {
        return metrics.ScaleToPoints(metrics.GetRightBearing(), size);
    }

    /// <summary>
    /// Distance between the baselines of two lines.
    /// </summary>
    public float GetLineSpacing()
    {
        return metrics.ScaleToPoints(metrics.GetAdvance(), size);
    }

    /// <summary>
    /// Advance of the character; text in capitals measures the upper-case letter.
    /// </summary>
    public float GetAdvanceOf(char character)
    {
        return metrics.MeasureChar(capitals ? char.ToUpperInvariant(character) : character, size);
    }

    /// <summary>
    /// Width of the text: the sum of its advances.
    /// </summary>
    public float GetMetric(string text)
    {
        return metrics.MeasureText(capitals ? text.ToUpperInvariant() : text, size);
    }

    /// <summary>
    /// Whether text in this font is set in capitals.
    /// </summary>
    public bool IsCapitals()
    {
        return capitals;
    }
}
