/// <summary>
/// The part a point plays in a figure given as points with kinds: it starts the figure, or ends a
/// straight line, or belongs to a cubic curve.
/// </summary>
internal enum SegmentKind
{
    Start,
    Line,
    Bezier
}
