/// <summary>
/// Holds an integer index and a double ratio as public fields.
/// </summary>
internal sealed class LayoutMetrics
{
    public int Index;
    public double Ratio;
}
