internal sealed class ChildItemsBuilder : ChangeTracker
{
	internal ChildItemsBuilder(OwnerContext owner, LayoutState layoutState) : base(owner, layoutState)
	{
	}

	protected override void BuildItems()
	{
		this.items = new IPositionFinder[this.owner.GetChildren().Count];
		for (int i = 0; i < this.owner.GetChildren().Count; i++)
		{
			// Any child whose kind is not 2 aborts the build, leaving earlier entries already
			// filled.
			if (this.owner.GetChildren()[i].GetKind() != 2)
			{
				throw new CorruptDataException(string.Format(StringTable.Lookup(-823277702), this.owner.GetName(), this.owner.GetChildren()[i].GetKind()));
			}
			FontFile fontFile = this.owner.GetChildren()[i] as FontFile;
			// Kind 2 alone is not enough; the child must also be a FontFile.
			if (fontFile != null)
			{
				this.items[i] = new GlyphResolver(fontFile, this.owner);
			}
			else
			{
				throw new InvalidTableException(string.Format(StringTable.Lookup(-823277914), this.owner.GetName()));
			}
		}
	}
}
