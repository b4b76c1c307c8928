using System.IO;

/// <summary>
/// What the block writers of one package share: the output they all write to and the object ids
/// handed out so far.
/// </summary>
internal sealed class PackageContext
{
    private readonly ChunkStreamWriter output;
    private short lastObjectId;

    public PackageContext(Stream stream)
    {
        output = new ChunkStreamWriter(stream);
    }

    public ChunkStreamWriter Output()
    {
        return output;
    }

    /// <summary>
    /// Ids start at 1 and go up by one per call.
    /// </summary>
    public short NextObjectId()
    {
        return ++lastObjectId;
    }
}
