using System.IO;

internal sealed class CompressionFilter : FilterDescriptor
{
    /// <summary>
    /// Wraps the stream.
    /// </summary>
    /// <param name="backStream">The base stream.</param>
    /// <returns></returns>
    internal override Stream WrapStream(Stream backStream)
    {
        // Writes pass through RunLengthStream before reaching the base stream.
        return new RunLengthStream(backStream);
    }

    /// <summary>
    /// Writes the header options.
    /// </summary>
    /// <param name="resultDoc">The result document.</param>
    internal override void WriteHeader(ContentWriter resultDoc)
    {
        // The header names "rc4" as the encryption option even though WrapStream applies
        // RunLengthStream.
        resultDoc.nmz("encryption", "rc4");
    }
}
