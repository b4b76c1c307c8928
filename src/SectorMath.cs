/// <summary>
/// Maps compound file sector numbers to byte offsets. Regular sectors are 512 bytes and are
/// counted after the 512-byte header; mini sectors are 64 bytes counted from the start of the
/// mini stream.
/// </summary>
internal static class SectorMath
{
    public static long SectorToOffset(uint sector, bool regular)
    {
        return regular ? ((long)sector + 1L) * 512L : (long)sector * 64L;
    }

    public static uint OffsetToSector(long offset, bool regular)
    {
        return regular ? (uint)(offset / 512L - 1L) : (uint)(offset / 64L);
    }
}
