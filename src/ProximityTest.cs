using System;

/// <summary>
/// Compares coordinates within a tolerance.
/// </summary>
internal static class ProximityTest
{
    public static bool AreClose(double a, double b, double tolerance)
    {
        return Math.Abs(a - b) <= tolerance;
    }
}
