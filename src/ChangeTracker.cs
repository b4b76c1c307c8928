/// <summary>
/// Applies one lookup to a glyph run through one finder per subtable. Subclasses build the finder
/// array from the lookup's subtables; it is built once, on first use.
/// </summary>
internal abstract class ChangeTracker : IExtendedFinder
{
    protected LayoutOptions lookup;
    protected LayoutState tableKind;
    protected IPositionFinder[] subtableFinders;

    internal ChangeTracker(LayoutOptions options, LayoutState state)
    {
        lookup = options;
        tableKind = state;
    }

    /// <summary>
    /// Fills subtableFinders with one finder per subtable, at the subtable's index.
    /// </summary>
    protected abstract void CreateSubtables();

    private IPositionFinder[] Finders()
    {
        if (subtableFinders == null)
            CreateSubtables();
        return subtableFinders;
    }

    /// <summary>
    /// Tries the subtables in order at position; the first that matches wins and moves position on.
    /// </summary>
    public bool TryFind(GlyphRun run, ref int position)
    {
        foreach (IPositionFinder finder in Finders())
        {
            if (finder.TryFind(run, ref position))
                return true;
        }
        return false;
    }

    /// <summary>
    /// Runs the lookup over the whole run, skipping glyphs the lookup flags ignore. Returns true
    /// when any subtable matched.
    /// </summary>
    public virtual bool TryMatch(GlyphRun run)
    {
        bool matched = false;
        int position = 0;
        while (position < run.GlyphCount())
        {
            if (BinaryHelpers.EvaluateCondition(run.GlyphAt(position).GetGlyph(), run.Font().Gdef(), lookup, lookup.LookupFlags()))
            {
                position++;
                continue;
            }
            if (TryFind(run, ref position))
                matched = true;
            else
                position++;
        }
        return matched;
    }

    /// <summary>
    /// Applies the lookup once at position, as a nested lookup of a context rule; nothing at or
    /// past limit is read.
    /// </summary>
    public bool TryMatch(GlyphRun run, ref int position, int limit)
    {
        if (position >= limit || position >= run.GlyphCount())
            return false;
        return TryFind(run, ref position);
    }
}
