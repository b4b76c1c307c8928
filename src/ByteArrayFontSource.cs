using System.IO;

/// <summary>
/// A font file held in memory. The streams it opens are read-only views of the same array.
/// </summary>
internal sealed class ByteArrayFontSource : FontData
{
    private readonly byte[] data;

    public ByteArrayFontSource(byte[] data)
    {
        this.data = data;
    }

    public override Stream OpenStream()
    {
        return new MemoryStream(data, false);
    }

    public override bool Exists()
    {
        return data != null && data.Length > 0;
    }
}
