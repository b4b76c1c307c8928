/*
 * Builds a byte table from a font's per-size glyph widths. For each record in the table under the
 * Hdmx tag and each of columnCount entries, it scales the advance width from the Hmtx table to
 * that record's pixel size and bit-packs the difference from the stored width. The packed deltas
 * follow an 8-byte header and a two-byte entry for each record.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Aspose.Xps;

internal sealed class ColorTableEncoder
{
	public ColorTableEncoder()
	{
	}

	private static int HeaderSize = 8;

	private static int EntrySize = 2;

	public BigEndianWriter Encode(CharMapTable table)
	{
		SampleTable samples = (SampleTable)table.FindGlyph(CodePointIds.Hdmx);
		WidthTable widths = (WidthTable)table.FindGlyph(CodePointIds.Hmtx);
		Metadata metadata = (Metadata)table.FindGlyph(CodePointIds.Maxp);
		int unitsPerEm = ((HeadTable)table.FindGlyph(CodePointIds.Head)).GetUnitsPerEm();
		int recordCount = samples.GetRecordCount();
		int columnCount = metadata.ReadValueAt4();
		BitPacker packer = new BitPacker();
		for (int i = 0; i < recordCount; i++)
		{
			int size = samples.GetPixelSize(i);
			for (int j = 0; j < columnCount; j++)
			{
				// Rounds size × advance / unitsPerEm to whole pixels by way of 1/64-pixel units.
				// Example: size 12, advance 1000 and unitsPerEm 2048 give (768000 + 1024) / 2048 =
				// 375, and (375 + 32) / 64 = 6.
				int expected = ((64 * size * widths.GetAdvanceWidth(j) + unitsPerEm / 2) / unitsPerEm + 32) / 64;
				int value = samples.GetGlyphWidth(i, j) - expected;
				packer.WriteValue(value);
			}
		}
		// Called once after all values so the packer can finish its last partial unit before ToByteArray
		// returns the bytes.
		packer.Flush();
		byte[] array = packer.ToByteArray();
		// The buffer holds the 8-byte header, two bytes per record and the packed data. With 3
		// records, the entries fill bytes 8 to 13 and the packed data starts at byte 14.
		BigEndianWriter writer = BigEndianWriter.Allocate(array.Length + HeaderSize + EntrySize * recordCount);
		writer.WriteUInt16(0, 0);
		writer.WriteUInt16(2, recordCount);
		writer.WriteUInt32(4, (long)samples.GetRecordSize());
		for (int k = 0; k < recordCount; k++)
		{
			writer.WriteByte(HeaderSize + EntrySize * k, (byte)samples.GetPixelSize(k));
			writer.WriteByte(HeaderSize + EntrySize * k + 1, (byte)samples.GetMaxWidth(k));
		}
		writer.WriteBytes(HeaderSize + EntrySize * recordCount, array, 0, array.Length);
		return writer;
	}
}
