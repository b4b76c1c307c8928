/// <summary>
/// The points of a glyph zone the hinting engine works on: their coordinates and whether an
/// instruction has touched them on each axis.
/// </summary>
internal sealed class AccumulatorBuffer
{
    public double[] X;
    public double[] Y;
    public bool[] TouchedX;
    public bool[] TouchedY;
}
