/// <summary>
/// The sfnt 'head' table.
/// </summary>
internal sealed class HeadTable : BinaryReaderBase
{
    /// <summary>
    /// How the 'loca' table stores glyph offsets: Short as 16-bit halves of the offset, Long as
    /// 32-bit offsets (the head table's indexToLocFormat 0 and 1).
    /// </summary>
    public enum LocaFormat
    {
        Short = 0,
        Long = 1
    }

    private HeadTable(FontDataSource record, ByteSource data) : base(record, data)
    {
    }

    /// <summary>
    /// The checkSumAdjustment field at byte 8.
    /// </summary>
    public long GetChecksumAdjustment()
    {
        return BinaryBuffer.ReadUInt32(8);
    }

    /// <summary>
    /// The unitsPerEm field at byte 18.
    /// </summary>
    public int GetUnitsPerEm()
    {
        return BinaryBuffer.ReadUInt16(18);
    }
}
