/*
 * Keeps PNG or JPEG bytes unchanged and re-encodes other image data through a BitmapCanvas with a
 * caller-supplied format code. Any failure while decoding or encoding yields ImageStreamHelper's
 * empty byte array.
 */
using System.IO;

/// <summary>
/// Re-encodes image data whose format is not kept as it is.
/// </summary>
internal static class StreamDecoder
{
    internal static byte[] DecodeIfNeeded(byte[] data, int format)
    {
        // When PNG or JPEG is detected, the same array object is returned, not a copy.
        if (IsNativeFormat(data))
            return data;
        try
        {
            using (BitmapCanvas canvas = new BitmapCanvas(data))
            {
                return Encode(canvas, format);
            }
        }
        catch
        {
            return ImageStreamHelper.EmptyBytes();
        }
    }

    private static byte[] Encode(BitmapCanvas canvas, int format)
    {
        MemoryStream stream = new MemoryStream();
        // If the decoded canvas reports PNG or JPEG even though detection did not, it is saved in
        // that format and the format code is not used.
        switch (canvas.GetFormat())
        {
            case ImageFormat2.Png:
            case ImageFormat2.Jpeg:
                canvas.Save(stream, canvas.GetFormat());
                break;
            default:
                canvas.SaveWithFormatCode(stream, format);
                break;
        }
        return ImageStreamHelper.ReadAllBytes(stream);
    }

    private static bool IsNativeFormat(byte[] data)
    {
        switch (ImageInspector.DetectFormat(data))
        {
            case ImageFormat2.Png:
            case ImageFormat2.Jpeg:
                return true;
            default:
                return false;
        }
    }
}
