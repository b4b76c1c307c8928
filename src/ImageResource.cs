/*
 * Image resource that writes its dictionary in WriteParameters and its image bytes in WriteTo,
 * before the base write. The dictionary holds fixed entries, an integer 1, the bounds, the matrix
 * only when one is set, and a reference from SettingsProvider.GetResources(). Bounds stays
 * RectangleF.Empty unless set.
 */
using System.Drawing;
using System.IO;

internal sealed class ImageResource : KindedBase
{
    private RectangleF bounds = RectangleF.Empty;

    private MemoryStream imageStream;

    private AffineMatrix2 brushSettings;

    public ImageResource(DocumentContext3 cacheService) : base(cacheService)
    {
    }

    internal override void WriteParameters(ContentWriter writer)
    {
        base.WriteParameters(writer);
        writer.WriteEntry(StringTable.Lookup(-823297371), StringTable.Lookup(-823310806));
        writer.WriteEntry(StringTable.Lookup(-823297955), StringTable.Lookup(-823310629));
        writer.WriteIntEntry(StringTable.Lookup(-823310641), 1);
        writer.WriteRectangleEntry(StringTable.Lookup(-823310593), bounds);
        if (brushSettings != null)
        {
            writer.WriteMatrixEntry(StringTable.Lookup(-823310605), brushSettings);
        }
        SettingsProvider.GetResources().WriteReference(writer, StringTable.Lookup(-823310623));
    }

    public override void WriteTo(ContentWriter saver)
    {
        // GetBuffer can return an array longer than the data, so only Length bytes are written.
        // ImageStream must be set first, or this throws NullReferenceException.
        byte[] buffer = imageStream.GetBuffer();
        Write(buffer, 0, (int)imageStream.Length);
        base.WriteTo(saver);
    }

    internal RectangleF Bounds()
    {
        return bounds;
    }

    internal void Bounds(RectangleF a)
    {
        bounds = a;
    }

    internal AffineMatrix2 BrushSettings()
    {
        return brushSettings;
    }

    internal void BrushSettings(AffineMatrix2 a)
    {
        brushSettings = a;
    }

    internal MemoryStream ImageStream()
    {
        return imageStream;
    }

    internal void ImageStream(MemoryStream a)
    {
        imageStream = a;
    }
}
