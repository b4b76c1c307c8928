/// <summary>
/// Adjusts a covered glyph and the next glyph the lookup does not ignore by the value records of
/// their classes.
/// </summary>
internal sealed class SlotBinding : IPositionFinder
{
    private RecordDescriptor descriptor;

    private LayoutOptions options;

    internal SlotBinding(RecordDescriptor descriptor, LayoutOptions options)
    {
        this.descriptor = descriptor;
        this.options = options;
    }

    /// <summary>
    /// Fails when the first glyph is not covered, no second glyph follows, or a class lies outside
    /// the table. On success position moves to the second glyph, or past it when the second glyph's
    /// records adjust something.
    /// </summary>
    public bool TryFind(GlyphRun run, ref int position)
    {
        CodePoint first = run.GlyphAt(position).GetGlyph();
        if (descriptor.GetCoverage().IndexOf(first) == -1)
        {
            return false;
        }

        int next = position + 1;
        while (next < run.GlyphCount() && BinaryHelpers.EvaluateCondition(run.GlyphAt(next).GetGlyph(), run.Font().Gdef(), options, options.LookupFlags()))
        {
            next++;
        }
        if (next >= run.GlyphCount())
        {
            return false;
        }

        int firstClass = descriptor.GetFirstClasses().Map(first);
        int secondClass = descriptor.GetSecondClasses().Map(run.GlyphAt(next).GetGlyph());
        if (firstClass >= descriptor.GetFirstCount() || secondClass >= descriptor.GetSecondCount())
        {
            return false;
        }

        BxwPair pair = descriptor.GetPair(firstClass, secondClass);
        BinaryHelpers.AccumulateOffsets(pair.GetFirst(), run.GlyphAt(position).GetAdjustments(), run);
        BinaryHelpers.AccumulateOffsets(pair.GetSecond(), run.GlyphAt(next).GetAdjustments(), run);
        position = descriptor.GetSecondFormat() != 0 ? next + 1 : next;
        return true;
    }
}
