/// <summary>
/// One table entry of a RecordBlock.
/// </summary>
internal sealed class TableEntry
{
}
