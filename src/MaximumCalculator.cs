/// <summary>
/// Maps a pair of values to the larger one; when they are equal or unordered (for example NaN),
/// the second is returned.
/// </summary>
internal sealed class MaximumCalculator : IRangeMapper
{
    public double MapRange(double first, double second)
    {
        if (first > second)
            return first;
        return second;
    }
}
