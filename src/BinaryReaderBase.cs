/// <summary>
/// An sfnt table: its directory entry and its bytes.
/// </summary>
internal class BinaryReaderBase : GlyphRecord
{
    private readonly FontDataSource record;

    internal BinaryReaderBase(FontDataSource record, ByteSource data) : base(data)
    {
        this.record = record;
    }

    /// <summary>
    /// The table's directory entry.
    /// </summary>
    public FontDataSource GetRecord()
    {
        return record;
    }

    /// <summary>
    /// The signed 32-bit value the table starts with; for most sfnt tables this is their version.
    /// </summary>
    protected int ReadInt()
    {
        return BinaryBuffer.ReadInt32(0);
    }

    /// <summary>
    /// The sfnt checksum of the table's bytes: the sum of its big-endian 32-bit words, the last
    /// one padded with zeros, modulo 2^32.
    /// </summary>
    public long GetChecksum()
    {
        int size = BinaryBuffer.Size();
        long sum = 0;
        int i = 0;
        for (; i + 4 <= size; i += 4)
        {
            sum += BinaryBuffer.ReadUInt32(i);
        }
        if (i < size)
        {
            long word = 0;
            for (int k = 0; k < 4; k++)
            {
                word = (word << 8) | (uint)(i + k < size ? BinaryBuffer.ReadByte(i + k) : 0);
            }
            sum += word;
        }
        return sum & 0xFFFFFFFFL;
    }

    /// <summary>
    /// The table's directory entry as text, for describing the table.
    /// </summary>
    protected string DescribeHeader()
    {
        return "[" + record + "]";
    }

    /// <summary>
    /// Builds a table from its directory entry and bytes.
    /// </summary>
    internal abstract class GlyphSlot : HandleOwnerBase
    {
        private readonly FontDataSource record;

        protected GlyphSlot(FontDataSource record, BigEndianWriter writer) : base(writer)
        {
            this.record = record;
        }

        protected GlyphSlot(FontDataSource record, ByteSource source) : base(source)
        {
            this.record = record;
        }

        /// <summary>
        /// The directory entry of the table being built.
        /// </summary>
        protected FontDataSource GetDataSource()
        {
            return record;
        }
    }
}
