using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

/// <summary>
/// Writes a bitmap as JPEG at a chosen quality.
/// </summary>
internal static class JpegEncoder
{
    /// <summary>
    /// Quality runs from 0 to 100; GDI+'s own JPEG codec is used.
    /// </summary>
    public static void Encode(Image image, Stream stream, int quality)
    {
        ImageCodecInfo codec = Array.Find(ImageCodecInfo.GetImageEncoders(), c => c.FormatID == ImageFormat.Jpeg.Guid);
        using (EncoderParameters parameters = new EncoderParameters(1))
        {
            parameters.Param[0] = new EncoderParameter(Encoder.Quality, (long)quality);
            image.Save(stream, codec, parameters);
        }
    }
}
