using System.Drawing;

/// <summary>
/// A tiling pattern for a brush that is not a plain colour: one cell covering the page, painted
/// with the brush drawn into an image at two pixels per point. The image's first row is the top
/// of the page, which is where the unit square puts it in the pattern's y-up space.
/// </summary>
internal sealed class RasterBrushPattern : ContentStreamBuilder
{
    private const float PixelsPerPoint = 2f;

    private readonly SizeF size;
    private readonly PdfImage image;
    private readonly string name;

    internal RasterBrushPattern(DocumentContext3 context, FontSource2 source, SizeF pageSize) : base(context)
    {
        size = pageSize;
        int width = System.Math.Max(1, (int)System.Math.Ceiling(pageSize.Width * PixelsPerPoint));
        int height = System.Math.Max(1, (int)System.Math.Ceiling(pageSize.Height * PixelsPerPoint));
        using (Bitmap bitmap = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb))
        {
            using (Graphics graphics = Graphics.FromImage(bitmap))
            using (Brush brush = BrushCloner.CreateBrush(source, true))
            {
                graphics.ScaleTransform(PixelsPerPoint, PixelsPerPoint);
                if (brush != null)
                    graphics.FillRectangle(brush, 0f, 0f, pageSize.Width, pageSize.Height);
            }
            image = PdfImage.Create(context, bitmap);
        }
        WriteLine(NumberFormatter.FormatNumber(size.Width) + " 0 0 " + NumberFormatter.FormatNumber(size.Height) + " 0 0 cm");
        WriteLine("/Im Do");
        name = context.GetResources().AddPattern(this);
    }

    /// <summary>
    /// The resource name.
    /// </summary>
    internal string GetResourceName()
    {
        return name;
    }

    internal override void WriteParameters(ContentWriter writer)
    {
        string width = NumberFormatter.FormatNumber(size.Width);
        string height = NumberFormatter.FormatNumber(size.Height);
        writer.WriteEntry("/Type", "/Pattern", false);
        writer.WriteIntEntry("/PatternType", 1);
        writer.WriteIntEntry("/PaintType", 1);
        writer.WriteIntEntry("/TilingType", 1);
        writer.WriteEntry("/BBox", "[0 0 " + width + " " + height + "]");
        writer.WriteEntry("/XStep", width);
        writer.WriteEntry("/YStep", height);
        writer.WriteEntry("/Resources", "<< /XObject << /Im " + image.GetReference() + " >> >>");
    }

    public override void WriteTo(ContentWriter writer)
    {
        base.WriteTo(writer);
        image.WriteTo(writer);
    }
}
