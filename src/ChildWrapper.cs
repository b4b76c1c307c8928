using System.Collections.Generic;

/// <summary>
/// Replaces one glyph by the sequence of glyphs its row lists.
/// </summary>
internal sealed class ChildWrapper : IPositionFinder
{
    private TableSection section;

    private LayoutOptions options;

    internal ChildWrapper(TableSection section, LayoutOptions options)
    {
        this.section = section;
        this.options = options;
    }

    /// <summary>
    /// The row at the glyph's coverage index replaces the glyph; an empty row removes it. Position
    /// moves past the glyphs put in.
    /// </summary>
    public bool TryFind(GlyphRun run, ref int position)
    {
        int index = section.GetHeader().IndexOf(run.GlyphAt(position).GetGlyph());
        if (index == -1)
        {
            return false;
        }

        List<ushort> row = section.GetRows()[index];
        List<GlyphEntry> replacement = new List<GlyphEntry>(row.Count);
        foreach (ushort glyph in row)
        {
            replacement.Add(new GlyphEntry(new CodePointRange(glyph)));
        }
        run.Glyphs().RemoveAt(position);
        run.Glyphs().InsertRange(position, replacement);
        position += replacement.Count;
        return true;
    }
}
