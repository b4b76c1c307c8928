internal sealed class StoreSlot : TableBase2
{
	private Handle<LayoutOptions> store;

	internal StoreSlot(FontFileInfo a, FontFile2 b)
		: base(a, b)
	{
	}

	internal StoreSlot(FontFace a, uint b, uint g, uint i)
		: base(a, b, g, i)
	{
	}

	public Handle<LayoutOptions> GetStore()
	{
		return store;
	}

	internal override void ReadEntries(ushort a, BinaryInput b)
	{
		// Offset a is relative to the table's start, so the table offset is added.
		store = BinaryRecord.ReadRecord<Handle<LayoutOptions>>(new Handle<LayoutOptions>(GetOffset() + a), b);
	}
}
