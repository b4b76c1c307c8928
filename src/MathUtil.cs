/// <summary>
/// Integer helpers for sfnt directory fields.
/// </summary>
internal static class MathUtil
{
    /// <summary>
    /// The exponent of the largest power of two not above value: 5 gives 2, 8 gives 3.
    /// </summary>
    public static int Log2(int value)
    {
        int result = 0;
        while ((value >>= 1) > 0)
        {
            result++;
        }
        return result;
    }
}
