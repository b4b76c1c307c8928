/// <summary>
/// A resolution or unit size held as a whole number of units per inch (96 for screen pixels, for
/// example); ScalingVisitor.ApplyRatio scales by the ratio of two of them.
/// </summary>
internal enum Dimension
{
}
