using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

/// <summary>
/// A GDI+ bitmap to draw on or to re-encode, together with the format its bytes came in.
/// A decoded bitmap keeps the stream it was read from open until the canvas is disposed,
/// because GDI+ reads the pixels lazily from it.
/// </summary>
internal sealed class BitmapCanvas : IDisposable
{
    private Bitmap bitmap;
    private MemoryStream source;
    private readonly ImageFormat2 format;

    /// <summary>
    /// A blank 32-bit ARGB canvas; it counts as PNG, the format that keeps its alpha.
    /// </summary>
    public BitmapCanvas(int width, int height)
    {
        bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
        format = ImageFormat2.Png;
    }

    /// <summary>
    /// Decodes encoded image bytes, keeping their pixel format.
    /// </summary>
    public BitmapCanvas(byte[] data)
    {
        format = ImageInspector.DetectFormat(data);
        source = new MemoryStream(data);
        bitmap = new Bitmap(source);
    }

    /// <summary>
    /// Decodes the brush's image. With keepPixelFormat false the pixels are copied into a 32-bit
    /// ARGB bitmap, so the result can be drawn on whatever format the image came in.
    /// </summary>
    public BitmapCanvas(ImageBrush brush, bool keepPixelFormat) : this(brush.GetImageData())
    {
        if (!keepPixelFormat && bitmap.PixelFormat != PixelFormat.Format32bppArgb)
        {
            Bitmap copy = new Bitmap(bitmap.Width, bitmap.Height, PixelFormat.Format32bppArgb);
            copy.SetResolution(bitmap.HorizontalResolution, bitmap.VerticalResolution);
            using (Graphics graphics = Graphics.FromImage(copy))
            {
                graphics.DrawImage(bitmap, 0, 0, bitmap.Width, bitmap.Height);
            }
            ReleaseBitmap();
            bitmap = copy;
        }
    }

    public Bitmap GetBitmap()
    {
        return bitmap;
    }

    /// <summary>The format of the bytes the canvas was decoded from.</summary>
    public ImageFormat2 GetFormat()
    {
        return format;
    }

    public int GetWidth()
    {
        return bitmap.Width;
    }

    public int GetHeight()
    {
        return bitmap.Height;
    }

    /// <summary>
    /// Encodes the pixels in the given format; formats GDI+ cannot write fall back to PNG.
    /// </summary>
    public void Save(Stream stream, ImageFormat2 target)
    {
        bitmap.Save(stream, ToGdiFormat(target));
    }

    /// <summary>
    /// The format given by its ImageFormat2 number.
    /// </summary>
    public void SaveWithFormatCode(Stream stream, int target)
    {
        Save(stream, (ImageFormat2)target);
    }

    /// <summary>
    /// Scans the alpha of the pixels; see AlphaScan.Scan for the two flags.
    /// </summary>
    public AlphaScan ScanAlpha(bool stopAtFirst, bool skipFullyTransparent)
    {
        return AlphaScan.Scan(bitmap, stopAtFirst, skipFullyTransparent);
    }

    private static ImageFormat ToGdiFormat(ImageFormat2 target)
    {
        switch (target)
        {
            case ImageFormat2.Bmp:
                return ImageFormat.Bmp;
            case ImageFormat2.Jpeg:
                return ImageFormat.Jpeg;
            case ImageFormat2.Gif:
                return ImageFormat.Gif;
            case ImageFormat2.Tiff:
                return ImageFormat.Tiff;
            default:
                return ImageFormat.Png;
        }
    }

    private void ReleaseBitmap()
    {
        if (bitmap != null)
        {
            bitmap.Dispose();
            bitmap = null;
        }
        if (source != null)
        {
            source.Dispose();
            source = null;
        }
    }

    public void Dispose()
    {
        ReleaseBitmap();
    }
}
