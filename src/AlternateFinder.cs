using System.Collections.Generic;

/// <summary>
/// Replaces a covered glyph by the first of the alternates its row lists.
/// </summary>
internal sealed class AlternateFinder : IPositionFinder
{
    private TableSection section;

    internal AlternateFinder(TableSection section)
    {
        this.section = section;
    }

    /// <summary>
    /// A glyph that is not covered, or whose row is empty, is left as it is and the finder fails.
    /// On success position moves past the replaced glyph.
    /// </summary>
    public bool TryFind(GlyphRun run, ref int position)
    {
        int index = section.GetHeader().IndexOf(run.GlyphAt(position).GetGlyph());
        if (index == -1)
        {
            return false;
        }

        List<ushort> alternates = section.GetRows()[index];
        if (alternates.Count == 0)
        {
            return false;
        }

        run.Glyphs()[position] = new GlyphEntry(new CodePointRange(alternates[0]));
        position++;
        return true;
    }
}
