/*
 * Builds a glyph table holding only a chosen subset of glyphs from an existing glyph table.
 * IsIndexInRange and LoadEntry expose only the selected glyphs. Export copies each selected
 * glyph's bytes out of the source stream, locating them through the loca offsets, and passes the
 * joined bytes to WriteBytes. SetSelection must be called first, because IsIndexInRange, LoadEntry
 * and Export all read the selection and would fail on a null one.
 */
using System;
using System.IO;

internal sealed class BlockStreamWriter : GlyfTable
{
    private GlyphSubset m_selection;

    /// <summary>
    /// Zero offset, length and checksum are placeholders; Export computes the real values.
    /// </summary>
    internal BlockStreamWriter(GlyfTable table)
        : base(table.Source(), 0u, 0u, 0u)
    {
    }

    internal void SetSelection(GlyphSubset selection)
    {
        m_selection = selection;
    }

    /// <summary>
    /// An index counts only if it is selected and the source font's own glyph table also accepts
    /// it.
    /// </summary>
    public override bool IsIndexInRange(int index)
    {
        return m_selection.GetGlyphs().Contains(index)
            && Source().File().Glyf().IsIndexInRange(index);
    }

    public override LayerItem LoadEntry(int index)
    {
        // Glyphs outside the selection give null instead of being loaded from the source.
        if (m_selection.GetGlyphs().Contains(index))
            return Source().File().Glyf().LoadEntry(index);

        return null;
    }

    internal override void Export(out byte[] data, out uint length, out uint checksum)
    {
        using (BinaryInput input = new BinaryInput(Source().GetStream()))
        {
            length = 0u;
            // This total is overwritten by WriteBytes, which sets the final length.
            foreach (int glyph in m_selection.GetGlyphs().Keys)
            {
                uint start = Font().Loca().Offsets().Get(glyph);
                uint end = Font().Loca().Offsets().Get(glyph + 1);
                length += (uint)Math.Abs((int)(end - start));
            }

            using (MemoryStream stream = new MemoryStream())
            {
                using (BigEndianWriter2 writer = new BigEndianWriter2(stream, true))
                {
                    byte[] buffer = new byte[256];
                    // Walking loca indices in order writes the selected glyphs in ascending index
                    // order, whatever order the selection's keys come in.
                    for (int i = 0; i < Font().Loca().Offsets().Count(); i++)
                    {
                        if (!m_selection.GetGlyphs().Contains(i))
                            continue;

                        // A glyph's bytes run from its loca offset to the next one, read from the
                        // glyf table's offset onward; e.g. offsets 100 and 140 give 40 bytes
                        // starting at glyf offset plus 100.
                        uint start = Font().Loca().Offsets().Get(i);
                        uint end = Font().Loca().Offsets().Get(i + 1);
                        input.Seek(Font().Glyf().GetOffset() + start);
                        int count = Math.Abs((int)(end - start));
                        m_selection.GetSource().Loca().Offsets().Get(i);
                        // The buffer starts at 256 bytes, is replaced only when a larger glyph
                        // appears, and is then reused for later glyphs.
                        if (buffer.Length < count)
                            buffer = new byte[count];

                        input.Read(count, buffer, 0);
                        writer.Write(buffer, count);
                    }

                    WriteBytes(writer, stream, out data, out length, out checksum);
                }
            }
        }
    }
}
