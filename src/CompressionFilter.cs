using System.IO;

internal sealed class CompressionFilter : FilterDescriptor
{
    /// <summary>
    /// Wraps the stream.
    /// </summary>
    /// <param name="backStream">The base stream.</param>
    /// <returns></returns>
    internal override Stream Wrap(Stream backStream)
    {
        // Writes pass through RunLengthStream before reaching the base stream.
        return new RunLengthStream(backStream);
    }

    /// <summary>
    /// Writes the header options.
    /// </summary>
    /// <param name="resultDoc">The result document.</param>
    internal override void WriteOptions(ContentWriter resultDoc)
    {
        resultDoc.WriteEntry("/Filter", "/RunLengthDecode");
    }
}
