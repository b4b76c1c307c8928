/*
 * Reads the glyph offsets of a 'loca' table from a byte buffer, in the short or long entry format
 * fixed at construction. A glyph's data runs from its offset to the next, so the table holds one
 * offset more than there are glyphs, and lengths come from neighbouring pairs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Aspose.Xps;

internal sealed class GlyphOffsetTable : BinaryReaderBase
{
	private HeadTable.LocaFormat format;

	private int glyphCount;

	private GlyphOffsetTable(FontDataSource source, ByteSource data, HeadTable.LocaFormat format, int glyphCount) : base(source, data)
	{
		this.format = format;
		this.glyphCount = glyphCount;
	}

	public HeadTable.LocaFormat GetFormat()
	{
		return this.format;
	}

	public int GetGlyphCount()
	{
		return this.glyphCount;
	}

	public int GetOffset(int glyphIndex)
	{
		if (glyphIndex < 0 || glyphIndex >= this.glyphCount)
		{
			throw new IndexOutOfRangeException(StringTable.Lookup(-823327037));
		}
		return this.ReadOffset(glyphIndex);
	}

	public int GetLength(int glyphIndex)
	{
		if (glyphIndex < 0 || glyphIndex >= this.glyphCount)
		{
			throw new IndexOutOfRangeException(StringTable.Lookup(-823327037));
		}
		// A length is the gap to the next offset: short entries 10 and 14 give offsets 20 and 28,
		// so 8 bytes; equal offsets give 0, an empty glyph.
		return this.ReadOffset(glyphIndex + 1) - this.ReadOffset(glyphIndex);
	}

	public int GetOffsetCount()
	{
		return this.glyphCount + 1;
	}

	public int ReadOffset(int index)
	{
		// The index may equal the glyph count, to reach the closing offset that ends the last
		// glyph.
		if (index > this.glyphCount)
		{
			throw new IndexOutOfRangeException();
		}
		if (this.format == HeadTable.LocaFormat.Short)
		{
			// Short entries hold the offset halved in 2 bytes each; long entries hold it whole in
			// 4 bytes each.
			return 2 * BinaryBuffer.ReadUInt16(index * 2);
		}
		return BinaryBuffer.ReadUInt32AsInt(index * 4);
	}

	public EnumeratorBase<int> CreateEnumerator()
	{
		return new OffsetEnumerator(this);
	}

	internal sealed class OffsetTableBuilder : BinaryReaderBase.GlyphSlot
	{
		private List<int> offsets;

		private HeadTable.LocaFormat format = HeadTable.LocaFormat.Long;

		private int lastGlyph = -1;

		private OffsetTableBuilder(FontDataSource source, BigEndianWriter writer) : base(source, writer)
		{
		}

		private OffsetTableBuilder(FontDataSource source, ByteSource data) : base(source, data)
		{
		}
	}

	private sealed class OffsetEnumerator : EnumeratorBase<int>
	{
		/// <summary>
		/// Counts the offsets already stepped over, so GetCurrent reads position minus one and only
		/// makes sense after MoveNext returned true.
		/// </summary>
		private int position;

		private GlyphOffsetTable table;

		public OffsetEnumerator(GlyphOffsetTable table)
		{
			this.table = table;
		}

		/// <summary>
		/// Steps through every offset of the table, the closing one included.
		/// </summary>
		public override bool MoveNext()
		{
			if (this.position >= this.table.GetOffsetCount())
			{
				return false;
			}
			this.position++;
			return true;
		}

		public override int GetCurrent()
		{
			return this.table.ReadOffset(this.position - 1);
		}
	}
}
