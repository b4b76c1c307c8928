using System;

/// <summary>
/// Conversions between degrees and radians.
/// </summary>
internal static class AngleMath
{
    /// <summary>
    /// Degrees to radians.
    /// </summary>
    public static double ToRadians(double degrees)
    {
        return degrees * Math.PI / 180d;
    }

    /// <summary>
    /// Radians to degrees.
    /// </summary>
    public static double ToDegrees(double radians)
    {
        return radians * 180d / Math.PI;
    }
}
