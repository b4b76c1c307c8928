/*
 * Maps characters to glyphs through a list of ranges read from a table. Each range gives a first
 * code, a last code and the glyph of the first code, and glyphs rise by one per code inside the
 * range.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Aspose.Xps;

internal sealed class RangeCharMap : CharMapBase3
{
	private CharRange[] ranges;

	internal RangeCharMap(ushort platformId, ushort encodingId, Header header)
		: base(platformId, encodingId, header)
	{
	}

	/// <summary>
	/// Skips two 32-bit values, reads the range count, then reads three 32-bit values per range,
	/// before the base class reads what follows.
	/// </summary>
	internal override void ReadTable(BinaryInput input)
	{
		input.ReadUInt32();
		input.ReadUInt32();
		uint count = input.ReadUInt32();
		List<CharRange> list = new List<CharRange>();
		for (uint i = 0; i < count; i++)
		{
			CharRange range = new CharRange();
			range.StartCode = input.ReadUInt32();
			range.EndCode = input.ReadUInt32();
			range.StartGlyph = input.ReadUInt32();
			list.Add(range);
		}
		ranges = list.ToArray();
		base.ReadTable(input);
	}

	/// <summary>
	/// For a range 65 to 90 starting at glyph 10, 'C' (67) gives 10 + 67 - 65 = 12. The scan stops
	/// at the first range that starts above ch, and 0 comes back when no range holds ch.
	/// </summary>
	public override int GetGlyphIndex(char ch)
	{
		for (int i = 0; i < ranges.Length; i++)
		{
			if (ch >= ranges[i].StartCode && ch <= ranges[i].EndCode)
			{
				return (int)ranges[i].StartGlyph + ch - (int)ranges[i].StartCode;
			}
			if (ch < ranges[i].EndCode && ch < ranges[i].StartCode)
			{
				break;
			}
		}
		return 0;
	}

	/// <summary>
	/// Lists every code of each range, both ends included, in range order.
	/// </summary>
	public override List<uint> GetCodePoints()
	{
		List<uint> list = new List<uint>();
		for (int i = 0; i < ranges.Length; i++)
		{
			CharRange range = ranges[i];
			uint startCode = range.StartCode;
			uint endCode = range.EndCode;
			for (uint code = startCode; code <= endCode; code++)
			{
				list.Add(code);
			}
		}
		return list;
	}

	private sealed class CharRange
	{
		public uint StartCode;

		public uint EndCode;

		public uint StartGlyph;
	}
}
