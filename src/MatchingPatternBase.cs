/// <summary>
/// Base for matchers that test glyph sequences in a GlyphRun and apply nested lookups; subclasses
/// implement TryFind. The static helpers compare a sequence that starts at begin and reads forward
/// (begin, begin+1, ...) or backward (begin, begin-1, ...). They compare it against font-mapped
/// ids, against literal values, against literal values with skippable glyphs, or against an
/// IMatchCondition. MatchSequence steps through input glyphs and, at the positions named by
/// subrules, runs the lookup that the matcher factory builds from the shared LayoutState.
/// </summary>
internal abstract class MatchingPatternBase : IPositionFinder
{
    protected LayoutOptions context;

    internal IFinderFactory matcher;

    protected LayoutState cache;

    internal MatchingPatternBase(LayoutOptions context, LayoutState initiator, IFinderFactory nodeProvider)
    {
        this.context = context;
        matcher = nodeProvider;
        cache = initiator;
    }

    /// <summary>
    /// num counts sequence positions and num2 is the next subrule. Subrules are taken in array
    /// order, each only when num equals its sequence index, so they must be sorted by that index.
    /// Glyphs that EvaluateCondition flags are skipped without counting. Every exit returns true,
    /// leaving the result in offset.
    /// </summary>
    protected bool MatchSequence(GlyphRun context, ref int offset, int length, Segment2[] subrules)
    {
        int num = 0;
        int num2 = 0;
        while (num < length && offset < context.GlyphCount())
        {
            while (BinaryHelpers.EvaluateCondition(context.GlyphAt(offset).GetGlyph(), context.Font().Gdef(), this.context, this.context.LookupFlags()))
            {
                offset = offset + 1;
                if (offset == context.GlyphCount())
                    return true;
            }
            int num3 = offset;
            bool flag = false;
            if (num2 < subrules.Length && num == subrules[num2].GetSequenceIndex())
            {
                flag = matcher.CreateFinder(cache, subrules[num2].GetLookupIndex()).TryMatch(context, ref offset, offset + length);
                num2++;
            }
            if (!flag)
            {
                offset = offset + 1;
                num++;
            }
            else
            {
                // A successful lookup advances the position count by the glyphs it consumed.
                num += offset - num3;
            }
        }
        return true;
    }

    internal static bool MatchSymbols(GlyphRun context, int begin, ushort[] glyphIndices, DataBlock2 font, bool forward)
    {
        if (!FitsInRange(context, begin, glyphIndices.Length, forward))
            return false;
        for (int i = 0; i < glyphIndices.Length; i++)
        {
            CodePoint codePoint = (forward ? context.Glyphs()[begin + i] : context.Glyphs()[begin - i]).GetGlyph();
            // Compares each glyph after font.Map, while MatchWords compares the raw glyph against
            // a CodePointRange built from the index.
            int num = font.Map(codePoint);
            if (glyphIndices[i] != num)
            {
                return false;
            }
        }
        return true;
    }

    internal static bool MatchWords(GlyphRun context, int begin, ushort[] glyphIndices, bool forward)
    {
        if (!FitsInRange(context, begin, glyphIndices.Length, forward))
        {
            return false;
        }
        for (int i = 0; i < glyphIndices.Length; i++)
        {
            CodePoint codePoint = (forward ? context.Glyphs()[begin + i] : context.Glyphs()[begin - i]).GetGlyph();
            CodePoint expected = new CodePointRange(glyphIndices[i]);
            if (codePoint != expected)
            {
                return false;
            }
        }
        return true;
    }

    internal static bool MatchWordsBounded(GlyphRun context, int begin, ushort[] glyphIndices, bool forward, bool ignoreMarks, LayoutOptions contextSettings, PackedFlags rulebook, out bool addedToStack)
    {
        // addedToStack only reports whether any glyph was skipped. It stays false when ignoreMarks
        // is false and MatchWords does the work.
        addedToStack = false;
        if (!ignoreMarks)
        {
            return MatchWords(context, begin, glyphIndices, forward);
        }
        int num = begin;
        if (IsPastEnd(context, num, forward))
        {
            return false;
        }
        for (int i = 0; i < glyphIndices.Length; i++)
        {
            // Skips the glyphs that EvaluateCondition flags before each expected glyph; running
            // off the run while skipping fails the match.
            while (BinaryHelpers.EvaluateCondition(context.GlyphAt(num).GetGlyph(), context.Font().Gdef(), contextSettings, rulebook))
            {
                if (!addedToStack)
                    addedToStack = true;
                if (forward)
                    num++;
                else
                    num--;
                if (IsPastEnd(context, num, forward))
                    return false;
            }
            if (context.GlyphAt(num).GetGlyph() != new CodePointRange(glyphIndices[i]))
            {
                return false;
            }
            if (forward)
                num++;
            else
                num--;
            // Reaching the end right after a glyph succeeds only if that glyph was the last
            // expected one: with three indices, ending after the second gives false.
            if (IsPastEnd(context, num, forward))
            {
                return i == glyphIndices.Length - 1;
            }
        }
        return true;
    }

    /// <summary>
    /// Checks only that the far end stays inside the run. With 5 glyphs, begin 3 and length 3
    /// forward needs index 5 and fails; begin 2 and length 3 backward reaches index 0 and passes.
    /// </summary>
    private static bool FitsInRange(GlyphRun context, int begin, int length, bool forward)
    {
        if (forward)
        {
            if (begin + length - 1 > context.GlyphCount() - 1)
            {
                return false;
            }
        }
        else if (begin - length + 1 < 0)
        {
            return false;
        }
        return true;
    }

    internal static bool MatchCondition(GlyphRun context, int begin, IMatchCondition sequence, bool forward)
    {
        if (!FitsInRange(context, begin, sequence.Length(), forward))
        {
            return false;
        }
        for (int i = 0; i < sequence.Length(); i++)
        {
            CodePoint arg = (forward ? context.Glyphs()[begin + i] : context.Glyphs()[begin - i]).GetGlyph();
            if (!sequence.Accepts(i, arg))
            {
                return false;
            }
        }
        return true;
    }

    private static bool IsPastEnd(GlyphRun context, int offset, bool forward)
    {
        if (forward)
        {
            return offset == context.GlyphCount();
        }
        return offset == -1;
    }

    public abstract bool TryFind(GlyphRun run, ref int offset);

    /// <summary>
    /// Per-position test used by MatchCondition; Length gives how many positions it covers.
    /// </summary>
    internal interface IMatchCondition
    {
        int Length();

        bool Accepts(int index, CodePoint item);
    }
}
