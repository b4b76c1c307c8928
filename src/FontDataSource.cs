using System.Collections.Generic;

/// <summary>
/// One entry of an sfnt table directory: the table's tag, checksum, offset in the font and length.
/// </summary>
internal sealed class FontDataSource
{
    /// <summary>
    /// Orders entries by tag, as the directory of a font file must be.
    /// </summary>
    public static readonly IComparer<FontDataSource> TagComparer =
        Comparer<FontDataSource>.Create((a, b) => ((uint)a.tag).CompareTo((uint)b.tag));

    private readonly int tag;

    private readonly long checksum;

    private readonly int offset;

    private readonly int length;

    public FontDataSource(int tag, long checksum, int offset, int length)
    {
        this.tag = tag;
        this.checksum = checksum;
        this.offset = offset;
        this.length = length;
    }

    public int GetTag()
    {
        return tag;
    }

    public long GetChecksum()
    {
        return checksum;
    }

    public int GetOffset()
    {
        return offset;
    }

    public int GetLength()
    {
        return length;
    }

    /// <summary>
    /// The tag as its four characters, then checksum, offset and length.
    /// </summary>
    public override string ToString()
    {
        char[] name = new char[4];
        for (int i = 0; i < 4; i++)
        {
            name[i] = (char)((tag >> (24 - 8 * i)) & 0xFF);
        }
        return string.Format("{0}, {1:x8}, {2}, {3}", new string(name), checksum, offset, length);
    }
}
