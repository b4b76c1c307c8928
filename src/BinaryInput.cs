using System;
using System.IO;
using System.Text;

/// <summary>
/// Reads big-endian font table data from a seekable stream: 8, 16 and 32-bit numbers, 16.16 fixed
/// values, 2.14 values and four-character tags.
/// </summary>
internal sealed class BinaryInput : IDisposable
{
    private readonly Stream stream;
    private readonly byte[] buffer = new byte[4];

    internal BinaryInput(Stream stream)
    {
        this.stream = stream;
    }

    internal BinaryInput(FontData source) : this(source.OpenStream())
    {
    }

    public void Dispose()
    {
        stream.Dispose();
    }

    public long Length()
    {
        return stream.Length;
    }

    public long Position()
    {
        return stream.Position;
    }

    public long GetPosition()
    {
        return stream.Position;
    }

    public long crv()
    {
        return stream.Position;
    }

    public void Seek(long position)
    {
        stream.Position = position;
    }

    public void SetPosition(long position)
    {
        stream.Position = position;
    }

    public void crv(long position)
    {
        stream.Position = position;
    }

    /// <summary>
    /// Reads exactly count bytes; running out of data throws EndOfStreamException.
    /// </summary>
    private void Fill(int count)
    {
        int done = 0;
        while (done < count)
        {
            int read = stream.Read(buffer, done, count - done);
            if (read <= 0)
            {
                throw new EndOfStreamException();
            }
            done += read;
        }
    }

    public byte ReadByte()
    {
        Fill(1);
        return buffer[0];
    }

    public sbyte ReadSByte()
    {
        return (sbyte)ReadByte();
    }

    public int Read(int count, byte[] target, int start)
    {
        return stream.Read(target, start, count);
    }

    public byte[] ReadBytes(int count)
    {
        byte[] result = new byte[count];
        int done = 0;
        while (done < count)
        {
            int read = stream.Read(result, done, count - done);
            if (read <= 0)
            {
                throw new EndOfStreamException();
            }
            done += read;
        }
        return result;
    }

    public ushort ReadUInt16()
    {
        Fill(2);
        return (ushort)((buffer[0] << 8) | buffer[1]);
    }

    public ushort ReadUShort()
    {
        return ReadUInt16();
    }

    public ushort pli()
    {
        return ReadUInt16();
    }

    public ushort GetFixedRuleUInt16()
    {
        return ReadUInt16();
    }

    public short ReadInt16()
    {
        return (short)ReadUInt16();
    }

    public short ReadShort()
    {
        return (short)ReadUInt16();
    }

    public short plg()
    {
        return (short)ReadUInt16();
    }

    /// <summary>
    /// An FWORD is a signed 16-bit distance in font units.
    /// </summary>
    public short ReadFWord()
    {
        return (short)ReadUInt16();
    }

    public uint ReadUInt32()
    {
        Fill(4);
        return ((uint)buffer[0] << 24) | ((uint)buffer[1] << 16) | ((uint)buffer[2] << 8) | buffer[3];
    }

    /// <summary>
    /// A signed 16.16 fixed-point number.
    /// </summary>
    public float ReadSingle()
    {
        return (int)ReadUInt32() / 65536f;
    }

    /// <summary>
    /// A signed 2.14 fixed-point number, e.g. 0x7000 gives 1.75.
    /// </summary>
    public float ReadF2Dot14()
    {
        return ReadInt16() / 16384f;
    }

    /// <summary>
    /// A table version stored as a 16-bit major and a 16-bit minor number: 1 and 2 give 1.2.
    /// </summary>
    public float GetRuleVersionNumber()
    {
        ushort major = ReadUInt16();
        ushort minor = ReadUInt16();
        return (float)(major + minor / 10.0);
    }

    /// <summary>
    /// Steps over one 16-bit offset that the reader does not use.
    /// </summary>
    public void SkipAtt()
    {
        stream.Position += 2;
    }

    /// <summary>
    /// Reads length bytes as single-byte characters, e.g. a four-character table tag.
    /// </summary>
    public string ReadTag(int length)
    {
        StringBuilder tag = new StringBuilder(length);
        for (int i = 0; i < length; i++)
        {
            tag.Append((char)ReadByte());
        }
        return tag.ToString();
    }

    public string plj(int length)
    {
        return ReadTag(length);
    }

    /// <summary>
    /// Reads length bytes as text in the named encoding; with stopAtNull the text ends at the first
    /// NUL character.
    /// </summary>
    public string ReadString(int length, string encodingName, bool stopAtNull)
    {
        string text = Encoding.GetEncoding(encodingName).GetString(ReadBytes(length));
        int end = stopAtNull ? text.IndexOf('\0') : -1;
        return end < 0 ? text : text.Substring(0, end);
    }
}
