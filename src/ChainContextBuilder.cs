/// <summary>
/// Builds the finders of a chained context substitution lookup: glyph rules (format 1), class rules
/// (format 2) and coverage rules (format 3). The nested lookups come from the factory.
/// </summary>
internal sealed class ChainContextBuilder : ChangeTracker
{
    private IFinderFactory factory;

    internal ChainContextBuilder(LayoutOptions options, LayoutState state, IFinderFactory factory) : base(options, state)
    {
        this.factory = factory;
    }

    protected override void CreateSubtables()
    {
        subtableFinders = new IPositionFinder[lookup.Subtables().Count];
        for (int i = 0; i < lookup.Subtables().Count; i++)
        {
            ShapeElement subtable = lookup.Subtables()[i];
            switch (subtable.GetKind())
            {
                case 1:
                    subtableFinders[i] = new GlyphChainMatcher(Expect<GlyphChainSubtable>(subtable), lookup, tableKind, factory);
                    break;
                case 2:
                    subtableFinders[i] = new EntryBinding(Expect<EntryRecord>(subtable), lookup, tableKind, factory);
                    break;
                case 3:
                    subtableFinders[i] = new SequenceMatcher(Expect<CoverageChainSubtable>(subtable).GetPattern(), lookup, tableKind, factory);
                    break;
                default:
                    // Any other format aborts the whole build.
                    throw new CorruptDataException(string.Format(StringTable.Lookup(-823277702), lookup.LookupType(), subtable.GetKind()));
            }
        }
    }

    /// <summary>
    /// A subtable of the right format but of another type is rejected.
    /// </summary>
    private T Expect<T>(ShapeElement subtable) where T : ShapeElement
    {
        T typed = subtable as T;
        if (typed == null)
        {
            throw new InvalidTableException(string.Format(StringTable.Lookup(-823277914), lookup.LookupType()));
        }
        return typed;
    }
}
