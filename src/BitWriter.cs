/// <summary>
/// Packs bits, most significant first, into bytes of an in-memory stream: write with WriteBit,
/// WriteFlag or WriteBits, call Flush to emit any final partial byte, then read the result with
/// ToByteArray.
/// </summary>
internal sealed class BitWriter
{
  private System.IO.StreamWriter writer;
  private byte currentByte;
  private int bitCount;

  public BitWriter()
  {
    writer = new System.IO.StreamWriter(new System.IO.MemoryStream());
    writer.AutoFlush = true;
    bitCount = 0;
    currentByte = 0;
  }

  public void WriteBit(int bit)
  {
    // bit must be 0 or 1 and lands at position 7 - bitCount, so WriteBits(5, 3) followed by Flush
    // yields the byte 0xA0.
    currentByte |= (byte)(bit << (7 - bitCount));
    bitCount++;
    if (bitCount == 8)
    {
      writer.BaseStream.WriteByte(currentByte);
      currentByte = 0;
      bitCount = 0;
    }
  }

  public void WriteFlag(bool flag)
  {
    WriteBit(flag ? 1 : 0);
  }

  public void WriteBits(int value, int count)
  {
    for (int shift = count - 1; shift >= 0; shift--)
    {
      WriteBit((value >> shift) & 1);
    }
  }

  public void Flush()
  {
    if (bitCount > 0)
    {
      writer.BaseStream.WriteByte(currentByte);
      currentByte = 0;
      bitCount = 0;
    }
  }

  public byte[] ToByteArray()
  {
    return ((System.IO.MemoryStream)writer.BaseStream).ToArray();
  }
}
