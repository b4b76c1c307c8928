/// <summary>
/// Holds segments, a kind byte, start, length, name and table entries in private fields.
/// </summary>
internal sealed class RecordBlock
{
	private Segment[] segments;

	private byte kind;

	private int start;

	private int length;

	private string name;

	private TableEntry[] entries;

	public RecordBlock()
	{
	}
}
