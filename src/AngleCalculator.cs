/*
 * Turns an x, y pair into its angle with Math.Atan2 and passes the result to
 * UnitConverter.AngleToSixtyThousandths.
 */
using System;

internal sealed class AngleCalculator : IRangeMapper
{
    public double MapRange(double x, double y)
    {
        return UnitConverter.AngleToSixtyThousandths(Math.Atan2(y, x));
    }
}
