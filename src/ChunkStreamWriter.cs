using System.IO;
using System.Text;

/// <summary>
/// Writes the binary movie format: little-endian integers, zero-terminated UTF-8 strings, block
/// headers and bit fields packed highest bit first. A run of bit fields is padded with zero bits to
/// a whole byte before anything byte-sized is written after it.
/// </summary>
internal sealed class ChunkStreamWriter
{
    private readonly BinaryWriter writer;
    private int pendingBits;
    private int pendingCount;

    public ChunkStreamWriter(Stream stream)
    {
        writer = new BinaryWriter(stream, new UTF8Encoding(false));
    }

    /// <summary>
    /// The underlying writer, with any pending bit fields padded out to a byte first.
    /// </summary>
    public BinaryWriter GetAlignedWriter()
    {
        Align();
        return writer;
    }

    /// <summary>
    /// Writes the low bitCount bits of value; a signed value is written in two's complement, which
    /// keeps the same low bits.
    /// </summary>
    public void WriteValue(int value, int bitCount, bool signed)
    {
        for (int shift = bitCount - 1; shift >= 0; shift--)
        {
            pendingBits = (pendingBits << 1) | ((value >> shift) & 1);
            pendingCount++;
            if (pendingCount == 8)
            {
                writer.Write((byte)pendingBits);
                pendingBits = 0;
                pendingCount = 0;
            }
        }
    }

    /// <summary>
    /// Writes a 16-bit value.
    /// </summary>
    public void WriteValue(int value)
    {
        GetAlignedWriter().Write((ushort)value);
    }

    /// <summary>
    /// Writes a colour as red, green, blue and alpha bytes.
    /// </summary>
    public void WriteValue(Color2 color)
    {
        BinaryWriter output = GetAlignedWriter();
        output.Write((byte)color.GetRed());
        output.Write((byte)color.GetGreen());
        output.Write((byte)color.GetBlue());
        output.Write((byte)color.GetAlpha());
    }

    /// <summary>
    /// Writes a 32-bit value.
    /// </summary>
    public void WriteMarker(int value)
    {
        GetAlignedWriter().Write(value);
    }

    /// <summary>
    /// Writes one byte.
    /// </summary>
    public void Write(int value)
    {
        GetAlignedWriter().Write((byte)value);
    }

    public void Write(byte[] data)
    {
        GetAlignedWriter().Write(data);
    }

    /// <summary>
    /// Writes the text as UTF-8 followed by a zero byte.
    /// </summary>
    public void Write(string text)
    {
        BinaryWriter output = GetAlignedWriter();
        output.Write(Encoding.UTF8.GetBytes(text));
        output.Write((byte)0);
    }

    /// <summary>
    /// Writes a block header in its long form, six bytes whatever the length: the kind in the upper
    /// ten bits of a 16-bit value whose low six bits are all set, then the length as a 32-bit value.
    /// LengthPrefixWriter relies on the fixed size to fill in a header it reserved.
    /// </summary>
    public void Write(DataChunk chunk, int length)
    {
        BinaryWriter output = GetAlignedWriter();
        output.Write((ushort)(((int)chunk << 6) | 0x3F));
        output.Write(length);
    }

    /// <summary>
    /// Writes a rectangle: a 5-bit field width wide enough for the largest of the four signed
    /// values, the four values in that width, then padding to a byte.
    /// </summary>
    public void Write(int xMin, int xMax, int yMin, int yMax)
    {
        int bitCount = System.Math.Max(System.Math.Max(SignedBitCount(xMin), SignedBitCount(xMax)), System.Math.Max(SignedBitCount(yMin), SignedBitCount(yMax)));
        WriteValue(bitCount, 5, false);
        WriteValue(xMin, bitCount, true);
        WriteValue(xMax, bitCount, true);
        WriteValue(yMin, bitCount, true);
        WriteValue(yMax, bitCount, true);
        Align();
    }

    /// <summary>
    /// Number of bits that hold value in two's complement, sign bit included.
    /// </summary>
    public static int SignedBitCount(int value)
    {
        int magnitude = value < 0 ? ~value : value;
        int count = 1;
        while (magnitude != 0)
        {
            magnitude >>= 1;
            count++;
        }
        return count;
    }

    /// <summary>
    /// Pads pending bit fields with zero bits to a whole byte.
    /// </summary>
    public void Align()
    {
        if (pendingCount > 0)
        {
            writer.Write((byte)(pendingBits << (8 - pendingCount)));
            pendingBits = 0;
            pendingCount = 0;
        }
    }
}
