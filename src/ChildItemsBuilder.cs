using Aspose.Xps;

internal sealed class ChildItemsBuilder : ChangeTracker
{
	internal ChildItemsBuilder(LayoutOptions owner, LayoutState layoutState) : base(owner, layoutState)
	{
	}

	protected override void CreateSubtables()
	{
		this.fza = new IPositionFinder[this.fyy.Subtables().Count];
		for (int i = 0; i < this.fyy.Subtables().Count; i++)
		{
			// Any child whose kind is not 2 aborts the build, leaving earlier entries already
			// filled.
			if (this.fyy.Subtables()[i].GetKind() != 2)
			{
				throw new CorruptDataException(string.Format(StringTable.Lookup(-823277702), this.fyy.LookupType(), this.fyy.Subtables()[i].GetKind()));
			}
			FontFile fontFile = this.fyy.Subtables()[i] as FontFile;
			// Kind 2 alone is not enough; the child must also be a FontFile.
			if (fontFile != null)
			{
				this.fza[i] = new GlyphResolver(fontFile, this.fyy);
			}
			else
			{
				throw new InvalidTableException(string.Format(StringTable.Lookup(-823277914), this.fyy.LookupType()));
			}
		}
	}
}
