using System.IO;

/// <summary>
/// Encodes a canvas for writing into a document.
/// </summary>
internal static class BitmapEncoder
{
    /// <summary>
    /// The pixels as PNG bytes, a format a package can carry that keeps the alpha channel.
    /// </summary>
    internal static byte[] Encode(BitmapCanvas canvas)
    {
        using (MemoryStream stream = new MemoryStream())
        {
            canvas.Save(stream, ImageFormat2.Png);
            return stream.ToArray();
        }
    }
}
