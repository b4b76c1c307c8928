using System;
using System.IO;

/// <summary>
/// A writable view of big-endian font data. Every write returns the number of bytes it wrote, so
/// callers can advance their offset by the result.
/// </summary>
internal sealed class BigEndianWriter : ByteSource
{
  private BigEndianWriter(byte[] data, int start, int length) : base(data, start, length)
  {
  }

  /// <summary>
  /// A zero-filled writer of the given size.
  /// </summary>
  public static BigEndianWriter Allocate(int size)
  {
    return new BigEndianWriter(new byte[size], 0, size);
  }

  /// <summary>
  /// A writer over the given bytes, without copying them.
  /// </summary>
  public static BigEndianWriter Wrap(byte[] bytes)
  {
    return new BigEndianWriter(bytes, 0, bytes.Length);
  }

  /// <summary>
  /// Fills the writer from the reader's stream, from the start, until the writer is full or the
  /// stream ends; returns the number of bytes read.
  /// </summary>
  public int FillFrom(StreamReader reader)
  {
    int total = 0;
    while (total < length)
    {
      int read = reader.BaseStream.Read(data, start + total, length - total);
      if (read <= 0)
      {
        break;
      }
      total += read;
    }
    return total;
  }

  public override ByteSource Slice(int offset, int count)
  {
    return new BigEndianWriter(data, Position(offset, count), count);
  }

  public int WriteByte(int index, byte value)
  {
    data[Position(index, 1)] = value;
    return 1;
  }

  public int WriteBytes(int index, byte[] values, int offset, int count)
  {
    Buffer.BlockCopy(values, offset, data, Position(index, count), count);
    return count;
  }

  /// <summary>
  /// Writes the low 16 bits of value.
  /// </summary>
  public int WriteUInt16(int index, int value)
  {
    int p = Position(index, 2);
    data[p] = (byte)(value >> 8 & 255);
    data[p + 1] = (byte)(value & 255);
    return 2;
  }

  /// <summary>
  /// Writes the low 32 bits of value.
  /// </summary>
  public int WriteUInt32(int index, long value)
  {
    int p = Position(index, 4);
    data[p] = (byte)(value >> 24 & 255);
    data[p + 1] = (byte)(value >> 16 & 255);
    data[p + 2] = (byte)(value >> 8 & 255);
    data[p + 3] = (byte)(value & 255);
    return 4;
  }
}
