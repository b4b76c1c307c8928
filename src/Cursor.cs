/// <summary>
/// Public position into an IndexedSequence. Advance increments index and reloads current from
/// GetAt, keeping the two in step.
/// </summary>
internal sealed class Cursor
{
	public IndexedSequence sequence;
	public int index;
	public int current;

	public Cursor(IndexedSequence sequence, int index, int current)
	{
		this.sequence = sequence;
		this.index = index;
		this.current = current;
	}

	public void Advance()
	{
		index++;
		current = sequence.GetAt(index);
	}
}
