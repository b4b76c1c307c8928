using System;

/// <summary>
/// Writes big-endian values into a byte array of fixed size, keeping its own write position.
/// </summary>
internal sealed class BitWriter2
{
  private readonly byte[] data;
  private int position;

  public BitWriter2(byte[] data)
  {
    this.data = data;
    this.position = 0;
  }

  public int GetPosition()
  {
    return position;
  }

  public void SetPosition(int value)
  {
    position = value;
  }

  public void WriteByte(byte value)
  {
    data[position++] = value;
  }

  public void WriteBytes(byte[] values)
  {
    Buffer.BlockCopy(values, 0, data, position, values.Length);
    position += values.Length;
  }

  /// <summary>
  /// Writes the low 16 bits of the value, high byte first; signed and unsigned values alike.
  /// </summary>
  public void WriteInt16(int value)
  {
    data[position++] = (byte)((value >> 8) & 255);
    data[position++] = (byte)(value & 255);
  }

  public void WriteUInt16(ushort value)
  {
    WriteInt16(value);
  }

  public void WriteUInt32(uint value)
  {
    WriteInt16((int)(value >> 16));
    WriteInt16((int)(value & 65535u));
  }
}
