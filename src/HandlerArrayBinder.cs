internal sealed class HandlerArrayBinder : TableBuilderBase
{
	internal HandlerArrayBinder(LayoutOptions options, LayoutState configInternal)
		: base(options, configInternal)
	{
	}

	protected override void CreateSubtables()
	{
		// Slot i holds the handler for entry i, so an empty table yields an empty array.
		fza = new IPositionFinder[fyy.Subtables().Count];
		for (int i = 0; i < fyy.Subtables().Count; i++)
		{
			if (fyy.Subtables()[i].GetKind() == 1)
			{
				StyleRecord record = fyy.Subtables()[i] as StyleRecord;
				if (record == null)
				{
					throw new InvalidTableException(string.Format(StringTable.Lookup(-823277914), fyy.LookupType()));
				}
				fza[i] = new ObjectHandler(record, fyy);
			}
			else
			{
				// Any kind other than 1 aborts the whole build.
				throw new CorruptDataException(string.Format(StringTable.Lookup(-823277702), fyy.LookupType(), fyy.Subtables()[i].GetKind()));
			}
		}
	}
}
