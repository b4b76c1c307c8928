/*
 * Reads glyph ids, class values, coverage ids and start and length records from a stored offset,
 * and returns them as counts or as array copies.
 */
using System.Collections.Generic;

internal sealed class LookupTable : BinaryRecord
{
	private List<ushort> glyphIds;

	private List<ushort> classValues = new List<ushort>();

	private List<ushort> coverage;

	private List<Segment2> records = new List<Segment2>();

	internal LookupTable(long position) : base(position)
	{
	}

	/// <summary>
	/// glyphIds and coverage are assigned only in ReadBody, so their counts and arrays need
	/// ReadBody to have run first.
	/// </summary>
	public int GlyphCount()
	{
		return glyphIds.Count;
	}

	public ushort[] GlyphIds()
	{
		return glyphIds.ToArray();
	}

	/// <summary>
	/// The stored class count includes one class that has no value read for it, so one is added
	/// back; a stored 0 reads no values and still reports 1.
	/// </summary>
	public int ClassCount()
	{
		return classValues.Count + 1;
	}

	public ushort[] ClassValues()
	{
		return classValues.ToArray();
	}

	public int CoverageCount()
	{
		return coverage.Count;
	}

	public ushort[] Coverage()
	{
		return coverage.ToArray();
	}

	public int RecordCount()
	{
		return records.Count;
	}

	public Segment2 GetRecord(int index)
	{
		return records[index];
	}

	public Segment2[] Records()
	{
		return records.ToArray();
	}

	internal override void ReadBody(BinaryInput input)
	{
		input.crv((long)base.offset);
		glyphIds = BinaryRecord.ReadUShortList(input);
		ushort classTotal = input.pli();
		for (int i = 0; i < (int)(classTotal - 1); i++)
		{
			classValues.Add(input.pli());
		}
		coverage = BinaryRecord.ReadUShortList(input);
		int recordTotal = (int)input.pli();
		for (int j = 0; j < recordTotal; j++)
		{
			ushort start = input.pli();
			ushort length = input.pli();
			records.Add(new Segment2(start, length));
		}
		GeometryBase.EnsureWithinLimit(records, this.ClassCount());
	}
}
