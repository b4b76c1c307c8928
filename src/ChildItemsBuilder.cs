/*
 * Fills the inherited finder array with one GlyphResolver per subtable of the inherited lookup,
 * indexed to match, and stops with an exception at the first subtable that is rejected.
 */
using Aspose.Xps;

internal sealed class ChildItemsBuilder : ChangeTracker
{
	internal ChildItemsBuilder(LayoutOptions owner, LayoutState layoutState) : base(owner, layoutState)
	{
	}

	protected override void CreateSubtables()
	{
		this.subtableFinders = new IPositionFinder[this.lookup.Subtables().Count];
		for (int i = 0; i < this.lookup.Subtables().Count; i++)
		{
			// Kind is checked before the cast, so a subtable of another kind raises
			// CorruptDataException, while one of kind 2 that is not a FontFile raises
			// InvalidTableException.
			if (this.lookup.Subtables()[i].GetKind() != 2)
			{
				throw new CorruptDataException(string.Format(StringTable.Lookup(-823277702), this.lookup.LookupType(), this.lookup.Subtables()[i].GetKind()));
			}
			FontFile fontFile = this.lookup.Subtables()[i] as FontFile;
			if (fontFile != null)
			{
				this.subtableFinders[i] = new GlyphResolver(fontFile, this.lookup);
			}
			else
			{
				throw new InvalidTableException(string.Format(StringTable.Lookup(-823277914), this.lookup.LookupType()));
			}
		}
	}
}
