using System;
using System.Drawing;

/// <summary>
/// A text field widget: a positioned shape whose rectangle is its location and size, with its font,
/// text (the shape's text) and line layout, and the state the scene document keeps for it.
/// </summary>
[Serializable]
internal sealed class ResourceEntry4 : PositionedShape
{
    private SizeF size;
    private FontInfo font;
    private readonly bool multiline;
    private readonly float lineSpacing;
    private bool enabled;
    private int index;
    private Color2 color = Color2.Black;
    private float scale;

    public ResourceEntry4(RectangleF rectangle, FontInfo font, string text, bool multiline, float lineSpacing)
    {
        SetRectangle(rectangle);
        this.font = font;
        Text(text);
        this.multiline = multiline;
        this.lineSpacing = lineSpacing;
    }

    /// <summary>
    /// An empty field at the origin, filled in by the scene reader.
    /// </summary>
    public ResourceEntry4()
    {
    }

    public override void Render(ElementVisitor visitor)
    {
        visitor.Enter(this);
    }

    public RectangleF GetRectangle()
    {
        return new RectangleF(Location(), size);
    }

    public void SetRectangle(RectangleF value)
    {
        Location(value.Location);
        size = value.Size;
    }

    public override RectangleF GetBounds()
    {
        return GetRectangle();
    }

    public SizeF GetSize()
    {
        return size;
    }

    public void SetSize(SizeF value)
    {
        size = value;
    }

    public FontInfo GetFont()
    {
        return font;
    }

    public void SetFont(FontInfo value)
    {
        font = value;
    }

    public string GetText()
    {
        return Text();
    }

    public bool IsEnabled()
    {
        return enabled;
    }

    public void SetEnabled(bool value)
    {
        enabled = value;
    }

    public int GetIndex()
    {
        return index;
    }

    public void SetIndex(int value)
    {
        index = value;
    }

    public Color2 GetColor()
    {
        return color;
    }

    public void SetColor(Color2 value)
    {
        color = value;
    }

    public float GetScale()
    {
        return scale;
    }

    public void SetScale(float value)
    {
        scale = value;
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
