/// <summary>
/// A value record: the adjustments its format word lists, in bit order. Bits 1, 2, 4 and 8 are the
/// placement and advance values A to D; bits 16 to 128 are offsets to the device tables A to D,
/// relative to the subtable that holds the record.
/// </summary>
internal sealed class StyleRef
{
    private ushort format;

    private readonly short[] values = new short[4];

    private readonly Array2D[] tables = new Array2D[4];

    private StyleRef(ushort format)
    {
        this.format = format;
    }

    /// <summary>
    /// Reads a record of the given format at the input's position and leaves the input just after
    /// it. A device offset of 0 means the table is absent, and its bit is cleared from Format.
    /// </summary>
    internal static StyleRef Read(BinaryInput input, ushort format, long subtableOffset)
    {
        StyleRef record = new StyleRef(format);
        for (int i = 0; i < 4; i++)
        {
            if ((format & (1 << i)) != 0)
            {
                record.values[i] = input.ReadInt16();
            }
        }
        int[] deviceOffsets = new int[4];
        for (int i = 0; i < 4; i++)
        {
            if ((format & (16 << i)) != 0)
            {
                deviceOffsets[i] = input.ReadUInt16();
            }
        }
        long end = input.GetPosition();
        for (int i = 0; i < 4; i++)
        {
            if (deviceOffsets[i] != 0)
            {
                record.tables[i] = BinaryRecord.ReadRecord<Array2D>(new Array2D(subtableOffset + deviceOffsets[i]), input);
            }
            else
            {
                record.format = (ushort)(record.format & ~(16 << i));
            }
        }
        input.Seek(end);
        return record;
    }

    public ushort Format()
    {
        return format;
    }

    public short ValueA()
    {
        return values[0];
    }

    public short ValueB()
    {
        return values[1];
    }

    public short ValueC()
    {
        return values[2];
    }

    public short ValueD()
    {
        return values[3];
    }

    public Array2D TableA()
    {
        return tables[0];
    }

    public Array2D TableB()
    {
        return tables[1];
    }

    public Array2D TableC()
    {
        return tables[2];
    }

    public Array2D TableD()
    {
        return tables[3];
    }
}
