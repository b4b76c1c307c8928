internal sealed class SlotArrayLoader : TableBuilderBase
{
	internal SlotArrayLoader(LayoutOptions options, LayoutState state) : base(options, state)
	{
	}

	protected override void CreateSubtables()
	{
		fza = new IPositionFinder[fyy.qbd().Count];
		for (int i = 0; i < fyy.qbd().Count; i++)
		{
			// Only kind 2 is accepted; any other kind aborts the whole load.
			if (fyy.qbd()[i].GetKind() == 2)
			{
				RecordDescriptor descriptor = fyy.qbd()[i] as RecordDescriptor;
				// Kind 2 entries must also be RecordDescriptor instances.
				if (descriptor == null)
				{
					throw new InvalidTableException(string.Format(StringTable.Lookup(-823277914), fyy.qbb()));
				}
				fza[i] = new SlotBinding(descriptor, fyy);
			}
			else
			{
				throw new CorruptDataException(string.Format(StringTable.Lookup(-823277702), fyy.qbb(), fyy.qbd()[i].GetKind()));
			}
		}
	}
}
