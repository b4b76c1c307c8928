using System.Collections.Generic;
using System.Drawing;

internal sealed class SequenceMatcher : MatchingPatternBase
{
	private PatternSource pattern;

	internal SequenceMatcher(PatternSource pattern, LayoutOptions options, LayoutState state, IFinderFactory factory) : base(options, state, factory)
	{
		this.pattern = pattern;
	}

	/// <summary>
	/// Matches only if the GetInputCoverages list matches at index, the GetBacktrackCoverages list matches at index - 1, and the
	/// GetLookaheadCoverages list matches right after the GetInputCoverages items. For index 5 with 3 GetInputCoverages items, GetLookaheadCoverages is checked
	/// from 8. Any failed check returns false before MatchSequence runs.
	/// </summary>
	public override bool TryFind(GlyphRun run, ref int index)
	{
		// An empty GetInputCoverages list never matches.
		if (pattern.GetInputCoverages().Count == 0)
			return false;
		if (!MatchCondition(run, index, new ItemListPredicate(pattern.GetInputCoverages()), true))
			return false;
		if (!MatchCondition(run, index - 1, new ItemListPredicate(pattern.GetBacktrackCoverages()), false))
			return false;
		if (!MatchCondition(run, index + pattern.GetInputCoverages().Count, new ItemListPredicate(pattern.GetLookaheadCoverages()), true))
			return false;

		return this.MatchSequence(run, ref index, pattern.GetInputCoverages().Count, pattern.GetLookupRecords());
	}

	/// <summary>
	/// Holds the pattern's list by reference, so later changes to that list are seen here.
	/// </summary>
	private sealed class ItemListPredicate : MatchingPatternBase.IMatchCondition
	{
		private List<CmapTable2> items;

		public ItemListPredicate(List<CmapTable2> items)
		{
			this.items = items;
		}

		public int Length()
		{
			return items.Count;
		}

		/// <summary>
		/// The glyph at the index-th position must be listed in the index-th coverage.
		/// </summary>
		public bool Accepts(int index, CodePoint item)
		{
			return items[index].ContainsCodePoint(item);
		}
	}
}
