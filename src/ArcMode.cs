/// <summary>
/// The way an arc turns from its start to its end, in page coordinates (y down).
/// </summary>
internal enum ArcMode
{
    CounterClockwise,
    Clockwise
}
