using System;

/// <summary>
/// The y projection of radius along the direction of (x, y), the counterpart of
/// <see cref="AngularProjector"/>. For example, radius 2 at (0, 1) gives 2.
/// </summary>
internal sealed class AngularYProjector : IInterpolator
{
    public double Interpolate(double radius, double x, double y)
    {
        return radius * Math.Sin(Math.Atan2(y, x));
    }
}
