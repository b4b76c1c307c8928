/// <summary>
/// The fields of an embedded-font file header as written, for callers that want them without
/// parsing the bytes again. Names are stored as UTF-16 little-endian bytes; each size is in bytes.
/// </summary>
internal sealed class TableRecord
{
    /// <summary>
    /// The size of the whole file, header and font data.
    /// </summary>
    public uint EotSize;

    /// <summary>
    /// The size of the font data that follows the header.
    /// </summary>
    public uint FontDataSize;

    public uint Version;

    /// <summary>
    /// Processing flags; bit 4 marks font data in the compressed form.
    /// </summary>
    public uint Flags;

    /// <summary>
    /// The ten PANOSE classification bytes of the OS/2 table.
    /// </summary>
    public byte[] Panose;

    public byte Charset;

    /// <summary>
    /// 1 for an italic font, else 0.
    /// </summary>
    public byte Italic;

    public uint Weight;

    /// <summary>
    /// The embedding permissions of the OS/2 table.
    /// </summary>
    public ushort FsType;

    /// <summary>
    /// The four 32-bit Unicode range words of the OS/2 table.
    /// </summary>
    public uint[] UnicodeRange;

    /// <summary>
    /// The two 32-bit code page range words of the OS/2 table.
    /// </summary>
    public uint[] CodePageRange;

    /// <summary>
    /// The checkSumAdjustment of the font's head table.
    /// </summary>
    public uint CheckSumAdjustment;

    public ushort Padding1;

    public ushort FamilyNameSize;

    public byte[] FamilyName;

    public ushort Padding2;

    public ushort StyleNameSize;

    public byte[] StyleName;

    public ushort Padding3;

    public ushort VersionNameSize;

    public byte[] VersionName;

    public ushort Padding4;

    public ushort FullNameSize;

    public byte[] FullName;

    public ushort Padding5;

    public ushort Padding6;
}
