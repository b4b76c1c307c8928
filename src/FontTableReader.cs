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
        return BinaryBuffer.mkz(4);
    }

    /// <summary>
    /// The fsType field (embedding permissions) at byte 8.
    /// </summary>
    public int GetFsType()
    {
        return BinaryBuffer.mkz(8);
    }

    /// <summary>
    /// A copy of the ten PANOSE bytes at byte 32.
    /// </summary>
    public byte[] GetPanose()
    {
        byte[] panose = new byte[10];
        BinaryBuffer.mkw(32, panose, 0, panose.Length);
        return panose;
    }

    public long GetUnicodeRange1()
    {
        return BinaryBuffer.ruv(42);
    }

    public long GetUnicodeRange2()
    {
        return BinaryBuffer.ruv(46);
    }

    public long GetUnicodeRange3()
    {
        return BinaryBuffer.ruv(50);
    }

    public long GetUnicodeRange4()
    {
        return BinaryBuffer.ruv(54);
    }

    /// <summary>
    /// The fsSelection field at byte 62; bit 0 marks an italic font.
    /// </summary>
    public int GetStyleFlags()
    {
        return BinaryBuffer.mkz(62);
    }

    /// <summary>
    /// The first code page range word at byte 78; 0 for a version 0 table, which has none.
    /// </summary>
    public long GetCodePageRange1()
    {
        return rbs() >= 82 ? BinaryBuffer.ruv(78) : 0L;
    }

    /// <summary>
    /// The second code page range word at byte 82; 0 for a version 0 table, which has none.
    /// </summary>
    public long GetCodePageRange2()
    {
        return rbs() >= 86 ? BinaryBuffer.ruv(82) : 0L;
    }
}
