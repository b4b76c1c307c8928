internal sealed class SlotArrayLoader : TableBuilderBase
{
	internal SlotArrayLoader(LayoutOptions options, LayoutState state) : base(options, state)
	{
	}

	protected override void CreateSubtables()
	{
		fza = new IPositionFinder[fyy.Subtables().Count];
		for (int i = 0; i < fyy.Subtables().Count; i++)
		{
			// Only kind 2 is accepted; any other kind aborts the whole load.
			if (fyy.Subtables()[i].GetKind() == 2)
			{
				RecordDescriptor descriptor = fyy.Subtables()[i] as RecordDescriptor;
				// Kind 2 entries must also be RecordDescriptor instances.
				if (descriptor == null)
				{
					throw new InvalidTableException(string.Format(StringTable.Lookup(-823277914), fyy.LookupType()));
				}
				fza[i] = new SlotBinding(descriptor, fyy);
			}
			else
			{
				throw new CorruptDataException(string.Format(StringTable.Lookup(-823277702), fyy.LookupType(), fyy.Subtables()[i].GetKind()));
			}
		}
	}
}
