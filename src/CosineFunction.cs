using System;

/// <summary>
/// Returns value times cos(angle), where the angle is first converted from sixty-thousandths of a
/// degree, the counterpart of <see cref="SineFunction"/>.
/// </summary>
internal sealed class CosineFunction : IRangeMapper
{
    public double MapRange(double value, double angle)
    {
        angle = UnitConverter.SixtyThousandthsToAngle(angle);
        return value * Math.Cos(angle);
    }
}
