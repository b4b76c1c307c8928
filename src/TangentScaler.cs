/*
 * Returns a times tan(b), after converting b with UnitConverter.SixtyThousandthsToAngle.
 */
using System;

internal sealed class TangentScaler : IRangeMapper
{

    public double MapRange(double a, double b)
    {
        double vectorAngle;

        b = UnitConverter.SixtyThousandthsToAngle(b);

        vectorAngle = a * System.Math.Tan(b);

        return vectorAngle;
    }
}
