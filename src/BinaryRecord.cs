/*
 * Base for records read from a binary table at an absolute offset. Subclasses fill themselves in
 * ReadBody, usually after seeking to that offset. The static helpers read counted lists and tag
 * pairs from the current input position.
 */
using System.Collections.Generic;

internal abstract class BinaryRecord
{
	protected uint offset;

	internal abstract void ReadBody(BinaryInput input);

	protected BinaryRecord(long position)
	{
		this.offset = (uint)position;
	}

	/// <summary>
	/// A zero relative offset throws, so a record built this way never sits at its base.
	/// </summary>
	protected BinaryRecord(long baseOffset, long relativeOffset)
	{
		if (relativeOffset == 0)
		{
			throw new InvalidTableException(StringTable.Lookup(-823278985));
		}
		this.offset = (uint)(baseOffset + relativeOffset);
	}

	public uint GetOffset()
	{
		return offset;
	}

	/// <summary>
	/// Each pair is a four-character tag followed by a 16-bit value. A repeated tag makes
	/// Dictionary.Add throw.
	/// </summary>
	internal static Dictionary<string, long> ReadPairs(int count, BinaryInput input)
	{
		Dictionary<string, long> dictionary = new Dictionary<string, long>();
		for (int i = 0; i < count; i++)
		{
			string key = input.ReadTag(4);
			long value = input.ReadUInt16();
			dictionary.Add(key, value);
		}
		return dictionary;
	}

	internal static List<ushort> ReadUShortList(BinaryInput input)
	{
		ushort num = input.ReadUInt16();
		List<ushort> list = new List<ushort>((int)num);
		for (int i = 0; i < num; i++)
		{
			list.Add(input.ReadUInt16());
		}
		return list;
	}

	internal static T ReadRecord<T>(T record, BinaryInput input) where T : BinaryRecord
	{
		if (record.GetOffset() == 0U)
		{
			throw new InvalidTableException(StringTable.Lookup(-823278985));
		}
		record.ReadBody(input);
		return record;
	}

	internal static List<SetType> ReadSets<SetType, RuleTableType>(BinaryInput input) where SetType : new() where RuleTableType : BinaryRecord
	{
		return new List<SetType>();
	}
}
