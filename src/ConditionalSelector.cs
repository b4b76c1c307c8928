/// <summary>
/// Chooses between the second and third operands: the second when the first is above zero,
/// otherwise the third.
/// </summary>
internal sealed class ConditionalSelector : IInterpolator
{
    public double Interpolate(double condition, double whenPositive, double otherwise)
    {
        return condition > 0d ? whenPositive : otherwise;
    }
}
