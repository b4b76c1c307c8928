using System;

/// <summary>
/// The absolute value of its operand.
/// </summary>
internal sealed class agr : IScaler
{
    public double Scale(double value)
    {
        return Math.Abs(value);
    }
}
