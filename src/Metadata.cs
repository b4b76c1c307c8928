/// <summary>
/// Reads fields of a fixed-layout binary record from BinaryBuffer, with each accessor passing its
/// own constant offset rather than advancing a shared position, so they can be called in any order.
/// The nested ParsedEntry only forwards its sources to SubReaderBase.
/// </summary>
internal sealed class Metadata : BinaryReaderBase
{
    /// <summary>
    /// Passes both sources unchanged to BinaryReaderBase; because it is private, only code inside
    /// Metadata can create an instance.
    /// </summary>
    private Metadata(FontDataSource a, ByteSource b)
        : base(a, b)
    {
    }

    /// <summary>
    /// Offset 0 uses ReadInt32, while every other field uses ReadUInt16. The next read starts at 4.
    /// </summary>
    public int ReadValueAt0()
    {
        return BinaryBuffer.ReadInt32(0);
    }

    public int ReadValueAt4()
    {
        return BinaryBuffer.ReadUInt16(4);
    }

    public int ReadValueAt6()
    {
        return BinaryBuffer.ReadUInt16(6);
    }

    public int ReadValueAt8()
    {
        return BinaryBuffer.ReadUInt16(8);
    }

    public int ReadValueAt10()
    {
        return BinaryBuffer.ReadUInt16(10);
    }

    public int ReadValueAt12()
    {
        return BinaryBuffer.ReadUInt16(12);
    }

    public int ReadValueAt14()
    {
        return BinaryBuffer.ReadUInt16(14);
    }

    public int ReadValueAt16()
    {
        return BinaryBuffer.ReadUInt16(16);
    }

    public int ReadValueAt18()
    {
        return BinaryBuffer.ReadUInt16(18);
    }

    /// <summary>
    /// Covers bytes 20 and 21; no accessor reads offset 22, so the next one starts at 24.
    /// </summary>
    public int ReadValueAt20()
    {
        return BinaryBuffer.ReadUInt16(20);
    }

    public int ReadValueAt24()
    {
        return BinaryBuffer.ReadUInt16(24);
    }

    public int ReadValueAt26()
    {
        return BinaryBuffer.ReadUInt16(26);
    }

    public int ReadValueAt28()
    {
        return BinaryBuffer.ReadUInt16(28);
    }

    public int ReadValueAt30()
    {
        return BinaryBuffer.ReadUInt16(30);
    }

    internal sealed class ParsedEntry : SubReaderBase
    {
        /// <summary>
        /// The two constructors let an entry be built over either a BigEndianWriter or a
        /// ByteSource, each forwarded to SubReaderBase.
        /// </summary>
        protected ParsedEntry(FontDataSource a, BigEndianWriter b)
            : base(a, b)
        {
        }

        protected ParsedEntry(FontDataSource a, ByteSource b)
            : base(a, b)
        {
        }
    }
}
