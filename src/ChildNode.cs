using System.Collections.Generic;

/// <summary>
/// Replaces a glyph and the components that follow it by their ligature.
/// </summary>
internal sealed class ChildNode : IPositionFinder
{
    private IndexedTable2 table;

    private LayoutOptions options;

    internal ChildNode(IndexedTable2 table, LayoutOptions options)
    {
        this.table = table;
        this.options = options;
    }

    /// <summary>
    /// The ligatures of the glyph's set are tried in table order and the first whose components all
    /// follow wins. Glyphs the lookup flags ignore are passed over and stay in the run after the
    /// ligature. On success position moves past the ligature glyph.
    /// </summary>
    public bool TryFind(GlyphRun run, ref int position)
    {
        int index = table.GetHeader().IndexOf(run.GlyphAt(position).GetGlyph());
        if (index == -1)
        {
            return false;
        }

        LigatureSet set = table[index];
        for (int k = 0; k < set.GetCount(); k++)
        {
            List<int> matched = MatchComponents(run, position, set.GetComponents(k));
            if (matched == null)
            {
                continue;
            }

            // Removed from the back so the earlier positions stay valid.
            for (int j = matched.Count - 1; j >= 0; j--)
            {
                run.Glyphs().RemoveAt(matched[j]);
            }
            run.Glyphs()[position] = new GlyphEntry(new CodePointRange(set.GetGlyph(k)));
            position++;
            return true;
        }

        return false;
    }

    /// <summary>
    /// The positions of the components after position, or null when one does not match.
    /// </summary>
    private List<int> MatchComponents(GlyphRun run, int position, ushort[] components)
    {
        List<int> matched = new List<int>(components.Length);
        int next = position + 1;
        foreach (ushort component in components)
        {
            while (next < run.GlyphCount() && BinaryHelpers.EvaluateCondition(run.GlyphAt(next).GetGlyph(), run.Font().Gdef(), options, options.LookupFlags()))
            {
                next++;
            }
            if (next >= run.GlyphCount() || !run.GlyphAt(next).GetGlyph().Equals(new CodePointRange(component)))
            {
                return null;
            }
            matched.Add(next);
            next++;
        }
        return matched;
    }
}
