/// <summary>
/// A length given in points, such as a font size, a character spacing or the space around a
/// paragraph. A new one is zero.
/// </summary>
internal sealed class PointLength
{
    private double points;

    public PointLength()
    {
    }

    public PointLength(double points)
    {
        this.points = points;
    }

    /// <summary>
    /// The length in document units (EMU), rounded to whole units.
    /// </summary>
    public double GetEmu()
    {
        return UnitConverter.PointsToRoundedEmu(points);
    }

    /// <summary>
    /// The length in points.
    /// </summary>
    public double GetPoints()
    {
        return points;
    }
}
