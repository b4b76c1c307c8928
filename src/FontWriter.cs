using System.IO;

/// <summary>
/// Writes numbers most significant byte first, the byte order of font tables, to a stream.
/// </summary>
internal sealed class FontWriter
{
    private readonly Stream stream;

    public FontWriter(Stream stream)
    {
        this.stream = stream;
    }

    public Stream GetStream()
    {
        return stream;
    }

    public void Write(byte value)
    {
        stream.WriteByte(value);
    }

    public void Write(byte[] data, int offset, int count)
    {
        stream.Write(data, offset, count);
    }

    public void WriteInt16(short value)
    {
        WriteUInt16(value);
    }

    /// <summary>
    /// Writes the low 16 bits, so -1 and 65535 both give FF FF.
    /// </summary>
    public void WriteUInt16(int value)
    {
        stream.WriteByte((byte)(value >> 8));
        stream.WriteByte((byte)value);
    }

    public void WriteInt32(int value)
    {
        stream.WriteByte((byte)(value >> 24));
        stream.WriteByte((byte)(value >> 16));
        stream.WriteByte((byte)(value >> 8));
        stream.WriteByte((byte)value);
    }

    public void WriteUInt32(uint value)
    {
        WriteInt32((int)value);
    }
}
