using System.IO;

/// <summary>
/// Reads the start of a compact font format table: the header, the name index and the first top
/// dictionary, to tell whether the font is CID-keyed.
/// </summary>
internal sealed class GlyphReader
{
    private readonly FontReader reader;
    private readonly long tableStart;

    /// <summary>
    /// The reader must stand at the start of the table.
    /// </summary>
    public GlyphReader(FontReader reader)
    {
        this.reader = reader;
        tableStart = reader.GetStream().Position;
    }

    /// <summary>
    /// True when the first top dictionary holds the ROS operator (12 30), which only CID-keyed
    /// fonts have.
    /// </summary>
    public bool ReadFlag()
    {
        Stream stream = reader.GetStream();
        stream.Position = tableStart;
        reader.ReadByte();
        reader.ReadByte();
        int headerSize = reader.ReadByte();
        stream.Position = tableStart + headerSize;
        SkipIndex();
        byte[] topDictionary = ReadFirstIndexEntry();
        return HasOperator(topDictionary, 12, 30);
    }

    private void SkipIndex()
    {
        int count = reader.ReadUInt16();
        if (count == 0)
        {
            return;
        }
        int offsetSize = reader.ReadByte();
        Stream stream = reader.GetStream();
        stream.Position += (long)count * offsetSize;
        int lastOffset = ReadOffset(offsetSize);
        stream.Position += lastOffset - 1;
    }

    private byte[] ReadFirstIndexEntry()
    {
        int count = reader.ReadUInt16();
        if (count == 0)
        {
            return new byte[0];
        }
        int offsetSize = reader.ReadByte();
        int first = ReadOffset(offsetSize);
        int second = ReadOffset(offsetSize);
        Stream stream = reader.GetStream();
        // Offsets count from the byte before the data, which follows the whole offset array.
        stream.Position += (long)(count - 1) * offsetSize + first - 1;
        return reader.ReadBytes(second - first);
    }

    private int ReadOffset(int size)
    {
        int value = 0;
        for (int i = 0; i < size; i++)
        {
            value = value << 8 | reader.ReadByte();
        }
        return value;
    }

    /// <summary>
    /// Walks the dictionary's operand and operator bytes and reports whether the two-byte operator
    /// escape, second occurs.
    /// </summary>
    private static bool HasOperator(byte[] dictionary, int escape, int second)
    {
        int index = 0;
        while (index < dictionary.Length)
        {
            int b0 = dictionary[index];
            if (b0 == escape)
            {
                if (index + 1 < dictionary.Length && dictionary[index + 1] == second)
                {
                    return true;
                }
                index += 2;
            }
            else if (b0 <= 21)
            {
                index++;
            }
            else if (b0 == 28)
            {
                index += 3;
            }
            else if (b0 == 29)
            {
                index += 5;
            }
            else if (b0 == 30)
            {
                // A real number ends with the nibble 0xF, in either half of a byte.
                index++;
                while (index < dictionary.Length)
                {
                    int value = dictionary[index++];
                    if ((value & 0x0F) == 0x0F || (value & 0xF0) == 0xF0)
                    {
                        break;
                    }
                }
            }
            else if (b0 >= 247 && b0 <= 254)
            {
                index += 2;
            }
            else
            {
                index++;
            }
        }
        return false;
    }
}
