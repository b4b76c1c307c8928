/// <summary>
/// Adds the first two operands and subtracts the third: 5, 3, 2 gives 6.
/// </summary>
internal sealed class AddSubtractCalculator : IInterpolator
{
    public double Interpolate(double a, double b, double c)
    {
        return a + b - c;
    }
}
