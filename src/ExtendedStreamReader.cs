using System.IO;

/// <summary>
/// Reads the records of an enhanced metafile; they store colours the same way as the older
/// metafile records, but their fields are 32 bits wide where those are 16.
/// </summary>
internal sealed class ExtendedStreamReader : BrushStreamReader
{
    public ExtendedStreamReader(Stream input) : base(input)
    {
    }
}
