/// <summary>
/// The tables of a TrueType font that its glyph tables and hinting engine read.
/// </summary>
internal partial class FontFile2
{
    private FontHeadTable head;
    private GlyphCounter maxp;
    private LocaOffsetTable loca;
    private GlyphLocaTable hhea;
    private HorizontalMetrics hmtx;
    private GlyfTable glyf;
    private ShortTableChunk controlValues;
    private LazyDataBlock fontProgram;
    private SectionHeader gdef;
    private StoreSlot gpos;
    private StoreSlot gsub;
    private Os2Table os2;

    /// <summary>
    /// Takes a table read from the font's file or made for it as the font's table of its kind.
    /// </summary>
    internal void AddTable(GlyphTableBase table)
    {
        if (table is FontHeadTable) head = (FontHeadTable)table;
        else if (table is GlyphCounter) maxp = (GlyphCounter)table;
        else if (table is LocaOffsetTable) loca = (LocaOffsetTable)table;
        else if (table is GlyphLocaTable) hhea = (GlyphLocaTable)table;
        else if (table is HorizontalMetrics) hmtx = (HorizontalMetrics)table;
        else if (table is GlyfTable) glyf = (GlyfTable)table;
        else if (table is ShortTableChunk) controlValues = (ShortTableChunk)table;
        else if (table is LazyDataBlock) fontProgram = (LazyDataBlock)table;
        else if (table is SectionHeader) gdef = (SectionHeader)table;
        else if (table is StoreSlot)
        {
            StoreSlot lookups = (StoreSlot)table;
            if (lookups.GetLayoutState() == LayoutState.Positioning) gpos = lookups;
            else gsub = lookups;
        }
    }

    /// <summary>
    /// Takes the font's OS/2 table, which its own reader reads.
    /// </summary>
    internal void AddTable(Os2Table table)
    {
        os2 = table;
    }

    internal FontHeadTable Head() { return head; }

    internal GlyphCounter Maxp() { return maxp; }

    internal LocaOffsetTable Loca() { return loca; }

    internal GlyphLocaTable Hhea() { return hhea; }

    internal HorizontalMetrics Hmtx() { return hmtx; }

    internal GlyfTable Glyf() { return glyf; }

    /// <summary>
    /// The control value table the hinting engine reads and writes distances in.
    /// </summary>
    internal ShortTableChunk GetControlValueTable() { return controlValues; }

    /// <summary>
    /// The font program, which defines the functions the glyph programs call.
    /// </summary>
    internal LazyDataBlock Hinting() { return fontProgram; }

    internal bool HasHints() { return fontProgram != null; }

    /// <summary>
    /// The glyph definition table (glyph classes, mark sets), read on first use; null when the
    /// font has none.
    /// </summary>
    internal SectionHeader Gdef() { return Loaded(gdef); }

    /// <summary>
    /// The glyph positioning table, read on first use; null when the font has none.
    /// </summary>
    internal StoreSlot Gpos() { return Loaded(gpos); }

    /// <summary>
    /// The glyph substitution table, read on first use; null when the font has none.
    /// </summary>
    internal StoreSlot Gsub() { return Loaded(gsub); }

    internal Os2Table Os2() { return os2; }

    private static T Loaded<T>(T table) where T : GlyphTableBase
    {
        if (table != null) table.EnsureLoaded();
        return table;
    }
}
