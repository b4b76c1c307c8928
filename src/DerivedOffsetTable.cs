/// <summary>
/// Glyph offset table recomputed from the original so that only glyphs selected by the font are
/// given space. The result is cached until a change notification arrives.
/// </summary>
internal sealed class DerivedOffsetTable : bvi, xq, aup, aim
{
    private abm font;
    private bvi.bvj table;
    private bvi original;
    private object cacheCheckSync = new object();
    private bool cacheInvalid = true;

    internal DerivedOffsetTable(bvi original)
        : base(original.pul(), 0u, 0u, 0u)
    {
        // Sized to the original entry count, and filled with zeros until the first CheckState.
        table = new bvi.bvj(original.GetOffsets().oia());
        for (int i = 0; i < original.GetOffsets().oia(); ++i)
        {
            table.sii(0);
        }
        this.original = original;
    }

    /// <summary>
    /// Registers for three change events, each of which marks the cache stale. It must be called
    /// before GetOffsets, which reads the font.
    /// </summary>
    internal void Attach(abm font)
    {
        this.font = font;
        font.ecq().djx.Add(this);
        font.ecq().djy.Add(this);
        font.ecq().djz.Add(this);
    }

    internal override bvi.bvj GetOffsets()
    {
        CheckState();
        return table;
    }

    private void CheckState()
    {
        // Double-checked lock: the flag is cleared only after the table is fully rebuilt.
        if (cacheInvalid)
        {
            lock (cacheCheckSync)
            {
                if (cacheInvalid)
                {
                    uint offset = 0;
                    for (int charIndex = 0; charIndex < table.oia(); charIndex++)
                    {
                        table.oia(charIndex, offset);
                        // A glyph that is not kept gets the running offset with zero length. For
                        // example, lengths 10, 20 and 30 with the middle glyph dropped give
                        // offsets 0, 10 and 10.
                        if (font.glg().siu(charIndex))
                        {
                            table.oia(charIndex, offset);
                            uint loca = original.GetOffsets().oia(charIndex);
                            // Reads entry charIndex+1, so the original table needs one more entry
                            // than the glyphs visited.
                            uint length = original.GetOffsets().oia(charIndex + 1) - loca;
                            offset += length;
                        }
                    }
                    cacheInvalid = false;
                }
            }
        }
    }

    void aim.hyz(object source, ans change)
    {
        cacheInvalid = true;
    }

    void aup.keb(object source)
    {
        cacheInvalid = true;
    }

    void xq.fxq(object source, ans change)
    {
        cacheInvalid = true;
    }
}
