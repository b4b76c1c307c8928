using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Aspose.Rendering.Pdf;

/// <summary>
/// An image external object. The image compression option decides the encoding: JPEG at the
/// option's quality (DCTDecode), or the RGB samples Flate-compressed; the alpha channel, when the
/// image has one, goes into a soft mask image of its own.
/// </summary>
internal sealed class PdfImage : ContentStreamBuilder
{
    private readonly int width;
    private readonly int height;
    private readonly bool isJpeg;
    private readonly bool isMask;
    private readonly PdfImage softMask;
    private bool interpolate;

    private PdfImage(DocumentContext3 context, int width, int height, bool isJpeg, bool isMask, PdfImage softMask) : base(context)
    {
        this.width = width;
        this.height = height;
        this.isJpeg = isJpeg;
        this.isMask = isMask;
        this.softMask = softMask;
    }

    /// <summary>
    /// Creates the image object (and its soft mask) from a decoded bitmap.
    /// </summary>
    internal static PdfImage Create(DocumentContext3 context, Bitmap bitmap)
    {
        NativeSaveOptions options = context.GetSaveOptions();
        int width = bitmap.Width;
        int height = bitmap.Height;
        byte[] rgb = new byte[width * height * 3];
        byte[] alpha = new byte[width * height];
        bool hasAlpha = false;
        for (int y = 0; y < height; y++)
        {
            for (int x = 0; x < width; x++)
            {
                Color color = bitmap.GetPixel(x, y);
                int index = y * width + x;
                rgb[index * 3] = color.R;
                rgb[index * 3 + 1] = color.G;
                rgb[index * 3 + 2] = color.B;
                alpha[index] = color.A;
                hasAlpha |= color.A != 255;
            }
        }
        PdfImage mask = null;
        if (hasAlpha)
        {
            mask = new PdfImage(context, width, height, false, true, null);
            mask.Write(alpha, 0, alpha.Length);
        }
        bool jpeg = options.GetImageCompression() == PdfImageCompressionCore.Jpeg && options.GetImageEncoding() != null && options.GetImageEncoding().GetJpegCodec() != null;
        PdfImage image = new PdfImage(context, width, height, jpeg, false, mask);
        if (jpeg)
        {
            using (Bitmap opaque = new Bitmap(width, height, PixelFormat.Format24bppRgb))
            using (MemoryStream encoded = new MemoryStream())
            {
                using (Graphics graphics = Graphics.FromImage(opaque))
                {
                    graphics.Clear(Color.White);
                    graphics.DrawImage(bitmap, 0, 0, width, height);
                }
                ImageEncodingSettings settings = options.GetImageEncoding();
                opaque.Save(encoded, settings.GetJpegCodec(), settings.GetJpegParameters(options.GetJpegQuality()));
                byte[] bytes = encoded.ToArray();
                image.Write(bytes, 0, bytes.Length);
            }
        }
        else
        {
            image.Write(rgb, 0, rgb.Length);
        }
        return image;
    }

    /// <summary>
    /// Asks readers to smooth the image when they scale it.
    /// </summary>
    internal void SetInterpolate(bool value)
    {
        interpolate = value;
    }

    /// <summary>
    /// JPEG data passes through under DCTDecode; samples are always Flate-compressed, whatever the
    /// text compression.
    /// </summary>
    internal override FilterDescriptor CreateFilter()
    {
        if (isJpeg)
            return new EncodedDataFilter("/DCTDecode");
        return new CompressionOptions();
    }

    internal override void WriteParameters(ContentWriter writer)
    {
        writer.WriteEntry("/Type", "/XObject", false);
        writer.WriteEntry("/Subtype", "/Image", false);
        writer.WriteIntEntry("/Width", width);
        writer.WriteIntEntry("/Height", height);
        writer.WriteEntry("/ColorSpace", isMask ? "/DeviceGray" : "/DeviceRGB", false);
        writer.WriteIntEntry("/BitsPerComponent", 8);
        if (softMask != null)
            writer.WriteEntry("/SMask", softMask.GetReference());
        if (interpolate)
            writer.WriteBoolEntry("/Interpolate", true);
    }

    public override void WriteTo(ContentWriter writer)
    {
        base.WriteTo(writer);
        if (softMask != null)
            softMask.WriteTo(writer);
    }
}
