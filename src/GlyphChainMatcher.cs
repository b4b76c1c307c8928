/// <summary>
/// Applies a chained context rule that lists glyphs: the input glyphs, the glyphs before them (read
/// backwards) and the glyphs after them must be the glyphs a rule lists, and then the rule's nested
/// lookups run over the input.
/// </summary>
internal sealed class GlyphChainMatcher : MatchingPatternBase
{
    private GlyphChainSubtable subtable;

    internal GlyphChainMatcher(GlyphChainSubtable subtable, LayoutOptions options, LayoutState state, IFinderFactory factory) : base(options, state, factory)
    {
        this.subtable = subtable;
    }

    /// <summary>
    /// The rules of the covered first glyph are tried in table order; the first that matches is
    /// applied.
    /// </summary>
    public override bool TryFind(GlyphRun run, ref int index)
    {
        int coverageIndex = subtable.GetCoverage().IndexOf(run.GlyphAt(index).GetGlyph());
        if (coverageIndex == -1)
        {
            return false;
        }

        foreach (LookupTable rule in subtable.GetRules(coverageIndex).ToArray())
        {
            // The rule lists the input glyphs after the first one.
            if (!MatchWords(run, index + 1, rule.ClassValues(), true))
                continue;
            if (!MatchWords(run, index - 1, rule.GlyphIds(), false))
                continue;
            if (!MatchWords(run, index + rule.ClassCount(), rule.Coverage(), true))
                continue;
            return MatchSequence(run, ref index, rule.ClassCount(), rule.Records());
        }

        return false;
    }
}
