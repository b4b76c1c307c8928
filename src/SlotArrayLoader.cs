/// <summary>
/// Builds one position finder per lookup subtable, storing each in subtableFinders at the
/// subtable's own index. Only kind-2 subtables that are RecordDescriptor instances get a
/// SlotBinding; any other kind-2 subtable throws InvalidTableException, and any other kind throws
/// CorruptDataException, ending the whole build.
/// </summary>
internal sealed class SlotArrayLoader : TableBuilderBase
{
	internal SlotArrayLoader(LayoutOptions options, LayoutState state) : base(options, state)
	{
	}

	protected override void CreateSubtables()
	{
		subtableFinders = new IPositionFinder[lookup.Subtables().Count];
		for (int i = 0; i < lookup.Subtables().Count; i++)
		{
			if (lookup.Subtables()[i].GetKind() == 2)
			{
				RecordDescriptor descriptor = lookup.Subtables()[i] as RecordDescriptor;
				if (descriptor == null)
				{
					throw new InvalidTableException(string.Format(StringTable.Lookup(-823277914), lookup.LookupType()));
				}
				subtableFinders[i] = new SlotBinding(descriptor, lookup);
			}
			else
			{
				throw new CorruptDataException(string.Format(StringTable.Lookup(-823277702), lookup.LookupType(), lookup.Subtables()[i].GetKind()));
			}
		}
	}
}
