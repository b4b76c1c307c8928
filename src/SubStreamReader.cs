using System.IO;

/// <summary>
/// Reads big-endian values from a font stream. The checked reads fail at the end of the stream;
/// the plain ones take whatever the stream returns.
/// </summary>
internal sealed class SubStreamReader
{
    private Stream stream;

    public SubStreamReader(Stream stream)
    {
        this.stream = stream;
    }

    public long GetPosition()
    {
        return stream.Position;
    }

    public void Seek(long position)
    {
        stream.Seek(position, SeekOrigin.Begin);
    }

    public byte ReadByte()
    {
        return (byte)stream.ReadByte();
    }

    public byte ReadByteChecked()
    {
        int value = stream.ReadByte();
        if (value < 0)
        {
            throw new EndOfStreamException();
        }
        return (byte)value;
    }

    public ushort ReadUInt16()
    {
        return (ushort)((ReadByte() << 8) | ReadByte());
    }

    public ushort ReadUInt16Checked()
    {
        return (ushort)((ReadByteChecked() << 8) | ReadByteChecked());
    }

    /// <summary>
    /// Reads an unsigned number of size bytes, high byte first (the 1 to 4 byte offsets of an index).
    /// </summary>
    public int ReadUnsigned(int size)
    {
        int value = 0;
        for (int i = 0; i < size; i++)
        {
            value = (value << 8) | ReadByteChecked();
        }
        return value;
    }
}
