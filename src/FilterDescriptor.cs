using System.IO;

/// <summary>
/// A stream filter of the PDF file: wraps the stream that encodes the data, and writes the filter
/// entries of the stream dictionary.
/// </summary>
internal abstract class FilterDescriptor
{
    internal abstract Stream Wrap(Stream stream);

    internal abstract void WriteOptions(ContentWriter writer);

    /// <summary>
    /// Encodes the data through the filter's stream.
    /// </summary>
    internal byte[] Encode(byte[] data, int offset, int count)
    {
        MemoryStream result = new MemoryStream();
        using (Stream stream = Wrap(result))
        {
            stream.Write(data, offset, count);
        }
        return result.ToArray();
    }
}
