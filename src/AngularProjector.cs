/*
 * Returns radius times the cosine of the direction angle of (x, y).
 */
using System;

internal sealed class AngularProjector : IInterpolator
{
	public AngularProjector() { }

	public double Interpolate(double radius, double x, double y)
	{
		return radius * Math.Cos(Math.Atan2(y, x));
	}
}
