/// <summary>
/// The sfnt 'OS/2' table: the fields an embedded-font header copies from it.
/// </summary>
internal sealed class FontTableReader : BinaryReaderBase
{
    internal FontTableReader(FontDataSource record, ByteSource data) : base(record, data)
    {
    }

    /// <summary>
    /// The usWeightClass field at byte 4.
    /// </summary>
    public int GetWeightClass()
    {
        return BinaryBuffer.ReadUInt16(4);
    }

    /// <summary>
    /// The fsType field (embedding permissions) at byte 8.
    /// </summary>
    public int GetFsType()
    {
        return BinaryBuffer.ReadUInt16(8);
    }

    /// <summary>
    /// A copy of the ten PANOSE bytes at byte 32.
    /// </summary>
    public byte[] GetPanose()
    {
        byte[] panose = new byte[10];
        BinaryBuffer.ReadBytes(32, panose, 0, panose.Length);
        return panose;
    }

    public long GetUnicodeRange1()
    {
        return BinaryBuffer.ReadUInt32(42);
    }

    public long GetUnicodeRange2()
    {
        return BinaryBuffer.ReadUInt32(46);
    }

    public long GetUnicodeRange3()
    {
        return BinaryBuffer.ReadUInt32(50);
    }

    public long GetUnicodeRange4()
    {
        return BinaryBuffer.ReadUInt32(54);
    }

    /// <summary>
    /// The fsSelection field at byte 62; bit 0 marks an italic font.
    /// </summary>
    public int GetStyleFlags()
    {
        return BinaryBuffer.ReadUInt16(62);
    }

    /// <summary>
    /// The first code page range word at byte 78; 0 for a version 0 table, which has none.
    /// </summary>
    public long GetCodePageRange1()
    {
        return rbs() >= 82 ? BinaryBuffer.ReadUInt32(78) : 0L;
    }

    /// <summary>
    /// The second code page range word at byte 82; 0 for a version 0 table, which has none.
    /// </summary>
    public long GetCodePageRange2()
    {
        return rbs() >= 86 ? BinaryBuffer.ReadUInt32(82) : 0L;
    }
}
