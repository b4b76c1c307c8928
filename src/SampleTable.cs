/// <summary>
/// The sfnt 'hdmx' table: a header (version, record count, record size), then one device record per
/// pixel size holding the size, the largest width and the width in pixels of every glyph.
/// </summary>
internal sealed class SampleTable : BinaryReaderBase
{
    private const int HeaderSize = 8;

    internal SampleTable(FontDataSource record, ByteSource data) : base(record, data)
    {
    }

    /// <summary>
    /// The number of device records (numRecords at byte 2).
    /// </summary>
    public int GetRecordCount()
    {
        return BinaryBuffer.ReadUInt16(2);
    }

    /// <summary>
    /// The size of one device record in bytes (sizeDeviceRecord at byte 4).
    /// </summary>
    public int GetRecordSize()
    {
        return BinaryBuffer.ReadUInt32AsInt(4);
    }

    /// <summary>
    /// The pixel size of a device record.
    /// </summary>
    public int GetPixelSize(int record)
    {
        return BinaryBuffer.ReadByte(RecordStart(record));
    }

    /// <summary>
    /// The largest width of a device record.
    /// </summary>
    public int GetMaxWidth(int record)
    {
        return BinaryBuffer.ReadByte(RecordStart(record) + 1);
    }

    /// <summary>
    /// The width in pixels of a glyph in a device record.
    /// </summary>
    public int GetGlyphWidth(int record, int glyph)
    {
        return BinaryBuffer.ReadByte(RecordStart(record) + 2 + glyph);
    }

    private int RecordStart(int record)
    {
        return HeaderSize + record * GetRecordSize();
    }
}
