/// <summary>
/// A font table held as its bytes. The setters of a table's fields write the new value into the
/// bytes at the field's offset, so the array given at construction always holds the current table.
/// </summary>
internal abstract class ByteBackedFontTable
{
    private readonly ByteBackedTableTag tag;
    private readonly byte[] data;

    protected ByteBackedFontTable(ByteBackedTableTag tag, byte[] tableData)
    {
        this.tag = tag;
        this.data = tableData;
    }

    /// <summary>
    /// Writes a 32-bit value at the offset, high byte first.
    /// </summary>
    protected void WriteUInt32(int offset, uint value)
    {
        data[offset] = (byte)(value >> 24);
        data[offset + 1] = (byte)(value >> 16);
        data[offset + 2] = (byte)(value >> 8);
        data[offset + 3] = (byte)value;
    }

    /// <summary>
    /// Writes a 16-bit value at the offset, high byte first.
    /// </summary>
    protected void WriteUInt16(int offset, ushort value)
    {
        data[offset] = (byte)(value >> 8);
        data[offset + 1] = (byte)value;
    }

    /// <summary>
    /// Writes a signed 16-bit value at the offset, high byte first.
    /// </summary>
    protected void WriteInt16(int offset, short value)
    {
        WriteUInt16(offset, (ushort)value);
    }
}
