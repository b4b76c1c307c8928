/// <summary>
/// The x axis as a direction of the hinting engine.
/// </summary>
internal sealed class XAxisVector : MergeStrategy
{
    public override double Project(double x, double y)
    {
        return x;
    }

    public override void Move(AccumulatorBuffer zone, int point, double distance)
    {
        zone.X[point] += distance;
        zone.TouchedX[point] = true;
    }
}
