using System;
using System.IO;

/// <summary>
/// A bounded, read-only view of big-endian font data. Slices share the bytes of the view they
/// come from; every index is relative to the start of the view.
/// </summary>
internal class ByteSource
{
  protected byte[] data;
  protected int start;
  protected int length;

  protected ByteSource(byte[] data, int start, int length)
  {
    this.data = data;
    this.start = start;
    this.length = length;
  }

  internal ByteSource(byte[] data) : this(data, 0, data.Length)
  {
  }

  /// <summary>
  /// The number of bytes in the view.
  /// </summary>
  public int Size()
  {
    return length;
  }

  protected int Position(int index, int count)
  {
    if (index < 0 || count < 0 || index + count > length)
    {
      throw new IndexOutOfRangeException();
    }
    return start + index;
  }

  /// <summary>
  /// Where the byte at index of this view sits in the underlying data: a slice taken from a whole
  /// font file gives file offsets. The index may be the view's length (the end of the view).
  /// </summary>
  public int ResolveIndex(int index)
  {
    return Position(index, 0);
  }

  /// <summary>
  /// The view from offset to its end.
  /// </summary>
  public virtual ByteSource Slice(int offset)
  {
    return Slice(offset, length - offset);
  }

  /// <summary>
  /// The view of count bytes from offset.
  /// </summary>
  public virtual ByteSource Slice(int offset, int count)
  {
    return new ByteSource(data, Position(offset, count), count);
  }

  /// <summary>
  /// An unsigned byte.
  /// </summary>
  public int ReadByte(int index)
  {
    return data[Position(index, 1)];
  }

  /// <summary>
  /// A signed 16-bit value.
  /// </summary>
  public int ReadInt16(int index)
  {
    return (short)ReadUInt16(index);
  }

  /// <summary>
  /// An unsigned 16-bit value.
  /// </summary>
  public int ReadUInt16(int index)
  {
    int p = Position(index, 2);
    return (data[p] << 8) | data[p + 1];
  }

  /// <summary>
  /// A signed 16-bit value (FWORD).
  /// </summary>
  public int ReadFWord(int index)
  {
    return (short)ReadUInt16(index);
  }

  /// <summary>
  /// An unsigned 32-bit value.
  /// </summary>
  public long ReadUInt32(int index)
  {
    int p = Position(index, 4);
    return ((long)data[p] << 24) | ((long)data[p + 1] << 16) | ((long)data[p + 2] << 8) | data[p + 3];
  }

  /// <summary>
  /// A signed 32-bit value; a 16.16 fixed number is read the same way.
  /// </summary>
  public int ReadInt32(int index)
  {
    return (int)ReadUInt32(index);
  }

  /// <summary>
  /// An unsigned 32-bit value used as a count or offset; one above int.MaxValue cannot be one.
  /// </summary>
  public int ReadUInt32AsInt(int index)
  {
    long value = ReadUInt32(index);
    if (value > int.MaxValue)
    {
      throw new OverflowException();
    }
    return (int)value;
  }

  /// <summary>
  /// Copies count bytes from index into target; returns the number copied.
  /// </summary>
  public int ReadBytes(int index, byte[] target, int targetOffset, int count)
  {
    Buffer.BlockCopy(data, Position(index, count), target, targetOffset, count);
    return count;
  }

  /// <summary>
  /// Writes the whole view to the writer's stream; returns the number of bytes written.
  /// </summary>
  public int WriteTo(StreamWriter writer)
  {
    writer.Flush();
    writer.BaseStream.Write(data, start, length);
    return length;
  }

  /// <summary>
  /// Binary search over count records of unsigned 32-bit ranges, the range starts at
  /// startIndex + i * startStride and the ends at endIndex + i * endStride. Returns the record
  /// whose range holds key, or -1.
  /// </summary>
  public int SearchRanges(int startIndex, int startStride, int endIndex, int endStride, int count, int key)
  {
    int low = 0;
    int high = count;
    while (low < high)
    {
      int middle = (low + high) / 2;
      if (key < ReadUInt32AsInt(startIndex + middle * startStride))
      {
        high = middle;
      }
      else if (key <= ReadUInt32AsInt(endIndex + middle * endStride))
      {
        return middle;
      }
      else
      {
        low = middle + 1;
      }
    }
    return -1;
  }
}
