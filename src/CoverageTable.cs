/// <summary>
/// Record holding a list of 16-bit glyph IDs, read at its offset as a count followed by the values.
/// GetCount and GetEntries need ReadBody to have run first.
/// </summary>
internal sealed class CoverageTable : BinaryRecord
{
	private ushort[] glyphIds;
	private BinaryRecord owner;
	internal CoverageTable(long baseOffset, long relativeOffset, BinaryRecord owner) : base(baseOffset, relativeOffset)
	{
		this.owner = owner;
	}

	public int GetCount()
	{
		return this.glyphIds.Length;
	}

	public ushort[] GetEntries()
	{
		return this.glyphIds;
	}

	internal override void ReadBody(BinaryInput input)
	{
		input.Seek(this.offset);
		this.glyphIds = BinaryRecord.ReadUShortList(input).ToArray();
	}
}
