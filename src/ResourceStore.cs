using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// The resource dictionary shared by all pages and forms of the file: fonts, graphics state
/// entries, patterns and external objects, each under a name of its own. Written once, after the
/// pages, together with the objects it alone refers to.
/// </summary>
internal sealed class ResourceStore : FontComponent
{
    private readonly List<ShadingPattern> stateEntries = new List<ShadingPattern>();
    private readonly List<KeyValuePair<string, FontComponent>> fonts = new List<KeyValuePair<string, FontComponent>>();
    private readonly List<KeyValuePair<string, FontComponent>> objects = new List<KeyValuePair<string, FontComponent>>();
    private readonly List<KeyValuePair<string, FontComponent>> patterns = new List<KeyValuePair<string, FontComponent>>();
    private readonly Dictionary<FontMetrics2, Dictionary<int, StyledFontBase>> fontsByFace = new Dictionary<FontMetrics2, Dictionary<int, StyledFontBase>>();

    internal ResourceStore(DocumentContext3 context) : base(context)
    {
    }

    /// <summary>
    /// Adds a graphics state entry under a new name.
    /// </summary>
    internal ShadingPattern CreateStateEntry()
    {
        ShadingPattern entry = new ShadingPattern(stateEntries.Count + 1);
        stateEntries.Add(entry);
        return entry;
    }

    /// <summary>
    /// Adds a font and returns its resource name.
    /// </summary>
    internal string AddFont(FontComponent font)
    {
        return Add(fonts, "/F", font);
    }

    /// <summary>
    /// The embedded TrueType font for a text font, made on first use: one per face, style and
    /// flags. A whole font (for form fields, whose text may change) is embedded without subsetting.
    /// </summary>
    internal StyledFontBase GetFont(FontInfo info, bool wholeFont, RenderFlags flags)
    {
        if (wholeFont)
            flags |= RenderFlags.Outlined;
        Dictionary<int, StyledFontBase> variants;
        if (!fontsByFace.TryGetValue(info.GetMetrics(), out variants))
        {
            variants = new Dictionary<int, StyledFontBase>();
            fontsByFace.Add(info.GetMetrics(), variants);
        }
        int key = ((int)info.GetStyle() << 16) | (int)flags;
        StyledFontBase font;
        if (!variants.TryGetValue(key, out font))
        {
            font = StyledFontBase.Create(GetDocumentContext(), info.GetStyle(), info.GetMetrics(), TextRenderState.TRETYPE, flags);
            variants.Add(key, font);
        }
        return font;
    }

    /// <summary>
    /// An image object for encoded image bytes, cropped to the source rectangle when one is given,
    /// and smoothed when scaled if the mode asks for it.
    /// </summary>
    internal NamedPdfImage AddImage(byte[] data, ImageData source, ImageInterpolation interpolation)
    {
        PdfImage image;
        using (System.IO.MemoryStream stream = new System.IO.MemoryStream(data))
        using (System.Drawing.Image decoded = System.Drawing.Image.FromStream(stream))
        {
            System.Drawing.RectangleF area = ImageData.IsNullOrEmpty(source)
                ? new System.Drawing.RectangleF(0f, 0f, decoded.Width, decoded.Height)
                : source.ToRectangleF();
            int width = System.Math.Max(1, (int)System.Math.Round(area.Width));
            int height = System.Math.Max(1, (int)System.Math.Round(area.Height));
            using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb))
            {
                using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap))
                {
                    graphics.DrawImage(decoded, new System.Drawing.RectangleF(0f, 0f, width, height), area, System.Drawing.GraphicsUnit.Pixel);
                }
                image = PdfImage.Create(GetDocumentContext(), bitmap);
            }
        }
        image.SetInterpolate(interpolation == ImageInterpolation.Smooth);
        return new NamedPdfImage(image, AddObject(image));
    }

    /// <summary>
    /// Adds an image or form and returns its resource name.
    /// </summary>
    internal string AddObject(FontComponent item)
    {
        return Add(objects, "/Im", item);
    }

    /// <summary>
    /// Adds a pattern and returns its resource name.
    /// </summary>
    internal string AddPattern(FontComponent pattern)
    {
        return Add(patterns, "/P", pattern);
    }

    private static string Add(List<KeyValuePair<string, FontComponent>> list, string prefix, FontComponent item)
    {
        foreach (KeyValuePair<string, FontComponent> pair in list)
        {
            if (ReferenceEquals(pair.Value, item))
                return pair.Key;
        }
        string name = prefix + (list.Count + 1).ToString(CultureInfo.InvariantCulture);
        list.Add(new KeyValuePair<string, FontComponent>(name, item));
        return name;
    }

    /// <summary>
    /// Writes the key with a reference to this dictionary.
    /// </summary>
    internal void WriteReference(NumberFormatter writer, string key)
    {
        writer.WriteEntry(key, GetReference());
    }

    public override void WriteTo(ContentWriter writer)
    {
        writer.BeginObject(this);
        writer.BeginDictionary();
        writer.WriteEntry("/ProcSet", "[/PDF /Text /ImageB /ImageC /ImageI]");
        WriteGroup(writer, "/Font", fonts);
        WriteGroup(writer, "/XObject", objects);
        WriteGroup(writer, "/Pattern", patterns);
        if (stateEntries.Count > 0)
        {
            writer.WriteToken("/ExtGState");
            writer.BeginDictionary();
            foreach (ShadingPattern entry in stateEntries)
                entry.WriteTo(writer);
            writer.EndDictionary();
        }
        writer.EndDictionary();
        writer.EndObject();
        WriteItems(writer, fonts);
        WriteItems(writer, objects);
        WriteItems(writer, patterns);
    }

    private static void WriteGroup(ContentWriter writer, string key, List<KeyValuePair<string, FontComponent>> list)
    {
        if (list.Count == 0)
            return;
        writer.WriteToken(key);
        writer.BeginDictionary();
        foreach (KeyValuePair<string, FontComponent> pair in list)
            writer.WriteEntry(pair.Key, pair.Value.GetReference());
        writer.EndDictionary();
    }

    private static void WriteItems(ContentWriter writer, List<KeyValuePair<string, FontComponent>> list)
    {
        foreach (KeyValuePair<string, FontComponent> pair in list)
            pair.Value.WriteTo(writer);
    }
}
