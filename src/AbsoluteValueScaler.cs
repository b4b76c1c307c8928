using System;

/// <summary>
/// The absolute value of its operand.
/// </summary>
internal sealed class AbsoluteValueScaler : IScaler
{
    public double Scale(double value)
    {
        return Math.Abs(value);
    }
}
