using System;
using System.Drawing;

/// <summary>
/// A text field widget: its rectangle, font, text and line layout.
/// </summary>
[Serializable]
internal sealed class ResourceEntry4 : ContentNode
{
    private RectangleF rectangle;
    private readonly FontInfo font;
    private readonly string text;
    private readonly bool multiline;
    private readonly float lineSpacing;

    public ResourceEntry4(RectangleF rectangle, FontInfo font, string text, bool multiline, float lineSpacing)
    {
        this.rectangle = rectangle;
        this.font = font;
        this.text = text;
        this.multiline = multiline;
        this.lineSpacing = lineSpacing;
    }

    public override void Render(ElementVisitor visitor)
    {
        visitor.Enter(this);
    }

    public RectangleF GetRectangle()
    {
        return rectangle;
    }

    public void SetRectangle(RectangleF value)
    {
        rectangle = value;
    }

    public SizeF GetSize()
    {
        return rectangle.Size;
    }

    public FontInfo GetFont()
    {
        return font;
    }

    public string GetText()
    {
        return text;
    }

    public bool IsMultiline()
    {
        return multiline;
    }

    /// <summary>
    /// Distance between baselines; zero or less lets the renderer use the font height.
    /// </summary>
    public float GetLineSpacing()
    {
        return lineSpacing;
    }
}
