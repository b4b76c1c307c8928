/// <summary>
/// Tags of the font tables kept as byte arrays, as their four characters read big-endian.
/// </summary>
internal enum ByteBackedTableTag : uint
{
    /// <summary>
    /// The font header table.
    /// </summary>
    erq = 0x68656164,

    /// <summary>
    /// The OS/2 and Windows metrics table.
    /// </summary>
    ert = 0x4F532F32
}
