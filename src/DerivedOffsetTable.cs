/// <summary>
/// Glyph offset table recomputed from the original so that only glyphs selected by the font are
/// given space. The result is cached until a change notification arrives.
/// </summary>
internal sealed class DerivedOffsetTable : LocaOffsetTable, xq, aup, aim
{
    private TrueTypeSubsetFont font;
    private GlyphOffsets table;
    private LocaOffsetTable original;
    private object cacheCheckSync = new object();
    private bool cacheInvalid = true;

    internal DerivedOffsetTable(LocaOffsetTable original)
        : base(original.Source(), 0u, 0u, 0u)
    {
        // Sized to the original entry count, and filled with zeros until the first CheckState.
        table = new GlyphOffsets(original.Offsets().Count());
        for (int i = 0; i < original.Offsets().Count(); ++i)
        {
            table.Add(0);
        }
        this.original = original;
        SetModified(true);
    }

    /// <summary>
    /// Registers for three change events, each of which marks the cache stale. It must be called
    /// before Offsets, which reads the font.
    /// </summary>
    internal void Attach(TrueTypeSubsetFont font)
    {
        this.font = font;
        font.GetListeners().djx.Add(this);
        font.GetListeners().djy.Add(this);
        font.GetListeners().djz.Add(this);
    }

    internal override GlyphOffsets Offsets()
    {
        CheckState();
        return table;
    }

    private void CheckState()
    {
        // Double-checked lock: the flag is cleared only after the table is fully rebuilt, and a
        // change notification waits for the rebuild, so it is not lost.
        if (cacheInvalid)
        {
            lock (cacheCheckSync)
            {
                if (cacheInvalid)
                {
                    uint offset = 0;
                    for (int charIndex = 0; charIndex < table.Count(); charIndex++)
                    {
                        table.Set(charIndex, offset);
                        // A glyph that is not kept gets the running offset with zero length. For
                        // example, lengths 10, 20 and 30 with the middle glyph dropped give
                        // offsets 0, 10 and 10.
                        if (font.GetSubset().ContainsGlyph(charIndex))
                        {
                            table.Set(charIndex, offset);
                            uint loca = original.Offsets().Get(charIndex);
                            // Reads entry charIndex+1, so the original table needs one more entry
                            // than the glyphs visited.
                            uint length = original.Offsets().Get(charIndex + 1) - loca;
                            offset += length;
                        }
                    }
                    cacheInvalid = false;
                }
            }
        }
    }

    void aim.hyz(object source, FontChangeEventArgs change)
    {
        lock (cacheCheckSync)
        {
            cacheInvalid = true;
        }
    }

    void aup.keb(object source)
    {
        lock (cacheCheckSync)
        {
            cacheInvalid = true;
        }
    }

    void xq.fxq(object source, FontChangeEventArgs change)
    {
        lock (cacheCheckSync)
        {
            cacheInvalid = true;
        }
    }
}
