using System.IO;

/// <summary>
/// Where the bytes of a font file come from: a file on disk or data held in memory. Each
/// OpenStream call gives a new stream positioned at the start, which the caller disposes.
/// </summary>
internal abstract class FontData
{
    public abstract Stream OpenStream();

    public abstract bool Exists();

    /// <summary>
    /// Whether the reader closes the stream OpenStream gave once it is read. Every stream these
    /// sources open is new and owned by the caller, so the answer is yes.
    /// </summary>
    public virtual bool ShouldClose()
    {
        return true;
    }
}
