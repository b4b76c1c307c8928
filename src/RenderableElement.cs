using System.Drawing;
using System.Globalization;
using Aspose.Xps;

/// <summary>
/// An interactive form field with its widget annotation on a page. The field dictionary gives the
/// annotation type, the rectangle in page space (the scene's y axis points down, the page's up),
/// the field name, type and flags; the kind of field writes its own entries and the appearance
/// streams that follow the dictionary.
/// </summary>
internal abstract class RenderableElement : FontComponent
{
    protected readonly ParentContext owner;
    private RectangleF bounds;
    private readonly string displayName;

    protected RenderableElement(ParentContext owner, ArcOperation field) : this(owner, field.GetRectangle(), null)
    {
    }

    protected RenderableElement(ParentContext owner, CheckBoxData field) : this(owner, field.GetRectangle(), field.GetName())
    {
    }

    protected RenderableElement(ParentContext owner, ResourceEntry4 field) : this(owner, field.GetRectangle(), null)
    {
    }

    private RenderableElement(ParentContext owner, RectangleF bounds, string name) : base(owner.GetContext())
    {
        this.owner = owner;
        this.bounds = bounds;
        // A field without a name of its own is named after its object number, which is unique.
        displayName = string.IsNullOrEmpty(name) ? "Field" + GetObjectNumber().ToString(CultureInfo.InvariantCulture) : name;
    }

    internal ParentContext GetOwner()
    {
        return owner;
    }

    internal string GetDisplayName()
    {
        return displayName;
    }

    protected RectangleF GetBounds()
    {
        return bounds;
    }

    protected void SetBounds(RectangleF value)
    {
        bounds = value;
    }

    /// <summary>
    /// The kind of field.
    /// </summary>
    protected abstract LevelKind GetContentType();

    /// <summary>
    /// The field flags; a plain field sets none.
    /// </summary>
    protected virtual int GetHiddenFlag()
    {
        return 0;
    }

    protected abstract void WriteBody(ContentWriter writer);

    protected abstract void WriteFooter(ContentWriter writer);

    public override void WriteTo(ContentWriter writer)
    {
        writer.BeginObject(this);
        writer.BeginDictionary();
        writer.WriteEntry("/Type", "/Annot", false);
        writer.WriteEntry("/Subtype", "/Widget", false);
        RectangleF rectangle = RectangleF.FromLTRB(bounds.Left, owner.GetHeight() - bounds.Bottom, bounds.Right, owner.GetHeight() - bounds.Top);
        writer.WriteRectangleEntry("/Rect", rectangle);
        // Print flag: the field is printed with the page.
        writer.WriteIntEntry("/F", 4);
        writer.WriteEntry("/T", displayName, true);
        writer.WriteEntry("/FT", GetContentType() == LevelKind.Choice ? "/Ch" : GetContentType() == LevelKind.None ? "/Btn" : "/Tx", false);
        writer.WriteIntEntry("/Ff", GetHiddenFlag());
        WriteBody(writer);
        writer.EndDictionary();
        writer.EndObject();
        WriteFooter(writer);
    }

    /// <summary>
    /// The default appearance: the font's resource name and size, then the fill colour.
    /// </summary>
    protected string DescribeElement(FontInfo font, Color2 color)
    {
        StyledFontBase resource = SettingsProvider.GetResources().GetFont(font, true, SettingsProvider.GetSaveOptions().GetRenderFlags());
        return resource.GetName() + " " + NumberFormatter.FormatNumber(font.GetSize()) + " Tf " + NumberFormatter.FormatColor(color) + " rg";
    }

    /// <summary>
    /// Selects the font in an appearance stream and returns its embedded font.
    /// </summary>
    protected StyledFontBase WriteReference(NumberFormatter formatter, FontInfo font)
    {
        StyledFontBase resource = SettingsProvider.GetResources().GetFont(font, true, SettingsProvider.GetSaveOptions().GetRenderFlags());
        formatter.Write(resource.GetName() + " " + NumberFormatter.FormatNumber(font.GetSize()) + " Tf\n");
        return resource;
    }

    /// <summary>
    /// Strokes the border of the rectangle.
    /// </summary>
    internal static void WriteRectangle(NumberFormatter formatter, RectangleF rectangle)
    {
        formatter.Write(NumberFormatter.FormatNumber(rectangle.X) + " " + NumberFormatter.FormatNumber(rectangle.Y) + " " + NumberFormatter.FormatNumber(rectangle.Width) + " " + NumberFormatter.FormatNumber(rectangle.Height) + " re S\n");
    }

    internal static void WriteStart(NumberFormatter formatter)
    {
        formatter.Write("BT\n");
    }

    internal static void WriteEnd(NumberFormatter formatter)
    {
        formatter.Write("ET\n");
    }

    internal static void WriteColor(NumberFormatter formatter, Color2 color)
    {
        formatter.Write(NumberFormatter.FormatColor(color) + " rg\n");
    }

    /// <summary>
    /// Moves the text position to the baseline, two points in from the left.
    /// </summary>
    internal static void WriteNumber(NumberFormatter formatter, float baseline)
    {
        formatter.Write("2 " + NumberFormatter.FormatNumber(baseline) + " Td\n");
    }

    /// <summary>
    /// Moves the text position by the offsets.
    /// </summary>
    internal static void WritePair(NumberFormatter formatter, float x, float y)
    {
        formatter.Write(NumberFormatter.FormatNumber(x) + " " + NumberFormatter.FormatNumber(y) + " Td\n");
    }

    /// <summary>
    /// Shows the text in the font: as subset codes for a subset font, else as a literal string.
    /// </summary>
    internal static void WriteNamedResource(NumberFormatter formatter, string text, StyledFontBase font)
    {
        FontSubsetElement subset = font as FontSubsetElement;
        if (subset != null)
        {
            formatter.Write("<");
            subset.ScanText(text, formatter);
            formatter.Write("> Tj\n");
        }
        else
        {
            formatter.Write(NumberFormatter.EscapeString(NumberFormatter.ToBytes(text)) + " Tj\n");
        }
    }
}
