/// <summary>
/// 16.16 fixed-point numbers as sfnt headers store them, such as the font version.
/// </summary>
internal static class PlatformNames
{
    /// <summary>
    /// The fixed-point value with the given integer and fraction parts.
    /// </summary>
    public static int Encode(int integer, int fraction)
    {
        return (integer << 16) | (fraction & 0xFFFF);
    }

    /// <summary>
    /// The value as its integer part, a point, and its fraction part, as stored.
    /// </summary>
    public static string GetName(int value)
    {
        return (value >> 16) + "." + (value & 0xFFFF);
    }
}
