/*
 * Holds the lookup tables of a list record. The body reads a list of 16-bit offsets, each relative
 * to this record's start, and then reads one table at each offset, in the order the offsets are
 * listed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Aspose.Xps;

internal sealed class ItemList : BinaryRecord
{
	private List<LookupTable> tables = new List<LookupTable>();

	internal ItemList(long offset)
		: base(offset)
	{
	}

	public int GetCount()
	{
		return tables.Count;
	}

	public LookupTable this[int index] => tables[index];

	public LookupTable[] ToArray()
	{
		return tables.ToArray();
	}

	internal override void ReadBody(BinaryInput input)
	{
		input.crv(offset);
		List<ushort> offsets = BinaryRecord.ReadUShortList(input);
		for (int i = 0; i < offsets.Count; i++)
		{
			// For example, a list at 100 with an offset of 10 reads its table at 110.
			tables.Add(BinaryRecord.ReadRecord(new LookupTable(offset + offsets[i]), input));
		}
	}
}
