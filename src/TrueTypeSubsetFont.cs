using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A subset of a TrueType font: it shares the tables of the font it is taken from, but its glyph
/// table holds only the chosen glyphs and its offset table gives the others no space.
/// </summary>
internal sealed class TrueTypeSubsetFont : FontFile2
{
    private readonly GlyphSubset subset;
    private readonly SubsetListeners listeners = new SubsetListeners();

    /// <summary>
    /// The glyphs are keyed by glyph index. The source must have been read from a file, as the
    /// subset's glyph and offset tables read the glyphs there.
    /// </summary>
    internal TrueTypeSubsetFont(FontFile2 source, SortedList glyphs) : base(source.GetRasterizer())
    {
        subset = new GlyphSubset(source, glyphs);
        foreach (KeyValuePair<int, GlyphTableBase> pair in source.GetTablesByTag())
        {
            GlyphTableBase table = pair.Value;
            if (table is LocaOffsetTable)
            {
                DerivedOffsetTable offsets = new DerivedOffsetTable((LocaOffsetTable)table);
                offsets.Attach(this);
                table = offsets;
            }
            else if (table is GlyfTable)
            {
                BlockStreamWriter glyphTable = new BlockStreamWriter((GlyfTable)table);
                glyphTable.SetSelection(subset);
                table = glyphTable;
            }
            AddTable(pair.Key, table);
        }
        AddTable(source.Os2());
    }

    /// <summary>
    /// The glyphs the subset keeps.
    /// </summary>
    internal GlyphSubset GetSubset()
    {
        return subset;
    }

    /// <summary>
    /// The listeners told when the subset changes.
    /// </summary>
    internal SubsetListeners GetListeners()
    {
        return listeners;
    }
}
