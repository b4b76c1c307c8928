/// <summary>
/// Clamps value into minimum..maximum: Interpolate(0, 15, 10) gives 10 and Interpolate(0, -3, 10)
/// gives 0.
/// </summary>
internal sealed class ClampProcessor: IInterpolator
{
  public ClampProcessor()
  {
  }

  public double Interpolate(
    double minimum, double value, double maximum)
  {
    if (value < minimum)
    {
      return minimum;
    }
    if (value > maximum)
    {
      return maximum;
    }
    return value;
  }
}
