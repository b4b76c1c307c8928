using System.Collections.Generic;

/// <summary>
/// The glyph programs of a Type 1 font in file order, and the position of each by glyph name.
/// </summary>
internal sealed class GlyphProgramTable
{
    public TagEntry[] Entries;

    public Dictionary<string, int> Indexes;

    /// <summary>
    /// The program of the named glyph, or null when the font has none of that name.
    /// </summary>
    public TagEntry Find(string name)
    {
        int index;
        if (name == null || Indexes == null || !Indexes.TryGetValue(name, out index))
        {
            return null;
        }
        return Entries[index];
    }

    public int Count()
    {
        return Entries == null ? 0 : Entries.Length;
    }
}
