/// <summary>
/// A device table: per-size corrections for the sizes startSize to endSize, packed 2, 4 or 8 bits
/// each (format 1, 2 or 3) into 16-bit words, high bits first.
/// </summary>
internal sealed class Array2D : BinaryRecord
{
    private ushort startSize;
    private ushort endSize;
    private ushort deltaFormat;
    private ushort[] words = new ushort[0];

    internal Array2D(long offset) : base(offset)
    {
    }

    /// <summary>
    /// Returns the signed correction for size; sizes outside the range and other formats give 0.
    /// </summary>
    public int GetDelta(int size)
    {
        if (deltaFormat < 1 || deltaFormat > 3 || size < startSize || size > endSize)
        {
            return 0;
        }
        int bits = 1 << deltaFormat;
        int perWord = 16 / bits;
        int index = size - startSize;
        int word = words[index / perWord];
        int shift = 16 - bits * (index % perWord + 1);
        int value = (word >> shift) & ((1 << bits) - 1);
        // The top bit of each field is the sign bit.
        if (value >= 1 << (bits - 1))
        {
            value -= 1 << bits;
        }
        return value;
    }

    internal override void ReadBody(BinaryInput input)
    {
        input.Seek(offset);
        startSize = input.ReadUInt16();
        endSize = input.ReadUInt16();
        deltaFormat = input.ReadUInt16();
        if (deltaFormat < 1 || deltaFormat > 3 || endSize < startSize)
        {
            return;
        }
        int perWord = 16 / (1 << deltaFormat);
        int count = (endSize - startSize + perWord) / perWord;
        words = new ushort[count];
        for (int i = 0; i < count; i++)
        {
            words[i] = input.ReadUInt16();
        }
    }
}
