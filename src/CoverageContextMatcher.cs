using System.Collections.Generic;

/// <summary>
/// Applies a context rule of coverage format: each input glyph must be listed in its coverage, and
/// then the rule's nested lookups run over the input.
/// </summary>
internal sealed class CoverageContextMatcher : MatchingPatternBase
{
    private CoverageContextSubtable subtable;

    internal CoverageContextMatcher(CoverageContextSubtable subtable, LayoutOptions options, LayoutState state, IFinderFactory factory) : base(options, state, factory)
    {
        this.subtable = subtable;
    }

    /// <summary>
    /// A rule with no input glyphs never matches.
    /// </summary>
    public override bool TryFind(GlyphRun run, ref int index)
    {
        List<CmapTable2> coverages = subtable.GetCoverages();
        if (coverages.Count == 0)
        {
            return false;
        }
        if (!MatchCondition(run, index, new CoverageCondition(coverages), true))
        {
            return false;
        }
        return MatchSequence(run, ref index, coverages.Count, subtable.GetRecords());
    }

    private sealed class CoverageCondition : MatchingPatternBase.IMatchCondition
    {
        private List<CmapTable2> coverages;

        public CoverageCondition(List<CmapTable2> coverages)
        {
            this.coverages = coverages;
        }

        public int Length()
        {
            return coverages.Count;
        }

        public bool Accepts(int index, CodePoint item)
        {
            return coverages[index].ContainsCodePoint(item);
        }
    }
}
