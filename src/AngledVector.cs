using System;

/// <summary>
/// A direction of the hinting engine other than the axes, taken as a unit vector from the
/// vector it is made from. A zero vector measures and moves nothing.
/// </summary>
internal sealed class AngledVector : MergeStrategy
{
    private readonly double x;
    private readonly double y;

    public AngledVector(HintVector vector)
    {
        double length = Math.Sqrt(vector.GetX() * vector.GetX() + vector.GetY() * vector.GetY());
        if (length > 0d)
        {
            x = vector.GetX() / length;
            y = vector.GetY() / length;
        }
    }

    public override double Project(double dx, double dy)
    {
        return dx * x + dy * y;
    }

    /// <summary>
    /// The point moves on both axes it has a share in, and is touched on each of them.
    /// </summary>
    public override void Move(AccumulatorBuffer zone, int point, double distance)
    {
        if (x != 0d)
        {
            zone.X[point] += distance * x;
            zone.TouchedX[point] = true;
        }
        if (y != 0d)
        {
            zone.Y[point] += distance * y;
            zone.TouchedY[point] = true;
        }
    }
}
