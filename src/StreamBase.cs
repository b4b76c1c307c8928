using System.IO;

/// <summary>
/// A stream whose seek origin is given as a number: 0 from the start, 1 from the current position,
/// 2 from the end (the values of SeekOrigin), so it can be used wherever a Stream is expected.
/// </summary>
internal abstract class StreamBase : Stream
{
    public abstract long Seek(long offset, int origin);

    public sealed override long Seek(long offset, SeekOrigin origin)
    {
        return Seek(offset, (int)origin);
    }
}
