/// <summary>
/// Walks the bytes of a charstring one token at a time. The position starts before the first
/// byte; readers of multi-byte tokens leave it on the token's last byte.
/// </summary>
internal abstract class Node
{
    protected GlyphRange charString;
    protected int position;

    protected Node(GlyphRange data)
    {
        charString = data;
        position = -1;
    }

    /// <summary>
    /// Steps to the next byte; false once the end of the charstring is passed.
    /// </summary>
    public bool MoveNext()
    {
        position++;
        return position < charString.GetLength();
    }
}
