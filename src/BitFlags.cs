/// <summary>
/// Byte-order swaps and flag tests on integer values.
/// </summary>
internal static class BitFlags
{
    /// <summary>
    /// Exchanges the two bytes: 0x1234 becomes 0x3412.
    /// </summary>
    public static ushort SwapBytes(ushort value)
    {
        return (ushort)((value >> 8) | (value << 8));
    }

    /// <summary>
    /// Reverses the four bytes: 0x12345678 becomes 0x78563412.
    /// </summary>
    public static uint SwapBytes(uint value)
    {
        return (value >> 24) | ((value >> 8) & 0xFF00u) | ((value << 8) & 0xFF0000u) | (value << 24);
    }

    /// <summary>
    /// True when every bit of flag is set in value.
    /// </summary>
    public static bool HasFlags(int value, int flag)
    {
        return (value & flag) == flag;
    }
}
