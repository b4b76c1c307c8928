using System;
using System.Drawing;
using System.Drawing.Imaging;
using Aspose.Xps;

/// <summary>
/// Writes rendered pages as raster files, one file per page, in the format of the save options.
/// </summary>
internal static class ImageWriter
{
    /// <summary>
    /// Each page becomes a bitmap of its size in points at options.Resolution dots per inch, drawn
    /// with the options' smoothing, text and interpolation modes on white. PageNumbers, when set,
    /// keeps only the pages whose id (their 1-based number in the package) it lists. Files are
    /// named by OutputNamer from directory, name and extension.
    /// </summary>
    public static void SaveImageFromDump(BoxSize[] pages, string directory, string name, string extension, ImageSaveOptions options)
    {
        OutputNamer namer = new OutputNamer(System.IO.Path.Combine(directory, name + extension));
        ImageFormat format = GetImageFormat(options);
        foreach (BoxSize page in pages)
        {
            if (options.PageNumbers != null && Array.IndexOf(options.PageNumbers, page.GetId()) < 0)
            {
                continue;
            }
            using (Bitmap bitmap = RenderPage(page, options))
            {
                bitmap.Save(namer.NextFileName(options.GetNativeFormat()), format);
            }
        }
    }

    internal static Bitmap RenderPage(BoxSize page, ImageSaveOptions options)
    {
        float resolution = options.Resolution;
        int width = Math.Max(1, (int)Math.Round(page.GetWidth() * resolution / 72d));
        int height = Math.Max(1, (int)Math.Round(page.GetHeight() * resolution / 72d));
        Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
        bitmap.SetResolution(resolution, resolution);
        using (Graphics graphics = Graphics.FromImage(bitmap))
        {
            graphics.SmoothingMode = options.SmoothingMode;
            graphics.TextRenderingHint = options.TextRenderingHint;
            graphics.InterpolationMode = options.InterpolationMode;
            graphics.Clear(Color.White);
            new ElementRenderer().Render(page, graphics);
        }
        return bitmap;
    }

    private static ImageFormat GetImageFormat(ImageSaveOptions options)
    {
        switch (options.GetFormat())
        {
            case ExportFormat.Jpeg:
                return ImageFormat.Jpeg;
            case ExportFormat.Bmp:
                return ImageFormat.Bmp;
            case ExportFormat.Tiff:
                return ImageFormat.Tiff;
            case ExportFormat.Png:
                return ImageFormat.Png;
            default:
                // GetMimeType throws for any format that is not a raster one.
                throw new ArgumentException(options.GetMimeType());
        }
    }
}
