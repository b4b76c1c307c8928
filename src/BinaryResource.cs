using System.Text;

/// <summary>
/// A loaded resource whose bytes are already in memory, e.g. read from a file or a data URI.
/// </summary>
internal sealed class BinaryResource : LoadResult
{
    private readonly byte[] content;
    private readonly Encoding encoding;
    private readonly string contentType;

    public BinaryResource(byte[] content, Encoding encoding, string contentType)
    {
        this.content = content;
        this.encoding = encoding;
        this.contentType = contentType;
    }

    public override byte[] Content
    {
        get { return content; }
    }

    public override string ContentType
    {
        get { return contentType; }
    }

    public override Encoding Encoding
    {
        get { return encoding; }
    }
}
