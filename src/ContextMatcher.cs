/// <summary>
/// Applies a context rule of glyph or class format: the input glyphs after the first must be the
/// glyphs (or have the classes) a rule lists, and then the rule's nested lookups run over the input.
/// </summary>
internal sealed class ContextMatcher : MatchingPatternBase
{
    private ContextSubtable subtable;

    internal ContextMatcher(ContextSubtable subtable, LayoutOptions options, LayoutState state, IFinderFactory factory) : base(options, state, factory)
    {
        this.subtable = subtable;
    }

    /// <summary>
    /// Glyph rules are chosen by the first glyph's coverage index, class rules by its class; the
    /// first glyph must be covered either way. The first rule that matches is applied.
    /// </summary>
    public override bool TryFind(GlyphRun run, ref int index)
    {
        CodePoint first = run.GlyphAt(index).GetGlyph();
        int coverageIndex = subtable.GetCoverage().IndexOf(first);
        if (coverageIndex == -1)
        {
            return false;
        }

        DataBlock2 classes = subtable.GetClasses();
        ContextRuleSet rules = subtable.GetRules(classes == null ? coverageIndex : classes.Map(first));
        if (rules == null)
        {
            return false;
        }

        foreach (ContextRule rule in rules.ToArray())
        {
            bool matched = classes == null
                ? MatchWords(run, index + 1, rule.GetInput(), true)
                : MatchSymbols(run, index + 1, rule.GetInput(), classes, true);
            if (matched)
            {
                return MatchSequence(run, ref index, rule.GetCount(), rule.GetRecords());
            }
        }

        return false;
    }
}
