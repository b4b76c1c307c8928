/// <summary>
/// Maps code points to indices through two readers that both constructors register with the base
/// table. One reader takes a flat list of codes and the other takes ranged groups. Lookups and
/// counts go to the base class's mapping store.
/// </summary>
internal sealed class CmapTable2 : TableBase
{
	internal CmapTable2(long offset, long length) : base(offset, length, StringTable.Lookup(-823279537))
	{
		this.RegisterReaders();
	}

	internal CmapTable2(long offset) : base(offset, StringTable.Lookup(-823279537))
	{
		this.RegisterReaders();
	}

	public int GetGlyphCount()
	{
		return this.glyphCount;
	}

	protected override string GetTableName()
	{
		return StringTable.Lookup(-823279537);
	}

	public bool ContainsCodePoint(CodePoint codePoint)
	{
		return this.mappings.ContainsKey(codePoint);
	}

	public int IndexOf(CodePoint codePoint)
	{
		return this.GetMapping(codePoint);
	}

	public int CountMappings()
	{
		return this.mappings.Keys.Count;
	}

	private void RegisterReaders()
	{
		this.AddReader(new TableBase.SegmentReader(this.ReadSegments));
		this.AddReader(new TableBase.GroupReader(this.ReadGroups));
	}

	private void ReadSegments(BinaryInput input)
	{
		int count = (int) input.ReadUInt16();
		for (int index = 0; index < count; index++)
		{
			ushort code = input.ReadUInt16();
			// Each code maps to its position in the list, so the third code read maps to index 2.
			this.AddMapping((CodePoint) new CodePointRange((long) ((ulong) code)), index);
		}
	}

	private void ReadGroups(BinaryInput input)
	{
		int groupCount = (int) input.ReadUInt16();
		for (int group = 0; group < groupCount; group++)
		{
			int startCode = (int) input.ReadUInt16();
			int endCode = (int) input.ReadUInt16();
			int startIndex = (int) input.ReadUInt16();
			// The end code is inclusive: a group with start 65, end 67 and start index 10 maps
			// 65→10, 66→11 and 67→12. An end below the start adds nothing.
			for (int code = startCode; code < endCode + 1; code++)
			{
				this.AddMapping((CodePoint) new CodePointRange((long) code), startIndex + code - startCode);
			}
		}
	}
}
