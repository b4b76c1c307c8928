using System;

/// <summary>
/// The square root of its operand; negative operands give NaN.
/// </summary>
internal sealed class SquareRootFunction : IScaler
{
    public double Scale(double value)
    {
        return Math.Sqrt(value);
    }
}
