/// <summary>
/// One segment of a RecordBlock.
/// </summary>
internal sealed class Segment
{
}
