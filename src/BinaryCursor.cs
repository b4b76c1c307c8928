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
  public int cde()
  {
    return position;
  }

  /// <summary>
  /// Moves the read position.
  /// </summary>
  public void cde(int value)
  {
    position = value;
  }

  /// <summary>
  /// Reads one unsigned byte.
  /// </summary>
  public byte pho()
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
  public ushort phm()
  {
    int high = pho();
    int low = pho();
    return (ushort)((high << 8) | low);
  }

  /// <summary>
  /// Reads a big-endian signed 16-bit value.
  /// </summary>
  public short phn()
  {
    return (short)phm();
  }

  /// <summary>
  /// Reads a big-endian unsigned 32-bit value.
  /// </summary>
  public uint phl()
  {
    uint high = phm();
    uint low = phm();
    return (high << 16) | low;
  }

  /// <summary>
  /// Reads a big-endian signed 32-bit value, such as a 16.16 fixed-point number.
  /// </summary>
  public int cdg()
  {
    return (int)phl();
  }

  /// <summary>
  /// Reads a big-endian signed 64-bit value, such as a date in seconds.
  /// </summary>
  public long phk()
  {
    ulong high = phl();
    ulong low = phl();
    return (long)((high << 32) | low);
  }
}
