internal sealed class StoreSlot : TableBase2
{
	private Handle<LayoutOptions> store;

	/// <summary>
	/// Whether this is the glyph positioning or the glyph substitution table: the same lookup type
	/// code names other subtables in each.
	/// </summary>
	private readonly LayoutState kind;

	internal StoreSlot(FontFileInfo a, FontFile2 b, LayoutState kind)
		: base(a, b)
	{
		this.kind = kind;
	}

	internal StoreSlot(FontFace a, uint b, uint g, uint i, LayoutState kind)
		: base(a, b, g, i)
	{
		this.kind = kind;
	}

	public LayoutState GetLayoutState()
	{
		return kind;
	}

	public Handle<LayoutOptions> GetStore()
	{
		return store;
	}

	internal override void ReadEntries(ushort a, BinaryInput b)
	{
		// Offset a is relative to the table's start, so the table offset is added.
		store = BinaryRecord.ReadRecord<Handle<LayoutOptions>>(new Handle<LayoutOptions>(GetOffset() + a, new LookupReader(kind).Read), b);
	}
}
