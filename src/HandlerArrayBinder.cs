/// <summary>
/// Builds one position finder per subtable of the current lookup, wrapping each kind-1 subtable in
/// an ObjectHandler; any other kind, or a kind-1 subtable that is not a StyleRecord, aborts the
/// build with an exception.
/// </summary>
internal sealed class HandlerArrayBinder : TableBuilderBase
{
	internal HandlerArrayBinder(LayoutOptions options, LayoutState configInternal)
		: base(options, configInternal)
	{
	}

	protected override void CreateSubtables()
	{
		// Each finder goes at the same index as its subtable.
		subtableFinders = new IPositionFinder[lookup.Subtables().Count];
		for (int i = 0; i < lookup.Subtables().Count; i++)
		{
			if (lookup.Subtables()[i].GetKind() == 1)
			{
				StyleRecord record = lookup.Subtables()[i] as StyleRecord;
				if (record == null)
				{
					throw new InvalidTableException(string.Format(StringTable.Lookup(-823277914), lookup.LookupType()));
				}
				subtableFinders[i] = new ObjectHandler(record, lookup);
			}
			else
			{
				throw new CorruptDataException(string.Format(StringTable.Lookup(-823277702), lookup.LookupType(), lookup.Subtables()[i].GetKind()));
			}
		}
	}
}
