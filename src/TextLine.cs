using System.Drawing;

/// <summary>
/// One line of wrapped text: the text, its font and colour, sized by the wrapper that made it.
/// </summary>
internal sealed class TextLine : ImageElementBase
{
    private readonly Color2 color;
    private readonly FontInfo font;
    private readonly string text;
    private readonly TextWrapperBase wrapper;

    public TextLine(Color2 color, FontInfo font, string text, TextWrapperBase wrapper)
    {
        this.color = color;
        this.font = font;
        this.text = text;
        this.wrapper = wrapper;
    }

    public override SizeF Size
    {
        get { return wrapper.MeasureText(text, font); }
    }

    /// <summary>
    /// The text drawn at the line's location, filled in its colour and not outlined.
    /// </summary>
    public override ContentNode[] Parts()
    {
        return new ContentNode[] { new TextBlock2(font, color, Color2.Transparent, Location, text, Size, 0f) };
    }

    public FontInfo GetFont()
    {
        return font;
    }

    public string GetText()
    {
        return text;
    }
}
