using System.IO;

/// <summary>
/// Reads big-endian numbers, raw bytes and one-byte characters from a stream, the way font tables
/// and most image headers store them. Reading past the end of the stream throws
/// EndOfStreamException.
/// </summary>
internal sealed class FontReader
{
    private readonly Stream stream;
    private readonly byte[] buffer = new byte[4];

    public FontReader(Stream stream)
    {
        this.stream = stream;
    }

    public Stream GetStream()
    {
        return stream;
    }

    public byte ReadByte()
    {
        int value = stream.ReadByte();
        if (value < 0)
            throw new EndOfStreamException();
        return (byte)value;
    }

    public byte[] ReadBytes(int count)
    {
        byte[] bytes = new byte[count];
        Fill(bytes, count);
        return bytes;
    }

    /// <summary>
    /// Each byte becomes the character with the same code, so 0xE9 gives 'é'; tags and signatures
    /// are plain ASCII.
    /// </summary>
    public char[] ReadChars(int count)
    {
        byte[] bytes = ReadBytes(count);
        char[] chars = new char[count];
        for (int index = 0; index < count; index++)
            chars[index] = (char)bytes[index];
        return chars;
    }

    public short ReadInt16()
    {
        return (short)ReadUInt16();
    }

    /// <summary>
    /// The first byte is the high one: bytes 01 02 give 0x0102.
    /// </summary>
    public ushort ReadUInt16()
    {
        Fill(buffer, 2);
        return (ushort)(buffer[0] << 8 | buffer[1]);
    }

    public int ReadInt32()
    {
        Fill(buffer, 4);
        return buffer[0] << 24 | buffer[1] << 16 | buffer[2] << 8 | buffer[3];
    }

    public uint ReadUInt32()
    {
        return (uint)ReadInt32();
    }

    private void Fill(byte[] target, int count)
    {
        int offset = 0;
        while (offset < count)
        {
            int read = stream.Read(target, offset, count - offset);
            if (read <= 0)
                throw new EndOfStreamException();
            offset += read;
        }
    }
}
