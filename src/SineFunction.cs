/*
 * Scales a value by the sine of an angle converted with UnitConverter.SixtyThousandthsToAngle.
 */
using System;

internal sealed class SineFunction : IRangeMapper
{
	public SineFunction()
	{
	}

	public double MapRange(double value, double angle)
	{
		angle = UnitConverter.SixtyThousandthsToAngle(angle);
		return value * Math.Sin(angle);
	}
}
