/// <summary>
/// Places a covered mark on the glyph before it (a base, or a mark for mark-to-mark lookups) by
/// lining up the mark's anchor with the anchor the base has for the mark's class.
/// </summary>
internal sealed class ItemBinding : IPositionFinder
{
    private ItemSource source;

    private LayoutOptions options;

    internal ItemBinding(ItemSource source, LayoutOptions options)
    {
        this.source = source;
        this.options = options;
    }

    /// <summary>
    /// The base is the nearest glyph before the mark that the lookup does not ignore. The mark's
    /// placement (its first two adjustments) is moved by the distance from its anchor to the base's
    /// anchor, measured from the base glyph's origin. Position moves past the mark on success.
    /// </summary>
    public bool TryFind(GlyphRun run, ref int position)
    {
        int markIndex = source.GetMarkCoverage().IndexOf(run.GlyphAt(position).GetGlyph());
        if (markIndex == -1)
        {
            return false;
        }

        int previous = position - 1;
        while (previous >= 0 && BinaryHelpers.EvaluateCondition(run.GlyphAt(previous).GetGlyph(), run.Font().Gdef(), options, options.LookupFlags()))
        {
            previous--;
        }
        if (previous < 0)
        {
            return false;
        }

        int baseIndex = source.GetBaseCoverage().IndexOf(run.GlyphAt(previous).GetGlyph());
        if (baseIndex == -1)
        {
            return false;
        }

        HeaderRecord baseAnchor = source.GetBaseAnchor(baseIndex, source.GetMarkClass(markIndex));
        if (baseAnchor == null)
        {
            return false;
        }

        int baseX;
        int baseY;
        int markX;
        int markY;
        BinaryHelpers.ComputeOffsets(baseAnchor, run, out baseX, out baseY);
        BinaryHelpers.ComputeOffsets(source.GetMarkAnchor(markIndex), run, out markX, out markY);
        Margins margins = run.GlyphAt(position).GetAdjustments();
        margins.SetBottom(margins.GetBottom() + baseX - markX);
        margins.SetGapA(margins.GetGapA() + baseY - markY);
        position++;
        return true;
    }
}
