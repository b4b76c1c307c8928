/// <summary>
/// Returns a scaled by b / c, computed as a * b / c. For example, Interpolate(6, 4, 8) gives 3, and
/// c = 0 gives infinity or NaN rather than an exception.
/// </summary>
internal sealed class ProportionCalculator : IInterpolator {
    public ProportionCalculator() {
    }
    public double Interpolate(double a, double b, double c) {
        return a * b / c;
    }
}
