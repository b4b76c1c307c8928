using System.Drawing;

/// <summary>
/// Base of the text wrappers: they break text into lines of a given width and widen a line to
/// fill it, measuring text with the font's own metrics.
/// </summary>
internal abstract class TextWrapperBase
{
    public abstract TextLine[] WrapText(string text, float width, Color2 color, FontInfo font);

    public abstract string FitText(TextLine line, float width);

    /// <summary>
    /// Size of the text set on one line: its advance width and the font's line spacing.
    /// </summary>
    public SizeF MeasureText(string text, FontInfo font)
    {
        return new SizeF(font.GetMetric(text), font.GetLineSpacing());
    }
}
