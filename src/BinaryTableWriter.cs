using System.IO;

/// <summary>
/// Writes big-endian sfnt fields to the stream under a writer.
/// </summary>
internal sealed class BinaryTableWriter
{
    private readonly StreamWriter stream;

    public BinaryTableWriter(StreamWriter stream)
    {
        this.stream = stream;
    }

    public StreamWriter GetStream()
    {
        return stream;
    }

    /// <summary>
    /// One byte.
    /// </summary>
    public void Write(byte value)
    {
        stream.Flush();
        stream.BaseStream.WriteByte(value);
    }

    /// <summary>
    /// An unsigned 32-bit value: the low 32 bits of value.
    /// </summary>
    public void Write(long value)
    {
        WriteBytes(new byte[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value });
    }

    /// <summary>
    /// A signed 32-bit value, such as a 16.16 fixed number.
    /// </summary>
    public void WriteInt32(int value)
    {
        Write((long)value);
    }

    public void WriteUInt16(int value)
    {
        WriteBytes(new byte[] { (byte)(value >> 8), (byte)value });
    }

    private void WriteBytes(byte[] bytes)
    {
        stream.Flush();
        stream.BaseStream.Write(bytes, 0, bytes.Length);
    }
}
