internal sealed class HandlerArrayBinder : TableBuilderBase
{
	internal HandlerArrayBinder(LayoutOptions options, LayoutState configInternal)
		: base(options, configInternal)
	{
	}

	protected override void BuildHandlers()
	{
		// Slot i holds the handler for entry i, so an empty table yields an empty array.
		handlers = new IPositionFinder[table.GetEntries().Count];
		for (int i = 0; i < table.GetEntries().Count; i++)
		{
			if (table.GetEntries()[i].GetKind() == 1)
			{
				StyleRecord record = table.GetEntries()[i] as StyleRecord;
				if (record == null)
				{
					throw new InvalidTableException(string.Format(StringTable.Lookup(-823277914), table.GetName()));
				}
				handlers[i] = new ObjectHandler(record, table);
			}
			else
			{
				// Any kind other than 1 aborts the whole build.
				throw new CorruptDataException(string.Format(StringTable.Lookup(-823277702), table.GetName(), table.GetEntries()[i].GetKind()));
			}
		}
	}
}
