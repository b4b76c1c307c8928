using System.IO;

/// <summary>
/// One part of a package: its name, content type, bytes and relationships. The bytes live in a
/// seekable memory stream of their own.
/// </summary>
internal sealed class TicketOptions
{
    private readonly string name;
    private readonly string contentType;
    private readonly MemoryStream stream;
    private readonly PartRelationships relationships = new PartRelationships();

    internal TicketOptions(string name, string contentType) : this(name, contentType, new MemoryStream())
    {
    }

    internal TicketOptions(string name, string contentType, MemoryStream stream)
    {
        this.name = name;
        this.contentType = contentType;
        this.stream = stream;
    }

    /// <summary>
    /// The part name, with a leading slash.
    /// </summary>
    internal string GetName()
    {
        return name;
    }

    internal string GetContentType()
    {
        return contentType;
    }

    /// <summary>
    /// The part's bytes, for reading and writing.
    /// </summary>
    internal Stream GetStream()
    {
        return stream;
    }

    /// <summary>
    /// The relationships whose source is this part.
    /// </summary>
    internal PartRelationships GetRelationships()
    {
        return relationships;
    }
}
