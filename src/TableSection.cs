/*
 * Reads a section whose body holds a list of 16-bit offsets and a CmapTable2 header whose mapping
 * count must equal that list's length, or CorruptDataException is thrown. Each offset is taken
 * relative to the section's own offset and points at another 16-bit list, which is added to rows
 * in the same order. With section offset 100 and offsets [10, 30], lists are read at 110 and 130.
 */
using System;
using System.Collections.Generic;
internal sealed class TableSection : ShapeElement {
	private CmapTable2 header;
	private List<List<ushort>> rows = new List<List<ushort>>();
	internal TableSection(long a, int b) : base(a, b) {
	}

	public CmapTable2 GetHeader() {
		return this.header;
	}

	public List<List<ushort>> GetRows() {
		return this.rows;
	}

	internal override string Describe() {
		return StringTable.Lookup(-823278223);
	}

	internal override void ReadBody(BinaryInput a) {
		if (a.crv() != (long)(ulong)(this.offset + 2u)) {
			a.crv((long)(this.offset + 2u));
		}

		int b = a.pli();
		List<ushort> g = BinaryRecord.ReadUShortList(a);
		this.header = BinaryRecord.ReadRecord<CmapTable2>(new CmapTable2((long)this.offset, (long)b), a);
		if (this.header.CountMappings() != g.Count) {
			throw new CorruptDataException(string.Format(StringTable.Lookup(-823278321), this.Describe(), g.Count, this.header.CountMappings()));
		}

		for (int i = 0; i < g.Count; i++) {
			a.crv((long)(this.offset + (uint)g[i]));
			List<ushort> r = BinaryRecord.ReadUShortList(a);
			this.rows.Add(r);
		}
	}
}
