using System.Collections.Generic;

/// <summary>
/// One lookup of a layout table: its type code, its flags, its subtables in order, and the mark
/// filtering set that flag 16 refers to.
/// </summary>
internal sealed class LayoutOptions
{
    private int lookupType;
    private PackedFlags flags;
    private List<ShapeElement> subtables;
    private int markFilteringSet;
    private int id;

    internal LayoutOptions(int lookupType, PackedFlags flags, List<ShapeElement> subtables, int markFilteringSet, int id)
    {
        this.lookupType = lookupType;
        this.flags = flags;
        this.subtables = subtables;
        this.markFilteringSet = markFilteringSet;
        this.id = id;
    }

    /// <summary>
    /// The lookup type code; the finder factories choose the reader by it.
    /// </summary>
    public int LookupType()
    {
        return lookupType;
    }

    public PackedFlags LookupFlags()
    {
        return flags;
    }

    public List<ShapeElement> Subtables()
    {
        return subtables;
    }

    /// <summary>
    /// Index of the mark glyph set used when flag 16 is set.
    /// </summary>
    public int GlyphIndex()
    {
        return markFilteringSet;
    }

    /// <summary>
    /// Index of this lookup in the font's lookup list, for messages.
    /// </summary>
    public int Id()
    {
        return id;
    }
}
