/// <summary>
/// Walks the bytes of a charstring one token at a time. The position starts before the first
/// byte; readers of multi-byte tokens leave it on the token's last byte.
/// </summary>
internal abstract class Node
{
    protected GlyphRange djs;
    protected int djt;

    protected Node(GlyphRange data)
    {
        djs = data;
        djt = -1;
    }

    /// <summary>
    /// Steps to the next byte; false once the end of the charstring is passed.
    /// </summary>
    public bool MoveNext()
    {
        djt++;
        return djt < djs.GetLength();
    }
}
