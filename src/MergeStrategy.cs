/// <summary>
/// A direction of the hinting engine: the projection vector measures distances along it and the
/// freedom vector moves points along it.
/// </summary>
internal abstract class MergeStrategy
{
    /// <summary>
    /// The length of the vector (x, y) measured along this direction.
    /// </summary>
    public abstract double Project(double x, double y);

    /// <summary>
    /// Moves a point of the zone by a distance along this direction and marks it touched.
    /// </summary>
    public abstract void Move(AccumulatorBuffer zone, int point, double distance);
}
