/// <summary>
/// Applies a chained context rule matched by glyph classes: the input glyphs, the glyphs before
/// them (read backwards) and the glyphs after them must have the classes a rule lists, and then
/// the rule's nested lookups run over the input.
/// </summary>
internal abstract class HandlerBase3 : MatchingPatternBase
{
    private EntryRecord record;

    internal HandlerBase3(EntryRecord record, LayoutOptions options, LayoutState state, IFinderFactory factory) : base(options, state, factory)
    {
        this.record = record;
    }

    /// <summary>
    /// The rules of the first glyph's input class are tried in table order; the first whose
    /// classes all match is applied. The first glyph must be covered.
    /// </summary>
    public override bool TryFind(GlyphRun run, ref int index)
    {
        CodePoint first = run.GlyphAt(index).GetGlyph();
        if (record.GetCoverage().IndexOf(first) == -1)
        {
            return false;
        }

        ItemList rules = record.GetRules(record.GetInputClasses().Map(first));
        if (rules == null)
        {
            return false;
        }

        foreach (LookupTable rule in rules.ToArray())
        {
            // The rule lists the input classes after the first glyph's.
            if (!MatchSymbols(run, index + 1, rule.ClassValues(), record.GetInputClasses(), true))
                continue;
            if (!MatchSymbols(run, index - 1, rule.GlyphIds(), record.GetBacktrackClasses(), false))
                continue;
            if (!MatchSymbols(run, index + rule.ClassCount(), rule.Coverage(), record.GetLookaheadClasses(), true))
                continue;
            return MatchSequence(run, ref index, rule.ClassCount(), rule.Records());
        }

        return false;
    }
}
