/// <summary>
/// Reads, rewrites and writes a table of nine fixed header fields, followed only for kind 131072 by
/// a list of 16-bit codes and a list of short ASCII strings. Kinds 65536 and 196608 carry the
/// header alone, and any other kind throws in the constructor, in WriteTo and in ResetAndRemap. A
/// code from 258 to 32767 refers to string number code - 258; every other code stands alone.
/// ResetAndRemap zeroes four header fields and rebuilds the codes in a new index order, keeping
/// only the strings those codes use.
/// </summary>
internal sealed class LzwCodeTable : FontOptions
{
	internal int kind;
	internal int version;
	internal short flags;
	internal short reserved;
	internal int sourceOffset;
	internal int currentBits;
	internal int splitCount;
	internal int matchCount;
	internal int runLength;
	internal int codeCount;
	internal int[] codes;
	internal System.Collections.Generic.List<string> strings;
	internal LzwCodeTable(FontReader reader)
	{
		kind = reader.ReadInt32();
		version = reader.ReadInt32();
		flags = reader.ReadInt16();
		reserved = reader.ReadInt16();
		sourceOffset = reader.ReadInt32();
		currentBits = reader.ReadInt32();
		splitCount = reader.ReadInt32();
		matchCount = reader.ReadInt32();
		runLength = reader.ReadInt32();
		switch (kind)
		{
			case 131072:

				codeCount = reader.ReadUInt16();
				codes = new int[codeCount];
				int maxIndex = 0;
				for (int index = 0; index < codes.Length; index++)
				{
					ushort code = reader.ReadUInt16();
					codes[index] = code;
					// Codes above 32767 are left out of the maximum, so only codes in the string
					// range decide how many strings follow.
					if (code <= 32767)
					{
						maxIndex = System.Math.Max((int) code, maxIndex);
					}
				}

				// One string is read for each code from 258 up to the largest such code: a largest
				// code of 260 gives 3 strings. When every code is below 258 the count goes
				// negative and is clamped to 0.
				int stringCount = maxIndex - 258 + 1;
				stringCount = stringCount < 0 ? 0 : stringCount;
				strings = new System.Collections.Generic.List<string>(stringCount);
				for (int stringIndex = 0; stringIndex < stringCount; stringIndex++)
				{
					strings.Add(ReadString(reader));
				}

				return;
			case 65536:
			case 196608:
				return;
			default:
				throw new System.InvalidOperationException(StringTable.Lookup(-823227687));
		}
	}

	internal override void WriteTo(FontWriter writer)
	{
		writer.WriteInt32(kind);
		writer.WriteInt32(version);
		writer.WriteUInt16(flags);
		writer.WriteUInt16(reserved);
		writer.WriteInt32(sourceOffset);
		writer.WriteInt32(currentBits);
		writer.WriteInt32(splitCount);
		writer.WriteInt32(matchCount);
		writer.WriteInt32(runLength);
		switch (kind)
		{
			case 131072:

				writer.WriteUInt16(codeCount);
				int[] codeArray = codes;
				for (int index = 0; index < codeArray.Length; index++)
				{
					int code = codeArray[index];
					writer.WriteUInt16(code);
				}

				// Strings are written in list order, so a code's string number must match its
				// place in the list.
				for (int stringIndex = 0; stringIndex < strings.Count; stringIndex++)
				{
					WriteString(strings[stringIndex], writer);
				}

				return;
			case 65536:
			case 196608:
				return;
			default:
				throw new System.InvalidOperationException(StringTable.Lookup(-823227687));
		}
	}

	internal void ResetAndRemap(System.Collections.Generic.SortedList<int, int> mapping)
	{
		// Only the four header fields after sourceOffset are zeroed; kind, version, flags and
		// sourceOffset keep their values.
		currentBits = 0;
		splitCount = 0;
		matchCount = 0;
		runLength = 0;
		switch (kind)
		{
			case 131072:
				RemapCodes(mapping);
				return;
			case 65536:
			case 196608:
				return;
			default:
				throw new System.InvalidOperationException(StringTable.Lookup(-823227687));
		}
	}

	private void RemapCodes(System.Collections.Generic.SortedList<int, int> mapping)
	{
		int index;
		int code;
		// Each pair maps an old index (key) to a new index (value). Every new index must be below
		// the number of pairs, or the store into newCodes throws.
		int[] newCodes = new int[mapping.Count];
		System.Collections.Generic.List<string> newStrings = new System.Collections.Generic.List<string>();
		for (index = 0; index < mapping.Count; index++)
		{
			int newIndex;
			int oldIndex = mapping.Keys[index];
			newIndex = mapping.Values[index];
			code = codes[oldIndex];
			// Codes outside the string range are copied unchanged.
			if (code < 258 || code > 32767)
			{
				newCodes[newIndex] = (ushort) code;
			}
			else
			{
				// Each string code gets the next new string slot in ascending old-index order. For
				// example, old indexes 5 and 9 holding codes 300 and 259 get strings 0 and 1, that
				// is codes 258 and 259. Two indexes that share one string each add their own copy.
				string text = strings[code - 258];
				newStrings.Add(text);
				int stringIndex = newStrings.Count - 1;
				newCodes[newIndex] = (ushort) (stringIndex + 258);
			}
		}

		codeCount = (ushort) mapping.Count;
		codes = newCodes;
		strings = newStrings;
	}

	private static string ReadString(FontReader reader)
	{
		// Each string is a length byte followed by that many bytes decoded as ASCII, so a string
		// is at most 255 bytes long.
		int length = reader.ReadByte();
		byte[] bytes = reader.ReadBytes(length);
		return System.Text.Encoding.ASCII.GetString(bytes);
	}

	private static void WriteString(string text, FontWriter writer)
	{
		// A longer string would not fit the one-byte length prefix that ReadString expects.
		if (text.Length > 255)
		{
			throw new System.InvalidOperationException(StringTable.
														   Lookup(-823227662));
		}

		byte[] bytes = System.Text.Encoding.ASCII.GetBytes(text);
		writer.Write((byte) bytes.Length);
		writer.Write(bytes, 0, bytes.Length);
	}
}
