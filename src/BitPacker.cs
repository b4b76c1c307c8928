/// <summary>
/// Packs signed values into bits, highest bit first: the magnitude as that many one bits and a
/// closing zero bit, then, for a value other than zero, a sign bit that is one for a positive
/// value. Zero takes a single bit, and small values take few.
/// </summary>
internal sealed class BitPacker
{
    private readonly BitWriter bits;

    public BitPacker()
    {
        bits = new BitWriter();
    }

    /// <summary>
    /// Appends one value.
    /// </summary>
    public void WriteValue(int value)
    {
        int magnitude = value < 0 ? -value : value;
        for (int i = 0; i < magnitude; i++)
        {
            bits.WriteBit(1);
        }
        bits.WriteBit(0);
        if (magnitude != 0)
        {
            bits.WriteFlag(value > 0);
        }
    }

    /// <summary>
    /// Writes out the last partial byte, its unused low bits left at zero.
    /// </summary>
    public void Flush()
    {
        bits.Flush();
    }

    /// <summary>
    /// The bytes packed so far.
    /// </summary>
    public byte[] ToByteArray()
    {
        return bits.ToByteArray();
    }
}
