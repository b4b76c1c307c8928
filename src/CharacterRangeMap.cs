/*
 * Maps characters to glyph indices through one dense array that covers a consecutive range of
 * codes read from the input.
 */
using System.Collections.Generic;

internal sealed class CharacterRangeMap : CharMapBase3
{
	private ushort[] glyphIds;

	private uint firstCode;

	private uint entryCount;

	internal CharacterRangeMap(ushort platformId, ushort encodingId, Header header) : base(platformId, encodingId, header)
	{
	}

	internal override void ReadTable(BinaryInput input)
	{
		// The first two 32-bit values are read and dropped, so that the next two reads fill
		// firstCode and entryCount.
		input.ReadUInt32();
		input.ReadUInt32();
		firstCode = input.ReadUInt32();
		entryCount = input.ReadUInt32();
		List<ushort> entries = new List<ushort>();
		for (long i = 0L; i < (long)((ulong)entryCount); i++)
		{
			entries.Add(input.pli());
		}
		glyphIds = entries.ToArray();
		base.ReadTable(input);
	}

	public override int GetGlyphIndex(char character)
	{
		// Codes outside firstCode to firstCode + entryCount − 1 give glyph 0; with firstCode 32
		// and three entries, code 33 reads glyphIds[1] and code 35 gives 0.
		if ((uint)character < firstCode || (uint)character >= firstCode + entryCount)
		{
			return 0;
		}
		return (int)glyphIds[(int)character - (int)firstCode];
	}
}
