/*
 * The constructor builds the appearance stream first, so WriteBody can refer to it by reference
 * and WriteFooter can write the stream itself after the field.
 */
using System.Drawing;
using System.IO;

/// <summary>
/// Text field: writes its value, default appearance and an appearance stream that shows the text,
/// one line after another for a multiline field.
/// </summary>
internal sealed class TextFieldElement : RenderableElement
{
    private readonly FontInfo font;
    private readonly string text;
    private readonly bool multiline;
    private readonly float lineSpacing;
    private readonly Color2 color = Color2.Black;
    private readonly ImageResource appearance;

    internal TextFieldElement(ParentContext parent, ResourceEntry4 field) : base(parent, field)
    {
        font = field.GetFont();
        // A null text becomes empty, so the Replace and Split calls in BuildAppearanceStream have
        // a string to work on.
        text = field.GetText() ?? string.Empty;
        multiline = field.IsMultiline();
        lineSpacing = field.GetLineSpacing();
        appearance = new ImageResource(SettingsProvider);
        appearance.Bounds(new RectangleF(0f, 0f, GetBounds().Width, GetBounds().Height));
        appearance.ImageStream(BuildAppearanceStream());
    }

    protected override LevelKind GetContentType()
    {
        return LevelKind.FixedValue;
    }

    /// <summary>
    /// Bit 13 (4096) marks a multiline field.
    /// </summary>
    protected override int GetHiddenFlag()
    {
        // OR keeps every flag the base sets and adds only the multiline bit.
        return (multiline ? 4096 : 0) | base.GetHiddenFlag();
    }

    protected override void WriteBody(ContentWriter writer)
    {
        writer.WriteEntry("/V", text, true);
        writer.WriteEntry("/DA", DescribeElement(font, color), true);
        writer.WriteToken("/AP");
        writer.BeginDictionary();
        // The appearance dictionary holds only the normal appearance, pointing at the stream built
        // in the constructor.
        writer.WriteEntry("/N", appearance.GetReference());
        writer.EndDictionary();
    }

    protected override void WriteFooter(ContentWriter writer)
    {
        appearance.WriteTo(writer);
    }

    private MemoryStream BuildAppearanceStream()
    {
        MemoryStream stream = new MemoryStream();
        NumberFormatter formatter = new NumberFormatter(stream);
        RenderableElement.WriteRectangle(formatter, new RectangleF(0f, 0f, GetBounds().Width, GetBounds().Height));
        RenderableElement.WriteStart(formatter);
        RenderableElement.WriteColor(formatter, color);
        StyledFontBase fontResource = WriteReference(formatter, font);
        // A multiline field turns CRLF into LF and splits on LF, so "a\r\nb" gives two lines; a
        // single-line field turns CR and LF into spaces, so "a\nb" is drawn as "a b".
        string[] lines = multiline ? text.Replace("\r\n", "\n").Split('\n') : new string[] { text.Replace("\r", " ").Replace("\n", " ") };
        // A zero or negative line spacing falls back to the font size.
        float step = lineSpacing > 0f ? lineSpacing : font.GetSize();
        // The first baseline sits one font size below the top; each further line one step lower.
        RenderableElement.WriteNumber(formatter, GetBounds().Height - font.GetSize() - 1f);
        // The first line is drawn at the start position, and each later line first moves down by
        // step; with step 12, the third line sits 24 below the first baseline.
        for (int i = 0; i < lines.Length; i++)
        {
            if (i > 0)
                RenderableElement.WritePair(formatter, 0f, -step);
            RenderableElement.WriteNamedResource(formatter, lines[i], fontResource);
        }
        RenderableElement.WriteEnd(formatter);
        return stream;
    }
}
