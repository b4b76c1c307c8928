/// <summary>
/// Divides the sum of the first two operands by the third: 4, 2, 3 gives 2. A zero divisor gives
/// infinity or NaN rather than an exception.
/// </summary>
internal sealed class AddDivideCalculator : IInterpolator
{
    public double Interpolate(double a, double b, double c)
    {
        return (a + b) / c;
    }
}
