using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Text;

/// <summary>
/// The rich-text markup of an image placed on the page: a shape at the location, of the size, that
/// holds the picture's bytes in hex. PNG, JPEG and EMF bytes are kept as they are; other formats are
/// turned into PNG. A source area crops the picture so that the area fills the size.
/// </summary>
internal sealed class ImageMarkup
{
    private readonly PointF location;
    private readonly SizeF size;
    private readonly byte[] data;
    private readonly ImageData image;

    public ImageMarkup(PointF location, SizeF size, byte[] data, ImageData image)
    {
        this.location = location;
        this.size = size;
        this.data = data;
        this.image = image;
    }

    private static int Twips(float points)
    {
        return (int)Math.Round(points * 20f);
    }

    /// <summary>The markup, or an empty string when there are no bytes.</summary>
    public override string ToString()
    {
        if (data == null || data.Length == 0)
        {
            return string.Empty;
        }
        string blip;
        byte[] bytes = data;
        int width;
        int height;
        using (Image picture = Image.FromStream(new MemoryStream(data)))
        {
            width = picture.Width;
            height = picture.Height;
            if (picture.RawFormat.Equals(ImageFormat.Png))
            {
                blip = "\\pngblip";
            }
            else if (picture.RawFormat.Equals(ImageFormat.Jpeg))
            {
                blip = "\\jpegblip";
            }
            else if (picture.RawFormat.Equals(ImageFormat.Emf))
            {
                blip = "\\emfblip";
            }
            else
            {
                blip = "\\pngblip";
                using (MemoryStream png = new MemoryStream())
                {
                    picture.Save(png, ImageFormat.Png);
                    bytes = png.ToArray();
                }
            }
        }
        RectangleF source = ImageData.IsNullOrEmpty(image)
            ? new RectangleF(0f, 0f, width, height)
            : image.ToRectangleF();
        // Points per picture unit, so that the source area comes out at the size.
        float scaleX = size.Width / source.Width;
        float scaleY = size.Height / source.Height;
        StringBuilder result = new StringBuilder();
        result.AppendFormat(CultureInfo.InvariantCulture,
            "{{\\shp{{\\*\\shpinst\\shpleft{0}\\shptop{1}\\shpright{2}\\shpbottom{3}\\shpbxpage\\shpbypage\\shpwr3\\shpz0",
            Twips(location.X), Twips(location.Y), Twips(location.X + size.Width), Twips(location.Y + size.Height));
        result.Append("{\\sp{\\sn pib}{\\sv {\\pict").Append(blip);
        result.AppendFormat(CultureInfo.InvariantCulture,
            "\\picw{0}\\pich{1}\\picwgoal{2}\\pichgoal{3}\\piccropl{4}\\piccropt{5}\\piccropr{6}\\piccropb{7}",
            width, height, Twips(width * scaleX), Twips(height * scaleY),
            Twips(source.X * scaleX), Twips(source.Y * scaleY),
            Twips((width - source.Right) * scaleX), Twips((height - source.Bottom) * scaleY));
        result.AppendLine();
        foreach (byte value in bytes)
        {
            result.Append(value.ToString("x2", CultureInfo.InvariantCulture));
        }
        result.Append("}}}}}");
        return result.ToString();
    }
}
