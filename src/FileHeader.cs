/// <summary>
/// A table record of a font file's directory: the table's tag, checksum, offset and length.
/// </summary>
internal sealed class FileHeader
{
    public string Signature;
    internal int CheckSum;
    public int Offset;
    internal int Length;

    /// <summary>
    /// Reads the header from the font reader.
    /// </summary>
    public FileHeader ( FontReader reader )
    {
        // Layout is a 4-character signature followed by three 32-bit integers, 16 bytes in total.
        this.Signature = new string(reader.ReadChars(4));
        this.CheckSum = reader.ReadInt32();
        this.Offset = reader.ReadInt32();
        this.Length = reader.ReadInt32();
    }

    /// <summary>
    /// Writes the header to the font writer.
    /// </summary>
    internal void WriteTo ( FontWriter writer )
    {
        for (int i = 0; i < this.Signature.Length; i++)
        {
            // Each character is written as one byte, so characters above 255 are truncated.
            writer.Write((byte)this.Signature[i]);
        }
        writer.WriteInt32(this.CheckSum);
        writer.WriteInt32(this.Offset);
        writer.WriteInt32(this.Length);
    }

    /// <summary>
    /// Sums the data as big-endian 32-bit words, padding the last word with zeros.
    /// </summary>
    internal static int ComputeChecksum ( byte[] data, int offset, int length )
    {
        int sum = 0;
        int index = offset;
        int end = offset + length;
        int words = length / 4;

        for (int i = 0; i < words; i++)
        {
            int b0 = data[index++];
            int b1 = data[index++];
            int b2 = data[index++];
            // Addition wraps silently in an unchecked context; for example, bytes 00 01 02 03 add
            // 0x00010203.
            sum += data[index++] | b2 << 8 | b1 << 16 | b0 << 24;
        }

        // Trailing bytes are left-aligned in a zero-padded word: a single leftover 0xAB adds
        // 0xAB000000. When length is a multiple of 4, this adds 0.
        int t0 = index >= end ? 0 : data[index++];
        int t1 = index >= end ? 0 : data[index++];
        int t2 = index >= end ? 0 : data[index++];
        sum += t2 << 8 | t1 << 16 | t0 << 24;

        return sum;
    }
}
