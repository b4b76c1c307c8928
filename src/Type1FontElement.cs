using System.Drawing;
using System.Globalization;
using System.Text;

/// <summary>
/// A Type 1 font, written as a simple font with WinAnsi encoding: a width for each code from 32
/// to 255 and a font descriptor.
/// </summary>
internal sealed class Type1FontElement : StyledFontBase
{
    private const int FirstCode = 32;
    private const int LastCode = 255;

    private readonly PageStructureWriter descriptor;

    internal Type1FontElement(DocumentContext3 context, FontStyle style, FontMetrics2 metrics, TextRenderState kind) : base(context, style, metrics, kind)
    {
        // A Type 1 font is embedded whole, so its name carries no subset tag.
        SetOutlined(true);
        displayName = BuildDisplayName();
        descriptor = new PageStructureWriter(context, this);
    }

    /// <summary>
    /// Embeds the font program as its file holds it.
    /// </summary>
    public override void WriteData(System.IO.Stream stream)
    {
        FontData file = metrics.GetFontFile();
        if (file == null || !file.Exists())
            return;
        using (System.IO.Stream source = file.OpenStream())
        {
            source.CopyTo(stream);
        }
    }

    public override void WriteTo(ContentWriter writer)
    {
        writer.BeginObject(this);
        writer.BeginDictionary();
        writer.WriteEntry("/Type", "/Font", false);
        writer.WriteEntry("/Subtype", "/Type1", false);
        writer.WriteEntry("/BaseFont", "/" + displayName, false);
        writer.WriteIntEntry("/FirstChar", FirstCode);
        writer.WriteIntEntry("/LastChar", LastCode);
        writer.WriteEntry("/Widths", BuildWidths());
        writer.WriteEntry("/Encoding", "/WinAnsiEncoding", false);
        writer.WriteEntry("/FontDescriptor", descriptor.GetReference());
        writer.EndDictionary();
        writer.EndObject();
        descriptor.WriteTo(writer);
    }

    private string BuildWidths()
    {
        Encoding encoding = Encoding.GetEncoding(1252);
        StringBuilder builder = new StringBuilder("[");
        for (int code = FirstCode; code <= LastCode; code++)
        {
            char character = encoding.GetChars(new byte[] { (byte)code })[0];
            GlyphMetrics2 glyph = metrics.GetCharMap().GetGlyph(character);
            builder.Append(ToUnits(glyph.Height()).ToString(CultureInfo.InvariantCulture));
            builder.Append(code == LastCode ? ']' : ' ');
        }
        return builder.ToString();
    }
}
