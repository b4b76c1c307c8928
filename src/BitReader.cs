using System;

/// <summary>
/// Reads single bits from a byte array. The position is kept in bits; the byte position it
/// reports is rounded up to the next whole byte.
/// </summary>
internal sealed class BitReader
{
  private readonly byte[] data;
  private readonly bool highBitFirst;
  private int bitPosition;

  public BitReader(byte[] data, bool highBitFirst)
  {
    this.data = data;
    this.highBitFirst = highBitFirst;
    this.bitPosition = 0;
  }

  /// <summary>
  /// Moves the reader to the start of the given byte.
  /// </summary>
  public void SetBytePosition(int bytePosition)
  {
    bitPosition = bytePosition * 8;
  }

  /// <summary>
  /// The byte after the last bit read; a partly read byte counts as used.
  /// </summary>
  public int GetBytePosition()
  {
    return (bitPosition + 7) / 8;
  }

  /// <summary>
  /// Reads the next bit; true for a one bit.
  /// </summary>
  public bool ReadBit()
  {
    int index = bitPosition >> 3;
    if (index >= data.Length)
    {
      throw new IndexOutOfRangeException();
    }
    int shift = highBitFirst ? 7 - (bitPosition & 7) : bitPosition & 7;
    bitPosition++;
    return ((data[index] >> shift) & 1) != 0;
  }
}
