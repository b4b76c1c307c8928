/// <summary>
/// A table builder whose table is made from the builder's bytes by the subclass.
/// </summary>
internal abstract class SubReaderBase : BinaryReaderBase.GlyphSlot
{
    protected SubReaderBase(FontDataSource record, BigEndianWriter writer) : base(record, writer)
    {
    }

    protected SubReaderBase(FontDataSource record, ByteSource source) : base(record, source)
    {
    }

    /// <summary>
    /// Makes the table from the given bytes; by default a plain table under this builder's entry.
    /// </summary>
    protected virtual GlyphRecord CreateHandler(ByteSource bytes)
    {
        return new BinaryReaderBase(GetDataSource(), bytes);
    }
}
