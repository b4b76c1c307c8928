/// <summary>
/// An element handler that also takes the binary entries stored in a scene document, read in a
/// pass of their own before the markup.
/// </summary>
internal abstract class CommandSink : ElementHandler
{
    /// <summary>
    /// The bytes of the binary entry with the given index.
    /// </summary>
    public abstract void AddBinaryEntry(int index, byte[] data);
}
