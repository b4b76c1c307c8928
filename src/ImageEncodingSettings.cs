using System.Drawing.Imaging;

/// <summary>
/// Encoder lookup for images embedded in the PDF file: the JPEG codec and its quality parameter.
/// </summary>
internal sealed class ImageEncodingSettings
{
    private readonly ImageCodecInfo jpegCodec;

    internal ImageEncodingSettings()
    {
        foreach (ImageCodecInfo codec in ImageCodecInfo.GetImageEncoders())
        {
            if (codec.FormatID == ImageFormat.Jpeg.Guid)
            {
                jpegCodec = codec;
                break;
            }
        }
    }

    internal ImageCodecInfo GetJpegCodec()
    {
        return jpegCodec;
    }

    /// <summary>
    /// Encoder parameters giving the JPEG quality, 0 to 100.
    /// </summary>
    internal EncoderParameters GetJpegParameters(int quality)
    {
        EncoderParameters parameters = new EncoderParameters(1);
        parameters.Param[0] = new EncoderParameter(Encoder.Quality, (long)quality);
        return parameters;
    }
}
