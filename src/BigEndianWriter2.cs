using System;
using System.IO;

/// <summary>
/// Writes values to a stream most significant byte first. By default the writer owns the stream and
/// closes it on Dispose.
/// </summary>
internal sealed class BigEndianWriter2 : IDisposable
{
    private Stream stream;
    private bool ownsStream;

    public BigEndianWriter2(Stream stream) : this(stream, true)
    {
    }

    public BigEndianWriter2(Stream stream, bool ownsStream)
    {
        this.stream = stream;
        this.ownsStream = ownsStream;
    }

    public long GetPosition()
    {
        return stream.Position;
    }

    public long GetLength()
    {
        return stream.Length;
    }

    /// <summary>
    /// True when the position is at or past the length. For an empty stream this is always true.
    /// </summary>
    public bool IsAtEnd()
    {
        return GetPosition() > GetLength() - 1L;
    }

    public void SetPosition(long position)
    {
        stream.Seek(position, SeekOrigin.Begin);
    }

    public void WriteByte(byte value)
    {
        stream.WriteByte(value);
    }

    public void WriteUInt16(ushort value)
    {
        stream.WriteByte((byte)(value >> 8));
        stream.WriteByte((byte)value);
    }

    public void WriteUInt16Copy(ushort value)
    {
        stream.WriteByte((byte)(value >> 8));
        stream.WriteByte((byte)value);
    }

    public void WriteByteCopy(byte value)
    {
        stream.WriteByte(value);
    }

    public void Write(short value)
    {
        WriteUInt16((ushort)value);
    }

    public void Write(ushort value)
    {
        WriteUInt16(value);
    }

    /// <summary>
    /// Writes the value as a 2.14 fixed-point number (a signed 16-bit count of 1/16384), the form
    /// of the scale values in a font's glyph data; e.g. 1.0 gives 0x4000 and -0.5 gives 0xE000.
    /// </summary>
    public void Write(double value)
    {
        WriteUInt16((ushort)(short)Math.Round(value * 16384.0));
    }

    public void Write(byte[] data)
    {
        WriteBytes(data);
    }

    /// <summary>
    /// Writes the first count bytes of the array.
    /// </summary>
    public void Write(byte[] data, int count)
    {
        stream.Write(data, 0, count);
    }

    public void WriteUInt32(uint value)
    {
        stream.WriteByte((byte)(value >> 24));
        stream.WriteByte((byte)(value >> 16));
        stream.WriteByte((byte)(value >> 8));
        stream.WriteByte((byte)value);
    }

    /// <summary>
    /// Writes the low count bytes of value, high byte first. For example, count 3 and value
    /// 0x010203 gives bytes 01 02 03. A count above 4 repeats bytes because the shift count wraps.
    /// </summary>
    public void WriteBigEndian(int count, int value)
    {
        int index = count;
        while (index-- > 0)
        {
            stream.WriteByte((byte)(value >> 8 * index));
        }
    }

    public void WriteBytes(byte[] data)
    {
        stream.Write(data, 0, data.Length);
    }

    /// <summary>
    /// Writes the text's bytes in the named encoding, with no length or terminator.
    /// </summary>
    public void WriteString(string value, string encodingName)
    {
        WriteBytes(System.Text.Encoding.GetEncoding(encodingName).GetBytes(value));
    }

    void IDisposable.Dispose()
    {
        if (ownsStream)
        {
            stream.Close();
        }
    }
}
