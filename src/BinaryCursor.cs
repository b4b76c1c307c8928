using System;

/// <summary>
/// Reads big-endian values from a byte array, keeping its own read position.
/// </summary>
internal sealed class BinaryCursor
{
  private readonly byte[] data;
  private int position;

  public BinaryCursor(byte[] data)
  {
    this.data = data;
    this.position = 0;
  }

  /// <summary>
  /// The number of bytes in the array.
  /// </summary>
  public int GetLength()
  {
    return data.Length;
  }

  /// <summary>
  /// The current read position.
  /// </summary>
  public int GetPosition()
  {
    return position;
  }

  /// <summary>
  /// Moves the read position.
  /// </summary>
  public void SetPosition(int value)
  {
    position = value;
  }

  /// <summary>
  /// Reads one unsigned byte.
  /// </summary>
  public byte ReadByte()
  {
    if (position >= data.Length)
    {
      throw new IndexOutOfRangeException();
    }
    return data[position++];
  }

  /// <summary>
  /// Reads a big-endian unsigned 16-bit value.
  /// </summary>
  public ushort ReadUInt16()
  {
    int high = ReadByte();
    int low = ReadByte();
    return (ushort)((high << 8) | low);
  }

  /// <summary>
  /// Reads a big-endian signed 16-bit value.
  /// </summary>
  public short ReadInt16()
  {
    return (short)ReadUInt16();
  }

  /// <summary>
  /// Reads a big-endian unsigned 32-bit value.
  /// </summary>
  public uint ReadUInt32()
  {
    uint high = ReadUInt16();
    uint low = ReadUInt16();
    return (high << 16) | low;
  }

  /// <summary>
  /// Reads a big-endian signed 32-bit value, such as a 16.16 fixed-point number.
  /// </summary>
  public int ReadInt32()
  {
    return (int)ReadUInt32();
  }

  /// <summary>
  /// Reads a big-endian signed 64-bit value, such as a date in seconds.
  /// </summary>
  public long ReadInt64()
  {
    ulong high = ReadUInt32();
    ulong low = ReadUInt32();
    return (long)((high << 32) | low);
  }
}
