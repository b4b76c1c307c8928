/*
 * Maps character codes to glyphs for one contiguous run of codes: the header gives the first code
 * and the count, and a table of 16-bit glyph ids follows, one per code. ChunkEntry slices this
 * subtable's bytes out of the whole map and builds the table from them, and the enumerator walks
 * the codes the run covers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Xml;
using Aspose.Xps.XpsModel;

internal sealed class ChunkTable : CmapSubtable
{
	private Int32 firstCode;
	private Int32 entryCount;

	protected ChunkTable(ByteSource source, FontLoadOptions options) : base(source, 10, options)
	{
		firstCode = BinaryBuffer.ReadUInt32AsInt(12);
		entryCount = BinaryBuffer.ReadInt32(16);
	}

	public override int GetGlyph(int code)
	{
		// Codes outside firstCode up to but not including firstCode + entryCount have no entry;
		// with firstCode 32 and entryCount 10, codes 32 to 41 are mapped and 42 gives the missing
		// glyph.
		if (code < firstCode || code >= firstCode + entryCount)
		{
			return FontConstants.MissingGlyph;
		}

		// The 16-bit glyph ids start at byte 20 and are indexed by offset from firstCode, so code 40
		// with firstCode 32 reads entry 8.
		return BinaryBuffer.ReadUInt16(20 + (code - firstCode) * 2);
	}

	/// <summary>
	/// The language field is stored at offset 8 of the header.
	/// </summary>
	public override int GetLanguage()
	{
		return BinaryBuffer.ReadUInt32AsInt(8);
	}

	public override EnumeratorBase<int> CreateEnumerator()
	{
		return new ChunkTable.ChunkEnumerator(this);
	}

	internal sealed class ChunkEntry : CmapSubtable.CmapSubtableBase
	{
		/// <summary>
		/// The slice starts at the subtable's offset and is as long as the 32-bit length stored
		/// four bytes into it.
		/// </summary>
		internal ChunkEntry(BigEndianWriter source, int offset, FontLoadOptions options) : base(source == null ? null : (BigEndianWriter) source.Slice(offset, source.ReadUInt32AsInt(offset + 4)), CmapFormat.
																												   Format10,
												options)
		{
		}

		internal ChunkEntry(ByteSource source, int offset, FontLoadOptions options)
			: base(source == null
					   ? null
					   : (ByteSource) source.Slice(offset, source.ReadUInt32AsInt(offset + 4)), CmapFormat.Format10, options)
		{
		}

		protected override CmapSubtable CreateSubtable(ByteSource data)
		{
			return new ChunkTable(data, GetId());
		}
	}

	private sealed class ChunkEnumerator : EnumeratorBase<int>
	{
		private int position;
		private ChunkTable table;

		public ChunkEnumerator(ChunkTable owner)
		{
			table = owner;
			position = owner.firstCode;
		}

		public override bool MoveNext()
		{
			if (position >= table.firstCode + table.entryCount)
			{
				return false;
			}
			position++;
			return true;
		}

		public override int GetCurrent()
		{
			// MoveNext advances before returning true, so the first current code is firstCode and
			// the last is firstCode + entryCount - 1.
			return position - 1;
		}
	}
}
