/// <summary>
/// Computes a SHA-1 digest of a byte array. ComputeHash passes the data to HashCore, which runs
/// each full 64-byte block through ProcessBlock and keeps the remainder in buffer. HashFinal pads
/// that remainder with the message length and serializes the five state words, and Reset then
/// restores the initial state so the instance can hash again. state, buffer, bufferLength and
/// processedLength are shared by these steps, so one instance hashes one array at a time.
/// </summary>
internal sealed class Sha1Hasher2
{
  private uint[] state;
  private ulong processedLength;
  private byte[] buffer;
  private int bufferLength;
  private uint[] schedule;
  private byte[] hashValue;

  internal Sha1Hasher2()
  {
    state = new uint[] { 1732584193, 4023233417U, 2562383102U, 271733878, 3285377520U };
    buffer = new byte[64];
    schedule = new uint[80];
    Reset();
  }

  internal byte[] ComputeHash(byte[] data)
  {
    if (data == null)
    {
      throw new System.ArgumentNullException(StringTable.Lookup(-823225999));
    }
    HashCore(data, 0, data.Length);
    hashValue = HashFinal();
    Reset();
    return hashValue;
  }

  private void HashCore(byte[] data, int offset, int count)
  {
    int copied;
    // A partly filled buffer is topped up first, and input too short to fill it is only appended.
    // With bufferLength 10 and count 100, 54 bytes complete a block and 46 are handled below.
    if (bufferLength != 0)
    {
      if (count < (64 - bufferLength))
      {
        System.Buffer.BlockCopy(data, offset, buffer, bufferLength, count);
        bufferLength += count;
        return;
      }
      copied = 64 - bufferLength;
      System.Buffer.BlockCopy(data, offset, buffer, bufferLength, copied);
      ProcessBlock(buffer, 0);
      bufferLength = 0;
      offset += copied;
      count -= copied;
    }
    // wholeLength rounds count down to a multiple of 64; the leftover count % 64 bytes, always
    // fewer than 64, go to buffer.
    int wholeLength = count - (count % 64);
    for (int position = 0; position < wholeLength; position += 64)
    {
      ProcessBlock(data, offset + position);
    }
    if ((count % 64) != 0)
    {
      System.Buffer.BlockCopy(data, wholeLength + offset, buffer, 0, count % 64);
      bufferLength = count % 64;
    }
  }

  private byte[] HashFinal()
  {
    byte[] result = new byte[20];
    // Padding reads processedLength before the padding blocks add to it, so the encoded length
    // counts only message bytes.
    PadAndProcess(buffer, 0, bufferLength);
    for (int word = 0; word < 5; word++)
    {
      for (int index = 0; index < 4; index++)
      {
        // Each state word is written big-endian, so 0x01020304 in state[0] becomes result bytes 1,
        // 2, 3, 4.
        result[(word * 4) + index] = (byte)(state[word] >> (8 * (3 - index)));
      }
    }
    return result;
  }

  private void Reset()
  {
    processedLength = 0L;
    bufferLength = 0;
    state[0] = 1732584193;
    state[1] = 4023233417U;
    state[2] = 2562383102U;
    state[3] = 271733878;
    state[4] = 3285377520U;
  }

  private void ProcessBlock(byte[] data, int offset)
  {
    // Counts 64 bytes per block, then loads 16 big-endian words and expands them to 80 by XOR of
    // four earlier words and a one-bit left rotation.
    processedLength += 64;
    for (int step = 0; step < 16; step++)
    {
      int position = offset + (4 * step);
      schedule[step] = ((uint)data[position] << 24) | ((uint)data[position + 1] << 16) | ((uint)data[position + 2] << 8) | data[position + 3];
    }
    for (int step = 16; step < 80; step++)
    {
      uint mixed = schedule[step - 3] ^ schedule[step - 8] ^ schedule[step - 14] ^ schedule[step - 16];
      schedule[step] = (mixed << 1) | (mixed >> 31);
    }
    uint h0 = state[0];
    uint h1 = state[1];
    uint h2 = state[2];
    uint h3 = state[3];
    uint h4 = state[4];
    // The 80 rounds fall into four groups of 20, each with its own mixing function and constant;
    // each round shifts the working words down one place and rotates h1 left by 30.
    for (int step = 0; step < 80; step++)
    {
      uint function;
      uint constant;
      if (step < 20)
      {
        function = ((h2 ^ h3) & h1) ^ h3;
        constant = 1518500249U;
      }
      else if (step < 40)
      {
        function = h1 ^ h2 ^ h3;
        constant = 1859775393U;
      }
      else if (step < 60)
      {
        function = (h1 & h2) | (h1 & h3) | (h2 & h3);
        constant = 2400959708U;
      }
      else
      {
        function = h1 ^ h2 ^ h3;
        constant = 3395469782U;
      }
      uint next = ((h0 << 5) | (h0 >> 27)) + function + h4 + constant + schedule[step];
      h4 = h3;
      h3 = h2;
      h2 = (h1 << 30) | (h1 >> 2);
      h1 = h0;
      h0 = next;
    }
    state[0] += h0;
    state[1] += h1;
    state[2] += h2;
    state[3] += h3;
    state[4] += h4;
  }

  private void PadAndProcess(byte[] data, int offset, int count)
  {
    ulong totalLength = processedLength + (ulong)count;
    // The byte 128, the zeros and the 8-byte length together end on a 64-byte boundary. 3 leftover
    // bytes give padding 53 and one block, while 56 leftover bytes give padding 0, raised to 64,
    // and two blocks.
    int padding = 56 - (int)(totalLength & 63U);
    if (padding < 1)
    {
      padding += 64;
    }
    byte[] block = new byte[count + padding + 8];
    for (int index = 0; index < count; index++)
    {
      block[index] = data[index + offset];
    }
    block[count] = 128;
    for (int index = count + 1; index < (count + padding); index++)
    {
      block[index] = 0;
    }
    // The length is stored in bits, so a 3-byte message is encoded as 24.
    ulong bitLength = totalLength << 3;
    WriteBigEndianLength(bitLength, block, count + padding);
    ProcessBlock(block, 0);
    if ((count + padding + 8) == 128)
    {
      ProcessBlock(block, 64);
    }
  }

  internal void WriteBigEndianLength(ulong value, byte[] target, int offset)
  {
    target[offset++] = (byte)(value >> 56);
    target[offset++] = (byte)(value >> 48);
    target[offset++] = (byte)(value >> 40);
    target[offset++] = (byte)(value >> 32);
    target[offset++] = (byte)(value >> 24);
    target[offset++] = (byte)(value >> 16);
    target[offset++] = (byte)(value >> 8);
    target[offset] = (byte)value;
  }
}
